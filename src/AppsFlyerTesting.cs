using UnityEngine;

// For testing turning off organic installs 
// Call any of these methods at runtime in the Unity Editor 
// Do not call any of these methods in the build you sent to review
public static class AppsFlyerTesting {
    // first install, organic user
    const string ExampleOrganicConversionData = "{ \"af_message\":\"organic install\", \"af_status\": \"Organic\" }";

    // first install, deeplink
    const string ExampleDeepLinkConversionData = "{ \"af_tranid\":\"i10kKpc2GyB2bH1d3NZTlA\", \"media_source\":\"Testing\", \"campaign\":\"QA2\", \"af_dp\":\"fastlane://Community\", \"install_time\":\"2017-04-18 12:25:08\", \"af_status\":\"Non-organic\" }";

    // first install, non-organic
    const string ExampleNonOrganicConversionDataIOS = "{ \"media_source\":\"unityads_int\", \"af_siteid\":\"1202538\", \"click_time\":\"2017-04-01 06:13:52.477\", \"af_ip\":\"203.0.113.25\", \"af_ua\":\"Mozilla/5.0 (iPhone; CPU iPhone OS 10_3 like Mac OS X) AppleWebKit/603.1.30 (KHTML, like Gecko) Mobile/14E277\", \"af_click_lookback\":\"7d\", \"af_cost_currency\":\"USD\", \"orig_cost\":\"2.1\", \"install_time\":\"2017-04-01 06:14:56.328\", \"redirect\":\"false\", \"af_lang\":\"en-au\", \"af_status\":\"Non-organic\", \"af_ad\":\"EN_30Secs_4488_Fastlane_Horizontal_iOS.mp4\", \"gamer_id\":\"58ac01a37d4f3c03f6109c09\", \"af_cost_model\":\"cpi\", \"af_c_id\":\"58ac323c61a3440023229f26\", \"cost_cents_USD\":\"210\", \"af_cost_value\":\"2.10\",\"campaign\":\"XYZ_FL_iOS_AU_All_Video_BROAD30SLandscape1_CPI_Manual_All_9_All_21_Feb\",\"idfa\":\"00000000-0000-0000-0000-000000000000\"}";

    // test stopping events getting sent in certain cases by simulating different conversion data
    const string ExampleBrokenJsonConversionData = "{ \"af_tranid\":\"i10kKpc2GyB2bH1d3NZTlA\", \"media_source\":\"Testing\", \"campaign\":\"QA2\", ";

    /// <summary>
    /// Removes the stored first-install conversion data so the first-install path can be exercised
    /// again.
    /// </summary>
    public static void ClearAppsFlyerFirstInstallConversionData () {
        UnityEngine.PlayerPrefs.DeleteKey("APPS_FLYER_FIRST_INSTALL_CONVERSION_DATA");
    }

    /// <summary>
    /// Each test method feeds a fixed conversion payload into the first-install handler as if the
    /// attribution service had sent it.
    /// </summary>
    public static void TestOrganicConversionData () {
        FastLaneAppsFlyerTrackerCallbacks.RespondToFirstTimeInstallDeepLink(ExampleOrganicConversionData);
    }

    public static void TestDeepLinkConversionData () {
        FastLaneAppsFlyerTrackerCallbacks.RespondToFirstTimeInstallDeepLink(ExampleDeepLinkConversionData);

    }

    /// <summary>
    /// The payload is cut off mid-object on purpose, to see how the handler copes with JSON that
    /// does not parse.
    /// </summary>
    public static void TestBrokenJsonConversionData () {
        FastLaneAppsFlyerTrackerCallbacks.RespondToFirstTimeInstallDeepLink(ExampleBrokenJsonConversionData);

    }

    /// <summary>
    /// Payload shaped like a paid iOS install, with cost and campaign fields.
    /// </summary>
    public static void TestNonOrganicConversionDataIOS () {
        FastLaneAppsFlyerTrackerCallbacks.RespondToFirstTimeInstallDeepLink(ExampleNonOrganicConversionDataIOS);
    }
}
