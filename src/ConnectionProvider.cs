/*
 * Owns the client's RPC connection: it creates RpcServices with user, game and CMS services,
 * drives login through a LoginManager, and tracks connection state in public flags. StartLogin
 * must run first, because it sets the coroutine runner, the Config and the Services that Connect
 * later fills with host details and connects. Connect authenticates in a coroutine: success
 * reports Online at the end of a frame and marks the player authenticated, while failure reports
 * offline mode. Each server header updates server time, gateway status and the latest version
 * info, which may queue one upgrade prompt.
 */
using System;
using System.Collections;

using com.torvinex.rpc;
using com.torvinex.network;
using com.torvinex.network.proto;
using UnityEngine;


public class ConnectionProvider : IConnectionProvider, IRpcServicesHandler, INetworkLoggable
{
	private IPangolinCoroutineRunner CoroutineRunner;

	public LoginManager LoginManager { get; private set; }
	public RpcServicesConfig Config;

    public bool IsConnectInProgress { get; set; }
    public bool IsConnected { get; set; }
    public bool IsAuthenticated { get; set; }
    public bool IsOfflineMode { get; set; }
    public string AppVersion { get { return "1.35.1.5168"; } }

    public RpcServices Services { get; private set; }
    public UserService UserService { get; private set; }
    public GameService GameService { get; private set; }
    public CMSService CMSService { get; private set; }

	/// <summary>
	/// Errors whose code appears here or in WarnErrorCodes return early from ReceivedUnhandledError
	/// without any action.
	/// </summary>
	static int[] IgnoredErrorCodes = new int[]
	{
        20006,
        20005,
        20002,
        20004,
        20005,
        20004,
        20005,
        20006,
        20003,
        20023,
        20024
	};

	static int[] WarnErrorCodes = new int[]
	{
        20009,
        20007,
        39,
        40,
        20007,
        20006,
        20009,
        20005,
        20006,
        20009,
        20007,
        20005,
        20006,
        20009,
        20007,
        8030
    };
	/// <summary>
	/// Static, so shared by all instances: the newest version the server reported, and whether an
	/// upgrade prompt has been queued during this run.
	/// </summary>
	static com.torvinex.network.proto.VersionInfoTO latestVersion;
	static bool shownUpgrade = false;

	public void OnNetworkConnected()
	{
		IsConnected = true;
	}
	public void OnNetworkDisconnected()
	{
        // Disconnecting resets the in-progress and authenticated flags as well, not just
        // IsConnected.
        IsConnectInProgress = false;
		IsConnected = false;
        IsAuthenticated = false;
	}
	public void OnNetworkError(NetworkErrorType errorType)
	{
		// Any network error disconnects straight away, passing a zero delay.
		Services.Disconnect(0f);
	}

	public void PopulateClientServerHeader(ClientServerMessageHeader header)
	{
	}
	
	/// <summary>
	/// Returns true only for OK and INVALID_SESSION; OUT_OF_DATE, MAINTENANCE_MODE and any other
	/// status come back unhandled after their side effects.
	/// </summary>
	public bool ReceiveServerClientHeader(ServerClientMessageHeader header)
	{
		// Set server time
		ServerTime.Instance.SetCurrentTime(header.timestamp);

		// Hook latest version build info
		latestVersion = header.newversion;

		bool handled = false;
        if (header.status == GatewayStatus.OK) {
                if (App.Instance.Profile != null) {
                    App.Instance.Profile.StopMaintenanceMode(); //just in case
                }
                // Like the check above, this skips the version check while App.Instance.Profile
                // is not loaded yet.
                if (latestVersion != null && App.Instance.Profile != null && App.Instance.Profile.Resources.Level >= GameConfigHandler.Instance.Data.NetworkConfig.ShowOptionalUpgradeMinLevel) { //version check
                    ShowUpgrade(false);	
                }
                handled = true;
		} else if (header.status == GatewayStatus.OUT_OF_DATE){
            if (latestVersion != null) {
                // Out of date forces the prompt without the level check or a loaded profile.
                ShowUpgrade(true);
            }
		} else if (header.status == GatewayStatus.MAINTENANCE_MODE){
            if (App.Instance.Profile != null) {
                    App.Instance.Profile.StartMaintenanceMode();
            }
		} else if (header.status == GatewayStatus.INVALID_SESSION){
                handled = true;
		}

		return handled;
	}
	static void ShowUpgrade(bool force)
	{
		// Shown once; the forced one (the server takes this version no more) cannot be closed.
		if (shownUpgrade) return;
		shownUpgrade = true;
		// With force set, !force turns off both the dialog's close flag and the button's IsClose,
		// so tapping Update only opens the store page and the prompt stays up.
		BasicDialog.AppendSequence(Lang.Tran("upgrade-message", "A new version of the game is out!"), !force, new BasicDialog.Button[] {
			new BasicDialog.Button { Text = Lang.Tran("upgrade-button", "Update"), IsClose = !force, Action = () => Application.OpenURL("market://details?id=" + Application.identifier) }
		});
	}

