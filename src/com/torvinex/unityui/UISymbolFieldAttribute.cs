using System;

namespace com.torvinex.unityui
{
	/// <summary>
	/// Marks a field of a UI symbol as one its editor exposes.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class UISymbolFieldAttribute : Attribute
	{
	}
}
