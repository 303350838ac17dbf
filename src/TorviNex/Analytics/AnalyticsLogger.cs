namespace TorviNex.Analytics
{
	/// <summary>
	/// A destination for analytics events, set up with its settings and the event schemas.
	/// </summary>
	public abstract class AnalyticsLogger<TSettings>
	{
		public TSettings Settings { get; private set; }
		public CommonObjectSchema Schema { get; private set; }

		public virtual void Init(TSettings settings, CommonObjectSchema schema)
		{
			Settings = settings;
			Schema = schema;
		}
	}
}
