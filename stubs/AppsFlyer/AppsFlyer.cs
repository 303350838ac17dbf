// Stand-in for the attribution SDK: no tracking, nothing sent. Like the SDK it delivers to the app's callbacks the
// install's conversion data on the first start (the link that opened the app then is its deep link, af_dp) and each
// later link that opens the app. The id is fixed for this install run.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public static class AppsFlyer
{
    private const string InstalledKey = "AppsFlyer.installed";
    private static string _launchLink;
    private static Action<string> _onAppOpenAttribution;

    public static string getAppsFlyerId()
    {
        return string.Empty;
    }

    public static void init(Action<string> onConversionData, Action<string> onAppOpenAttribution)
    {
        _onAppOpenAttribution = onAppOpenAttribution;
        string link = _launchLink;
        _launchLink = null;
        if (!PlayerPrefs.HasKey(InstalledKey))
        {
            PlayerPrefs.SetInt(InstalledKey, 1);
            var data = new Dictionary<string, string> { { "af_status", link == null ? "Organic" : "Non-organic" } };
            if (link != null) data["af_dp"] = link;
            onConversionData(JsonConvert.SerializeObject(data));
        }
        else if (link != null)
        {
            onAppOpenAttribution(link);
        }
    }

    /// <summary>A link that opens the app (the device passes a tapped link): kept until the SDK starts.</summary>
    public static void OpenLink(string link)
    {
        if (_onAppOpenAttribution == null) _launchLink = link;
        else _onAppOpenAttribution(link);
    }
}
