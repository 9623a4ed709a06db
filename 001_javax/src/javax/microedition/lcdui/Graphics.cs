using System;

namespace javax.microedition.lcdui
{
	/// <summary>
	/// MIDP drawing surface. The backends draw; this base keeps the translation, the font and the
	/// anchor rules. Coordinates given to the backends are in translated space.
	/// </summary>
	public abstract class Graphics : java.lang.Object
	{
		public const int HCENTER = 1;
		public const int VCENTER = 2;
		public const int LEFT = 4;
		public const int RIGHT = 8;
		public const int TOP = 16;
		public const int BOTTOM = 32;
		public const int BASELINE = 64;

		public const int TRANS_NONE = javax.microedition.lcdui.game.Sprite.TRANS_NONE;
		public const int TRANS_ROT90 = javax.microedition.lcdui.game.Sprite.TRANS_ROT90;
		public const int TRANS_ROT180 = javax.microedition.lcdui.game.Sprite.TRANS_ROT180;
		public const int TRANS_ROT270 = javax.microedition.lcdui.game.Sprite.TRANS_ROT270;
		public const int TRANS_MIRROR = javax.microedition.lcdui.game.Sprite.TRANS_MIRROR;
		public const int TRANS_MIRROR_ROT90 = javax.microedition.lcdui.game.Sprite.TRANS_MIRROR_ROT90;
		public const int TRANS_MIRROR_ROT180 = javax.microedition.lcdui.game.Sprite.TRANS_MIRROR_ROT180;
		public const int TRANS_MIRROR_ROT270 = javax.microedition.lcdui.game.Sprite.TRANS_MIRROR_ROT270;

		protected internal int m_translateX;
		protected internal int m_translateY;
		protected internal Font m_font;

		/// <summary>
		/// Moves x and y from the anchor point to the top-left corner of a width by height box.
		/// With no horizontal or vertical part the anchor counts as LEFT or TOP.
		/// </summary>
		protected internal void setAnchor(int anchor, ref int x, ref int y, int width, int height)
		{
			if ((anchor & HCENTER) != 0)
				x -= width / 2;
			else if ((anchor & RIGHT) != 0)
				x -= width;

			if ((anchor & VCENTER) != 0)
				y -= height / 2;
			else if ((anchor & BOTTOM) != 0)
				y -= height;
		}

		/// <summary>
		/// For text: a BASELINE anchor puts y on the text's baseline, baseline pixels below its top.
		/// </summary>
		protected internal void setAnchor(int anchor, ref int x, ref int y, int width, int height, int baseline)
		{
			setAnchor(anchor & ~BASELINE, ref x, ref y, width, height);

			if ((anchor & BASELINE) != 0)
				y -= baseline;
		}

		/// <summary>
		/// Back to the state of a new Graphics: no translation, the default font, black, and a clip
		/// over the whole surface.
		/// </summary>
		internal void reset()
		{
			m_translateX = 0;
			m_translateY = 0;
			m_font = Font.getDefaultFont();
			setColor(0x000000);
			resetClip();
		}

		public Font getFont()
		{
			return m_font;
		}

		/// <summary>
		/// null selects the default font, as in MIDP.
		/// </summary>
		public void setFont(Font font)
		{
			m_font = font == null ? Font.getDefaultFont() : font;
		}

		public void setColor(int red, int green, int blue)
		{
			setColor((red << 16) | (green << 8) | blue);
		}

		public abstract void clipRect(int x, int y, int width, int height);
		public abstract void copyArea(int x_src, int y_src, int width, int height, int x_dest, int y_dest, int anchor);
		public abstract void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle);
		public abstract void drawChar(char character, int x, int y, int anchor);
		public abstract void drawChars(char[] data, int offset, int length, int x, int y, int anchor);
		public abstract void drawImage(Image img, int x, int y, int anchor);
		public abstract void drawLine(int x1, int y1, int x2, int y2);
		public abstract void drawRect(int x, int y, int width, int height);
		public abstract void drawRegion(Image src, int x_src, int y_src, int width, int height, int transform, int x_dest, int y_dest, int anchor);
		public abstract void drawRGB(int[] rgbData, int offset, int scanlength, int x, int y, int width, int height, bool processAlpha);
		public abstract void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight);
		public abstract void drawString(java.lang.String str, int x, int y, int anchor);
		public abstract void drawSubstring(java.lang.String str, int offset, int len, int x, int y, int anchor);
		public abstract void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle);
		public abstract void fillRect(int x, int y, int width, int height);
		public abstract void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight);
		public abstract void fillTriangle(int x1, int y1, int x2, int y2, int x3, int y3);
		public abstract int getBlueComponent();
		public abstract int getClipHeight();
		public abstract int getClipWidth();
		public abstract int getClipX();
		public abstract int getClipY();
		public abstract int getColor();
		public abstract int getDisplayColor(int color);
		public abstract int getGreenComponent();
		public abstract int getRedComponent();
		public abstract void setClip(int x, int y, int width, int height);
		public abstract void setColor(int RGB);
		internal abstract void Dispose();
		internal abstract void resetClip();
	}
}
