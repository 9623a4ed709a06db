using System;

namespace javax.microedition.rms
{
	/// <summary>
	/// Thrown when a closed record store is used.
	/// </summary>
	public class RecordStoreNotOpenException : RecordStoreException
	{
		public RecordStoreNotOpenException()
		{
		}
	}
}
