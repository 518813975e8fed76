using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StateMenu : Process
{
    public GameObject[] Menus;
    public GameObject Cancel;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    // Animation of the page
    void OnEnable()
    {
        for (int i = 0; i < Menus.Length; i++)
        {
            Menus[i].SetActive(false);
        }

        Cancel.SetActive(false);
        StartCoroutine(MenuAnimation());
    }

    IEnumerator MenuAnimation()
    {
        for (int i = 0; i < Menus.Length; i++)
        {
            yield return new WaitForSeconds(0.1f);
            Menus[i].SetActive(true);
            // Scales each button up from zero, 0.1 s apart, and shows Cancel only after all of
            // them.
            iTween.ScaleFrom(Menus[i].gameObject, Vector3.zero, 0.5f);
        }

        Cancel.SetActive(true);
        iTween.MoveFrom(Cancel, iTween.Hash("position", Cancel.transform.position - Vector3.down * 10, "time", 1.0f));
    }

    // Call when play button is clicked
    public void OnClickLevel()
    {
        StateMachine.Instance.SetState(StateMachine.STATE.LEVEL);
    }

    // Call when cancel button is clicked
    public void OnClickTitle()
    {
        StateMachine.Instance.SetState(StateMachine.STATE.TITLE);
    }
}
