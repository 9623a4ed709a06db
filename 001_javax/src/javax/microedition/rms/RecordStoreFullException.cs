/*
 * Defines RecordStoreFullException under RecordStoreException, with or without a message.
 */
using System;

namespace javax.microedition.rms
{
	
	public class RecordStoreFullException : RecordStoreException
	{
		public RecordStoreFullException()
        {}
		public RecordStoreFullException (java.lang.String s) : base (s)
        {}
	}
}
