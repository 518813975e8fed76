/*
 * Shows the fail page when a level's health runs out and replays its entrance each time it is
 * enabled. StatePlay stores the failed level in CurrentLevelPlayed before switching here.
 * OnClickPlay hands that level back so it restarts, and OnClickLevel returns to the level map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StateFail : Process
{
    public static int CurrentLevelPlayed;
    public GameObject UpperFrame;
    public GameObject MidFrames;
    public GameObject[] Donuts;
    public AudioSource failSound;

    // Do animations, check setting volume, play sounds
    void OnEnable()
    {
        for (int i = 0; i < Donuts.Length; i++)
        {
            Donuts[i].gameObject.SetActive(false);
        }

        UpperFrame.SetActive(false);
        MidFrames.SetActive(false);
        StartCoroutine(DonutsAnimations());
        // Volume comes from the settings state's AudioController, so StateSettings must have run
        // Awake and Start before this page is first shown.
        failSound.volume = StateSettings.InstanceSettings.audioController.soundVolume;
        failSound.Play();
    }

    // Animation of the page
    IEnumerator DonutsAnimations()
    {
        UpperFrame.SetActive(true);
        iTween.MoveFrom(UpperFrame, iTween.Hash("position", UpperFrame.transform.position - Vector3.down * 10, "time", 1.0f));
        MidFrames.SetActive(true);
        iTween.MoveFrom(MidFrames, iTween.Hash("position", MidFrames.transform.position - Vector3.down * 10, "time", 1.0f));

        for (int i = 0; i < Donuts.Length; i++)
        {
            Donuts[i].gameObject.SetActive(true);
            iTween.MoveFrom(Donuts[i].gameObject, iTween.Hash("position", Donuts[i].transform.position - Vector3.down * 10, "time", 1.0f));
            // The wait follows each reveal, so donut i starts falling at 0.5 × i seconds.
            yield return new WaitForSeconds(0.5f);
        }
    }

    // Call when play button is clicked
    public void OnClickPlay()
    {        
        StatePlay.CurrentLevel = CurrentLevelPlayed;
        StateMachine.Instance.SetState(StateMachine.STATE.PLAY);
    }

    // Call when level button is clicked
    public void OnClickLevel()
    {
        StateMachine.Instance.SetState(StateMachine.STATE.LEVEL);
    }
}
