// Stand-in for the engine's UnityEngine.EventSystems handler interfaces (drag events).
namespace UnityEngine.EventSystems {
    public interface IEventSystemHandler {
    }

    public interface IBeginDragHandler : IEventSystemHandler {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler {
        void OnEndDrag(PointerEventData eventData);
    }
}
