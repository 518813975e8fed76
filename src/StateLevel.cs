using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;


/// <summary>
/// Level map; InstanceStateLevel lets StatePlay refresh a cell after a victory.
/// </summary>
public class StateLevel : Process
{
    public CellulesLevel cellulesPrefab;
    public Transform celluleContent;

    public static StateLevel InstanceStateLevel;

    public GameObject[] Levels;
    public GameObject[] Donuts;
    public GameObject Title;
    public GameObject Cancel;

    public CellulesLevel[] cells;

    void Awake()
    {
        InstanceStateLevel = this;
    }

    // Instantiate levels graphics on the level map
    void Start()
    {

        foreach (Transform child in celluleContent)
        {
            // Destroy is deferred, so the old cell is hidden now to keep it out of cells below.
            child.gameObject.SetActive(false);
            Destroy(child.gameObject);
        }

        // Always builds nine cells with indices 0 to 8, so StatePlay.CurrentLevel must stay within
        // that range for cells lookups.
        for (int i = 0; i < 9; i++)
        {
            var cell = Instantiate(cellulesPrefab, celluleContent);
            cell.index = i;
            // Cells start with false and are set to true only through StatePlay.OnClickVictory.
            cell.Refresh(i, false);
        }

        // cells is filled only in Start, so it stays null until this object has been active once.
        cells = celluleContent.GetComponentsInChildren<CellulesLevel>();
    }

    // Do animation of the level map and donuts
    void OnEnable()
    {
        for (int i = 0; i < Levels.Length; i++)
        {
            Levels[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < Donuts.Length; i++)
        {
            Donuts[i].gameObject.SetActive(false);
        }

        Title.SetActive(false);
        Cancel.SetActive(false);
        StartCoroutine(LevelsAnimation());
        StartCoroutine(DonutsAnimation());
    }

    // Animation of the level map
    IEnumerator LevelsAnimation()
    {
        for (int i = 0; i < Levels.Length; i++)
        {
            yield return new WaitForSeconds(0.1f);
            Levels[i].SetActive(true);
            iTween.ScaleFrom(Levels[i].gameObject, Vector3.zero, 0.5f);
        }

        Cancel.SetActive(true);
        iTween.MoveFrom(Cancel, iTween.Hash("position", Cancel.transform.position - Vector3.down * 10, "time", 1.0f));

        Title.SetActive(true);
        iTween.MoveFrom(Title, iTween.Hash("position", Title.transform.position - Vector3.down * 10, "time", 1.0f));
    }

    // Animation of donuts
    IEnumerator DonutsAnimation()
    {
        for (int i = 0; i < Donuts.Length; i++)
        {
            // Each donut waits half a second, so they appear more slowly than the level buttons.
            yield return new WaitForSeconds(0.5f);
            Donuts[i].SetActive(true);
            iTween.MoveFrom(Donuts[i], iTween.Hash("position", Donuts[i].transform.position - Vector3.down * 10, "time", 0.6f));
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    // Call when play button is clicked
    public void OnClickPlay()
    {
        StateMachine.Instance.SetState(StateMachine.STATE.PLAY);
    }

    // Call when cancel button is clicked
    public void OnClickMenu()
    {
        StateMachine.Instance.SetState(StateMachine.STATE.MENU);
    }
}
