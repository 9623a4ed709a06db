using System;

namespace java.io
{
	/// <summary>
	/// Thrown when a stream ends before a whole value has been read.
	/// </summary>
	public class EOFException : IOException
	{
		public EOFException()
		{
		}
	}
}
