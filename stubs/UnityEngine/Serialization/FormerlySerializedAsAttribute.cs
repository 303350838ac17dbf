// Stand-in for the engine's UnityEngine.Serialization.FormerlySerializedAsAttribute: a marker.
using System;

namespace UnityEngine.Serialization {
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute {
        public FormerlySerializedAsAttribute(string oldName) {
            this.oldName = oldName;
        }

        public string oldName { get; }
    }
}
