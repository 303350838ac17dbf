/*
 * Adapts the Unity Ads SDK to IAds. Each ad type maps to a zone name taken from game config.
 * Availability and playback are gated first by the VideoAds feature flag and then by SDK
 * initialization. Before each show, PlayAd stores the requested type in _currentAdType. The
 * asynchronous show callback reads that field to tag the result it fires through OnAdResult.
 */
using UnityEngine.Advertisements;
using UnityEngine;
using SpaceApe.Logger;

public class AddImplementation_UnityAds : IAds
{
    /// <summary>
    /// Fires once per completed show result, with the ad type and the outcome.
    /// </summary>
    private readonly Command<AdsType, AdsResult> _OnAdResult = new Command<AdsType, AdsResult>();

    /// <summary>
    /// Overwritten by PlayAd before each show. If a second ad is requested before the first result
    /// arrives, both results carry the later type.
    /// </summary>
    private AdsType _currentAdType = AdsType.RewardedVideo;

    public AddImplementation_UnityAds()
    {

    }

    public void Init(IPangolinCoroutineRunner coroutineRunner)
    {
        Advertisement.Initialize(GetGameId());
    }

    private static string GetGameId()
    {
        return "YOUR_UNITY_ADS_GAME_ID";
    }

    public void Cleanup()
    {

    }

    public bool HasAdAvailable(AdsType type)
    {
        if (!FeatureFlags.VideoAds)
            return false;

        if (!Advertisement.isInitialized)
            return false;

        // For a type with no zone this is an empty string, which is passed to IsReady as is.
        var zone = GetZoneForAdType(type);

        return Advertisement.IsReady(zone);
    }

    /// <summary>
    /// Returns an empty string for any type other than RewardedVideo or Interstitial; PlayAd treats
    /// that as unsupported and logs an error.
    /// </summary>
    private static string GetZoneForAdType(AdsType type)
    {
        switch (type)
        {
            case AdsType.RewardedVideo:
                return GameConfigHandler.Instance.VideoAdConstants.UnityAdsRewardedVideoZoneName;

            case AdsType.Interstitial:
                return GameConfigHandler.Instance.VideoAdConstants.UnityAdsInterstitialZoneName;

            default:
                break;
        }

        return string.Empty;
    }

    public bool PlayAd(AdsType type)
    {
        if (!FeatureFlags.VideoAds)
            return false;

        if (Advertisement.isInitialized)
        {
            string zone = GetZoneForAdType(type);

            if (!string.IsNullOrEmpty(zone))
            {
                // Stored before Show so that the callback, which arrives later, reports this type.
                _currentAdType = type;
                // Every supported type, Interstitial included, goes through this same show path.
                PlayRewardedVideo(zone);
            }
            else
            {
                Logger.ErrorCh("VideoAds", 14000, "Ad type '" + type + "' is not supported.");
            }
        }
        else
        {
            Logger.WarnCh("VideoAds", "VideoAds are not initialized.");
        }

        return false;
    }

    private bool PlayRewardedVideo(string zone)
    {
        bool isPlaying = false;

        var options = new ShowOptions();
        options.resultCallback += OnShowAdResultCallback;
        if (App.Instance.Profile != null)
        {
            // GetServerOrLocalClide is sent as gamerSid only when a profile exists.
            options.gamerSid = App.Instance.Profile.GetServerOrLocalClide();
        }

        // Readiness is checked again here; when the zone is not ready nothing is shown and no
        // result callback fires.
        if (Advertisement.IsReady(zone))
        {
            Advertisement.Show(zone, options);
            isPlaying = true;
        }

        return isPlaying;
    }

    /// <summary>
    /// Every result is reported with the type of the ad that was last requested to play.
    /// </summary>
    private void OnShowAdResultCallback(ShowResult result)
    {
        AdsType adType = _currentAdType;
        // Maps the SDK's three outcomes one-to-one onto AdsResult; any other value is only logged
        // and fires nothing.
        switch (result)
        {
            case ShowResult.Failed:
                OnAdResult.Fire(adType, AdsResult.Failed);
                break;
            case ShowResult.Skipped:
                OnAdResult.Fire(adType, AdsResult.Skipped);
                break;
            case ShowResult.Finished:
                OnAdResult.Fire(adType, AdsResult.Finished);
                break;
            default:
                Logger.WarnCh("VideoAds", "Unknown ad result type '" + result + "'.");
                break;
        }
    }

    public bool IsPlayingAd(AdsType type)
    {
        // Ignores type and returns true while any Unity ad is showing, provided the flag is on.
        return FeatureFlags.VideoAds && Advertisement.isShowing;
    }

    public Command<AdsType, AdsResult> OnAdResult
    {
        get
        {
            return _OnAdResult;
        }
    }
}
