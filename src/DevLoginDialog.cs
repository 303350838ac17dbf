using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Developer login dialog: lists the saved quick logins (each logs in with one tap) and takes a
/// username and environment to log in as that user.
/// </summary>
public class DevLoginDialog : MonoBehaviour
{
	public Transform QuickLoginList;
	public InputField UsernameInput;
	public InputField EnvironmentInput;
	public Button LoginButton;

	private LoginManager loginManager;
	private Action<LoginResult> loginCallback;

	/// <summary>
	/// Opens the dialog; the chosen login reports through loginCallback. Part of the developer
	/// login flow.
	/// </summary>
	public static void Show(LoginManager loginManager, Action<LoginResult> loginCallback)
	{
		RootUI rootUI = App.Instance.RootUI;
		DevLoginDialog dialog = rootUI.AddPrefabToLayer(Resources.Load<DevLoginDialog>("UIPrefabs/DevLoginDialog"), rootUI.DialogLayer);
		dialog.Populate(loginManager, loginCallback);
	}

	private void Populate(LoginManager loginManager, Action<LoginResult> loginCallback)
	{
		this.loginManager = loginManager;
		this.loginCallback = loginCallback;

		EnvironmentInput.text = EnvironmentPrefs.environment;
		LoginButton.onClick.AddListener(Login);

		QuickLoginPanel panelPrefab = Resources.Load<QuickLoginPanel>("UIPrefabs/QuickLoginPanel");
		foreach (QuickLogin quickLogin in loginManager.QuickLogins)
		{
			QuickLoginPanel panel = Instantiate(panelPrefab, QuickLoginList, false);
			panel.Populate(this, loginManager, quickLogin, loginCallback);
		}
	}

	/// <summary>
	/// Logs in as the typed username to the typed environment.
	/// </summary>
	public void Login()
	{
		loginManager.UsernameLogin(new QuickLogin { Username = UsernameInput.text, Environment = EnvironmentInput.text }, loginCallback);
		Close();
	}

	public void Close()
	{
		Destroy(gameObject);
	}
}
