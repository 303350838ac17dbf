using UnityEngine;

/// <summary>
/// Log channel names used by the debug console.
/// </summary>
public class DebugConsoleMenu
{
	/// <summary>
	/// Channel names are plain strings. Log calls that use them must match them exactly.
	/// </summary>
	public static string LogCh = "DebugConsole";
	public static string VideoCh = "VideoAds";
	public static string OnboardingCh = "Onboarding";
}
