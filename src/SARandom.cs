using System;

/// <summary>
/// Seeded random number source.
/// </summary>
public class SARandom
{
	private readonly Random random;

	public SARandom(int[] seed)
	{
		int value = 17;
		foreach (int s in seed)
		{
			value = unchecked(value * 31 + s);
		}
		random = new Random(value);
	}

	/// <summary>
	/// One item of the array, or the default for a null or empty array.
	/// </summary>
	public T PickOne<T>(T[] items)
	{
		if (items == null || items.Length == 0)
		{
			return default(T);
		}
		return items[random.Next(items.Length)];
	}
}
