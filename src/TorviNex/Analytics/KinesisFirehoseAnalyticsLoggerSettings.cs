using Amazon;

namespace TorviNex.Analytics
{
	/// <summary>
	/// Where and how the event stream logger would deliver events.
	/// </summary>
	public class KinesisFirehoseAnalyticsLoggerSettings
	{
		public enum KinesisImplementation
		{
			UNITY_HTTP_CLIENT,
		}

		public string AppId;
		public RegionEndpoint RegionEndpoint;
		public string IdentityPoolId;
		public bool SendEventDispatchTimes;
		public KinesisImplementation implementation;
	}
}
