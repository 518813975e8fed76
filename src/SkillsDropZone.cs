using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SkillsDropZone : MonoBehaviour, IDropHandler
{
    /// <summary>
    /// This zone becomes the card's new parent when the drag ends; drags without a DraggableSkill
    /// are ignored.
    /// </summary>
    public void OnDrop(PointerEventData eventData)
    {
        Debug.Log("OnDrop");

        var skill = eventData.pointerDrag.GetComponent<DraggableSkill>();
        if (skill != null)
        {
            Debug.Log("SKILL TROUVE");
            skill.ParentToReturnTo = this.transform;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
