/*
 * Reads Android's clocks through Java interop. elapsedRealtime gives the milliseconds since boot,
 * including deep sleep, and the boot time is the wall clock minus that value. For example, a wall
 * clock of 9,000,000 ms minus 2,500,000 ms since boot gives 6,500,000.
 */
using com.torvinex.servertime;
using UnityEngine;

namespace com.torvinex.pangolin.time {
    public class AndroidSystemTimeProvider : ISystemTimeProvider {
        private AndroidJavaClass systemClockClass;
        private AndroidJavaClass systemClass;

        public AndroidSystemTimeProvider() {
            systemClockClass = new AndroidJavaClass("android.os.SystemClock");
            systemClass = new AndroidJavaClass("java.lang.System");
        }

        public long GetMonotonicTime() {
            return systemClockClass.CallStatic<long>("elapsedRealtime");
        }

        public long GetBootTime() {
            long systemTime = systemClass.CallStatic<long>("currentTimeMillis");
            long monotonicTime = systemClockClass.CallStatic<long>("elapsedRealtime");
            long bootTime = systemTime - monotonicTime;
            return bootTime;
        }
    }
}
