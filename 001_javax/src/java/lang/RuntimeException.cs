/*
 * Provides RuntimeException under Exception, with or without a message.
 */
using System;

namespace java.lang
{
	public class RuntimeException : Exception
	{
		public RuntimeException ()
        {}
		public RuntimeException (String s) : base(s)
        {}
	}
}
