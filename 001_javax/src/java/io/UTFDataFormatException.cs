using System;

namespace java.io
{
	/// <summary>
	/// Thrown by readUTF when the bytes are not valid modified UTF-8.
	/// </summary>
	public class UTFDataFormatException : IOException
	{
		public UTFDataFormatException(java.lang.String s) : base(s)
		{
		}
	}
}
