namespace com.torvinex.servertime
{
	/// <summary>
	/// The device's clocks in milliseconds: a monotonic time and the wall-clock time of the boot.
	/// </summary>
	public interface ISystemTimeProvider
	{
		long GetMonotonicTime();
		long GetBootTime();
	}
}
