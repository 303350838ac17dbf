using System.Collections.Generic;

/// <summary>
/// The schemas of the analytics events; subclasses add theirs in InitSchema after the base ones.
/// </summary>
public class CommonObjectSchema
{
	protected readonly List<EventSchema> EventSchemas = new List<EventSchema>();

	public CommonObjectSchema()
	{
		InitSchema();
	}

	protected virtual void InitSchema()
	{
		EventSchemas.Add(
			new EventSchema("session.start")
				.AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
				.AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.SessionParameters>.Instance)
		);
		EventSchemas.Add(
			new EventSchema("session.end")
				.AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.RootParameters>.Instance)
				.AddAll(CommonAnalyticEvents.ParameterGroupConfig<CommonAnalyticEvents.SessionParameters>.Instance)
		);
	}
}
