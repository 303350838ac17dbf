using System;
using System.Collections.Generic;

/// <summary>
/// Small helpers over plain arrays.
/// </summary>
public static class ArrayUtils
{
	public static T Find<T>(T[] array, Predicate<T> match)
	{
		if (array == null)
		{
			return default(T);
		}
		return Array.Find(array, match);
	}

	/// <summary>
	/// Never returns null: a null array gives an empty result.
	/// </summary>
	public static T[] FindAll<T>(T[] array, Predicate<T> match)
	{
		if (array == null)
		{
			return new T[0];
		}
		return Array.FindAll(array, match);
	}

	public static bool Exists<T>(T[] array, Predicate<T> match)
	{
		return array != null && Array.Exists(array, match);
	}

	public static int IndexOf<T>(T[] array, T value)
	{
		if (array == null)
		{
			return -1;
		}
		return Array.IndexOf(array, value);
	}

	public static void ForEach<T>(T[] array, Action<T> action)
	{
		if (array == null)
		{
			return;
		}
		Array.ForEach(array, action);
	}

	/// <summary>
	/// Replaces the array with a copy one longer that ends with value; a null array becomes a
	/// one-element array.
	/// </summary>
	public static void AddToArray<T>(ref T[] array, T value)
	{
		List<T> list = array == null ? new List<T>() : new List<T>(array);
		list.Add(value);
		array = list.ToArray();
	}
}
