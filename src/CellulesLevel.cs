/*
 * Drives one cell of a level grid. It shows a played or empty look depending on a win flag, and a
 * click starts that cell's level through the shared play state and state machine.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;




public class CellulesLevel : MonoBehaviour
{
   public GameObject empty;
   public GameObject played;
   public GameObject star0, star1, star2;
   public int index;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Refresh(int Level, bool win)
    {
        // Exactly one of the two looks is active after each call.
        if (win)
        {
            played.SetActive(true);
            empty.SetActive(false);
        }
        else
        {
            played.SetActive(false);
            empty.SetActive(true);
        }
    }
    public void OnClickPlay()
    {
        // The index is stored before SetState, so code run during the switch to PLAY can read the
        // chosen level.
        StatePlay.CurrentLevel = index;
        StateMachine.Instance.SetState(StateMachine.STATE.PLAY);

    }
}
