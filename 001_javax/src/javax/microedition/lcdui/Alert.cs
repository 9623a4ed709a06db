/*
 * Alert screen that keeps no state: each getter returns a fixed 0 or null, each setter and command
 * method has an empty body, and the constructors ignore their arguments.
 */
using System;

namespace javax.microedition.lcdui
{
	public class Alert : Screen
	{
		public Alert(java.lang.String title)
		{
		}

		public Alert(java.lang.String title, java.lang.String alertText, Image alertImage, AlertType alertType)
		{
		}

		public override void addCommand(Command cmd)
		{
		}

		public int getDefaultTimeout()
		{
			return 0;
		}

		public Image getImage()
		{
			return null;
		}

		public Gauge getIndicator()
		{
			return null;
		}

		public java.lang.String getString()
		{
			return null;
		}

		public int getTimeout()
		{
			return 0;
		}

		public AlertType getType()
		{
			return null;
		}

		public override void removeCommand(Command cmd)
		{
		}

		public override void setCommandListener(CommandListener l)
		{
		}

		public void setImage(Image img)
		{
		}

		public void setIndicator(Gauge indicator)
		{
		}

		public void setString(java.lang.String str)
		{
		}

		public void setTimeout(int time)
		{
		}

		public void setType(AlertType type)
		{
		}

		public static Command DISMISS_COMMAND;

		/// <summary>
		/// Held in a static field rather than a const, so its value of -2 can be reassigned at run
		/// time.
		/// </summary>
		public static int FOREVER = -2;
	}
}
