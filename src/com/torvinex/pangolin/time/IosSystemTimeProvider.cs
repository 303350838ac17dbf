/*
 * iOS clock source that forwards both calls to native functions linked into the app. The
 * "__Internal" name tells P/Invoke to look them up in the main executable rather than in a
 * separate library.
 */
using System.Runtime.InteropServices;
using com.torvinex.servertime;

namespace com.torvinex.pangolin.time {
    public class IosSystemTimeProvider : ISystemTimeProvider {
        [DllImport("__Internal")]
        private static extern long TorviNex_GetMonotonicTime();

        [DllImport("__Internal")]
        private static extern long TorviNex_GetBootTime();

        public long GetMonotonicTime() {
            return TorviNex_GetMonotonicTime();
        }

        public long GetBootTime() {
            return TorviNex_GetBootTime();
        }
    }
}
