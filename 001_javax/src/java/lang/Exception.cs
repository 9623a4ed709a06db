/*
 * Provides java.lang.Exception on top of Throwable, with or without a message.
 */
using System;

namespace java.lang
{
	public class Exception : Throwable
	{
		public Exception ()
        {}
		public Exception (String s) : base(s)
        {}
	}
}
