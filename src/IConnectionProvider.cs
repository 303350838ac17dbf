using System;

/// <summary>
/// Connects to a login environment and reports the login's outcome.
/// </summary>
public interface IConnectionProvider
{
	void Connect(LoginConfig loginConfig, Action<LoginResult> loginCallback);
}
