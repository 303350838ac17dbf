// Stand-in for the ad SDK's UnityEngine.Advertisements.Advertisement: serves no ads (every show ends Failed), unless
// a test's own call makes the next show end Finished.
namespace UnityEngine.Advertisements {
    public static class Advertisement {
        private static bool _finishNextShow;

        public static bool isInitialized { get; private set; }

        /// <summary>No ad is ever showing: a show ends at once.</summary>
        public static bool isShowing {
            get { return false; }
        }

        public static void Initialize(string gameId) {
            isInitialized = true;
        }

        /// <summary>Once initialized the service answers ready for any zone; the show then serves nothing.</summary>
        public static bool IsReady(string placementId) {
            return isInitialized;
        }

        /// <summary>No ad is served, so the result is Failed at once; after FinishNextShowForTest, Finished once.</summary>
        public static void Show(string placementId, ShowOptions showOptions) {
            ShowResult result = _finishNextShow ? ShowResult.Finished : ShowResult.Failed;
            _finishNextShow = false;
            if (showOptions != null && showOptions.resultCallback != null) {
                showOptions.resultCallback(result);
            }
        }

        /// <summary>For tests: the next Show ends Finished, as if the player watched the whole ad.</summary>
        public static void FinishNextShowForTest() {
            _finishNextShow = true;
        }
    }
}
