using System;
using System.Collections;
using System.Collections.Generic;
using com.torvinex.rpc;
using com.torvinex.rpc.userservice;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// Chooses how to log in: offline, through the developer login dialog, or online to the login
/// environment stored in EnvironmentPrefs (the default login when that name is unknown).
/// </summary>
public class LoginManager
{
	public Authenticator Authenticator { get; private set; }
	public LoginStartMode StartMode { get; set; }

	private const string QUICK_LOGINS_KEY = "QUICK_LOGINS";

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
	/// The developer logins saved on this device (all environments), the last used first.
	/// </summary>
	public List<QuickLogin> QuickLogins
	{
		get
		{
			string json = PlayerPrefs.GetString(QUICK_LOGINS_KEY, null);
			return string.IsNullOrEmpty(json) ? new List<QuickLogin>() : new List<QuickLogin>(JsonReader.Deserialize<QuickLogin[]>(json));
		}
	}

	/// <summary>
	/// Logs in to the login's environment (the default login when that name is unknown) by its
	/// username, and saves the login at the top of the quick logins. Part of the developer login
	/// flow.
	/// </summary>
	public void UsernameLogin(QuickLogin quickLogin, Action<LoginResult> loginCallback)
	{
		LoginConfig envLogin;
		if (!envLogins.EnvironmentLogins.TryGetValue(quickLogin.Environment ?? string.Empty, out envLogin))
		{
			envLogin = envLogins.DefaultLogin;
		}

		var saved = new QuickLogin { Username = quickLogin.Username, Environment = envLogin.environment };
		List<QuickLogin> logins = QuickLogins;
		logins.RemoveAll(q => q.Username == saved.Username && q.Environment == saved.Environment);
		logins.Insert(0, saved);
		SaveQuickLogins(logins);

		// The username is kept per environment, so the environment is chosen before it is stored.
		EnvironmentPrefs.environment = envLogin.environment;
		Authenticator.UsernameProvider.Username = quickLogin.Username;

		// A copy, so the environment's own config keeps its login method.
		connectionProvider.Connect(new LoginConfig
		{
			environment = envLogin.environment,
			host = envLogin.host,
			port = envLogin.port,
			useSsl = envLogin.useSsl,
			loginBy = LoginBy.USERNAME
		}, loginCallback);
	}

	/// <summary>
	/// Forgets a saved developer login. Part of the developer login flow.
	/// </summary>
	public void DeleteLogin(QuickLogin quickLogin)
	{
		List<QuickLogin> logins = QuickLogins;
		logins.RemoveAll(q => q.Username == quickLogin.Username && q.Environment == quickLogin.Environment);
		SaveQuickLogins(logins);
	}

	private static void SaveQuickLogins(List<QuickLogin> logins)
	{
		PlayerPrefs.SetString(QUICK_LOGINS_KEY, JsonWriter.Serialize(logins.ToArray()));
		PlayerPrefs.Save();
	}

	public void TearDown()
	{
		Authenticator.Cancel();
	}
}
