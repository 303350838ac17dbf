// Stand-in for the engine's UnityEngine.Rect: a 2D rectangle.
namespace UnityEngine {
    public struct Rect {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax) {
            return new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
        }

        public Vector2 center {
            get { return new Vector2(x + width / 2f, y + height / 2f); }
            set {
                x = value.x - width / 2f;
                y = value.y - height / 2f;
            }
        }

        public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
    }
}
