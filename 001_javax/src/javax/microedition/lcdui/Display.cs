using System;

using com.welbetix.blue;

namespace javax.microedition.lcdui
{
	/// <summary>
	/// The one display of the running MIDlet: it shows the current Displayable's window and hands
	/// serial calls to the loop in MIDP.Run.
	/// </summary>
	public class Display : java.lang.Object
	{
		/// <summary>
		/// Screen types of the game's menus (IMenuVars.SCREEN_TYPE_MENU_SCREEN and
		/// SCREEN_TYPE_TEXT_BOX).
		/// </summary>
		public const int MENU_SCREEN = 0;
		public const int TEXTBOX_SCREEN = 2;

		/// <summary>
		/// Input types of the game's input items: any text, a phone number, a number
		/// (IMenuVars.INPUT_TYPE_USERNAME, INPUT_TYPE_PHONE_NUMBER and INPUT_TYPE_NUMBER).
		/// </summary>
		public const int INPUT_TYPE_ANY = 0;
		public const int INPUT_TYPE_NUMERIC = 2;
		public const int INPUT_TYPE_INT = 3;

		private static Display sm_display;

		internal static Displayable m_current;

		private Display()
		{
		}

		public static Display getDisplay(javax.microedition.midlet.MIDlet m)
		{
			if (sm_display == null)
			{
				sm_display = new Display();
			}
			return sm_display;
		}

		public void callSerially(java.lang.Runnable r)
		{
			MIDP.callSerially(r);
		}

		/// <summary>
		/// Shows the new Displayable's window before hiding the previous one. null changes
		/// nothing.
		/// </summary>
		public void setCurrent(Displayable d)
		{
			if (d == null || d == m_current)
			{
				return;
			}

			Displayable previous = m_current;
			m_current = d;
			d.m_window.Visible = true;

			if (previous != null)
			{
				previous.m_window.Visible = false;
			}
		}
	}
}
