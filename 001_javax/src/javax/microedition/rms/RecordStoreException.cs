/*
 * Base of the record store exceptions, derived from java.lang.Exception, with an optional message.
 */
using System;

namespace javax.microedition.rms
{
	
	public class RecordStoreException : java.lang.Exception
	{
		public RecordStoreException()
        {}
		public RecordStoreException (java.lang.String s) : base (s)
        {}
	}
}
