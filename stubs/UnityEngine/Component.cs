// Stand-in for the engine's UnityEngine.Component: a part of a GameObject.
using System;

namespace UnityEngine {
    public class Component : Object {
        private GameObject _gameObject;

        internal virtual void Attach(GameObject owner) {
            _gameObject = owner;
        }

        public GameObject gameObject {
            get { return _gameObject; }
        }

        public Transform transform {
            get { return _gameObject.transform; }
        }

        public T GetComponent<T>() {
            return _gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>() {
            return _gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>() {
            return _gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>() {
            return _gameObject.GetComponentsInChildren<T>();
        }

        public T GetComponentInParent<T>() {
            return _gameObject.GetComponentInParent<T>();
        }
    }
}
