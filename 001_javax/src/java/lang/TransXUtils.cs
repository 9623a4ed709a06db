using System;

namespace java.lang
{
	/// <summary>
	/// Support for code converted from Java: Java array allocation, the unsigned shift and file
	/// paths.
	/// </summary>
	public class TransXUtils
	{
		private TransXUtils()
		{
		}

		/// <summary>
		/// Allocates a jagged array with one level per length, like Java's new T[a][b][c]. A length
		/// of -1 marks a dimension left undefined (new T[a][][]): from there on the sub-arrays stay
		/// null.
		/// </summary>
		public static Array allocateArray(Type elementType, params int[] lengths)
		{
			return allocateArray(elementType, lengths, 0);
		}

		private static Array allocateArray(Type elementType, int[] lengths, int level)
		{
			Type type = elementType;
			for (int i = level + 1; i < lengths.Length; i++)
				type = type.MakeArrayType();

			Array array = Array.CreateInstance(type, lengths[level]);
			if (level + 1 < lengths.Length && lengths[level + 1] >= 0)
			{
				for (int i = 0; i < array.Length; i++)
					array.SetValue(allocateArray(elementType, lengths, level + 1), i);
			}
			return array;
		}

		/// <summary>
		/// Java's value >>> amount: zeros are shifted in from the left.
		/// </summary>
		public static int unsignedShiftRight(int value, int amount)
		{
			return (int)((uint)value >> amount);
		}

		/// <summary>
		/// Resolves a file name to the file of that name beside the program's executable.
		/// </summary>
		public static string qualifyPath(string path)
		{
			return global::System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path.TrimStart('/', '\\'));
		}
	}
}
