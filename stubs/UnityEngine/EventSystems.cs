// Stand-in for Unity's UnityEngine.EventSystems: the EventSystem component and the pointer event data that
// UI event handlers receive.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public bool IsPointerMoving() => delta.x != 0f || delta.y != 0f;
    }
}
