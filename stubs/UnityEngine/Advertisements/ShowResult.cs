// Stand-in for the ad SDK's UnityEngine.Advertisements.ShowResult: how a shown ad ended.
namespace UnityEngine.Advertisements {
    public enum ShowResult {
        Failed,
        Skipped,
        Finished
    }
}
