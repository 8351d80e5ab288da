// Stand-in for the Unity engine: UnityEngine.EventSystems (pointer event data and handler interfaces).
// No input module: the host delivers a pointer event by calling the handler interfaces itself.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        // The enabled event system, if the scene has one.
        public static EventSystem current { get; private set; }
        void OnEnable() { current = this; }
        void OnDisable() { if (current == this) current = null; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
}
