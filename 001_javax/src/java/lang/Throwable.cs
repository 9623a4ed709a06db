/*
 * Bridges Java throwables to .NET exceptions by deriving from System.Exception. The message is
 * kept in its own field for getMessage and toString rather than passed to the base class. The Java
 * object methods are stubs: wait and notify do nothing, and getClass returns null.
 */
using System;

namespace java.lang
{
	public class Throwable : global::System.Exception
	{
		private java.lang.String m_message;

		public Throwable ()
		{}
		
		public Throwable (String message)
		{
			m_message = message;
		}
		public virtual String getMessage()
		{
			return m_message;
		}
		public virtual void printStackTrace()
		{}
		public virtual String toString()
		{
			return m_message;
		}
		public virtual bool equals (Object obj)
		{
			return this.Equals((object)obj);
		}
		public virtual Class  getClass()
		{
			return null;
		}
		public virtual int  hashCode()
		{
			return this.GetHashCode();
		}
		public virtual void  notify()
		{
		}
		public virtual void  notifyAll()
		{
		}
		public virtual void  wait()
		{
		}
		public virtual void  wait(long  timeout)
		{
		}
		public virtual void  wait(long  timeout, int  nanos)
		{
		}
	}
}
