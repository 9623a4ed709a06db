/*
 * Provides a subset of Java's System class over .NET: array copying, a millisecond clock, system
 * properties, identity hashes and two shared print streams. The static constructor stores the
 * epoch time minus the tick count at start-up, and currentTimeMillis adds the current tick count
 * to that to rebuild wall-clock time. exit always throws instead of ending the process, and gc
 * does nothing.
 */
using System;
using System.IO;

namespace java.lang
{
	/*
	 * Simplified version of System with a carefully chosen set of methods.
	 */
	
	public class System : Object
	{
		static public java.io.PrintStream _err;
		static public java.io.PrintStream _out;
		
		//------------------------------------------------------------------------------------------
		static public void arraycopy (Array src, int src_position, Array dst, int dst_position, int length)
		{
			// Array.Copy handles overlapping source and destination ranges correctly, and throws
			// on out-of-range positions or a length that does not fit.
			Array.Copy(src, src_position, dst, dst_position, length);
		}

		//------------------------------------------------------------------------------------------
		static public long currentTimeMillis ()
		{
			// Valid only after the static constructor has stored the offset. Each call adds the
			// current tick count to that start-up value.
			return sm_startTimeMillis + Environment.TickCount;
		}

		//------------------------------------------------------------------------------------------
		static public void exit (int status)
		{
			// Ending the process is always refused with a SecurityException, so callers never
			// return normally from exit.
			throw new SecurityException (new String ("Exit not allowed."));
		}

		//------------------------------------------------------------------------------------------
		static public void gc ()
		{
			return;
		}
		
		//------------------------------------------------------------------------------------------
		static public String getProperty (String key)
		{
			string s = (string) key;
			String res = null;
			// Any key not listed leaves res null, so unknown properties return null.
			switch (s)
			{
			case "user.home":
			case "user.dir":
				res = (String) TransXUtils.qualifyPath(".");
				break;
			case "file.separator":
				res = new String (new char[] { Path.DirectorySeparatorChar });
				break;
			case "path.separator":
				res = new String (new char[] { Path.PathSeparator });
				break;
			case "line.separator":
				res = new String ("\n");
				break;
			case "os.name":
			// os.name and os.arch both return the PlatformID enum name.
			case "os.arch":
				res = new String (((PlatformID) Environment.OSVersion.Platform).ToString ());
				break;
			case "os.version":
				res = new String (Environment.OSVersion.Version.ToString());
				break;
			case "microedition.platform":
				res = new String ("Blue/2.0");
				break;
			case "microedition.profiles":
				res = new String("MIDP-2.0");
				break;
			case"blue.version":
				res = new String("2.0/*");
				break;
			case "blue.backend":
				// Reports the runtime type name of the active backend object.
				res = new String (com.welbetix.blue.MIDP.Backend.GetType().Name);
				break;
			}
			return res;
		}
		
		//------------------------------------------------------------------------------------------
		static public int identityHashCode (Object x)
		{
			// Uses the object's own GetHashCode, and a null argument throws
			// NullReferenceException.
			return x.GetHashCode ();
		}

		#region Private fields.
		static long sm_startTimeMillis;
		#endregion
		//------------------------------------------------------------------------------------------
		static System ()
		{
			_err = new java.io.PrintStream (null);
			_out = new java.io.PrintStream (null);

			long tickCountMillis = Environment.TickCount; // doesn't return a 64-bit number...
			DateTime now = DateTime.UtcNow;

			// The epoch DateTime has no kind set, and it is subtracted from a UTC time.
			DateTime epoch = new DateTime (1970, 1, 1, 0, 0, 0);
			TimeSpan delta = now.Subtract (epoch);
			// ...and delta.TotalMilliseconds doesn't return a long, so we re-compute straight from Ticks
			long timeSinceEpochMillis = delta.Ticks / TimeSpan.TicksPerMillisecond;
			// Taken away here so that adding a later tick count in currentTimeMillis gives the
			// current epoch time.
			sm_startTimeMillis = timeSinceEpochMillis - tickCountMillis;
		}
	}
}
