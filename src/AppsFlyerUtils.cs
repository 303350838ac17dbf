/*
 * Start logs the device's AppsFlyer id and passes the two deep-link handlers to AppsFlyer.init.
 * Each Track method builds an event name and string values, and TrackEvent only writes them to the
 * Unity log as comma-joined key=value pairs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's side of install attribution: tracked events are logged, deep links that arrive
/// before anyone listens are buffered in DeepLinkAttributionReferences.
/// </summary>
public static class AppsFlyerUtils
{
	public static readonly List<string> DeepLinkAttributionReferences = new List<string>();

	public static Action<string> OnDeepLinkAttributionRecieved;

	public static void Start()
	{
		Debug.Log("AppsFlyer: started, id '" + AppsFlyer.getAppsFlyerId() + "'");
		AppsFlyer.init(FastLaneAppsFlyerTrackerCallbacks.RespondToFirstTimeInstallDeepLink, FastLaneAppsFlyerTrackerCallbacks.RespondToAppOpenDeepLink);
	}

	public static void TrackFirstPayment(string sku)
	{
		TrackEvent("first_purchase", new Dictionary<string, string> { { "af_content_id", sku } });
	}

	public static void TrackPayment(Dictionary<string, string> payload)
	{
		TrackEvent("af_purchase", payload);
	}

	public static void TrackLevelUp(int level)
	{
		TrackEvent("af_level_achieved", new Dictionary<string, string> { { "af_level", level.ToString() } });
	}

	public static void TrackVideoView()
	{
		TrackEvent("video_view", new Dictionary<string, string>());
	}

	public static void TrackInterstitialView()
	{
		TrackEvent("interstitial_view", new Dictionary<string, string>());
	}

	/// <summary>
	/// Example: TrackLevelUp(5) logs "AppsFlyer: af_level_achieved af_level=5"; an empty dictionary
	/// leaves only a trailing space after the name.
	/// </summary>
	private static void TrackEvent(string name, Dictionary<string, string> values)
	{
		List<string> parts = new List<string>();
		foreach (KeyValuePair<string, string> pair in values)
		{
			parts.Add(pair.Key + "=" + pair.Value);
		}
		Debug.Log("AppsFlyer: " + name + " " + string.Join(", ", parts.ToArray()));
	}
}
