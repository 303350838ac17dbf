namespace com.torvinex.pangolin.commands
{
	/// <summary>
	/// The store a receipt comes from.
	/// </summary>
	public enum StoreType
	{
		GooglePlay,
		AppStore,
		Amazon,
	}
}
