using System;
using System.Drawing;

namespace com.welbetix.blue.backends
{
	/// <summary>
	/// GDI+ font for DotNetGraphics. Faces and sizes follow GDIFont: monospace, serif for
	/// proportional and sans serif for system, with character heights of 10, 14 and 18 pixels.
	/// Widths are measured as DrawString lays the text out, trailing spaces included.
	/// </summary>
	internal class DotNetFont : javax.microedition.lcdui.Font
	{
		/// <summary>
		/// One measuring surface and format shared by all fonts; fonts are used on the UI thread
		/// only.
		/// </summary>
		private static System.Drawing.Graphics sm_measure;
		private static StringFormat sm_format;

		internal System.Drawing.Font m_systemFont;
		private int m_height;
		private int m_baseline;

		internal DotNetFont(int face, int style, int size)
			: base(face, style, size)
		{
			if (sm_measure == null)
			{
				sm_measure = System.Drawing.Graphics.FromImage(new Bitmap(1, 1));
				sm_format = (StringFormat)StringFormat.GenericTypographic.Clone();
				sm_format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
			}

			FontFamily family;
			switch (face)
			{
				case FACE_MONOSPACE:
					family = FontFamily.GenericMonospace;
					break;
				case FACE_PROPORTIONAL:
					family = FontFamily.GenericSerif;
					break;
				default:
					family = FontFamily.GenericSansSerif;
					break;
			}

			FontStyle fontStyle = FontStyle.Regular;
			if ((style & STYLE_BOLD) == STYLE_BOLD)
				fontStyle |= FontStyle.Bold;
			if ((style & STYLE_ITALIC) == STYLE_ITALIC)
				fontStyle |= FontStyle.Italic;
			if ((style & STYLE_UNDERLINED) == STYLE_UNDERLINED)
				fontStyle |= FontStyle.Underline;

			float pixels;
			switch (size)
			{
				case SIZE_SMALL:
					pixels = 10;
					break;
				case SIZE_LARGE:
					pixels = 18;
					break;
				default:
					pixels = 14;
					break;
			}
			m_systemFont = new System.Drawing.Font(family, pixels, fontStyle, GraphicsUnit.Pixel);

			// Line height and ascent scale the family's design units to the pixel size.
			float em = family.GetEmHeight(fontStyle);
			m_height = (int)Math.Ceiling(pixels * family.GetLineSpacing(fontStyle) / em);
			m_baseline = (int)Math.Ceiling(pixels * family.GetCellAscent(fontStyle) / em);
		}

		internal int measureWidth(string s)
		{
			return (int)Math.Ceiling(sm_measure.MeasureString(s, m_systemFont, PointF.Empty, sm_format).Width);
		}

		public override int charsWidth(char[] ch, int offset, int length)
		{
			return measureWidth(new string(ch, offset, length));
		}

		public override int charWidth(char ch)
		{
			return measureWidth(new string(ch, 1));
		}

		public override int getBaselinePosition()
		{
			return m_baseline;
		}

		public override int getHeight()
		{
			return m_height;
		}

		public override int stringWidth(java.lang.String str)
		{
			return measureWidth(str.m_string);
		}

		public override int substringWidth(java.lang.String str, int offset, int len)
		{
			return measureWidth(str.m_string.Substring(offset, len));
		}

		public override void Dispose()
		{
			m_systemFont.Dispose();
		}
	}
}
