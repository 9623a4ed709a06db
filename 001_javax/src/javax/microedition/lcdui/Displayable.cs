/*
 * Base for screens: each one creates a backend window at construction and gives it the
 * application's title bar text. Width, height, visibility and title are read from that window and
 * written to it, and a null title is stored as an empty string.
 */
using System;

using com.welbetix.blue;
using com.welbetix.blue.backends;

namespace javax.microedition.lcdui
{
	public abstract class Displayable : java.lang.Object
	{
		protected Displayable()
		{
			m_window = MIDP.Backend.createWindow();
			m_window.Text = MIDP.TitleBarText;
		}

		public virtual void addCommand( Command command )
		{
		}

		public virtual int getHeight()
		{
			return m_window.Height;
		}

		public virtual Ticker getTicker()
		{
			return null;
		}

		public virtual java.lang.String getTitle()
		{
			return new java.lang.String( m_window.Text );
		}

		public virtual int getWidth()
		{
			return m_window.Width;
		}

		public virtual bool isShown()
		{
			return m_window.Visible;
		}

		public virtual void removeCommand( Command command )
		{
		}

		public virtual void setCommandListener( CommandListener l )
		{
		}

		public virtual void setTicker( Ticker ticker )
		{
		}

		public virtual void setTitle( java.lang.String s )
		{
			m_window.Text = ( s == null ) ? "" : s.m_string;
		}

		public virtual void sizeChanged( int w, int h )
		{
		}

		internal Window m_window;
	}
}
