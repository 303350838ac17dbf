/*
 * Collects an analytics event's field names by section. Add appends fields to a section's list,
 * creating the list on first use, and returns this so calls can be chained. AddAll passes a
 * parameter group's section and fields to Add.
 */
using System.Collections.Generic;

/// <summary>
/// The sections and fields an analytics event carries.
/// </summary>
public class EventSchema
{
	public readonly Dictionary<string, List<string>> Sections = new Dictionary<string, List<string>>();

	public EventSchema(string name)
	{
	}

	public EventSchema Add(string section, params string[] fields)
	{
		List<string> list;
		if (!Sections.TryGetValue(section, out list))
		{
			list = new List<string>();
			Sections[section] = list;
		}
		// Fields repeated across calls are appended again, not merged.
		list.AddRange(fields);
		return this;
	}

	public EventSchema AddAll<T>(CommonAnalyticEvents.ParameterGroupConfig<T> group) where T : CommonAnalyticEvents.IParameterGroup, new()
	{
		return Add(group.Section, group.Fields);
	}
}
