/*
 * Switches between screens by activating only the Process objects whose State matches the
 * requested one; each screen then reacts in its own OnEnable and OnDisable.
 */
using System.Collections.Generic;
using UnityEngine;

public class StateMachine : MonoBehaviour
{
    public enum STATE
    {
        INIT = 0,
        TITLE,
        SETTINGS,
        COLLECTION,
        CREDITS,
        MENU,
        LEVEL,
        PLAY,
        VICTORY,
        FAIL,
        SKILL,
        COUNT,
        INVALID
    }

    public int indexLevel;              // Level's index
    private STATE currentState;
    public List<Process> ProcessList;
    public static StateMachine Instance;
    public int CurrentLevel;                // Current status in the level
    public void SetState(STATE newState)
    {
        currentState = newState;

        foreach (Process process in ProcessList)
        {
            process.gameObject.SetActive(process.State == currentState);
        }
    }

    void Awake()
    {
        // Instance is set before the first SetState, so screens enabled here can already call back
        // into it.
        Instance = this;
        SetState(STATE.INIT);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
