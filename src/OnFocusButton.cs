/*
 * Pulses the object's scale while the pointer is over it, and restores the scale captured at Start
 * when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OnFocusButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public float center = 0.7f;
    public float size = 0.1f;
    public float speed = 2; 


    private bool IsScale = false;
    Vector3 initScale;
    public void OnPointerEnter(PointerEventData eventData)
    {
        IsScale = true;
        Debug.Log(eventData.pointerEnter.gameObject.name);
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        IsScale = false;
        this.transform.localScale = initScale;
        Debug.Log(eventData.pointerEnter.gameObject.name);
    }
    void Start()
    {
        initScale = this.transform.localScale;
    }

    void FixedUpdate()
    {
        if (IsScale)
        {
            // The scale is absolute, not relative to initScale: the defaults swing it between 0.65
            // and 0.75, with a period of about 3.1 seconds at speed 2.
            float sin = Mathf.Sin(Time.time * speed) * 0.5f * size + center;
            this.transform.localScale = new Vector3(sin, sin, sin);
        }
    }
}
