// Stand-in for the ad SDK's UnityEngine.Advertisements.Advertisement: serves no ads.
namespace UnityEngine.Advertisements {
    public static class Advertisement {
        public static bool isInitialized { get; private set; }

        /// <summary>No ad is ever showing.</summary>
        public static bool isShowing {
            get { return false; }
        }

        public static void Initialize(string gameId) {
            isInitialized = true;
        }

        /// <summary>No zone ever has an ad ready.</summary>
        public static bool IsReady(string placementId) {
            return false;
        }

        /// <summary>No ad is served, so the result is Failed at once.</summary>
        public static void Show(string placementId, ShowOptions showOptions) {
            if (showOptions != null && showOptions.resultCallback != null) {
                showOptions.resultCallback(ShowResult.Failed);
            }
        }
    }
}
