/*
 * Implements the backend on DirectDraw: images are DDImage surfaces, windows are DDWindow and
 * fonts are GDIFont. One DirectDraw object is created lazily by the DD property and released by
 * Quit, and the next DD access then creates a new one. Images loaded from a stream are decoded
 * with GDI+ and drawn onto a surface. The PNG bytes are then scanned to set the surface's
 * m_useIndexTransparency flag.
 */
using System;
using com.welbetix.win32;
using com.welbetix.directdraw;
using System.Runtime.InteropServices;
using javax.microedition.lcdui;
using System.IO;
using System.Drawing;
using System.Windows.Forms; 

namespace com.welbetix.blue.backends
{
	internal class DDBackend : Backend
	{
		private static IDirectDraw sm_ddObj;

		public static bool IsSupported
		{
			get
			{
				// Probes for the DirectDraw library by loading it and freeing it at once, so
				// nothing stays loaded.
				IntPtr _intPtr = Kernel.LoadLibrary("ddraw.dll");
				if (!IntPtr.Zero.Equals(_intPtr)) 
				{
					Kernel.FreeLibrary(_intPtr);
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		public override void Quit()
		{
			
			// The current displayable is cast to Canvas, so a current screen of any other type
			// throws here.
			if (javax.microedition.lcdui.Display.m_current != null)
			{
				((Canvas)javax.microedition.lcdui.Display.m_current).m_window.Close();
				
			}

			// Posts the quit message, then releases the shared DirectDraw object and clears the
			// field. It then invalidates the whole screen and the window of class HHTaskBar, so
			// both are asked to repaint.
			WM.PostQuitMessage(0);
			Marshal.FinalReleaseComObject(sm_ddObj);
			sm_ddObj = null;
			WM.InvalidateRect(IntPtr.Zero, null, true);
			IntPtr tskbar = WM.FindWindow("HHTaskBar", null);
			WM.InvalidateRect(tskbar, null, true);

		}

		internal override javax.microedition.lcdui.Image createImage(javax.microedition.lcdui.Image source)
		{
			DDBLTFX _fx = new DDBLTFX();
			_fx.Initialize();
			DDImage _image = new DDImage(source.getWidth(), source.getHeight());
			// Copies the source pixels with a whole-surface blit, waiting while the blitter is
			// busy; the source must be a DDImage.
			_image.m_surface.Blt(null, ((DDImage)source).m_surface, null, DDBlit.WAITNOTBUSY, ref _fx);
			return _image;
		}

		internal override javax.microedition.lcdui.Image createImage(int width, int height)
		{
			DDImage _image = new DDImage(width, height);
			DDGraphics _g = (DDGraphics)_image.getGraphics();
			// New mutable images start filled with white (0xFFFFFF).
			_g.setColor(0xFFFFFF);
			_g.fillRect(0, 0, width, height);
			_g.Dispose();
			return _image;
		}

		internal override javax.microedition.lcdui.Image createRGBImage(int[] rgb, int width, int height, bool processAlpha)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		internal override javax.microedition.lcdui.Image createImage(Stream stream)
		{
			Bitmap _bitmap = new Bitmap(stream);
			DDImage _result = new DDImage(_bitmap.Width, _bitmap.Height);
			
			
			IntPtr _desktopDc;
			// Draws through a GDI device context of the surface; the Graphics is disposed before
			// ReleaseDC hands the DC back.
			_result.m_surface.GetDC(out _desktopDc);
			System.Drawing.Graphics _graphics = System.Drawing.Graphics.FromHdc(_desktopDc);
			
			_graphics.DrawImage(_bitmap, 0, 0);
			_graphics.Dispose();
			_result.m_surface.ReleaseDC(_desktopDc);
			
			
			/*
			 In case we are creating a PNG we check if it has index transparency or full alpha transparency
			 */
			stream.Seek(0, SeekOrigin.Begin);
			// The stream must be seekable, since it is rewound after decoding. 137 is the first
			// byte of the PNG signature, and the next 7 reads finish the 8-byte signature.
			int _s = stream.ReadByte();
			if(_s == 137)     //image is PNG format
			{
				//get rid of the next 7 bytes
				int _i;
				for(_i = 0; _i<7; _i++)
				{
					stream.ReadByte();
				}
				
				//now find the next "IHDR" chunk - image header
				int _i1, _i2, _i3, _i4;
				int _numBytes = 0;
				bool _foundIHDR = false;
				// These four variables form a sliding window over the stream. The search stops at
				// IHDR, at end of stream, or after 300 shifts.
				_i1 = stream.ReadByte();
				_i2 = stream.ReadByte();
				_i3 = stream.ReadByte();
				_i4 = stream.ReadByte();
				do
				{
					if(_i1 == (int)'I' && _i2 == (int)'H' && _i3 == (int)'D' && _i4 == (int)'R')
					{
						_foundIHDR = true;
					}
					else
					{
						_i1 = _i2;
						_i2 = _i3;
						_i3 = _i4;
						_i4 = stream.ReadByte();
						if(_i4 == -1)
						{
							break;
						}
						_numBytes++;
					}
				}while(_numBytes<300 && _foundIHDR == false);
				
				
				if(_foundIHDR)
				{
					//now skip the next 9 bytes
					int _i5;
					// Skipping 9 bytes after the IHDR tag passes the 4-byte width, the 4-byte
					// height and the bit-depth byte.
					for(_i5 = 1; _i5<10;_i5++)
					{
						stream.ReadByte();
					}
					
					//now we're at the "colour type" byte
					int _bitDepth = stream.ReadByte();
					// Colour types 4 and 6 carry an alpha channel, so the flag is set directly.
					if(_bitDepth == 4 || _bitDepth == 6)   //full alpha channel
					{
						_result.m_useIndexTransparency = true;
					}
					else 
					{
						bool _foundIDAT = false;
						bool _foundtRNS = false;
						// The window keeps sliding in search of a tRNS chunk before IDAT.
						// _numBytes carries on from the first search, so both searches together
						// stop after 1000 shifts. Only a tRNS hit sets the flag.
						do
						{
							if(_i1 == (int)'I' && _i2 == (int)'D' && _i3 == (int)'A' && _i4 == (int) 'T')
							{
								_foundIDAT = true;
							} 
							else if(_i1 == (int)'t' && _i2 == (int)'R' && _i3 == (int)'N' && _i4 == (int)'S')
							{
								_foundtRNS = true;
							}
							else
							{
								_i1 = _i2;
								_i2 = _i3;
								_i3 = _i4;
								_i4 = stream.ReadByte();
								if(_i4==-1)
								{
									break;
								}
								_numBytes++;
							}
						}while(_numBytes < 1000 && _foundIDAT == false && _foundtRNS == false);
						
						if(_foundtRNS)
						{
							_result.m_useIndexTransparency = true;
						}
					}
				}
			}
			
			return _result;
		}

		internal override Window createWindow()
		{
			return new DDWindow(MIDP.ScaleDisplay);
		}

		internal override javax.microedition.lcdui.Font createFont(int face,int style,int size)
		{
			return new GDIFont(face,style,size);
		}
		
		internal static IDirectDraw DD
		{
			get
			{
				// Created on first access and reused until Quit clears it.
				if (sm_ddObj == null)
				{
					sm_ddObj = DirectDraw.Create();
				}
				return sm_ddObj;
				
			}
		}
	}
}
