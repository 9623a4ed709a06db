/// <summary> 
/// The MIDletStateChangeException class is an exception class that indicates
/// the application manager, event the current Midlet, is unable to destroy the MIDlet.
/// A MIDlet should not try to catch this exception, or should be prepared for
/// termination if catching it.
/// </summary>

namespace javax.microedition.midlet
{
    using System;
	/// <summary>
	/// Derives from java.lang.Exception; the message constructor passes the text straight to the
	/// base class.
	/// </summary>
	public class MIDletStateChangeException:java.lang.Exception
	{
		/// <summary> Construct a MIDletStateChangeException with no detail message.</summary>
		public MIDletStateChangeException()
		{
		}
		
		/// <summary> Constructs a MIDletStateChangeException with a detail message.</summary>
		/// <param name="s">the detail message
		/// </param>
		public MIDletStateChangeException(java.lang.String s):base(s)
		{
		}
	}
}
