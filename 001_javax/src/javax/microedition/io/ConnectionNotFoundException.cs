/*
 * I/O exception for an unreachable connection target; MIDlet.platformRequest raises it when the
 * shell launch fails.
 */
using System;

namespace javax.microedition.io
{
	public class ConnectionNotFoundException : java.io.IOException
	{
		public ConnectionNotFoundException()
		{
		}

		public ConnectionNotFoundException(java.lang.String s) : base(s)
		{
		}
	}
}
