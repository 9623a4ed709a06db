/*
 * Defines InvalidRecordIDException as a RecordStoreException subtype, with or without a message.
 */
using System;

namespace javax.microedition.rms
{
	
	public class InvalidRecordIDException : RecordStoreException
	{
		public InvalidRecordIDException()
        {}
		public InvalidRecordIDException (java.lang.String s) : base (s)
        {}
	}
}
