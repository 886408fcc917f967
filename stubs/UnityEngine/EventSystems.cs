// Stand-in for the Unity engine's event system: the pointer events that the host hands to UI scripts.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        /// <summary>
        /// How far the pointer moved since the last event, in pixels.
        /// </summary>
        public Vector2 delta { get; set; }
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
