using System;
using System.Runtime.InteropServices;

using com.welbetix.win32;
using com.welbetix.directdraw;

using javax.microedition.lcdui;

namespace com.welbetix.blue.backends
{
	/// <summary>
	/// Image on an off-screen DirectDraw surface. Every surface can be drawn on, so every image is
	/// mutable.
	/// </summary>
	internal class DDImage : Image
	{
		internal IDirectDrawSurface m_surface;
		/// <summary>
		/// Set for images with transparency: their white pixels are the source colour key.
		/// </summary>
		internal bool m_useIndexTransparency;
		private int m_width;
		private int m_height;

		/// <summary>
		/// The surface gets a clipper over its whole area, which DDGraphics reads its clip from.
		/// </summary>
		internal DDImage(int width, int height)
		{
			m_width = width;
			m_height = height;

			DDSURFACEDESC desc = new DDSURFACEDESC();
			desc.Initialize();
			desc.dwFlags = DDSurfaceFlags.CAPS | DDSurfaceFlags.HEIGHT | DDSurfaceFlags.WIDTH;
			desc.ddsCaps.dwCaps = DDSurfaceCapsFlags.None;
			desc.dwWidth = width;
			desc.dwHeight = height;
			DDBackend.DD.CreateSurface(ref desc, out m_surface, null);

			RGNDATA clip = new RGNDATA();
			clip.Set(0, 0, width, height);
			IDirectDrawClipper clipper;
			DDBackend.DD.CreateClipper(0, out clipper, null);
			m_surface.SetClipper(clipper);
			clipper.SetClipList(ref clip, 0);
		}

		public override Graphics getGraphics()
		{
			return new DDGraphics(m_surface);
		}

		public override int getHeight()
		{
			return m_height;
		}

		/// <summary>
		/// Reads the locked surface and widens each channel from its mask to 8 bits; the pixels
		/// come back opaque.
		/// </summary>
		public override void getRGB(int[] rgbData, int offset, int scanlength, int x, int y, int width, int height)
		{
			DDSURFACEDESC desc;
			m_surface.Lock(null, out desc, DDLock.READONLY | DDLock.WAITNOTBUSY, IntPtr.Zero);
			try
			{
				DDPIXELFORMAT format = desc.ddpfPixelFormat;
				int bytes = (int)format.dwRGBBitCount / 8;
				for (int row = 0; row < height; row++)
				{
					for (int col = 0; col < width; col++)
					{
						IntPtr pixel = new IntPtr(desc.lpSurface.ToInt64() + (y + row) * desc.lPitch + (x + col) * bytes);
						uint value = bytes == 2 ? (ushort)Marshal.ReadInt16(pixel) : (uint)Marshal.ReadInt32(pixel);
						rgbData[offset + row * scanlength + col] = unchecked((int)0xFF000000)
							| (Channel(value, format.dwRBitMask) << 16) | (Channel(value, format.dwGBitMask) << 8) | Channel(value, format.dwBBitMask);
					}
				}
			}
			finally
			{
				m_surface.Unlock(null);
			}
		}

		/// <summary>
		/// Scales the masked bits to 0-255: with the 5-bit mask 0xF800, 0x1F becomes 255.
		/// </summary>
		private static int Channel(uint value, uint mask)
		{
			return (int)((ulong)(value & mask) * 255 / mask);
		}

		public override int getWidth()
		{
			return m_width;
		}

		public override bool isMutable()
		{
			return true;
		}
	}
}
