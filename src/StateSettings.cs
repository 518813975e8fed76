using UnityEngine;

/// <summary>
/// Settings screen; other screens read volumes through InstanceSettings.audioController.
/// </summary>
public class StateSettings : Process
{
    public static StateSettings InstanceSettings;
    public AudioController audioController;

    void Awake()
    {
        InstanceSettings = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // audioController is found in Start, so screens reading it need this object to have
        // started first.
        audioController = GetComponentInChildren<AudioController>();
     }

    // Call when cancel button is clicked
    public void OnClickTitle()
    {
        StateMachine.Instance.SetState(StateMachine.STATE.TITLE);
    }
}
