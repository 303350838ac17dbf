using UnityEngine;

/// <summary>
/// The selected login environment, kept in PlayerPrefs, and prefs kept apart per environment
/// (key prefixed with the environment name), so each server has its own login tokens.
/// </summary>
public static class EnvironmentPrefs
{
	private const string EnvironmentKey = "environment";

	public static string environment
	{
		get { return PlayerPrefs.GetString(EnvironmentKey, AppConfig.DEFAULT_ENVIRONMENT); }
		set { PlayerPrefs.SetString(EnvironmentKey, value); }
	}

	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(ScopedKey(key), null);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(ScopedKey(key), value);
	}

	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(ScopedKey(key));
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}

	private static string ScopedKey(string key)
	{
		return environment + "." + key;
	}
}
