/*
 * Implements the backend with GDI types and reports itself supported only on Windows CE. Quit
 * closes the window of the current canvas before posting the quit message. Blank images and copies
 * are drawn onto a new GDIImage after a white fill. Images from a stream are decoded by
 * System.Drawing.Bitmap and handed over as a GDI bitmap handle. Windows and fonts are plain
 * GDIWindow and GDIFont objects.
 */
using System;

using com.welbetix.win32;

using javax.microedition.lcdui;

using com.welbetix.blue.backends;

using System.Drawing.Imaging;

namespace com.welbetix.blue.backends
{
	public class GDIBackend : Backend 
	{
		public GDIBackend()
		{
		}

		public static bool IsSupported
		{
			get
			{
				return Environment.OSVersion.Platform == PlatformID.WinCE;
			}
		}

		public override void Quit()
		{
            // The current displayable is cast to Canvas here, so this path expects the current
            // screen to be a Canvas.
            if (javax.microedition.lcdui.Display.m_current != null)
            {
    			((javax.microedition.lcdui.Canvas)javax.microedition.lcdui.Display.m_current).m_window.Close();
            }
	    	WM.PostQuitMessage(0);
		}

        internal override Image createImage(Image source)
        {
            // Only images made by this backend can be copied; any other Image implementation ends
            // in SystemException.
            GDIImage image = source as com.welbetix.blue.backends.GDIImage;
            if (image != null)
            {
                GDIImage dest = new com.welbetix.blue.backends.GDIImage(image.getWidth(), image.getHeight());
                com.welbetix.blue.backends.GDIGraphics g = (com.welbetix.blue.backends.GDIGraphics)dest.getGraphics();
                // The copy starts as solid white, so any area that drawImage leaves untouched
                // stays white.
                g.setColor(0xFFFFFF);
                g.fillRect(0, 0, image.getWidth(), image.getHeight());
                g.drawImage(image, 0, 0, Graphics.TOP + Graphics.LEFT);
                // The graphics object is disposed as soon as drawing ends, and the image itself is
                // returned undisposed.
                g.Dispose();
                return dest;
            }
            else
            {
                throw new System.SystemException("Incompatible Image implementation!");
            }
        }

        internal override Image createImage(int width, int height)
        {
            GDIImage dest = new com.welbetix.blue.backends.GDIImage(width, height);
            com.welbetix.blue.backends.GDIGraphics g = (com.welbetix.blue.backends.GDIGraphics)dest.getGraphics();
            g.setColor(0xFFFFFF);
            g.fillRect(0, 0, width, height);
            g.Dispose();
            return dest;
        }

        internal override Image createRGBImage(int[] rgb, int width, int height, bool processAlpha)
        {
			throw new System.Exception("The method or operation is not implemented.");
		}

        internal override Image createImage(System.IO.Stream stream)
        {
            // GetHbitmap creates a separate GDI bitmap for the image to own, so the decoded Bitmap
            // can be disposed right away.
            System.Drawing.Bitmap b = new System.Drawing.Bitmap(stream);
            GDIImage image = new com.welbetix.blue.backends.GDIImage(b.GetHbitmap(), b.Width, b.Height);
            b.Dispose();
            return image;
        }

        internal override Window createWindow()
        {
            // Each window is created with the MIDP.ScaleDisplay setting current at the time of the
            // call.
            return new com.welbetix.blue.backends.GDIWindow(com.welbetix.blue.MIDP.ScaleDisplay);
        }

        internal override Font createFont(int face, int style, int size)
        {
            return new com.welbetix.blue.backends.GDIFont(face, style, size);
        }
	}
}
