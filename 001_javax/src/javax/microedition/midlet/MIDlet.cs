/*
 * Abstract base for applications, tracking a three-value lifecycle state that starts as PAUSED.
 * notifyDestroyed shuts the backend down before marking the state DESTROYED, and platformRequest
 * hands the URL to the shell.
 */
using System;
using com.welbetix.win32;
using com.welbetix.blue;
using javax.microedition.io;
using javax.microedition.lcdui;

namespace javax.microedition.midlet
{
	public abstract class MIDlet : java.lang.Object
	{
		internal enum STATE
		{
			ACTIVE,
			PAUSED,
			DESTROYED
		}
		
		internal STATE m_state;

		public abstract void destroyApp(bool unconditional);

		public abstract void pauseApp();

		public abstract void startApp();

		protected MIDlet()
		{
			m_state = STATE.PAUSED;
		}

		public java.lang.String getAppProperty(java.lang.String key)
		{
			return null;
		}

		public int checkPermission(java.lang.String permission)
		{
			return -1;
		}

		public bool platformRequest(java.lang.String URL)
		{
			// A failed shell launch throws ConnectionNotFoundException, and a successful one
			// returns false.
			if(!Shell.Execute(URL.m_string))
			{
				throw new ConnectionNotFoundException();
			}
			return false;
		}

		public void notifyDestroyed()
		{
			MIDP.Backend.Quit();
			m_state = STATE.DESTROYED;
		}

		public void notifyPaused()
		{
			m_state = STATE.PAUSED;
		}

		public void resumeRequest()
		{
			m_state = STATE.ACTIVE;
		}
	}
}
