// Stand-in for the engine's UnityEngine.EventSystems.UIBehaviour: the base of the UI components.
namespace UnityEngine.EventSystems {
    public abstract class UIBehaviour : MonoBehaviour {
        protected virtual void Awake() {
        }

        protected virtual void OnEnable() {
        }

        protected virtual void Start() {
        }

        protected virtual void OnRectTransformDimensionsChange() {
        }
    }
}
