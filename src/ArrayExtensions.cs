/*
 * Extension helpers that wrap an index around an array's length and convert between int arrays and
 * enum arrays by boxing and unboxing each element.
 */
using System;

public static class ArrayExtensions {
	public static int LastIndex(this Array array) {
		return array.Length - 1;
	}

	/// <summary>
	/// Wraps index + value forward by subtracting the length until the result is at most the last
	/// index. For example, with length 5, index 4 and value 2, the sum 6 becomes 1. A negative sum
	/// is returned unchanged.
	/// </summary>
	public static int Add(this Array array, int index, int value = 1) {
		int i = index + value;
		for(; i > array.LastIndex(); i = Math.Max(0, i - array.Length)) {

		}

		return i;
	}

	public static T[] ToEnum<T>(this int[] arr) where T : struct {
		T[] result = new T[arr.Length];
		for(int i = 0; i < result.Length; i++) {
			result[i] = (T)((object)arr[i]);
		}

		return result;
	}

	public static int[] ToInt<T>(this T[] arr) where T : struct {
		int[] result = new int[arr.Length];
		for(int i = 0; i < result.Length; i++) {
			result[i] = (int)((object)arr[i]);
		}

		return result;
	}
}
