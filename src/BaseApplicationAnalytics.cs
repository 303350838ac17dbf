/// <summary>
/// What the analytics ask of the application.
/// </summary>
public abstract class BaseApplicationAnalytics
{
	public abstract float GetScreenDpi();
	public abstract string GetAppVersion();
	public abstract bool ShouldSendAnalytics();
	public abstract string GetLanguageID();
	public abstract string GetRegion();
}
