/*
 * Shows the victory page: the frames slide in 4 units, donuts follow one every 0.5 s, and stars
 * grow from zero one every 0.3 s, with a sound at the settings volume. StatePlay writes the won
 * level into CurrentLevelPlayed before switching here, and OnClickPlay copies it back to replay
 * that level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StateVictory : Process
{
    public static int CurrentLevelPlayed;
    public GameObject UpperFrame;
    public GameObject MidFrames;
    public GameObject[] Donuts;
    public GameObject[] Stars;
    public AudioSource victorySound;

    // Do animations, check setting volume, play sounds
    void OnEnable()
    {
        for (int i = 0; i < Donuts.Length; i++)
        {
            Donuts[i].gameObject.SetActive(false);
        }

        UpperFrame.SetActive(false);
        MidFrames.SetActive(false);

        for (int i = 0; i < Stars.Length; i++)
        {
            // Stars are reset to zero scale with ScaleMe off on each enable, so every visit
            // replays their growth.
            Stars[i].transform.localScale = Vector3.zero;
            Stars[i].GetComponent<ScaleMe>().enabled = false;
        }

        UpperFrame.SetActive(true);
        iTween.MoveFrom(UpperFrame, iTween.Hash("position", UpperFrame.transform.position - Vector3.down * 4, "time", 1.0f));
        MidFrames.SetActive(true);
        iTween.MoveFrom(MidFrames, iTween.Hash("position", MidFrames.transform.position - Vector3.down * 4, "time", 1.0f));
        StartCoroutine(DonutsAnimations());
        StartCoroutine(StarsAnimations());

        // Needs StateSettings to have found its AudioController in Start before this page is first
        // enabled.
        victorySound.volume = StateSettings.InstanceSettings.audioController.soundVolume;
        victorySound.Play();
    }

    IEnumerator StarsAnimations()
    {
        for (int i = 0; i < Stars.Length; i++)
        {
            yield return new WaitForSeconds(0.3f);
            // ScaleMe is turned on as the 0.8 s tween begins, not after it ends.
            iTween.ScaleTo(Stars[i], Vector3.one, 0.8f);
            Stars[i].GetComponent<ScaleMe>().enabled = true;

        }
    }

    IEnumerator Animation()
    {
        yield return null;
    }

    // Animation of page
    IEnumerator DonutsAnimations()
    {
        for (int i = 0; i < Donuts.Length; i++)
        {
            Donuts[i].gameObject.SetActive(true);
            iTween.MoveFrom(Donuts[i].gameObject, iTween.Hash("position", Donuts[i].transform.position - Vector3.down * 10, "time", 1.0f));
            yield return new WaitForSeconds(0.5f);
        }
    }

    void Update()
    {

    }

    // Call when play button is clicked
    public void OnClickPlay()
    {
        Debug.Log("OnClickPlay");
        StatePlay.CurrentLevel = CurrentLevelPlayed;
        StateMachine.Instance.SetState(StateMachine.STATE.PLAY);
    }

    // Call when level button is clicked
    public void OnClickLevel()
    {
        Debug.Log("OnClickLevel");
        StateMachine.Instance.SetState(StateMachine.STATE.LEVEL);
    }
}
