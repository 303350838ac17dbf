// Stand-in for the engine's UnityEngine.AndroidJavaClass: serves the few Java statics the game reads from .NET.
using System;

namespace UnityEngine {
    public class AndroidJavaClass {
        private readonly string _className;

        public AndroidJavaClass(string className) {
            _className = className;
        }

        /// <summary>
        /// Unlike the engine's, which hands the arguments to the Java method, this ignores them,
        /// and only the three members below answer.
        /// </summary>
        public T CallStatic<T>(string methodName, params object[] args) {
            return (T)Convert.ChangeType(Static(methodName), typeof(T));
        }

        public T GetStatic<T>(string fieldName) {
            return (T)Convert.ChangeType(Static(fieldName), typeof(T));
        }

        private object Static(string member) {
            switch (_className + "." + member) {
                case "android.os.SystemClock.elapsedRealtime":
                    // Milliseconds since the machine started.
                    return Environment.TickCount64;
                case "java.lang.System.currentTimeMillis":
                    return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                case "android.os.Build.MODEL":
                    return SystemInfo.deviceModel;
                default:
                    throw new Exception("java member not found: " + _className + "." + member);
            }
        }
    }
}
