using System;
using System.Collections;
using com.torvinex.rpc;
using com.torvinex.rpc.userservice;

/// <summary>
/// Chooses how to log in: offline, through the developer login dialog, or online to the login
/// environment stored in EnvironmentPrefs (the default login when that name is unknown).
/// </summary>
public class LoginManager
{
	public Authenticator Authenticator { get; private set; }
	public LoginStartMode StartMode { get; set; }

	private IConnectionProvider connectionProvider;
	private IEnvLogins envLogins;

	public LoginManager(IConnectionProvider connectionProvider, IEnvLogins envLogins, UserService userService)
	{
		this.connectionProvider = connectionProvider;
		this.envLogins = envLogins;
		Authenticator = new Authenticator(userService);
	}

	public void Login(Action<LoginResult> loginCallback)
	{
		if (envLogins.IsStartOffline)
		{
			loginCallback(LoginResult.OfflineMode);
			return;
		}

		if (StartMode == LoginStartMode.DevLogin)
		{
			loginCallback(LoginResult.ShowDevLogin);
			return;
		}

		LoginConfig loginConfig;
		if (!envLogins.EnvironmentLogins.TryGetValue(EnvironmentPrefs.environment, out loginConfig))
		{
			loginConfig = envLogins.DefaultLogin;
		}
		connectionProvider.Connect(loginConfig, loginCallback);
	}

	public IEnumerator Authenticate(LoginBy loginBy, Action<AuthResult> authCallback)
	{
		return Authenticator.Login(loginBy, authCallback);
	}

	/// <summary>
	/// Logs in as a saved developer login. Part of the developer login flow.
	/// </summary>
	public void UsernameLogin(QuickLogin quickLogin, Action<LoginResult> loginCallback)
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Forgets a saved developer login. Part of the developer login flow.
	/// </summary>
	public void DeleteLogin(QuickLogin quickLogin)
	{
		throw new NotImplementedException();
	}

	public void TearDown()
	{
		Authenticator.Cancel();
	}
}
