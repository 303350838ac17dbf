using System;

/// <summary>
/// Editor hint: the field matters only while the named field has the given value (for a flags
/// enum, shares a flag with it).
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class ValueContextAttribute : Attribute
{
	public readonly string FieldName;
	public readonly Type ValueType;
	public readonly object Value;

	public ValueContextAttribute(string fieldName, object value) : this(fieldName, value == null ? null : value.GetType(), value)
	{
	}

	public ValueContextAttribute(string fieldName, Type valueType, object value)
	{
		FieldName = fieldName;
		ValueType = valueType;
		Value = value;
	}
}
