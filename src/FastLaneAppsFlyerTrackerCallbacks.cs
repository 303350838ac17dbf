using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// Handles the attribution service's conversion data for the first install and the links that open the app.
/// </summary>
public static class FastLaneAppsFlyerTrackerCallbacks
{
	private const string FirstInstallConversionDataKey = "APPS_FLYER_FIRST_INSTALL_CONVERSION_DATA";

	/// <summary>
	/// Only the first conversion data is kept. Its af_dp deep link goes to the app's listener, or is
	/// buffered until there is one. Data that does not parse is logged and dropped.
	/// </summary>
	public static void RespondToFirstTimeInstallDeepLink(string conversionData)
	{
		if (PlayerPrefs.HasKey(FirstInstallConversionDataKey))
		{
			return;
		}

		Dictionary<string, object> data;
		try
		{
			data = JsonReader.Deserialize<Dictionary<string, object>>(conversionData);
		}
		catch (Exception e)
		{
			Debug.LogWarning("AppsFlyer: conversion data does not parse: " + e.Message);
			return;
		}
		PlayerPrefs.SetString(FirstInstallConversionDataKey, conversionData);

		object deepLink;
		if (data != null && data.TryGetValue("af_dp", out deepLink) && deepLink != null)
		{
			RespondToAppOpenDeepLink(deepLink.ToString());
		}
	}

	/// <summary>
	/// A deep link goes to the app's listener, or is buffered until there is one.
	/// </summary>
	public static void RespondToAppOpenDeepLink(string link)
	{
		if (AppsFlyerUtils.OnDeepLinkAttributionRecieved != null)
		{
			AppsFlyerUtils.OnDeepLinkAttributionRecieved(link);
		}
		else
		{
			AppsFlyerUtils.DeepLinkAttributionReferences.Add(link);
		}
	}
}
