/*
 * Abstract drawable layer that subclasses must paint. Its position, size and visibility getters
 * always return 0 or false, and move, setPosition and setVisible have empty bodies.
 */
using System;

namespace javax.microedition.lcdui.game
{
	public abstract class Layer : java.lang.Object
	{
		public abstract void paint(Graphics g);

		public int getHeight()
		{
			return 0;
		}

		public int getWidth()
		{
			return 0;
		}

		public int getX()
		{
			return 0;
		}

		public int getY()
		{
			return 0;
		}

		public bool isVisible()
		{
			return false;
		}

		public void move(int dx, int dy)
		{
		}

		public virtual void setPosition(int x, int y)
		{
		}

		public virtual void setVisible(bool visible)
		{
		}

		protected Layer()
		{
		}
	}
}
