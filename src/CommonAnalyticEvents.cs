/// <summary>
/// The parameter groups every analytics event may carry.
/// </summary>
public static class CommonAnalyticEvents
{
	/// <summary>
	/// A named section of event fields.
	/// </summary>
	public interface IParameterGroup
	{
		string Section { get; }
		string[] All { get; }
	}

	public class RootParameters : IParameterGroup
	{
		public string Section { get { return "root"; } }
		public string[] All { get { return new[] { "root:testing" }; } }
	}

	public class SessionParameters : IParameterGroup
	{
		public string Section { get { return "session"; } }
		public string[] All { get { return new[] { "session:session_id", "session:start_time", "session:end_time" }; } }
	}

	/// <summary>
	/// The section and fields of parameter group T.
	/// </summary>
	public class ParameterGroupConfig<T> where T : IParameterGroup, new()
	{
		public static readonly ParameterGroupConfig<T> Instance = new ParameterGroupConfig<T>();

		public readonly string Section;
		public readonly string[] Fields;

		private ParameterGroupConfig()
		{
			T group = new T();
			Section = group.Section;
			Fields = group.All;
		}
	}
}
