// Stand-in for the engine's UnityEngine.TextAsset: the bytes of a file under Resources/.
using System.Text;

namespace UnityEngine {
    public class TextAsset : Object {
        private readonly byte[] _bytes;

        internal TextAsset(string name, byte[] bytes) {
            this.name = name;
            _bytes = bytes;
        }

        public byte[] bytes {
            get { return _bytes; }
        }

        public string text {
            get { return Encoding.UTF8.GetString(_bytes); }
        }
    }
}
