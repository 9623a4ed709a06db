/*
 * Wraps a System.Threading.Thread. Every public constructor creates a system thread whose entry
 * point is the virtual run, and run calls the Runnable target when one was given. Behaviour
 * therefore comes from either a target or an override of run. The start, join, name and priority
 * calls go straight to the system thread.
 */
using System;
using java.lang;
using SysThread = System.Threading.Thread;

namespace java.lang
{
	public class Thread : Object
	{
		/// <summary>
		/// Priorities are the numeric ThreadPriority values (Lowest 0, Normal 2, Highest 4), and
		/// setPriority casts an int back to that enum the same way.
		/// </summary>
		public static int MAX_PRIORITY = (int) global::System.Threading.ThreadPriority.Highest;
		public static int MIN_PRIORITY = (int) global::System.Threading.ThreadPriority.Lowest;
		public static int NORM_PRIORITY = (int) global::System.Threading.ThreadPriority.Normal;
		private Runnable m_target;
		private SysThread m_systemThread;

		public Thread() 
		{
			m_target = null;
			m_systemThread = new global::System.Threading.Thread(new global::System.Threading.ThreadStart(run));
		}
			
		public Thread(Runnable target) : this() 
		{
			m_target = target;
		}
			
		public Thread(Runnable target, String name) : this(target)
		{
			m_systemThread.Name = name.m_string;
		}
			
		public Thread(String name) : this() 
		{
			m_systemThread.Name = name.m_string;
		}

		/// <summary>
		/// Wraps an existing system thread for currentThread; m_target stays null, so run does
		/// nothing.
		/// </summary>
		private Thread(SysThread systemThread)
		{
			m_systemThread= systemThread;
		}

		public static int activeCount()
		{
			return -1;
		}

		public static Thread currentThread()
		{
			// Each call returns a new wrapper, so two calls on the same thread give two different
			// objects.
			return new Thread(global::System.Threading.Thread.CurrentThread);
		}
			
		public String getName()
		{
			return (String)m_systemThread.Name;
		}
			
		public int getPriority()
		{
			return (int)m_systemThread.Priority;
		}

		public void interrupt()
		{
			throw new global::System.NotSupportedException();
		}

		public bool isAlive() 
		{
			// Reading IsBackground throws ThreadStateException once the thread has died; IsAlive
			// is false for a thread that has not been started yet.
			try
			{
				bool isbackround = m_systemThread.IsBackground;
				return m_systemThread.IsAlive;
			}
			catch (global::System.Threading.ThreadStateException)
			{
				return false;
			}
		}
			
			public void join() 
			{
				m_systemThread.Join();
			}
			
			public virtual void run() 
			{
				if( m_target != null )
					m_target.run();
			}
			
			public void setPriority(int newPriority) 
			{
				m_systemThread.Priority = (global::System.Threading.ThreadPriority)newPriority;
			}
			
			public static void sleep(long millis) 
			{
				global::System.Threading.Thread.Sleep( (int)millis );
			}

			public void start() 
			{
				m_systemThread.Start();
			}
			
			public java.lang.String toString() 
			{
				return (String)m_systemThread.ToString();
			}
			
			public static void yield()
			{
				// Sleep(0) gives up the rest of the current time slice.
				global::System.Threading.Thread.Sleep(0);
			}
	}
}
