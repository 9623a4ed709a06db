/*
 * Java-style Error deriving from Throwable, created with or without a message.
 */
using System;

namespace java.lang
{
	public class Error : Throwable
	{
		public Error()
		{
		}

		public Error(String s) : base(s)
		{
		}
	}
}
