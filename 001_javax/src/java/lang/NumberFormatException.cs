/*
 * Provides NumberFormatException under IllegalArgumentException, with an optional message.
 */
using System;

namespace java.lang
{
	public class NumberFormatException : IllegalArgumentException
	{
		public NumberFormatException ()
        {}
		public NumberFormatException (String s) : base(s)
        {}
	}
}
