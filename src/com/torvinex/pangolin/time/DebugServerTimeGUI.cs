/*
 * Debug overlay that shows which server time implementation is active and its current time. Show
 * looks for an existing instance and creates one persistent GameObject with this component if none
 * is found. Hide destroys that object.
 */
using UnityEngine;

namespace com.torvinex.pangolin.time
{
    public class DebugServerTimeGUI : MonoBehaviour
    {
        private static DebugServerTimeGUI instance;

        private static DebugServerTimeGUI GetInstance()
        {
            if (!instance)
            {
                instance = FindObjectOfType<DebugServerTimeGUI>();
            }
            return instance;
        }

        public static void Show()
        {
            var inst = GetInstance();
            if (!inst)
            {
                inst = new GameObject("Debug Server Time GUI", typeof (DebugServerTimeGUI)).GetComponent<DebugServerTimeGUI>();
                DontDestroyOnLoad(inst.gameObject);
            }
        }

        public static void Hide()
        {
            var inst = GetInstance();
            if (inst)
            {
                Destroy(inst.gameObject);
            }
        }

        private void OnGUI()
        {
            // Draws in the right half of the screen, between 5/8 and 6/8 of its height; on a
            // 1080×1920 screen that is x 540 to 1080 and y 1200 to 1440.
            GUILayout.BeginArea(Rect.MinMaxRect(Screen.width/2, Screen.height*5/8, Screen.width, Screen.height*6/8), GUIContent.none, "box");
            GUILayout.Label(ServerTime.Instance.GetType().Name + ": " + ServerTime.Instance.GetCurrentTime());
            GUILayout.EndArea();
        }
    }
}
