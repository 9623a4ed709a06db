/*
 * Java-style I/O exception built on java.lang.Exception, with an optional message.
 */
using System;

namespace java.io
{
	public class IOException : java.lang.Exception
	{
		public IOException()
		{
		}

		public IOException(java.lang.String s) : base(s)
		{
		}
	}
}
