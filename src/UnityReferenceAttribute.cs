using System;

/// <summary>
/// Editor hint: the string field holds the id of an item of itemType found in the database of
/// rootType.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class UnityReferenceAttribute : Attribute
{
	public readonly Type RootType;
	public readonly Type ItemType;

	public UnityReferenceAttribute(Type rootType, Type itemType)
	{
		RootType = rootType;
		ItemType = itemType;
	}
}
