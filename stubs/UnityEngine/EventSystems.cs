// Stand-in for UnityEngine.EventSystems: the pointer handlers and their event data, which the host
// delivers.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Only three of Unity's many pointer event members are kept here.
    /// </summary>
    public class PointerEventData
    {
        public GameObject pointerEnter;
        public GameObject pointerDrag;
        public Vector2 position;
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler
    {
        void OnDrop(PointerEventData eventData);
    }
}
