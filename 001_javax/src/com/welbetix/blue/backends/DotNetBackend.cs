using System;

using com.welbetix.win32;

using javax.microedition.lcdui;

namespace com.welbetix.blue.backends
{
	/// <summary>
	/// Windows Forms backend: a Form per Displayable, System.Drawing bitmaps and GDI+ fonts. It
	/// needs nothing of Windows CE, so it serves wherever the other two cannot.
	/// </summary>
	internal class DotNetBackend : Backend
	{
		internal static bool IsSupported
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Closes the current displayable's window and posts the quit message, as the other
		/// backends do.
		/// </summary>
		public override void Quit()
		{
			if (Display.m_current != null)
			{
				Display.m_current.m_window.Close();
			}
			WM.PostQuitMessage(0);
		}

		internal override Image createImage(Image source)
		{
			return new DotNetImage(((DotNetImage)source).m_image);
		}

		internal override Image createImage(int width, int height)
		{
			return new DotNetImage(width, height);
		}

		internal override Image createRGBImage(int[] rgb, int width, int height, bool processAlpha)
		{
			return new DotNetImage(rgb, width, height, processAlpha);
		}

		internal override Image createImage(System.IO.Stream stream)
		{
			return new DotNetImage(stream);
		}

		internal override Window createWindow()
		{
			return new DotNetWindow();
		}

		internal override Font createFont(int face, int style, int size)
		{
			return new DotNetFont(face, style, size);
		}
	}
}
