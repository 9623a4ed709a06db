/*
 * Exception for an array index outside its bounds, constructed with no arguments.
 */
using System;

namespace java.lang
{
	public class ArrayIndexOutOfBoundsException : IndexOutOfBoundsException
	{
		public ArrayIndexOutOfBoundsException()
		{
		}
	}
}
