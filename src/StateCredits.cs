/*
 * Plays the credits page entrance, and the button sends the player back to the title.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StateCredits : Process
{
    public GameObject UpperFrame;
    public GameObject MidFrames;
    public GameObject[] elems;

    // Start is called before the first frame update
    void Start()
    {
        // Runs from Start, so the entrance plays only on the first activation; later SetState
        // switches leave the elements as they already are.
        UpperFrame.SetActive(false);
        MidFrames.SetActive(false);

        for (int i = 0; i < elems.Length; i++)
        {
            elems[i].SetActive(false);
        }

        StartCoroutine(DonutsAnimations());
    }

    // Update is called once per frame
    void Update()
    {
    }

    // Animation of the page
    IEnumerator DonutsAnimations()
    {
        UpperFrame.SetActive(true);
        iTween.MoveFrom(UpperFrame, iTween.Hash("position", UpperFrame.transform.position - Vector3.down * 10, "time", 1.0f));
        MidFrames.SetActive(true);
        iTween.MoveFrom(MidFrames, iTween.Hash("position", MidFrames.transform.position - Vector3.down * 10, "time", 1.0f));

        for (int i = 0; i < elems.Length; i++)
        {
            // The wait comes before each reveal, so elements appear 0.2 s apart, each dropping 10
            // units over 1 second after the two frames start their own drop.
            yield return new WaitForSeconds(0.2f);
            elems[i].gameObject.SetActive(true);

            iTween.MoveFrom(elems[i].gameObject, iTween.Hash("position", elems[i].transform.position - Vector3.down * 10, "time", 1.0f));
        }

        yield return null;
    }

    public void OnClickTitle()
    {
        StateMachine.Instance.SetState(StateMachine.STATE.TITLE);
    }
}
