// Stand-in for the engine's UnityEngine.EventSystems.BaseEventData: the data passed to event handlers.
namespace UnityEngine.EventSystems {
    public class BaseEventData {
    }
}
