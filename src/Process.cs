using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Process : MonoBehaviour
{
    public StateMachine.STATE State;
    private void Awake()
    {
        // Requires a Canvas on this GameObject; GetComponent returns null otherwise and this line
        // throws.
        GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
        // Portrait full-screen at 1080 wide by 1920 tall.
        Screen.SetResolution(1080, 1920, true);
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
