namespace com.torvinex.alliances
{
	/// <summary>
	/// The details of an alliance.
	/// </summary>
	public class AllianceData
	{
		public string name;
	}
}
