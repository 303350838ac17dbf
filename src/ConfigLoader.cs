/// <summary>
/// A newer config that the content service sent for one config handle, held until Apply.
/// </summary>
public class ConfigLoader
{
	/// <summary>
	/// Type and version of one config file.
	/// </summary>
	public class Info
	{
		public string type;
		public string version;
	}

	public readonly ConfigHandleBase Handle;
	public readonly Info ClientInfo;
	public readonly Info ServerInfo;
	private readonly byte[] bytes;

	public ConfigLoader(ConfigHandleBase handle, Info clientInfo, Info serverInfo, byte[] bytes)
	{
		Handle = handle;
		ClientInfo = clientInfo;
		ServerInfo = serverInfo;
		this.bytes = bytes;
	}

	/// <summary>
	/// Stores the new config as the handle's cache file and puts it in use.
	/// </summary>
	public void Apply()
	{
		Handle.Save(bytes);
		Handle.Set(bytes);
	}
}
