using System;
using UnityEngine;

/// <summary>
/// Developer login dialog: lists the saved quick logins of the selected environment.
/// </summary>
public class DevLoginDialog : MonoBehaviour
{
	/// <summary>
	/// Opens the dialog; the chosen login reports through loginCallback. Part of the developer
	/// login flow.
	/// </summary>
	public static void Show(LoginManager loginManager, Action<LoginResult> loginCallback)
	{
		throw new NotImplementedException();
	}

	public void Close()
	{
		Destroy(gameObject);
	}
}
