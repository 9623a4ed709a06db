/*
 * Exception for media errors, with or without a message.
 */
using System;

using java.lang;

namespace javax.microedition.media
{
	public class MediaException : java.lang.Exception
	{
		public MediaException()
		{ }

		public MediaException( java.lang.String s ) : base( s )
		{
		}
	}
}
