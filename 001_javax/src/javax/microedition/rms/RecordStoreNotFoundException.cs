using System;

namespace javax.microedition.rms
{
	/// <summary>
	/// Thrown when a named record store does not exist.
	/// </summary>
	public class RecordStoreNotFoundException : RecordStoreException
	{
		public RecordStoreNotFoundException()
		{
		}

		public RecordStoreNotFoundException(java.lang.String s) : base(s)
		{
		}
	}
}
