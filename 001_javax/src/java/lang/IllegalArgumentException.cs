/*
 * Provides IllegalArgumentException as a RuntimeException, with an optional message.
 */
using System;

namespace java.lang
{
	public class IllegalArgumentException : RuntimeException
	{
		public IllegalArgumentException ()
        {}
		public IllegalArgumentException (String s) : base(s)
        {}
	}
}
