/// <summary>
/// The splash screen shown while the app starts.
/// </summary>
public class SplashDialog : BaseDialog
{
}
