/// <summary>
/// A saved login that the developer login dialog offers for one tap.
/// </summary>
public class QuickLogin
{
	public string Username;
	public string Environment;

	public string GetDescription()
	{
		return Username;
	}

	public string GetSubDescription()
	{
		return Environment;
	}
}
