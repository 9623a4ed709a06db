/*
 * Stands in for Java's Class with one shared instance. forName returns that instance for any name,
 * creating it on the first call, and getResourceAsStream opens the named file through
 * SystemInputStream. All other queries return fixed false or null values.
 */
using System;
using java.io;

namespace java.lang
{
	/// <summary>
	/// Wrapper class for system stuff
	/// </summary>
	public class Class : Object
	{
		private static Class sm_class=null;

		private Class()
		{
		}

		public static Class forName(String className)
		{
			if( sm_class == null )
			{
				sm_class = new Class();
			}
			return sm_class;
		}
		
		public String getName() 
		{
			return null;
		}
		
		public InputStream getResourceAsStream(String name)
		{
			try
			{
				return com.welbetix.blue.SystemInputStream.FromFile((string)name);
			}
			catch(global::System.IO.FileNotFoundException)
			{
				// Only a missing file yields null; any other exception propagates to the caller.
				return null;
			}
		} //getResourceAsStream

		public bool isArray()
		{
			return false;
		}

		public bool isAssignableFrom(Class cls)
		{
			return false;
		}

		public  bool isInstance(Object obj)
		{
			return false;
		}

		public  bool isInterface()
		{
			return false;
		}
		
		public  Object newInstance()
		{
			return null;
		}
		
		public override String toString()
		{
			return base.toString();
		}
	}
}
