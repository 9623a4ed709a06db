/*
 * Runtime exception for security failures, created with or without a message.
 */
using System;

namespace java.lang
{
	public class SecurityException : RuntimeException
	{
		public SecurityException()
		{
		}
		
		public SecurityException(String s) : base(s)
		{
		}
	}
}
