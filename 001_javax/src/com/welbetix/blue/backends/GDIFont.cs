/*
 * Wraps a Win32 GDI font built from the MIDP face, style and size flags and measures text with it.
 * The constructor fills a LOGFONT, creates the font handle and reads its metrics once through the
 * screen DC. Each width method gets the screen DC again, selects the font, measures, and restores
 * the previous font before releasing the DC. The handle lives until Dispose or the finalizer
 * deletes it.
 */
using System;
using com.welbetix.win32;
using javax.microedition.lcdui;

namespace com.welbetix.blue.backends
{
	public class GDIFont : Font
	{
		internal IntPtr m_HFONT;
		private int m_height;
		private int m_baseline;

		public GDIFont(int face, int style, int size)
			: base(face, style, size)
		{
			LOGFONT lf;
			lf = new LOGFONT();
			lf.lfWeight = 400;
			// The switch matches exact values, so a face that combines several bits falls to the
			// default pitch.
			switch (face)
			{
				case Font.FACE_MONOSPACE:
					lf.lfPitchAndFamily = FontPitchAndFamily.FIXED_PITCH | FontPitchAndFamily.FF_ROMAN | FontPitchAndFamily.FF_SWISS;
					break;
				case Font.FACE_PROPORTIONAL:
					lf.lfPitchAndFamily = FontPitchAndFamily.VARIABLE_PITCH | FontPitchAndFamily.FF_ROMAN;
					break;
				case Font.FACE_SYSTEM:
					lf.lfPitchAndFamily = FontPitchAndFamily.FF_SWISS;
					break;
				default:
					lf.lfPitchAndFamily = FontPitchAndFamily.DEFAULT_PITCH;
					break;
			}
			if ((style & STYLE_BOLD) == STYLE_BOLD)
			{
				lf.lfWeight = 700;
			}
			if ((style & STYLE_ITALIC) == STYLE_ITALIC)
			{
				lf.lfItalic = 255;
			}
			if ((style & STYLE_UNDERLINED) == STYLE_UNDERLINED)
			{
				lf.lfUnderline = 255;
			}
			// A negative lfHeight asks GDI for a character height in pixels, so SIZE_MEDIUM maps
			// to 14-pixel glyphs; unknown sizes also get 14.
			switch (size)
			{
				case Font.SIZE_SMALL:
					lf.lfHeight = -10;
					break;
				case Font.SIZE_MEDIUM:
					lf.lfHeight = -14;
					break;
				case Font.SIZE_LARGE:
					lf.lfHeight = -18;
					break;
				default:
					lf.lfHeight = -14;
					break;
			}
			m_HFONT = WM.CreateFontIndirect(ref lf);

			TEXTMETRIC tm;
			tm = new TEXTMETRIC();
			IntPtr HDC = WM.GetDC(IntPtr.Zero);
			// The previous font must be selected back before ReleaseDC so the shared screen DC is
			// handed back unchanged.
			IntPtr hOldFont = WM.SelectObject(HDC, m_HFONT);
			WM.GetTextMetrics(HDC, ref tm);
			WM.SelectObject(HDC, hOldFont);
			WM.ReleaseDC(IntPtr.Zero, HDC);

			// Line height includes external leading, so tmHeight 16 plus leading 2 gives 18; the
			// baseline sits at the ascent, measured from the top.
			m_height = (int)(tm.tmHeight + tm.tmExternalLeading);
			m_baseline = (int)tm.tmAscent;
		}

		public override int charsWidth(char[] ch, int offset, int length)
		{
			return stringWidth(new string(ch, offset, length));
		}

		public override int charWidth(char ch)
		{
			int[] lpBuffer = new int[1];
			IntPtr HDC = WM.GetDC(IntPtr.Zero);
			IntPtr hOldFont = WM.SelectObject(HDC, m_HFONT);
			WM.GetCharWidth32(HDC, ch, ch, lpBuffer);
			WM.SelectObject(HDC, hOldFont);
			WM.ReleaseDC(IntPtr.Zero, HDC);
			return lpBuffer[0];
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
			return stringWidth(str.m_string);
		}

		public override int substringWidth(java.lang.String str, int offset, int len)
		{
			// Substring throws if offset plus len runs past the end of the string.
			return stringWidth(str.m_string.Substring(offset, len));
		}

		internal int stringWidth(string str)
		{
			POINT cs = new POINT();

			IntPtr HDC = WM.GetDC(IntPtr.Zero);
			IntPtr hOldFont = WM.SelectObject(HDC, m_HFONT);

			WM.GetTextExtentPoint(HDC, str, str.Length, cs);

			WM.SelectObject(HDC, hOldFont);
			WM.ReleaseDC(IntPtr.Zero, HDC);

			return cs.x;
		}

		public override void Dispose()
		{
            System.GC.SuppressFinalize(this);
			WM.DeleteObject(m_HFONT);
			m_HFONT = IntPtr.Zero;
		}

		~GDIFont()
		{
			Dispose();
		}
	}
}
