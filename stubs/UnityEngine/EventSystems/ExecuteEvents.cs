// Stand-in for the engine's UnityEngine.EventSystems.ExecuteEvents: sends an event to the handlers on objects.
using System.Collections.Generic;

namespace UnityEngine.EventSystems {
    public static class ExecuteEvents {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IBeginDragHandler> beginDragHandler {
            get { return (handler, eventData) => handler.OnBeginDrag((PointerEventData)eventData); }
        }

        public static EventFunction<IDragHandler> dragHandler {
            get { return (handler, eventData) => handler.OnDrag((PointerEventData)eventData); }
        }

        public static EventFunction<IEndDragHandler> endDragHandler {
            get { return (handler, eventData) => handler.OnEndDrag((PointerEventData)eventData); }
        }

        /// <summary>
        /// Walks from root up through its parents and runs the event on the first object that has an
        /// active handler of type T; returns that object, or null when none handled it.
        /// </summary>
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler {
            if (root == null) {
                return null;
            }
            for (Transform t = root.transform; t != null; t = t.parent) {
                if (Execute(t.gameObject, eventData, callbackFunction)) {
                    return t.gameObject;
                }
            }
            return null;
        }

        private static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler {
            List<T> handlers = new List<T>();
            foreach (Component component in target.GetComponents<Component>()) {
                if (component is T handler && (!(component is Behaviour behaviour) || behaviour.isActiveAndEnabled)) {
                    handlers.Add(handler);
                }
            }
            foreach (T handler in handlers) {
                functor(handler, eventData);
            }
            return handlers.Count > 0;
        }
    }
}
