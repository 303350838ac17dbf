/// <summary>
/// How the client logs in: straight to the selected environment, or through the developer login
/// dialog.
/// </summary>
public enum LoginStartMode
{
	Online,
	DevLogin,
}
