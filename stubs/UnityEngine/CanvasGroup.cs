// Stand-in for the engine's UnityEngine.CanvasGroup: holds its alpha and interactable flag, draws nothing.
namespace UnityEngine {
    public class CanvasGroup : Behaviour {
        public float alpha { get; set; } = 1f;

        public bool interactable { get; set; } = true;
    }
}
