using System;

/// <summary>
/// Array helpers for the timeline: each returns a new array and leaves the given one as it was.
/// </summary>
public static class ArrayUtil
{
	/// <summary>
	/// Returns a copy of the array with the item added at the end.
	/// </summary>
	public static T[] AddItem<T>(T[] array, T item)
	{
		return InsertItem(array, array.Length, item);
	}

	/// <summary>
	/// Returns a copy of the array with the item at index; the items from index on move up by one.
	/// </summary>
	public static T[] InsertItem<T>(T[] array, int index, T item)
	{
		T[] result = new T[array.Length + 1];
		Array.Copy(array, 0, result, 0, index);
		result[index] = item;
		Array.Copy(array, index, result, index + 1, array.Length - index);
		return result;
	}

	/// <summary>
	/// Returns a copy of the array without the item at index.
	/// </summary>
	public static T[] RemoveAt<T>(T[] array, int index)
	{
		T[] result = new T[array.Length - 1];
		Array.Copy(array, 0, result, 0, index);
		Array.Copy(array, index + 1, result, index, array.Length - index - 1);
		return result;
	}
}
