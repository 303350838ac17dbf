/*
 * Exposes named feature switches read from the game config by their id strings. A flag counts as
 * on only when the config handler exists, the flag is found, it is enabled, and it either has no
 * requirement or the current profile exists and meets that requirement.
 */
using UnityEngine;
using com.torvinex.pangolin.config;
using Logic.Requirements;

public static class FeatureFlags {
    private const string TransformationsFlag = "feature-transformations";
    private const string BossesFlag = "feature-bosses";
    private const string RivalsFlag = "feature-rivals";
    private const string VideoAdsFlag = "feature-videoads";
    private const string RandomLoadingScreensFlag = "feature-randomloadingscreens";
    private const string RecoveryCodeFlag = "feature-recoverycodes";
    private const string LiveEventsFlag = "feature-live-events";
    private const string FuelSoftCapFlag = "feature-fuelsoftcap";
    private const string TopLeaderboardFlag = "feature-topleaderboard";
    private const string MonotonicClockFlag = "feature-monotonic-clock";
    private const string CrewsFlag = "feature-crews";
    private const string ExternalPromotedIAPFlag = "feature-externalPromotedIAP";
    private const string UnityAdsInsteadOfFyberFlag = "feature-unityads-instead-of-fyber";

    public static bool Transformations { get { return CheckFlag(TransformationsFlag); } }
    public static bool Bosses { get { return CheckFlag(BossesFlag); } }
    public static bool Rivals { get { return CheckFlag(RivalsFlag); } }
    public static bool VideoAds { get { return CheckFlag(VideoAdsFlag); } }
    public static bool UnityAdsInsteadOfFyber { get { return CheckFlag(UnityAdsInsteadOfFyberFlag); } }
    public static bool RandomLoadingScreens { get { return CheckFlag(RandomLoadingScreensFlag); } }
    public static bool AnimatedLeaderboard { get { return CheckFlag("feature-animated-leaderboard"); } }
    public static bool RecoveryCodes { get { return CheckFlag(RecoveryCodeFlag); } }
    public static bool LiveEvents { get { return CheckFlag(LiveEventsFlag); } }
    public static bool FuelSoftCap { get { return CheckFlag(FuelSoftCapFlag); } }
    public static bool TopLeaderboard { get { return CheckFlag(TopLeaderboardFlag); } }
    public static bool MonotonicClock { get { return CheckFlag(MonotonicClockFlag); } }
    public static bool RateGameInstant { get { return CheckFlag("feature-rategameinstant");} }
    public static bool Crews { get { return CheckFlag(CrewsFlag); } }
    public static bool ExternalPromotedIAP { get { return CheckFlag(ExternalPromotedIAPFlag); } }
    public static bool RaceBoosts { get { return CheckFlag("feature-raceboosts"); } } 

    public static bool CheckFlag(string flagId) {
        // Before the config handler exists, every flag reads as off.
        if (GameConfigHandler.Instance == null) return false;
        var flag = GameConfigHandler.Instance.Data.GetFeatureFlagDatabaseById(flagId);
        return CheckFlag(flag);
    }

    public static bool CheckFlag(FeatureFlag flag) {
        if (flag == null) return false;
        var isEnabled = flag.enabled;
        // The requirement is checked only for enabled flags. Without a loaded profile, a flag that
        // has a requirement reads as off.
        if (isEnabled && flag.requirement != null) {
            var player = App.Instance.Profile;
            isEnabled = (player != null && Requirements.IsValid(flag.requirement, player));
        }
        return isEnabled;
    }

}
