// Stand-in for the engine's UnityEngine.EventSystems.PointerEventData: a pointer event's data.
namespace UnityEngine.EventSystems {
    public class PointerEventData : BaseEventData {
        /// <summary>Pointer movement since the last event, in screen pixels.</summary>
        public Vector2 delta { get; set; }
    }
}
