using UnityEngine;

/// <summary>
/// Screen hosting the skill deck choice; it only handles returning to the title.
/// </summary>
public class StateSkill : Process
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    // Call when cancel button is clicked
    public void onClickTitle()
    {
        StateMachine.Instance.SetState(StateMachine.STATE.TITLE);
    }
}
