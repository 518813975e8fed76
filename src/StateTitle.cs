using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Title screen with the main navigation buttons.
/// </summary>
public class StateTitle : Process
{
    public GameObject UpperFrame;
    public GameObject MidFrame;
    public GameObject BottomFrame;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    // Animations of the title page
    void OnEnable()
    {
        UpperFrame.SetActive(false);
        MidFrame.SetActive(false);
        BottomFrame.SetActive(false);
        StartCoroutine(TitleAnimations());
    }

    // Call when skills button is clicked
    public void OnClickSkills()
    {
        StateMachine.Instance.SetState(StateMachine.STATE.SKILL);
    }

    // Call when play button is clicked
    public void OnClickMenu()
    {
        StateMachine.Instance.SetState(StateMachine.STATE.MENU);
    }

    // Call when settings button is clicked
    public void OnClickSettings()
    {
        StateMachine.Instance.SetState(StateMachine.STATE.SETTINGS);
    }

    // Call when collection button is clicked
    public void OnClickCollection()
    {
        StateMachine.Instance.SetState(StateMachine.STATE.COLLECTION);
    }

    // Call when credits button is clicked
    public void OnClickCredits()
    {
        StateMachine.Instance.SetState(StateMachine.STATE.CREDITS);
    }

    // Animations of the page
    IEnumerator TitleAnimations()
    {
        yield return new WaitForSeconds(0.1f);
        UpperFrame.SetActive(true);
        // The upper and middle frames come from 2 and 5 units above, the bottom from 5 units
        // below.
        iTween.MoveFrom(UpperFrame, iTween.Hash("position", UpperFrame.transform.position - Vector3.down * 2, "time", 1.0f));
        MidFrame.SetActive(true);
        iTween.MoveFrom(MidFrame, iTween.Hash("position", MidFrame.transform.position - Vector3.down * 5, "time", 1.0f));
        BottomFrame.SetActive(true);
        iTween.MoveFrom(BottomFrame, iTween.Hash("position", BottomFrame.transform.position + Vector3.down * 5, "time", 1.0f));
    }
}
