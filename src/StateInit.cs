/*
 * Opening screen. Start begins the looping music once, and each enable hides the titles and caps
 * and then drops them in from 10 units above. A second coroutine switches to the title state after
 * 3 seconds, which deactivates this object through the state machine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StateInit : Process
{
    public GameObject TitleLogo;
    public GameObject Title1;
    public GameObject Title2;
    public GameObject[] Caps;
    public AudioSource loopMusic;

    // Start the looping music
    void Start()
    {
        Debug.Log(Data.Instance.CurrentLevel);
        // Reads StateSettings.InstanceSettings, so the settings object must already have run its
        // Awake and Start.
        loopMusic.volume = StateSettings.InstanceSettings.audioController.musicVolume;
        loopMusic.Play();
    }

    // Call when this gameobject is instantiated
    void OnEnable()
    {
        for (int i = 0; i < Caps.Length; i++)
        {
            Caps[i].gameObject.SetActive(false);
        }

        TitleLogo.SetActive(false);
        Title1.SetActive(false);
        Title2.SetActive(false);
        StartCoroutine(TitleAnimation());
        // Both coroutines run side by side. The switch after 3 s deactivates this object, which
        // also stops any of its coroutines that are still running.
        StartCoroutine(OnClickStart());
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator TitleAnimation()
    {
        Title2.SetActive(true);
        iTween.MoveFrom(Title2, iTween.Hash("position", Title2.transform.position - Vector3.down * 10, "time", 1.0f));
        yield return new WaitForSeconds(0.1f);
        Title1.SetActive(true);
        iTween.MoveFrom(Title1, iTween.Hash("position", Title1.transform.position - Vector3.down * 10, "time", 1.0f));
        yield return new WaitForSeconds(0.1f);
        TitleLogo.SetActive(true);
        iTween.MoveFrom(TitleLogo, iTween.Hash("position", TitleLogo.transform.position - Vector3.down * 10, "time", 1.0f));
        yield return new WaitForSeconds(0.1f);

        // The caps are all released in the same frame, after the three titles have come in 0.1 s
        // apart.
        for (int i = 0; i < Caps.Length; i++)
        {
            Caps[i].gameObject.SetActive(true);
            iTween.MoveFrom(Caps[i].gameObject, iTween.Hash("position", Caps[i].transform.position - Vector3.down * 10, "time", 1.0f));
        }
    }

    IEnumerator OnClickStart()
    {
        yield return new WaitForSeconds(3);
        StateMachine.Instance.SetState(StateMachine.STATE.TITLE);
    }
}
