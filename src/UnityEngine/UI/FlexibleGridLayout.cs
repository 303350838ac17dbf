namespace UnityEngine.UI
{
	/// <summary>
	/// A grid layout that fits its cells to the available width.
	/// </summary>
	public class FlexibleGridLayout : GridLayoutGroup
	{
	}
}
