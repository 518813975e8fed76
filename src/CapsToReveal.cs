/*
 * Switches between two objects, showing caps when revealed and unknown otherwise, with isReveal
 * kept in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class CapsToReveal : MonoBehaviour
{
    public bool isReveal;
    public GameObject caps;
    [SerializeField]
    GameObject unknown;

    public void SetReveal(bool state)
    {
        isReveal = state;
        caps.SetActive(state);
        unknown.SetActive(!state);
    }
}
