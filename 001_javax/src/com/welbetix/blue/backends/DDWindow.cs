/*
 * Runs the application's full-screen main window on DirectDraw. The constructor decides whether to
 * render at half resolution, then registers and creates a native window. It then builds a primary
 * surface and a back buffer, and wraps the back buffer in a DDGraphics. WindowProcedure turns
 * native messages into WindowEventListener calls, halving size and pointer coordinates when
 * scaling, and it creates or releases the buffers as the window gains or loses activation. Update
 * paints the listener into the back buffer when m_dirty is set, pumps messages, and then blits or
 * flips to the front buffer. The message handler and the paint loop share m_dirty, the buffer
 * fields and m_listener.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;

using com.welbetix.win32;
using com.welbetix.directdraw;

namespace com.welbetix.blue.backends
{
	/// <summary>
	/// This class handles the application main window
	/// </summary>
	class DDWindow : Window
	{
		/// <summary>
		/// AdjustWindowRectEx and CreateWindowEx both use these styles, so the computed rectangle
		/// matches the window that is created.
		/// </summary>
		private const WindowStyle STYLE = WindowStyle.WS_MAXIMIZE | WindowStyle.WS_GROUP;
		private const WindowExStyles EXSTYLE = WindowExStyles.WS_EX_APPWINDOW | WindowExStyles.WS_EX_TOPMOST;
		
		private IntPtr m_HWND;
		private String m_WindowClassName;
		/// <summary>
		/// Kept in a field because the window class holds only a native function pointer to this
		/// delegate; without this reference the garbage collector could reclaim it while the window
		/// still receives messages.
		/// </summary>
		private WindowProc m_WindowProcedure;

		IDirectDrawSurface m_frontBuffer = null;
		IDirectDrawSurface m_backBuffer = null;
		DDGraphics m_backGraphics = null;
		/// <summary>
		/// Invalidate and some message handlers set this flag, and Update clears it once a frame is
		/// painted. Update sets it again when the frame could not reach the front buffer.
		/// </summary>
		internal bool m_dirty = true;

		WindowEventListener m_listener;

		bool m_fullscreen = false;
		bool m_scale = false;
		bool m_flip = false;

		com.welbetix.win32.Device.Orientation m_orientation;

		/// <summary>
		/// Scratch rectangle reused for window geometry; Width and Height refresh it from
		/// GetWindowRect on every read.
		/// </summary>
		RECT m_rect = new RECT();
		DDBLTFX m_bltfx = new DDBLTFX();
		/// <summary>
		/// Counts Update calls; only the startup-flash quirk in Update reads it.
		/// </summary>
		int m_frameCounter = 0;

		public DDWindow(bool scale)
		{
			// Decide whether to scale depending on the screen resolution
			int displaySizeMax = Math.Max(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
			int displaySizeMin = Math.Min(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
			// Both screen sides must exceed 320 for scaling. A 480x640 screen gives max 640 and
			// min 480, so it scales to a 240x320 back buffer. A 240x320 screen gives min 240 and
			// keeps full size.
			m_scale = scale && displaySizeMax > 320 && displaySizeMin > 320;

	
			// The window must exist first, because its handle is passed to SetCooperativeLevel
			// below.
			CreateWindow();
			DDCAPS HELcaps = new DDCAPS();	// Display driver emulation caps
			HELcaps.Initialize();
			DDCAPS Halcaps = new DDCAPS();	// Hardware emulation caps
			Halcaps.Initialize();

			DDError error = DDBackend.DD.SetCooperativeLevel(m_HWND, DDCooperativeLevel.NORMAL);
			error = DDBackend.DD.GetCaps(ref HELcaps, ref Halcaps);
			// With m_flip false, CreateBuffers builds a separate offscreen back buffer, and Update
			// blits it instead of flipping.
			m_flip = false;
			m_orientation = com.welbetix.win32.Device.DisplayOrientation;


			// The front buffers need to be created after the window is
			//created and shown with the correct orientation to get a working buffer.
			//This is needed to correctly invert the buffer drawing if the screen is inverted
			CreateBuffers();

			m_bltfx.Initialize();

			Console.Write(error);
		}

		private void CreateWindow()
		{
			// A fresh GUID in "N" format (32 hex digits) gives each instance its own class name,
			// so a new registration does not clash with an earlier class.
			m_WindowClassName = Guid.NewGuid().ToString("N");
			m_WindowProcedure = new WindowProc(WindowProcedure);

			StrPtr ClassName = new StrPtr(m_WindowClassName);
			try
			{
				WNDCLASS WindowClass = new WNDCLASS();
				WindowClass.style = ClassStyles.CS_VREDRAW | ClassStyles.CS_HREDRAW;
				WindowClass.lpfnWndProc = Marshal.GetFunctionPointerForDelegate(m_WindowProcedure);
				WindowClass.hInstance = Kernel.GetModuleHandle(null);
				WindowClass.lpszClassName = ClassName;
				WindowClass.hIcon = WM.LoadIcon(Kernel.GetModuleHandle(null), "#32512");

				WM.RegisterClass(ref WindowClass);
			}
			finally
			{
				// The native class-name string is released whether or not registration throws.
				ClassName.Dispose();
			}

			m_rect = RECT.FromRectangle(Screen.PrimaryScreen.Bounds);
			// Turns the screen-sized client rectangle into the window rectangle these styles need,
			// and CreateWindowEx then uses that rectangle.
			WM.AdjustWindowRectEx(m_rect, STYLE, false, EXSTYLE);

			m_HWND = WM.CreateWindowEx(EXSTYLE, m_WindowClassName, MIDP.TitleBarText, STYLE, m_rect.left, m_rect.top, m_rect.width, m_rect.height,
				IntPtr.Zero, IntPtr.Zero, Kernel.GetModuleHandle(null), 0);

		}

		private void CreateBuffers()
		{
			// Does nothing while buffers exist, so the call made on every activation only rebuilds
			// buffers after ReleaseBuffers.
			if(m_frontBuffer == null)
			{
				DDSURFACEDESC DXSurfaceDesc = new DDSURFACEDESC();
				DDError error;
				if(m_flip)
				{
					DXSurfaceDesc.Initialize();
					DXSurfaceDesc.dwFlags = DDSurfaceFlags.CAPS | DDSurfaceFlags.BACKBUFFERCOUNT;
					DXSurfaceDesc.ddsCaps = new DDSCAPS();
					// Requests one primary surface with one attached back buffer; the back buffer
					// is located afterwards by enumerating the attachments.
					DXSurfaceDesc.ddsCaps.dwCaps = DDSurfaceCapsFlags.FLIP | DDSurfaceCapsFlags.PRIMARYSURFACE;
					DXSurfaceDesc.dwBackBufferCount = 1;
					
					error = DDBackend.DD.CreateSurface(ref DXSurfaceDesc, out m_frontBuffer, null);

					DDSCAPS ddscaps = new DDSCAPS();
					ddscaps.dwCaps = DDSurfaceCapsFlags.BACKBUFFER;
					error = m_frontBuffer.EnumAttachedSurfaces(IntPtr.Zero, 
						delegate (IDirectDrawSurface lpDDSurface, ref DDSURFACEDESC lpDDSurfaceDesc, IntPtr lpContext)
						{
							// Keeps the attached surface whose caps include BACKBUFFER; the
							// callback returns OK for every attachment so enumeration runs over
							// all of them.
							if((lpDDSurfaceDesc.ddsCaps.dwCaps & DDSurfaceCapsFlags.BACKBUFFER) == DDSurfaceCapsFlags.BACKBUFFER)
							{
								m_backBuffer = lpDDSurface;
							}
							return DDEnumerationResult.OK;
						}
					);
					// The sizes are filled in after creation so that the clip region and setClip
					// below cover the full screen.
					DXSurfaceDesc.dwHeight= Screen.PrimaryScreen.Bounds.Height;
					DXSurfaceDesc.dwWidth = Screen.PrimaryScreen.Bounds.Width;

					Console.Write(error);
				}
				else
				{
					DXSurfaceDesc.Initialize();
					DXSurfaceDesc.dwFlags = DDSurfaceFlags.CAPS;
					DXSurfaceDesc.ddsCaps = new DDSCAPS();
					DXSurfaceDesc.ddsCaps.dwCaps = DDSurfaceCapsFlags.PRIMARYSURFACE;
					DDBackend.DD.CreateSurface(ref DXSurfaceDesc, out m_frontBuffer, null);

					// The offscreen surface takes its size from these flags; with scaling, a
					// 480x640 screen yields a 240x320 buffer.
					DXSurfaceDesc.dwFlags = DDSurfaceFlags.HEIGHT | DDSurfaceFlags.WIDTH;
					DXSurfaceDesc.dwHeight = Screen.PrimaryScreen.Bounds.Height;
					DXSurfaceDesc.dwWidth = Screen.PrimaryScreen.Bounds.Width;
					if(m_scale)
					{
						DXSurfaceDesc.dwHeight = DXSurfaceDesc.dwHeight/2;
						DXSurfaceDesc.dwWidth = DXSurfaceDesc.dwWidth/2;
					}
					DXSurfaceDesc.ddsCaps.dwCaps = DDSurfaceCapsFlags.None;
					DDBackend.DD.CreateSurface(ref DXSurfaceDesc, out m_backBuffer, null);
				}

				// Erase the backbuffer
				DDBLTFX bftx = new DDBLTFX();
				bftx.Initialize();
				bftx.dwFillColor = (int)~0;		// white;
				m_backBuffer.Blt(null, null, null, DDBlit.COLORFILL, ref bftx);
				RGNDATA rgndata = new RGNDATA();
				// The region runs from (0,0) to the last pixel inclusive, e.g. (239,319) for a
				// 240x320 buffer, while setClip below takes width and height instead.
				rgndata.Set(0,0,(DXSurfaceDesc.dwWidth-1), (DXSurfaceDesc.dwHeight-1));
				IDirectDrawClipper clipper;
				// The clipper attached to the back buffer limits blits into it to the region set
				// below.
				DDBackend.DD.CreateClipper(0, out clipper, null);
				m_backBuffer.SetClipper(clipper);
				clipper.SetClipList(ref rgndata, 0);
				// Update compares m_backGraphics against the object it painted to detect a
				// rebuild, so each rebuild must create a new DDGraphics.
				m_backGraphics = new DDGraphics(m_backBuffer);
				m_backGraphics.setClip(0,0,DXSurfaceDesc.dwWidth,DXSurfaceDesc.dwHeight);
			}
		}

		private void ReleaseBuffers()
		{
			if (m_frontBuffer != null)
			{
				m_backGraphics.Dispose();
				m_backGraphics = null;
				// In flip mode the back buffer is part of the front surface's flip chain and goes
				// with it, so only a separately created offscreen buffer is released here.
				if (!m_flip)
					Marshal.ReleaseComObject(m_backBuffer);
				Marshal.ReleaseComObject(m_frontBuffer);
				m_backBuffer = null;
				m_frontBuffer = null;
			}
		}

		/**
		 * Some devices need to be mapped to the default values so that we can tell to the game how to handle device specific keys.
		 */
		private int TranslateKey(int keycode)
		{
			//on the side of the SE X1 there are java keys and the keys
			//need to be mapped correctly to the standard key codes
			com.welbetix.win32.Platform.Keypad device = com.welbetix.win32.Platform.getKeypadLayout();
			// Codes on other keypad layouts, and other codes on this layout, are returned
			// unchanged.
			if(device == com.welbetix.win32.Platform.Keypad.LAYOUT_SONY_ERICSSON_X1)//SE X1
			{
				switch(keycode)
				{
					case 0x75://Microsoft mapping for the SE JAVA key
					case 0xC2://Sony Ericsson JAVA key
					//we need to map that to the standard value of JAVA key
						return 0x70;
					case 0xC3://Sony Ericsson mapping for the propietary DESK
					//we need to map that to the standard value of propietary DESK
						return 0x71;
				}
			}

			return keycode;
		}

		private uint WindowProcedure(IntPtr hWND, WindowMessage uMsg, uint wParam, uint lParam)
		{
			try
			{
				switch (uMsg)
				{
					case WindowMessage.DESTROY:
					{
						// Clears the buffers, full-screen state, handle and listener before the
						// message reaches DefWindowProc.
						ReleaseBuffers();
						Shell.FullScreen(m_HWND, false);
						m_HWND = IntPtr.Zero;
						m_listener = null;
						goto default;
					}
					case WindowMessage.PAINT:
					{
						PAINTSTRUCT ps = new PAINTSTRUCT();
						// BeginPaint and EndPaint validate the update region without drawing; the
						// picture reaches the screen only through Update.
						WM.BeginPaint(hWND, ref ps);
						WM.EndPaint(hWND, ref ps);
						return 0;
					}
					case WindowMessage.ERASEBKGND:
					{
						// A nonzero result reports the background as already erased, so no default
						// fill is drawn over the DirectDraw output.
						return 1;
					}
					case WindowMessage.SIZE:
					{
						// lParam holds the new client width in its low word and the height in its
						// high word; with scaling, 480x640 is reported to the listener as 240x320
						// to match the back buffer.
						int new_x = (int)(lParam & 0xffff);
						int new_y = (int)((lParam >> 16) & 0xffff);
						if(m_scale)
							m_listener.sizeChanged(new_x >> 1, new_y >> 1);
						else
							m_listener.sizeChanged(new_x, new_y);
						goto default;
					}
					case WindowMessage.WINDOWPOSCHANGED:
					{
						// Rebuilds the surfaces after a position change, but only on devices with
						// this quirk and only while buffers exist.
						if (Platform.hasQuirk (Platform.Quirk.VIDEO_CORRUPTED_ON_SLIDE_EVENT) && (m_frontBuffer != null))
						{ 
							ReleaseBuffers();
							CreateBuffers();
						}
						goto default;
					}
					case WindowMessage.WININICHANGE:
					{
						// Rebuilds the surfaces for this setting change and calls Update at once,
						// rather than waiting for the next frame.
						if (wParam == 0x3002 && m_frontBuffer != null)
						{
							ReleaseBuffers();
							CreateBuffers();
							Invalidate();
							Update();
						}

						goto default;
					}
					case WindowMessage.ACTIVATE:
					{
						// Treats the message as an activation only when the low word is not
						// WA_INACTIVE and the high word, the minimized flag, is zero; a minimized
						// activation takes the deactivate branch.
						if ((wParam & 0xffff) != WA.WA_INACTIVE && ((wParam >> 16) == 0))
						{
							// The buffers are built before showNotify and Invalidate so the
							// listener's next paint has a surface to draw on.
							CreateBuffers();
							Shell.FullScreen(m_HWND, true);
							WM.ShowWindow(m_HWND, ShowWindowCommand.SW_MAXIMIZE);
							Kernel.AllKeys(true);
							WM.SetCapture(m_HWND);

							m_listener.showNotify();
							Invalidate();
                                                }
						else
						{
							// Undoes the activation steps in reverse order, then invalidates the
							// whole screen (null handle) so other windows repaint the area.
							WM.ShowWindow(m_HWND, ShowWindowCommand.SW_MINIMIZE);
							m_listener.hideNotify();
							WM.ReleaseCapture();
							Kernel.AllKeys(false);
							Shell.FullScreen(m_HWND, false);
							ReleaseBuffers();
							WM.InvalidateRect(IntPtr.Zero, null, true);
						}

						goto default;
					}
					case WindowMessage.LBUTTONDOWN:
					{
						int x, y;
						if (m_scale)
						{
							// Pointer coordinates come from the low and high words of lParam and
							// are halved when scaling, e.g. x 300 becomes 150 in back-buffer
							// space.
							x = ((int)lParam & 0xffff) >> 1;
							y = ((int)(lParam >> 16) & 0xffff) >> 1;
						}
						else
						{
							x = (int)lParam & 0xffff;
							y = (int)(lParam >> 16) & 0xffff;
						}
						m_listener.pointerPressed(x, y);
						return 0;
					}

					case WindowMessage.SHOWWINDOW:
					{
						WM.SetCursor(IntPtr.Zero);
						goto default;
					}

					// Every mouse move is reported as a drag; wParam is not checked for pressed
					// buttons.
					case WindowMessage.MOUSEFIRST:
					{
						int x, y;
						if (m_scale)
						{
							x = ((int)lParam & 0xffff) >> 1;
							y = ((int)(lParam >> 16) & 0xffff) >> 1;
						}
						else
						{
							x = (int)lParam & 0xffff;
							y = (int)(lParam >> 16) & 0xffff;
						}
						m_listener.pointerDragged(x, y);
						return 0;
					}

					case WindowMessage.LBUTTONUP:
					{
						int x, y;
						if (m_scale)
						{
							x = ((int)lParam & 0xffff) >> 1;
							y = ((int)(lParam >> 16) & 0xffff) >> 1;
						}
						else
						{
							x = (int)lParam & 0xffff;
							y = (int)(lParam >> 16) & 0xffff;
						}
						m_listener.pointerReleased(x, y);
						return 0;
					}

					case WindowMessage.KEYFIRST:
					{
						bool homeKeyDoesntExit = false;
						// On devices with this quirk, key code 0x5B takes the same path as 0x73.
						if( Platform.hasQuirk( Platform.Quirk.HOME_KEY_DOESNT_EXIT) && wParam == 0x5B) {
							homeKeyDoesntExit = true;
						}
						
						if (wParam == 0x73 || homeKeyDoesntExit) // App running in background, release everything
						{
							WM.SetActiveWindow(IntPtr.Zero);
						}
						else if (wParam == 0x72 && !Platform.hasQuirk( Platform.Quirk.DIALER_LAUNCHING_PROBLEMS)) // Dialer opened, release everything
						{
							// This branch runs only without the dialer quirk; with the quirk, 0x72
							// falls through to the press or repeat branches.
							WM.SetActiveWindow(IntPtr.Zero);
							Shell.Execute("cprog.exe");
						}
						else if ((lParam & 0x40000000) == 0)		// Key wasn't down before, i.e. it was pressed
						{
							// Codes pass through TranslateKey before Util.winToMIDP, so remapped
							// device keys reach the listener as the standard codes.
							m_listener.keyPressed(Util.winToMIDP(TranslateKey((int)wParam)));
						}
						else
						{
							m_listener.keyRepeated(Util.winToMIDP(TranslateKey((int)wParam)));
						}

	                                	return 0;
					}

					case WindowMessage.KEYUP:
					{
						if (wParam != 0x73)
						{
							// "end call button" released, we can't handle it
							m_listener.keyReleased(Util.winToMIDP(TranslateKey((int)wParam)));
						}

		                                return 0;
					}
					default:
					break;
				}
			}
			catch (Exception)
			{
				throw;
			}

			// Handles every message whose case ends in goto default or break, and every message
			// not listed above.
			return WM.DefWindowProc(hWND, uMsg, wParam, lParam);
		}

		private void SetWindow(bool visible)
		{
			// Requests full-screen mode, shows or hides the window and moves it over the screen;
			// GetWindowRect then reloads m_rect with the resulting geometry.
			Shell.FullScreen(m_HWND, true);

			m_rect.left = Screen.PrimaryScreen.Bounds.Left;
			m_rect.top = Screen.PrimaryScreen.Bounds.Top;
			m_rect.width = Screen.PrimaryScreen.Bounds.Width;
			m_rect.height = Screen.PrimaryScreen.Bounds.Height;
			
			WM.ShowWindow(m_HWND, visible ? ShowWindowCommand.SW_SHOW : ShowWindowCommand.SW_HIDE);

			WM.MoveWindow(m_HWND, m_rect.left, m_rect.top, m_rect.width, m_rect.height, false);
			WM.GetWindowRect(m_HWND, m_rect);
		}

		public String Text
		{
            get
            {
                StringBuilder text = new StringBuilder(100);
                // Pre-filled so the builder already holds 100 characters when passed with the same
                // limit of 100.
                text.Append('\0', 100);
                WM.GetWindowText(m_HWND, text, 100);
                return text.ToString();
            }
			set
			{
				bool ok = WM.SetWindowText(m_HWND, value);
				Console.Write(ok);
			}
		}
		
		public int Width
		{
			get
			{
				WM.GetWindowRect(m_HWND, m_rect);
				// Returns the right edge from GetWindowRect, halved when scaling: a right edge of
				// 480 gives 240.
				return m_scale ? (m_rect.right >> 1) : m_rect.right;
			}
			
		}
		
		public int Height
		{
			get
			{
				WM.GetWindowRect(m_HWND, m_rect);
				// Returns the bottom edge in the same way, e.g. 640 becomes 320 when scaling.
				return m_scale ? (m_rect.bottom >> 1) : m_rect.bottom;;
			}
		}

		public bool Visible
		{
		    get
		    {
		        return WM.IsWindowVisible(m_HWND);
		    }
		
		    set
		    {
				// Hides the cursor before the window is shown or hidden.
				WM.SetCursor(IntPtr.Zero);
				SetWindow( value );		
		    }
		}

		public bool Fullscreen
		{
			get
			{
				return m_fullscreen;
			}
			set
			{
				// Acts only on a change, and repositions the window only while it is visible.
				if (value != m_fullscreen)
				{
					m_fullscreen = value;
					if (Visible)
						SetWindow(true);
				}
			}
		}

		public bool Focused
		{
			get
			{
				// True only when this window's handle is the current foreground window.
				return m_HWND.Equals(WM.GetForegroundWindow());
			}
		}

		public WindowEventListener EventListener
		{
			set			
			{
				m_listener = value;
			}
		}

		public void Invalidate()
		{
			m_dirty = true;
		}

		public void Invalidate(Rectangle r)
		{
			// Ignores the rectangle; every invalidation repaints the whole frame.
			Invalidate();
		}

		public void Update()
		{
			m_frameCounter++;

			// Re-create back buffer if it has been lost
			// Paint object to backbuffer
			if (m_backGraphics != null && m_dirty && m_listener != null)
			{
				// Paints only when the frame is dirty and both the graphics and the listener
				// exist; reset is called before each paint.
				m_backGraphics.reset();
				m_listener.paint(m_backGraphics);
			}

			bool dirty = m_dirty;
			DDGraphics paintedGraphics = m_backGraphics;
			// Captures the flag and the graphics, then clears the flag, before pumping messages,
			// because handlers run during PumpMessages can invalidate again or release and rebuild
			// the buffers.
			m_dirty = false;

			// If a deactivation releases the buffers, or an activation creates a new DDGraphics,
			// during this call, the check below skips the stale blit and keeps the frame dirty.
			Kernel.PumpMessages();

			// Blit to frontbuffer if window is visible and the painted buffers are still in place
			if (m_frontBuffer != null && m_backBuffer != null && m_backGraphics == paintedGraphics)
			{
				// Restores a lost primary surface before drawing to it.
				if (m_frontBuffer.IsLost() != DDError.OK)
				{
					m_frontBuffer.Restore();
				}
				
				
				// In flip mode, Flip presents the back buffer. Otherwise, Blt with null rectangles
				// copies the whole back buffer onto the whole primary surface and stretches the
				// half-size buffer when scaling.
				if (dirty && m_flip)
				{
					m_frontBuffer.Flip(null, DDFlip.WAITNOTBUSY | DDFlip.WAITVSYNC);
				}
				else if (dirty)
				{
					bool draw = true;
					//this device has a bum startup screen flash. Do our rendering following the update that gets a white screen in the it
					//it takes two updates to do this one for the white one to be displayed and one for this call that draws to the buffer
					if(Platform.hasQuirk(Platform.Quirk.OS_SCREEN_FLASHES_ON_STARTUP) && m_frameCounter < 2)
					{
						// With this quirk, the first call (counter 1) skips the blit and keeps the
						// frame dirty, and the second call (counter 2) repaints and blits.
						draw = false;
					}

					if(draw)
						m_frontBuffer.Blt(null, m_backBuffer, null, DDBlit.WAITNOTBUSY, ref m_bltfx);
					else
						m_dirty = true;
				}
			}
			else if (dirty)
			{
				// The buffers were missing or replaced, so the frame stays dirty and the next
				// Update paints it again.
				m_dirty = true;
			}
		}

		public void Close()
		{
			// Returns without effect once the handle is zero, so a second Close does nothing.
			if (m_HWND != IntPtr.Zero)
			{
				Shell.FullScreen(m_HWND, false);
				WM.ShowWindow(m_HWND, ShowWindowCommand.SW_HIDE);
				// SendMessage handles CLOSE before it returns, so default processing can destroy
				// the window before its class is unregistered below.
				WM.SendMessage(m_HWND, WindowMessage.CLOSE, 0, 0);
				WM.UnregisterClass(m_WindowClassName, IntPtr.Zero);
				m_WindowClassName = null;
				m_WindowProcedure = null;
				m_HWND = IntPtr.Zero;
				// Invalidates the whole screen so other windows repaint the area this window
				// covered.
				WM.InvalidateRect(IntPtr.Zero, null, false);
			}
		}
	} //class DDWindow
}
