using System;

namespace javax.microedition.io
{
	/// <summary>
	/// Request methods of HttpConnection.
	/// </summary>
	public sealed class HttpConnectionVars
	{
		public static readonly java.lang.String POST = new java.lang.String("POST");
	}
}
