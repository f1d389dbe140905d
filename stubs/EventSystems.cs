// Stand-in for Unity's event system and UI.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Built here with no arguments, while Unity's PointerEventData constructor needs an
    /// EventSystem.
    /// </summary>
    public class PointerEventData
    {
        public Vector3 position;
        public GameObject pointerDrag;
    }

    public interface IBeginDragHandler { void OnBeginDrag (PointerEventData eventData); }
    public interface IDragHandler { void OnDrag (PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag (PointerEventData eventData); }
    public interface IDropHandler { void OnDrop (PointerEventData eventData); }
    public interface IPointerEnterHandler { void OnPointerEnter (PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class LayoutElement : Component
    {
        public float preferredWidth, preferredHeight, flexibleWidth, flexibleHeight;
    }
}
