/*
 * Exception for an interrupted thread, constructed with no arguments.
 */
using System;

namespace java.lang
{
	public class InterruptedException : Exception
	{
		public InterruptedException()
		{
		}
	}
}
