/*
 * Shows the collection page. Each time it is enabled it reveals four of the child caps and slides
 * the frame, logo and cancel button into place, and its button returns to the title state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StateCollection : Process
{
    CapsToReveal[] capsToReveal;
    public GameObject Logo;
    public GameObject Cancel;
    public GameObject Frame;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
        capsToReveal = GetComponentsInChildren<CapsToReveal>();

        // Needs at least six CapsToReveal children; only indices 0, 1, 2 and 5 are revealed here,
        // and the others keep whatever state they had.
        capsToReveal[0].SetReveal(true);
        capsToReveal[1].SetReveal(true);
        capsToReveal[2].SetReveal(true);
        capsToReveal[5].SetReveal(true);

        Cancel.SetActive(false);
        Logo.SetActive(false);
        Frame.SetActive(false);

        StartCoroutine(CollectionAnimation());
    }

    // Animations of the collection page
    IEnumerator CollectionAnimation()
    {
        Frame.SetActive(true);
        // Subtracting Vector3.down * 10 starts each object 10 units above its place, and all three
        // fall in together over 2 seconds.
        iTween.MoveFrom(Frame, iTween.Hash("position", Frame.transform.position - Vector3.down * 10, "time", 2.0f));
        Logo.SetActive(true);
        iTween.MoveFrom(Logo, iTween.Hash("position", Logo.transform.position - Vector3.down * 10, "time", 2.0f));
        Cancel.SetActive(true);
        iTween.MoveFrom(Cancel, iTween.Hash("position", Cancel.transform.position - Vector3.down * 10, "time", 2.0f));

        yield return new WaitForSeconds(0.2f);
    }

    public void OnClickTitle()
    {
        StateMachine.Instance.SetState(StateMachine.STATE.TITLE);
    }
}