	public void ReceivedUnhandledError(RpcError err)
	{
		// Of the codes left after both lists, only 8025 does anything, and it opens the ban info.
		if (ArrayUtils.IndexOf<int>(IgnoredErrorCodes, err.code) != -1) return;
		if (ArrayUtils.IndexOf<int>(WarnErrorCodes, err.code) != -1) return;
		// Trigger ban info dialog on appropriate error codes
		if (err.code == 8025)
		{
			App.Instance.Network.OnBanInfo(true);
		}
	}

	public void StartComms()
	{
		Config = DefaultRPCServicesConfig();

		// Config is rebuilt on every call, but Services and its three registered services are
		// created once and then reused.
		if (Services == null)
		{
			Services = RpcServices.Create(Config, this, App.Instance.gameObject);
			
			Services.Register(UserService = new UserService());
			Services.Register(GameService = new GameService());
            Services.Register(CMSService = new PangolinCmsService());
		}
	}
	
	private RpcServicesConfig DefaultRPCServicesConfig() {
		// Network-layer log messages go to this object, whose two logging methods do nothing.
		return new RpcServicesConfig {

            AutoPauseResume = true,
            DefaultSecondsGivenToPause = 10,
            Mocked = false,
            NetConfig = new NetworkConfiguration
            {
                connectionTimeout = 3000,
                retryCount = 0,
                retryWaitTime = 333,
                logger = this,
            }
        };
	}

	#region INetworkLoggable implementation
	
	public void LogNetwork(string message)
	{
	}
	
	public void LogNetworkError(string message)
	{
	}
	#endregion

	public void StartLogin(LoginStartMode loginType)
	{
		// Connect uses this runner, the Config and the LoginManager, so StartLogin must come
		// before it.
		CoroutineRunner = App.Instance.CoroutineRunner;

        IsConnectInProgress = true;
        IsConnected = false;
        IsAuthenticated = false;

		StartComms();
		
		// Any previous LoginManager is torn down before a new one replaces it.
		if (LoginManager != null)
		{
			LoginManager.TearDown();
		}
		
		LoginManager = new LoginManager(this, AppConfig.EnvLogins, UserService);
		LoginManager.StartMode = loginType;
		LoginManager.Login(result => OnLoginResult(result));
	}

	private void OnLoginResult(LoginResult result)
	{
        Debug.LogFormat("Frame {0}: OnLoginResult={1}", Time.frameCount, result.ToString());

		// OfflineMode sets IsOfflineMode; ShowDevLogin opens a dev dialog that reports back into
		// this same method; Online only logs the ids; other codes do nothing.
		switch (result.code)
		{
		        case LoginResult.Code.OfflineMode:
                    IsOfflineMode = true;
                    break;

		    case LoginResult.Code.ShowDevLogin:
				DevLoginDialog.Show(LoginManager, OnLoginResult);
				break;

			case LoginResult.Code.Online:
				Debug.LogFormat("CLIDE {0}", result.clide);
				Debug.LogFormat("CINTA {0}", result.cinta);
			    break;
		}
	}

    public void Connect(LoginConfig loginConfig, Action<LoginResult> loginCallback)
    {
        EnvironmentPrefs.environment = loginConfig.environment;

        // Host, port and SSL are written onto the Config built by StartComms before
        // Services.Connect runs.
        Config.NetConfig.host = loginConfig.host;
        Config.NetConfig.port = loginConfig.port;
        Config.NetConfig.useSsl = loginConfig.useSsl;
        Services.Connect();

        CoroutineRunner.StartProfiledCoroutine("Authenticate", LoginManager.Authenticate(loginConfig.loginBy, result =>
        {
            switch (result.code)
            {
                // A failed authentication reports offline mode rather than an error, and any other
                // result code calls nothing back.
                case AuthResult.Code.Failed:
                    loginCallback(LoginResult.OfflineMode);
                    break;

                case AuthResult.Code.Ok:
                    CoroutineRunner.StartProfiledCoroutine("OnAuthenticated", OnAuthenticated(result.clide, result.cinta, loginCallback));
                    break;
            }
        }));
    }

    private IEnumerator OnAuthenticated(string clide, string cinta, Action<LoginResult> loginCallback)
    {
        // Waits for the end of the frame, then calls back before setting the flags, so the
        // callback still sees IsAuthenticated as false.
        yield return new WaitForEndOfFrame();

        loginCallback(LoginResult.Online(clide, cinta));
        
        IsConnectInProgress = false;
        IsAuthenticated = true;
    }
}
