// Stand-in for the engine's UnityEngine.Behaviour: a component that can be enabled and disabled.
namespace UnityEngine {
    public class Behaviour : Component {
        private bool _enabled = true;

        internal bool EnabledFlag {
            get { return _enabled; }
        }

        public bool enabled {
            get { return _enabled; }
            set {
                if (_enabled == value) {
                    return;
                }
                _enabled = value;
                EngineLoop.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled {
            get { return _enabled && gameObject != null && gameObject.activeInHierarchy; }
        }
    }
}
