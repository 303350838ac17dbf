/*
 * Boots the game as a persistent singleton component, then moves the player between the main menu
 * and races. Awake starts the Facebook SDK. The Start coroutine then runs the startup steps in
 * order: splash, coroutine host and sequence runners, profile and configs, analytics, network
 * login, audio, transitions, rewards and precaching, then the first trip to the menu and the
 * post-login checks. GotoMainMenu and StartNewGame each run a coroutine on the shared
 * CoroutineRunner that shows a transition, loads a blank scene and builds the next screen or game.
 * Profile-bus game events flip IsGameActive, which gates per-frame refreshes in Update and saving
 * in LateUpdate.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Facebook.Unity;
using com.torvinex.unityui;
using com.torvinex.appscraper;
using com.torvinex.promotions;
using com.torvinex.sandboxis;
using com.torvinex.servertime;
using com.torvinex.dialog;
using com.torvinex.dialog.basic;
using com.torvinex.experience.requests;
using com.torvinex.logger;
using com.torvinex.logger.logstash;
using com.torvinex.pangolin;
using com.torvinex.pangolin.ai;
using com.torvinex.pangolin.championships;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.events;
using com.torvinex.pangolin.experiments;
using com.torvinex.pangolin.leaderboard;
using com.torvinex.pangolin.model;
using com.torvinex.pangolin.pickups;
using com.torvinex.pangolin.pickups.ai;
using com.torvinex.pangolin.pickups.common;
using com.torvinex.pangolin.pickups.common.core;
using com.torvinex.pangolin.pickups.common.game;
using com.torvinex.pangolin.scheduling;
using com.torvinex.pangolin.time;
using com.torvinex.pangolin.ui;

using SAStereoNS;
using TorviNex.GCM;
using Amazon;
using UnityEngine.Events;
using TorviNex.Analytics;

public class App : MonoBehaviour 
{
    /// <summary>
    /// Assigned in Start after its first yield, not in Awake, so Instance is null during the first
    /// frame; Restart clears it again.
    /// </summary>
    private static App _instance;
    /// <summary>
    /// Real-time seconds since launch, captured at startup and game-start milestones and used only
    /// for the "appstart" and "gamestart" performance reports.
    /// </summary>
    private float awakeTime;
    private float splashStart;
    private float splashFinish;
    private float startupTaskFinished;
    private float startNewGameStarted;
    private float startNewGameFinished;
    public static App Instance { get { return _instance; } }

	/// <summary>
	/// Taken from the children of the instantiated "RootUI" prefab in Start; null until then, which
	/// is why Update and OnDestroy test it.
	/// </summary>
	public RootUI RootUI { get; private set; }
	public IPangolinCoroutineRunner CoroutineRunner { get; private set; }
    public RewardHandler RewardHandler { get; private set; }
    /// <summary>
    /// Replaced by a fresh instance in the dev-login path, so anything that must reach the final
    /// profile is attached after that branch.
    /// </summary>
    public PlayerProfileUtil ProfileUtil;

    public string FakeGameConfigVersionForServer;
    public string FakeLangConfigVersionForServer;

    /// <summary>
    /// Marker file in persistent storage; OnBanInfo writes or deletes it, and its presence at the
    /// next launch reopens the suspended-account dialog before any server reply.
    /// </summary>
    private string bannedFilePath;

    /// <summary>
    /// Raised in Start right after ProfileUtil is constructed and before any profile has been
    /// loaded from disk.
    /// </summary>
    public static event Action ProfileUtilInitialized;

    public PlayerProfile Profile {
        get {
            return ProfileUtil == null ? null : ProfileUtil.Profile;
        }
    }

    /// <summary>
    /// True only when the singleton, its ProfileUtil and a loaded profile all exist; static callers
    /// can test this before touching Instance.Profile.
    /// </summary>
    public static bool HasProfile {
        get {
            return Instance != null && Instance.ProfileUtil != null && Instance.Profile != null;
        }
    }

    public Radio RadioManager { get; private set; }
	public Sound Sound { get; private set; }
	public NetworkManager Network { get; private set; }
	public IAds Ads { get; set; }
    /// <summary>
    /// Set by GameStartedEvent and cleared by GameEndedEvent; while true, Update skips profile
    /// refreshes and LateUpdate skips saving.
    /// </summary>
    public bool IsGameActive { get; private set; }
    /// <summary>
    /// Re-entry guard for StartNewGame; cleared when the key spend fails or once the game has been
    /// created.
    /// </summary>
    public bool IsStartingGame { get; private set; }
    public GameObject RadioView { get; private set; }
    public GameObject ResourcesView { get; private set; }

    /// <summary>
    /// Both runners are activated but paused in Start and only unpaused at the end of GotoMenuTask;
    /// StartNewGameTask pauses them again before a race.
    /// </summary>
    public readonly SequenceRunner SequenceRunner = new SequenceRunner();
    public readonly SequenceRunner TutorialSequenceRunner = new SequenceRunner();

    /// <summary>
    /// Raw screen DPI, scaled by the same factor as the width when CheckResolutionCap lowers the
    /// resolution.
    /// </summary>
    public static float DPI { get; private set; }
    public class RaceSettingOverrides {
        public ZoneTemplate ZoneTemplate;
    }
    /// <summary>
    /// Used by StartNewGame as the default when no override is passed in.
    /// </summary>
    public RaceSettingOverrides RaceOverrides {get; set;}

    /// <summary>
    /// Drained and applied by GotoMainMenu on devices; in the editor the queue is cleared without
    /// applying anything.
    /// </summary>
    public readonly Queue<ConfigLoader> PendingConfigLoaders = new Queue<ConfigLoader>();

    public SplashDialog SplashScreen { get; private set; }

    /// <summary>
    /// Milliseconds per resource path, written by Precache; a path loaded twice keeps only its last
    /// timing.
    /// </summary>
    Dictionary<string, float> PrecacheDurations = new Dictionary<string, float>();

    /// <summary>
    /// A second App whose Awake runs after the singleton is set destroys its own GameObject and
    /// returns before touching the SDK. DontDestroyOnLoad keeps the object alive through LoadBlank
    /// and later scene loads.
    /// </summary>
    protected void Awake() {
        Debug.Log("App.Awake");
        Debug.Log("Platform = " + Application.platform);

        if (_instance != null) {
            Debug.LogError("You already have an App object!");
            Destroy(gameObject);

            return;
        }

        DontDestroyOnLoad(gameObject);

		awakeTime = Time.realtimeSinceStartup;

        // When the SDK is already initialised, for example after Restart, only the app activation
        // is sent.
        if (!FB.IsInitialized) {
            FB.Init(this.InitCallback);
        } else {
            FB.ActivateApp();
        }
    }

    /// <summary>
    /// Callback passed to FB.Init; activation is sent only when initialisation succeeded, otherwise
    /// the failure is just logged.
    /// </summary>
    private void InitCallback () {
        if (FB.IsInitialized) {
            FB.ActivateApp();
            Debug.Log("ActivateApp------------------------------------");
        } else {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    public const int MaxResolutionHeight = 1920;

    /// <summary>
    /// Caps the height at MaxResolutionHeight while keeping the aspect ratio. Example: a 1440x2560
    /// screen gives aspect 0.5625, width round(1920*0.5625)=1080 and factor 1080/1440=0.75. The
    /// resolution becomes 1080x1920 fullscreen and DPI is multiplied by 0.75. Screens 1920 or less
    /// tall keep their resolution and raw DPI.
    /// </summary>
    static void CheckResolutionCap() {
        Debug.Log("CheckResolutionCap");
        DPI = Screen.dpi;
        if (Screen.height > MaxResolutionHeight) {
            int resolutionWidth = Screen.width;
            int resolutionHeight = Screen.height;

            float aspectRatio = (float)resolutionWidth / (float)resolutionHeight;

            int constrainedHeight = MaxResolutionHeight;
            int constrainedWidth = Mathf.RoundToInt(MaxResolutionHeight * aspectRatio);

            float widthDifference = (float)constrainedWidth / (float)resolutionWidth;

            Screen.SetResolution(constrainedWidth, constrainedHeight, true);
		
            DPI *= widthDifference;
        }
    }

    /// <summary>
    /// Runs as a coroutine; each step relies on objects built by earlier ones, so reordering is
    /// risky. The first yield delays all setup by one frame.
    /// </summary>
    IEnumerator Start() {
        yield return null;

        QualitySettings.vSyncCount = 1;
        Application.targetFrameRate = 60;
        splashStart = Time.realtimeSinceStartup;
        bannedFilePath = Application.persistentDataPath + "/extra.info";
        _instance = this;

        CheckResolutionCap();

        Screen.orientation = ScreenOrientation.Portrait;
        LogSetup.Init();

        var rootPrefab = Resources.Load("RootUI") as GameObject;
		RootUI = Instantiate(rootPrefab).GetComponentInChildren<RootUI>();

		SplashScreen = RootUI.AddPrefabToLayer(Resources.Load<SplashDialog>("Transitions/Transition_Splash"), RootUI.OverlayLayer);
        // Waits only for the splash intro animation; the splash itself stays open until the menu
        // is ready or account recovery begins.
        while (SplashScreen != null && SplashScreen.TransitionIn.IsPlaying()) {
            yield return null;
        }
        splashFinish = Time.realtimeSinceStartup;

        if (DeviceSettings.AppsFlyerEnabled) {
            AppsFlyerUtils.Start();
        }

		// Coroutines run on this separate persistent object so they survive LoadBlank; Restart
		// stops and destroys it.
		var coroutineGo = new GameObject("CoroutineRunner", typeof(PangolinCoroutineRunner));
		DontDestroyOnLoad(coroutineGo);

        CoroutineRunner = coroutineGo.GetComponent<PangolinCoroutineRunner>();

        GlobalLeaderboard = new GlobalLeaderboardModel(CoroutineRunner);

        // Pausing holds any sequences queued during startup until GotoMenuTask has finished
        // building the menu.
        SequenceRunner.Activate(this.CoroutineRunner);
        SequenceRunner.Pause(true);
        TutorialSequenceRunner.Activate(this.CoroutineRunner);
        TutorialSequenceRunner.Pause(true);

        ProfileUtil = new PlayerProfileUtil();

        if (ProfileUtilInitialized != null) {
            ProfileUtilInitialized();
        }

        GlobalLeaderboard.SetupProfileUtilListeners();

        // Reading the singleton loads the config. A cached file that AppConfig rejects for this
        // build is deleted and the config reloaded; the language config gets the same check below.
        GameConfigHandler gameConfigHandler = GameConfigHandler.Instance; //prime the pump.
        if (File.Exists(gameConfigHandler.GetCachePath()) && !AppConfig.IsConfigCompatibleWithApp(gameConfigHandler.Data)) {
            gameConfigHandler.DeleteCached();
            gameConfigHandler.Reload();
        }

		LangConfigHandler langConfigHandler = LangConfigHandler.Instance; //prime the pump.
        if (File.Exists(langConfigHandler.GetCachePath()) && !AppConfig.IsConfigCompatibleWithApp(langConfigHandler.Data)) {
            langConfigHandler.DeleteCached();
            langConfigHandler.Reload();
        }

		DeviceSettings.UpdateCulture();

		if (FeatureFlags.MonotonicClock) {
			ServerTime.Instance = new MonotonicServerTime();
		} else {
			ServerTime.Instance = new BasicServerTime();
		}

        // Written once: only set when no positive timestamp is stored, as Unix milliseconds of the
        // current UTC time.
        if (DeviceSettings.RegistrationTimestamp <= 0) {
            DeviceSettings.RegistrationTimestamp = DateUtils.DateTimeToUnixMs(System.DateTime.UtcNow);
        }


        // The ads object is always created, so Ads is non-null, but it is initialised only when
        // the VideoAds flag is on.
        Ads = CreateVideoAds();
        if (FeatureFlags.VideoAds) {
            Ads.Init(CoroutineRunner);
        }

        PlayerAlliance.SetupAllianceRegistry();

		PlayerPrefKeys.RefreshCaches();

        Analytics.ApplicationAnalytics = new PangolinApplicationAnalytics();
        if (DeviceSettings.KinesisFirehoseEnabled) {
            
            // Adds an analytics logger that streams events to Kinesis Firehose over the Unity HTTP
            // client; only added when the device setting enables it.
            Analytics.AddLogger<KinesisFirehoseAnalyticsLogger, KinesisFirehoseAnalyticsLoggerSettings>(new KinesisFirehoseAnalyticsLoggerSettings{
                AppId = "PangolinProductionEventStream",
                RegionEndpoint = RegionEndpoint.USEast1,
                IdentityPoolId = "us-east-1:00000000-0000-0000-0000-000000000000",
                SendEventDispatchTimes = true,
                implementation = KinesisFirehoseAnalyticsLoggerSettings.KinesisImplementation.UNITY_HTTP_CLIENT,
            }, new PangolinObjectSchemaMapper());
        }

        // Polls each frame, with no timeout, until an Amazon.UnityInitializer exists in the scene,
        // and only then sets the AWS HTTP client option.
        var unityInitializer = GameObject.FindObjectOfType<Amazon.UnityInitializer>();
        while (unityInitializer == null) {
            yield return null;
            unityInitializer = GameObject.FindObjectOfType<Amazon.UnityInitializer>();
        }
        AWSConfigs.HttpClient = AWSConfigs.HttpClientOption.UnityWebRequest;

		LoginStartMode StartMode = LoginStartMode.Online;
        // Dev login runs two sessions. The first loads the saved profile and flushes pending
        // network work, waiting at most 5 seconds. It is then torn down and replaced by a fresh
        // profile in DevLogin mode, which waits for its first sync; a refused login goes on offline.
        if (PlayerPrefs.HasKey("DEV_LOGIN")) {
            // do a little two-stager to let you start logged out so we can listen to who's playing the game
			// come back here to get your saved profile
            PlayerPrefs.DeleteKey("DEV_LOGIN");
            
            ProfileUtil.LoadFromDisk();

            Network = new NetworkManager();
            Network.Init(CoroutineRunner, ProfileUtil, StartMode);
			Network.ForceFlushAllPending();
            var startWait = System.DateTime.UtcNow;
            var waitTime = System.TimeSpan.FromSeconds(5);
            while(Network.IsForceFlushPending || Network.IsAwaitingResponses || !Network.HaveDoneInitialSync) {
                if(System.DateTime.UtcNow - startWait > waitTime) {
                    break;
                }
                yield return null; 
            }
            // The splash is closed and its outro awaited before the first session is torn down;
            // with SplashScreen null, GotoMenuTask later shows a random transition instead.
            if(SplashScreen != null && !SplashScreen.IsClosed) {
                SplashScreen.Close();
                while (SplashScreen.TransitionOut.IsPlaying()) {
                    yield return null;
                }
                SplashScreen = null;
            }
            Network.Teardown(ProfileUtil);
            
			
            Network = new NetworkManager();
            
            ProfileUtil = new PlayerProfileUtil();
            StartMode = LoginStartMode.DevLogin;

            Network.Init(CoroutineRunner, ProfileUtil, StartMode);
            // No timeout here: the loop ends on the first sync or when the connection provider
            // reports offline mode, and only the offline case reloads from disk.
            while(!Network.HaveDoneInitialSync && !Network.ConnectionProvider.IsOfflineMode) { yield return null; }
            if(!Network.HaveDoneInitialSync) { ProfileUtil.LoadFromDisk(); }
        } else {
            ProfileUtil.LoadFromDisk();
        }
        
        Input.multiTouchEnabled = false; 

        Sound = global::Sound.EnsureInitialized();

        PlayerPrefKeys.RefreshCaches();

        // iOS and the editor get the stereo component; every other platform gets the Radio prefab.
        // SpawnPersistentUIs makes the same platform split for the matching UI.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.isEditor) {
            Stereo = SAStereo.CreateInstance();
            Stereo.transform.SetParent(transform, false);
        } else {
            var radioPrefab = Resources.Load<Radio>("Radio");

            RadioManager = Instantiate(radioPrefab);
            RadioManager.transform.SetParent(transform, false);
        }


        // Attached only after the dev-login swap, so they land on the bus of the final
        // ProfileUtil; tying them to this GameObject binds them to its lifetime.
        ProfileUtil.CurrentProfileBus.AddListener<GameReadyEvent>(GameReady, this.gameObject);
        ProfileUtil.CurrentProfileBus.AddListener<GameStartedEvent>(GameStarted, this.gameObject);
        ProfileUtil.CurrentProfileBus.AddListener<GameEndedEvent>(GameEnded, this.gameObject);

        Analytics.StartSession();

        // Profile is read directly here, so one of the branches above must have loaded a profile.
        Analytics.OnLoggedIn(this.Profile.LocalClide);

        // Removing before adding keeps exactly one subscription even if this code runs again
        // against the same handler, for example after Restart.
        gameConfigHandler.ConfigChanged -= PangolinAnalytics.TrackConfigChange;
        gameConfigHandler.ConfigChanged += PangolinAnalytics.TrackConfigChange;
		
		// A NetworkManager is built here only when the dev-login branch did not create one, and
		// the ban callback is attached on this path.
		if(Network == null) {
            Network = new NetworkManager();
            Network.OnBanInfo += OnBanInfo;
            Network.Init(CoroutineRunner, ProfileUtil, StartMode);
        }

        // With random loading screens enabled, every configured transition prefab is registered
        // for random use; otherwise one default wipe transition is registered.
        if (FeatureFlags.RandomLoadingScreens && gameConfigHandler.GlobalConfig.LoadingScreenConfig != null)
        {
            foreach (var template in gameConfigHandler.GlobalConfig.LoadingScreenConfig.LoadingScreens)
            {
                var dlg = Resources.Load<GameObject>(template.prefab);
                this.RootUI.RegisterRandomTransition(dlg.GetComponent<SAUITransition>());
            }
        }
        else
        {            
            var dlg = Resources.Load<GameObject>("Transitions/WipeTransition_old");
            this.RootUI.Transitions.RegisterDefaultTransition(dlg.GetComponent<SAUITransition>());
        }
        
        string recoveryTransition = "accountrecover";
        if(this.Network.AccountRecoveryInProgress) {
            var dlg = Resources.Load<GameObject>("Transitions/WipeTransition_accountrecover");
            this.RootUI.Transitions.RegisterTransitionType(dlg.GetComponent<SAUITransition>(), recoveryTransition);
        }
        
        // Stays null unless account recovery is in progress; released only after recovery
        // completes.
        SAUITransitionLock transition = null;
		
        RewardHandler = new RewardHandler();
        RewardHandler.Init(this);

        PrecacheCommonResources();
        
        if(StartMode == LoginStartMode.Online || StartMode == LoginStartMode.DevLogin) {
            GotoMainMenu();
        }
        // These run after GotoMainMenu has started its coroutine but before it finishes, reading
        // the config and profile state loaded above.
        CheckForDeviceSupport();
        CheckForBanned();
		UpdateMaintenanceMode();
        CheckOnboardingFlow();

        // Local time from DateTime.Now, unlike the UTC registration timestamp above.
        Profile.Stats.RegisterLoginTime(DateTime.Now);
        Profile.Subscriptions.TryClaimAnyReward();
        PangolinIAP.Initialise();
        SetupDeepLinkCallbacks();

        yield return null;
        // The session counter is bumped one frame after the checks above.
        Profile.Stats.Add(StatType.Sessions, 1);

        yield return null;


        // After each race these re-register notifications and reschedule them in a profiled
        // coroutine; a null owner ties the listeners to no GameObject.
        ProfileUtil.CurrentProfileBus.AddListener<GameEndedEvent>((evt) => { Notifications.Register(); }, null);
        ProfileUtil.CurrentProfileBus.AddListener<GameEndedEvent>((evt) => { this.StartProfiledCoroutine("RescheduleNotifications", PangolinNotifications.RescheduleAll()); }, null);
        ProfileUtil.CurrentProfileBus.AddListener<UserProfileReceived>(TriggerExternalPUrchaseOnProfileReceived, null);
		
		// During recovery the splash is closed and the recovery transition shown; startup then
		// waits, with no timeout, until the network clears the flag.
		if(this.Network.AccountRecoveryInProgress) {

            if (SplashScreen != null && !SplashScreen.IsClosed) {
                SplashScreen.Close();
                while (SplashScreen.TransitionOut.IsPlaying()) {
                    yield return null;
                }
                SplashScreen = null;
            }
			
			transition = this.RootUI.Transitions.Show(recoveryTransition);
		}
		while(this.Network.AccountRecoveryInProgress) { yield return null; }

        // News is checked once now and again on each config change; removing first avoids a
        // duplicate subscription.
        NewsDialog.Check();
        GameConfigHandler.Instance.ConfigChanged -= NewsDialog.Check;
        GameConfigHandler.Instance.ConfigChanged += NewsDialog.Check;

        if (transition != null) {
            transition.Release();
            yield return transition.WaitForFadeOut();
        }

        // Every report value is real-time seconds. Example: awake 0.8, splash start 1.9, splash
        // finish 3.1 and menu ready 6.0 give wakeup_to_splash 1.1, splash_duration 1.2 and
        // awake_to_menu 5.2.
        startupTaskFinished = Time.realtimeSinceStartup;

        LogSetup.SendPerformanceData("appstart", new Dictionary<string, object>{
            {"wakeup_time", awakeTime},
            {"wakeup_to_splash", (splashStart-awakeTime)},
            {"splash_duration", (splashFinish-splashStart)},
            {"awake_to_menu", (startupTaskFinished-awakeTime)},
            {"startup_to_menu", startupTaskFinished},
        });

        // The same check runs on each UserProfileReceived event and on resume, so a server id that
        // arrives later still triggers it.
        if (FeatureFlags.ExternalPromotedIAP && !string.IsNullOrEmpty(App.Instance.Profile.ServerClide)) {
            // Check the list of external promotions to see if we need to promote any iAP on startup and now the device has a LocalClide to reference.
            PangolinIAP.TriggerExternalPurchasesIfNecessary();
        }
        
        yield break;
    }

    /// <summary>
    /// Returns the Unity Ads implementation; Start decides whether it is initialised.
    /// </summary>
    IAds CreateVideoAds() {
        return new AddImplementation_UnityAds();
    }

    /// <summary>
    /// Listener for profile arrival; it repeats the startup promotion check once the profile may
    /// carry a server id.
    /// </summary>
    void TriggerExternalPUrchaseOnProfileReceived(UserProfileReceived evt) {
        if (FeatureFlags.ExternalPromotedIAP && !string.IsNullOrEmpty(App.Instance.Profile.ServerClide)) {
            // Check the list of external promotions
            PangolinIAP.TriggerExternalPurchasesIfNecessary();
        }
    }

    /// <summary>
    /// Compares the device model case-insensitively with each configured unsupported model. The
    /// first match queues one notice and stops, so duplicate entries add nothing.
    /// </summary>
    void CheckForDeviceSupport() {
        if (GameConfigHandler.Instance.Data.SystemConfig != null && GameConfigHandler.Instance.Data.SystemConfig.UnsupportedDeviceModels != null && GameConfigHandler.Instance.Data.SystemConfig.UnsupportedDeviceModels.Length > 0) {
            foreach (var model in GameConfigHandler.Instance.Data.SystemConfig.UnsupportedDeviceModels) {
                if (string.Equals(SystemInfo.deviceModel, model, StringComparison.InvariantCultureIgnoreCase)) {
                    BasicDialog.AppendSequence(Lang.Tran("device-unsupported", "Sorry - Fastlane does not support your device model."), true, new BasicDialog.Button[] {
                        new BasicDialog.Button { Text = Lang.Tran("CallToAction_OK", "OK"), IsClose = true } 
                    });
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Times one synchronous ResourceCache load with UTC wall-clock time and stores the
    /// milliseconds under its path.
    /// </summary>
    void Precache<T>(string path) where T : UnityEngine.Object {
        DateTime start = DateTime.UtcNow;
        ResourceCache.Load<T>(path);
        TimeSpan duration = DateTime.UtcNow - start;
        PrecacheDurations[path] = (float)duration.TotalMilliseconds;
    }

    /// <summary>
    /// Skipped when the precaching preference is Off. Loads the global sprites, textures and
    /// dialogs first. Each vehicle then loads its prefab (as both VehicleView and SpriteRenderer),
    /// armor, specular and every livery mask and icon. Last comes each weapon prefab, plus its
    /// livery and specular textures when it has colours.
    /// </summary>
    void PrecacheCommonResources() {        
        if (PlayerPrefKeys.PrecachingValueCached == PlayerPrefKeys.PrecachingTypes.Off) {
            return;
        }
        var config = GameConfigHandler.Instance;

        foreach (var sprite in config.GlobalConfig.PreCacheSprites) {
            Precache<Sprite>(sprite);
        }

        foreach (var texture in config.GlobalConfig.PreCacheTextures) {
            Precache<Texture2D>(texture);
        }

        foreach (var dialog in config.GlobalConfig.PreCacheDialogs) {
            Precache<BaseDialog>(dialog);
        }

        foreach (var vehicle in config.Data.PlayerVehicleDatabase) {
            Precache<VehicleView>(vehicle.prefab);
            Precache<SpriteRenderer>(vehicle.prefab);

            Precache<ArmorView>(vehicle.armorPrefab);

            Precache<Texture2D>(vehicle.specular);

            foreach (var livery in vehicle.liveries) {
                Precache<Texture2D>(livery.mask);
                Precache<Texture2D>(livery.icon);
            }
         
        }

        foreach (var weapon in config.Data.WeaponDatabase) {
            
            Precache<SpriteRenderer>(weapon.prefab);
            
            if(weapon.Colors != null) {
                Precache<Texture2D>(weapon.Colors.Livery);
                Precache<Texture2D>(weapon.Colors.Specular);
            }
        }
    }


    /// <summary>
    /// Links that arrived before the profile was ready are buffered. A copy of the buffer is
    /// replayed, the buffer is cleared, and later links go straight to the handler.
    /// </summary>
    void SetupDeepLinkCallbacks() {
        var referencesCopy = AppsFlyerUtils.DeepLinkAttributionReferences.ToArray();
        for (int i = 0; i < referencesCopy.Length; i++) {
            OnDeepLinkAttributionRecieved(referencesCopy[i]);
        }
        AppsFlyerUtils.DeepLinkAttributionReferences.Clear();

        AppsFlyerUtils.OnDeepLinkAttributionRecieved = OnDeepLinkAttributionRecieved;
    }

    /// <summary>
    /// Empty links and strings that are not a valid Uri after unescaping are dropped silently.
    /// </summary>
    void OnDeepLinkAttributionRecieved(string link) {
        if (string.IsNullOrEmpty(link)) {
            return;
        }

        // first unescape the entire string in case it got url encoded twice
        // this will result in 'fastlane%3A%2F%2Fdrops' becoming 'fastlane://drops'
        link = Uri.UnescapeDataString(link);

        Uri uri = null;
        try {
            uri = new Uri(link);
        } catch (Exception) {
            return;
        }

        // parse and splice the af_dp value - this will not appear in real URLs for Smart links
        var refId = link;
        // Links with another scheme must carry an af_dp query value, which becomes the ref id, or
        // they are ignored; links with the custom scheme use the whole unescaped string.
        if (uri.Scheme != "fastlane") {
            var components = uri.ParseQueryString();
            if (!components.TryGetValue("af_dp", out refId))
                return;
        }

        // With no profile loaded, the link is dropped rather than kept for later.
        if (Profile != null) {
            // Stripping the scheme prefix leaves a path-like ref id such as "open/shop" for
            // navigation or a reward id for redemption.
            refId = refId.Replace("fastlane://", string.Empty);

            if (TryHandleDeepLink(refId)) {
                // Handled deep link and don't apply a reward
                PangolinAnalytics.TrackDeeplinkHandled(refId);
            }
            else {
                // Navigation links never grant a reward. Otherwise each failure queues a dialog,
                // and only Success records analytics and stores the ref on the profile.
                switch (Profile.AwardDeepLinkReward(refId, OpTypes.Real)) {
                    case PlayerProfile.AwardDeepLinkRewardResult.Failed_InvalidRefID:
                        BasicDialog.AppendSequence(Lang.Tran("deeplink-invalid", "This loot link is not valid."), true, new BasicDialog.Button[] { });
                        break;
    			    case PlayerProfile.AwardDeepLinkRewardResult.Failed_DeepLinkAlreadyAwarded:
                        BasicDialog.AppendSequence(Lang.Tran("deeplink-redeemed", "This loot link has already been redeemed."), true, new BasicDialog.Button[] { });
                        break;
                    case PlayerProfile.AwardDeepLinkRewardResult.Failed_InvalidDeepLink:
                    case PlayerProfile.AwardDeepLinkRewardResult.Failed_InvalidDeepLinkReward:
                        BasicDialog.AppendSequence(Lang.Tran("deeplink-invalid", "This loot link is not valid."), true, new BasicDialog.Button[] { });
                        break;
                    case PlayerProfile.AwardDeepLinkRewardResult.Success:
                        PangolinAnalytics.TrackDeeplinkRedeem(refId);
                        Profile.SetDeeplinkRef(refId);
                        break;
    			}
            }
        }
    }

    /// <summary>
    /// Splits on '/'. Example: "open/shop/item42" opens the shop scrolled to the shop item with id
    /// "item42", while "open/shop" opens it with no item. Both words match case-insensitively, and
    /// any other ref returns false.
    /// </summary>
    bool TryHandleDeepLink(string refId) {
        bool handled = false;
        string[] components = refId.Split('/');
        if (components.Length > 1 && string.Equals(components[0], "open", StringComparison.OrdinalIgnoreCase) && string.Equals(components[1], "shop", StringComparison.OrdinalIgnoreCase)) {
            ShopItemTemplate item = null;
            if (components.Length > 2) {
                item = GameConfigHandler.Instance.Data.GetShopItemById(components[2]);
            }
            Instance.SequenceRunner.QueueAppend(OpenShopWithItem, item);
            handled = true;
        }
        return handled;
    }

    /// <summary>
    /// Scrolls only when the menu actually opened (the shop was not already the active state) and
    /// the id matched a configured item.
    /// </summary>
    IEnumerator OpenShopWithItem(ShopItemTemplate shopItem) {
        ShopMenu shopMenu = OpenShopMenu("deeplink");
        if (shopMenu != null && shopMenu.ItemList && shopItem != null) {
            shopMenu.ItemList.SetInitialScrollToItem(shopItem);
        }
        yield break;
    }

    void CheckForBanned() {
        if (File.Exists(bannedFilePath)) {
            SetBannedDialog(true);
        }
    }

    /// <summary>
    /// Showing queues the suspended-account dialog tagged "banned". Hiding closes it only if it is
    /// the current dialog and carries that tag.
    /// </summary>
    void SetBannedDialog(bool show) {
        var debugName = "banned";
        if (show) {
            ConfirmDialog.AppendSequence(new ConfirmDialog.Parameters(string.Empty, string.Empty, null, null, "UIPrefabs/AccountSuspendedDialog", debugName));
        } else {
            var target = Instance.RootUI.Dialogs.CurrentDialog as ConfirmDialog;
            if (target != null && target.DebugName == debugName) {
                target.Close();
            }
        }
    }

    /// <summary>
    /// Mirrors the server's ban state into the marker file so CheckForBanned can show the dialog on
    /// the next launch.
    /// </summary>
    void OnBanInfo(bool isBanned) {
        if (isBanned) {
            SetBannedDialog(true);
            
            File.WriteAllText(bannedFilePath, "banned");
        } else {
            SetBannedDialog(false);

            File.Delete(bannedFilePath);
        }
    }

    public BasicDialog ActiveMaintenanceModeDialog { get; private set; }

	/// <summary>
	/// Starts every configured flow that is not completed and whose conditions all pass (And test).
	/// Runs at startup and again after each menu load.
	/// </summary>
	private void CheckOnboardingFlow() {

        if(GameConfigHandler.Instance == null) {
            return;
        }
        if(Profile == null) {
            return;
        }

        foreach(var flow in GameConfigHandler.Instance.Data.GlobalConfig.onboardingFlows) {
            if(flow != null && !this.Profile.CompletedOnboardingFlows.Contains(flow.id)) {
                if(this.Profile.Stats.CheckConditions(flow.conditions, PlayerStats.TestTypes.And)) {
                    StartOnboardingFlow(flow);
                }
            }
        }
	}
    /// <summary>
    /// Flows started during this App's lifetime; it keeps a flow's phase events from being fired
    /// twice.
    /// </summary>
    private readonly List<OnboardingFlowTemplate> ActiveOnboardingFlows = new List<OnboardingFlowTemplate>();

    /// <summary>
    /// Fires one TutorialPhaseEvent per phase in order. Save is true on phases marked as
    /// checkpoints and always on the last. Example: three phases with only phase 0 marked give Save
    /// true, false, true.
    /// </summary>
    public void StartOnboardingFlow(OnboardingFlowTemplate onboardingFlow) {
        if (ActiveOnboardingFlows.Contains(onboardingFlow)) {
            // no need to seed twice
            return;
        }
        ActiveOnboardingFlows.Add(onboardingFlow);

        for (int i = 0; i < onboardingFlow.tutorialPhases.Length; i++) {
            var childTutorialPhase = onboardingFlow.tutorialPhases[i];
            var isCheckpoint = i == onboardingFlow.tutorialPhases.Length - 1 || childTutorialPhase.IsCheckpoint;
            ProfileUtil.CurrentProfileBus.Fire(new TutorialPhaseEvent { OnboardingFlowTemplate = onboardingFlow, TutorialPhaseTemplate = childTutorialPhase, Save = isCheckpoint });
        }
    }

    void OnDisable() {
        
    }

    /// <summary>
    /// The UI lives under its own root outside this object, so that whole hierarchy is destroyed
    /// here; the leaderboard model is disposed and cleared.
    /// </summary>
    protected void OnDestroy() {
        if (RootUI) {
            DestroyImmediate(RootUI.transform.root.gameObject);
        }

        if (GlobalLeaderboard != null) {
            GlobalLeaderboard.Dispose();
            GlobalLeaderboard = null;
        }
    }

	/// <summary>
	/// Outside races, key, mission and shop refresh checks run every frame. Notifications are
	/// serviced only when no game is active or starting and the main menu is the current dialog.
	/// </summary>
	protected void Update() {
		if(ProfileUtil != null && Profile != null && !IsGameActive) {
			if(Profile.Resources != null) {
				Profile.Resources.CheckForKeyRefresh();
			}
            if(Profile.Missions != null) {
                Profile.Missions.CheckForJobRefresh();
            }
            if(Profile.Shop != null) {
                Profile.Shop.CheckShopUpdate();
            }
		}

        if(RootUI != null && !IsGameActive && !IsStartingGame && RootUI.Dialogs.CurrentDialog is MainMenu) {
            PangolinNotifications.Service();
        }

        if (LogstashLogger.Instance != null) {
            LogstashLogger.Instance.Service();
        }
	}

    /// <summary>
    /// Pausing ends the analytics session and resuming starts a new one. Nothing runs until a
    /// profile exists, so this is ignored during early startup.
    /// </summary>
    void OnApplicationPause(bool paused) {
        if (ProfileUtil == null || Profile == null) {
            return;
        }

        if (paused)  {
            Analytics.EndSession();
        } else {
            Analytics.StartSession();

            // Trigger external purchase promotion check on resume as well as startup
            if (FeatureFlags.ExternalPromotedIAP) {
                PangolinIAP.TriggerExternalPurchasesIfNecessary();
            }
        }
    }

    protected void OnApplicationQuit() {
        Analytics.EndSession();
    }

    public bool DidAppVersionChange() {
        return false;
    }

    /// <summary>
    /// Clears scene-scoped cached resources and loads the "Blank" scene, then unloads unused assets
    /// and forces a garbage collection. Unity applies LoadScene on the next frame, and callers
    /// yield after this call.
    /// </summary>
    private void LoadBlank() {
        ResourceCache.Clear(ResourceCache.Scope.Scene);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Blank");

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Stops and destroys the coroutine host and this object, clears the singleton so a new App's
    /// Awake passes its duplicate check, then loads the "Startup" scene.
    /// </summary>
    public void Restart() {
        CoroutineRunner.StopAllCoroutines();

        DestroyImmediate(CoroutineRunner.gameObject);
        DestroyImmediate(gameObject);

        _instance = null;

        UnityEngine.SceneManagement.SceneManager.LoadScene("Startup");
    }

    /// <summary>
    /// Pending config loaders are applied before the menu coroutine starts, so the new menu is
    /// built from the updated config.
    /// </summary>
    public void GotoMainMenu() {
        if (PendingConfigLoaders != null) {
            if (!Application.isEditor) {
                while (PendingConfigLoaders.Count > 0) {
                    var loader = PendingConfigLoaders.Dequeue();

                    if (loader != null) {
                        loader.Apply();
                    }
                }
            }

            PendingConfigLoaders.Clear();
        }

        CoroutineRunner.StartProfiledCoroutine("GoToMenu", GotoMenuTask("UIPrefabs/MainMenu"));
    }

    /// <summary>
    /// Ignored while a start is in progress. It fires GameStartingEvent on the profile's EventBus,
    /// then hands the work to StartNewGameTask.
    /// </summary>
    public void StartNewGame(RaceSettingOverrides raceSettingOverride = null) {
        if(!IsStartingGame) {
            if(raceSettingOverride == null) {
                raceSettingOverride = this.RaceOverrides;
            }
            IsStartingGame = true;
            startNewGameStarted = Time.realtimeSinceStartup;
            Profile.EventBus.Fire(new GameStartingEvent());
            CoroutineRunner.StartProfiledCoroutine("StartNewGame", StartNewGameTask(raceSettingOverride));
        }
    }

    /// <summary>
    /// While the splash is still up, no transition is shown, because the splash already covers the
    /// scene change. The sequence runners are unpaused only after the menu dialog finishes
    /// transitioning, onboarding has been checked and the persistent UI has been spawned.
    /// </summary>
    IEnumerator GotoMenuTask(string prefab) {
        SAUITransitionLock transition = null;
        if (SplashScreen == null) {
            transition = RootUI.ShowRandomTransition();   

            while (transition != null && transition.FadingIn) {
                yield return null;
            }
        }

        LoadBlank();

        if(Profile != null) {
            Profile.Events.CheckEvents();
        }

        yield return null;

        // The menu dialog is added after the blank scene has loaded, one frame after LoadBlank.
        var dialog = RootUI.AddDialogPrefab<BaseDialog>(Resources.Load<BaseDialog>(prefab));
		Profile.Missions.RefreshDailyMissions(true, true, 0, MissionCategoryType.Daily);

        if (transition != null) {
            transition.Release();
        }

        yield return null;

        yield return null;

        CheckMenuVideoPrompts();
        
        // Profile verification, including a possible name prompt, finishes before the runners are
        // unpaused.
        yield return CoroutineRunner.StartProfiledCoroutine("VerifyPlayerProfile", VerifyPlayerProfile());

        while (dialog.IsTransitioning) {
            yield return null;
        }

        CheckOnboardingFlow();
        SpawnPersistentUIs();
        SequenceRunner.Pause(false);
        TutorialSequenceRunner.Pause(false);

        if (SplashScreen != null && !SplashScreen.IsClosed) {
            SplashScreen.Close();

            while (SplashScreen.TransitionOut.IsPlaying()) {
                yield return null;
            }
            SplashScreen = null;
        }
    }

    /// <summary>
    /// Each view is created once and kept on the overlay layer, and it is reactivated on every menu
    /// load after races hide it.
    /// </summary>
    void SpawnPersistentUIs() {
        if (RadioView == null) {
            var useStereoUI = Application.platform == RuntimePlatform.IPhonePlayer || Application.isEditor;
            var radioPrefab = Resources.Load<GameObject>(!useStereoUI ? "UIPrefabs/RadioMenu" : "UIPrefabs/StereoUI");
            RadioView = RootUI.AddPrefabToLayer(radioPrefab, RootUI.OverlayLayer);
        }

        if (ResourcesView == null) {
            var resourcesPrefab = Resources.Load<GameObject>("UIPrefabs/ResourcesMenu");
            ResourcesView = RootUI.AddPrefabToLayer(resourcesPrefab, RootUI.OverlayLayer);
        }
        RadioView.SetActive(true);
        ResourcesView.SetActive(true);
    }

    /// <summary>
    /// Video event durations are checked before the main-menu video event fires.
    /// </summary>
    void CheckMenuVideoPrompts() {
        Profile.Videos.CheckAllEventDurations();
        Profile.Videos.TriggerVideoEvent(VideoEventType.OnMainMenu);
    }

    /// <summary>
    /// Runs post-load profile checks a frame later. A profile with an empty name gets the
    /// name-change dialog, and this coroutine waits until it closes.
    /// </summary>
    IEnumerator VerifyPlayerProfile() {

        yield return null;
        Profile.PostLoadProfileChecks();

        yield return null;
        if (string.IsNullOrEmpty(Instance.Profile.Name)) 
        {
            BaseDialog nameChangeDialog = Instance.RootUI.AddDialogPrefab<BaseDialog>(Resources.Load<BaseDialog>("UIPrefabs/NameChange"));
            while (!nameChangeDialog.IsClosed) {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Prefixes the message with the frame count and game time.
    /// </summary>
    public static void DebugLog(string msg) {
        Debug.Log(string.Format("Frame {0} at {1}: {2}", Time.frameCount, Time.time, msg));
    }

    /// <summary>
    /// Returns null when the shop is already the active UI state, so callers must check the result.
    /// </summary>
    public ShopMenu OpenShopMenu(string purchaseSource) {
        ShopMenu shopMenuUi = null;
        if (Instance.RootUI.ActiveUIState != UIStates.Shop) {
            shopMenuUi = Instance.RootUI.AddDialogPrefab<ShopMenu>(Resources.Load<ShopMenu>("UIPrefabs/ShopMenu"));
            shopMenuUi.SetTrafficSource(purchaseSource);
        }
        return shopMenuUi;
    }

    /// <summary>
    /// Wraps StartNewGame in an IEnumerator so it can be queued on SequenceRunner after a purchase.
    /// </summary>
    IEnumerator StartNewGameDelayed(RaceSettingOverrides raceSettingOverride = null) {
        StartNewGame(raceSettingOverride);
        yield break;
    }

    /// <summary>
    /// Active buffs are captured before the key is spent. raceCost, one unit of SoftCurrency2, only
    /// describes the race price to the purchase prompt.
    /// </summary>
    IEnumerator StartNewGameTask(RaceSettingOverrides raceSettingOverride = null) {
        // Start Game Process
        var activeTags = Profile.Buffs.GetActiveBuffs();

        var raceCost = new Resource();
        raceCost.type = ResourceType.SoftCurrency2;
        raceCost.amount = 1;

        // If no key can be spent, a purchase prompt retries the start through the sequence runner
        // after buying, or a dialog offers the shop; IsStartingGame is reset in both cases.
        if (!Profile.Resources.SpendKey()) {
            if (InsufficentFundsDialog.CanPromptPurchase(raceCost)) {
                InsufficentFundsDialog.DoPromptPurchase(raceCost, () => { 
                    SequenceRunner.QueueAppend(() => { return StartNewGameDelayed(raceSettingOverride); }); 
                }, () => {});
            } else {
                BasicDialog.AppendSequence(Lang.Tran("nofueldialog-message", "You've run out of fuel dude! You need to wait a while until you're topped up or go to the shop. I'm sure Amanda can help you out!"), true, new BasicDialog.Button[] {                
                    new BasicDialog.Button { Text = Lang.Tran("nofueldialog-buttontext", "REFUEL"), IsClose = true, Action = () => {
                    OpenShopMenu("no_fuel_dialog");
            }}});
            }
            IsStartingGame = false;
            yield break;
        }

        yield return null;

        SequenceRunner.Pause(true);
        TutorialSequenceRunner.Pause(true);
        IsStartingGame = true;
        
        // The transition must fully fade in before LoadBlank swaps the scene underneath it.
        var transition = this.RootUI.ShowRandomTransition();
        while (transition.FadingIn) {
            yield return null;
        }

        yield return null;

        LoadBlank();

        yield return null;

        var GameRunnerGO = new GameObject("GameRunner", typeof(GameRunner));
        var runner = GameRunnerGO.GetComponent<GameRunner>();

        PlayerPrefKeys.RefreshCaches();
        // Waits until the game runner finishes building the game, as a profiled coroutine on the
        // shared runner.
        yield return CoroutineRunner.StartProfiledCoroutine("CreateGame", runner.CreateGame(Profile, CoroutineRunner, activeTags, raceSettingOverride));

        transition.Release();

        // After release, waits until the transition no longer reports FadedIn before play begins.
        while (transition.FadedIn) {
            yield return null;
        }

        yield return null;
        IsStartingGame = false;

        // The persistent overlays are hidden for the race, and SpawnPersistentUIs shows them again
        // on the next menu load.
        RadioView.gameObject.SetActive(false);
        ResourcesView.gameObject.SetActive(false);
        CoroutineRunner.StartProfiledCoroutine("RunGame", runner.RunGame());
    }

	/// <summary>
	/// In maintenance mode a non-closing, button-less dialog is queued, and its instance is
	/// captured when shown. Otherwise any captured dialog is closed.
	/// </summary>
	public void UpdateMaintenanceMode() {
		
        if (Profile.IsInMaintenanceMode) {
            BasicDialog.AppendSequence(
                message: Lang.Tran("maintenancedialog-message", "Sorry, the game is currently down for maintenance. Please check back later!"), 
                prefab: "UIPrefabs/MaintenanceMode",
                onShown: OnMaintenenceModeDialogShown,
                autoClose: false,
                buttons: new BasicDialog.Button[] { }
            );
        } else {
            if (ActiveMaintenanceModeDialog) {
                ActiveMaintenanceModeDialog.Close();
            }
        }
    }

    public void OnMaintenenceModeDialogShown(BasicDialog dialog) {
        ActiveMaintenanceModeDialog = dialog;
    }

    /// <summary>
    /// Skipped during races; GameEnded saves and sends explicitly once the race is over.
    /// </summary>
    protected void LateUpdate() {
        //save on late update so that all the resource changes etc can take effect before we save to disk
        if (!IsGameActive && ProfileUtil != null && ProfileUtil.NeedsSaving) {
            ProfileUtil.SaveAndSend();
        }
    }

    /// <summary>
    /// Measures from StartNewGame to GameReady. Example: a start at 40.0s and ready at 43.5s report
    /// 3.5.
    /// </summary>
    void GameReady(GameReadyEvent @event) {
        startNewGameFinished = Time.realtimeSinceStartup;
        float startTime = startNewGameFinished - startNewGameStarted;

        LogSetup.SendPerformanceData("gamestart", new Dictionary<string, object>{
            {"game_startup_time", startTime},
        });
    }

    /// <summary>
    /// Opens the race stat scope and seeds both spawn distances with a random value between the
    /// configured min and max, truncated to a whole number and passed to Stats.Set with a condition
    /// on the current value.
    /// </summary>
    void GameStarted(GameStartedEvent @event) {
        IsGameActive = true;

        Profile.Stats.AddScope(StatScopeType.Race);

        Profile.Stats.Set(StatType.DistanceToBoss, (long)UnityEngine.Random.Range((float)GameConfigHandler.Instance.BalanceConstants.BossMinSpawnInterval, (float)GameConfigHandler.Instance.BalanceConstants.BossMaxSpawnInterval), (long current) => current <= 0, false);
        Profile.Stats.Set(StatType.DistanceToTransformation, (long)UnityEngine.Random.Range((float)GameConfigHandler.Instance.BalanceConstants.TransformationMinSpawnInterval, (float)GameConfigHandler.Instance.BalanceConstants.TransformationMaxSpawnInterval), (long current) => current <= 0, false);
    }

    /// <summary>
    /// Buff bonuses are computed from the session resources and applied before race buffs are
    /// pruned and the race scope removed. The session resources are then added, the profile saved
    /// and sent, and the menu loaded.
    /// </summary>
    void GameEnded(GameEndedEvent @event) {
        IsGameActive = false;
        ResourcesCollection resourcesAddToPlayer =  Profile.Buffs.GetBonusResources(@event.gameSessionModel.SessionResources);

        Profile.ApplyResources(resourcesAddToPlayer, true, false, true);
        Profile.Buffs.PruneRaceRewardsBuffs();
        Profile.Buffs.PruneRaceAmountLimitedBuffs();

        Profile.Stats.RemoveScope(StatScopeType.Race);

        Profile.Resources.Add(@event.gameSessionModel.SessionResources, true, true);
        ProfileUtil.SaveAndSend();

        GotoMainMenu();
    }

    /// <summary>
    /// Cheat keys respond only in the editor; on devices both helpers return false.
    /// </summary>
    public static bool CheatKeyDown(KeyCode code) {
        return Application.isEditor && Input.GetKeyDown(code);
    }

    public static bool CheatKeyHeld(KeyCode code) {
        return Application.isEditor && Input.GetKey(code);
    }

    /// <summary>
    /// Created under this object on iOS and in the editor; left unset on other platforms, which use
    /// RadioManager.
    /// </summary>
    public SAStereoNS.SAStereo Stereo;

    /// <summary>
    /// Built in Start from the coroutine runner and disposed in OnDestroy.
    /// </summary>
    public GlobalLeaderboardModel GlobalLeaderboard;
}
