/*
 * I/O exception for an encoding name that cannot be resolved, as thrown by String.getEncoding.
 */
using System;

namespace java.io
{
	public class UnsupportedEncodingException : IOException
	{
		public UnsupportedEncodingException()
		{
		}

		public UnsupportedEncodingException(java.lang.String s) : base(s)
		{
		}
	}
}
