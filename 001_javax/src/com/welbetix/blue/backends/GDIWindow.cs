/*
 * Implements a top-level Win32 popup window that hosts MIDP drawing and input, routing native
 * messages to a WindowEventListener. A static constructor registers one window class whose
 * procedure looks each HWND up in a shared table and forwards to the owning instance. Painting
 * goes through a back buffer: the listener draws into m_graphics, and the dirty area is copied to
 * the screen, or stretched 2x when scaling is on. When scaled, sizes, clips and pointer positions
 * the listener sees are halved, and invalidated rectangles are doubled. m_rect is a scratch
 * rectangle reused by the size, layout and invalidation members.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using com.welbetix.win32;

namespace com.welbetix.blue.backends
{
	internal class GDIWindow : Window, IDisposable
	{
        private const string WINDOW_CLASS_NAME = "DCWndCls {8A06D06D-211F-4182-ADD0-9EDCBACD7F60}";


		#region Static Fields

		/// <summary>
		/// The delegate is kept in a static field so it stays alive while Windows holds the
		/// function pointer taken from it.
		/// </summary>
		private static WindowProc sm_defWndProc;
		private static Hashtable sm_windowTable;

		#endregion

		#region Fields

		private IntPtr m_HWND;
		private RECT m_rect;
		private GDIGraphics m_graphics;
		private GDIImage m_backbuffer;
		private readonly bool m_scale;
		private static WindowStyle sm_style = WindowStyle.WS_POPUP;
		private static WindowExStyles sm_exStyle = WindowExStyles.WS_EX_APPWINDOW |
													WindowExStyles.WS_EX_TOPMOST;


		#endregion

		#region Properties

		private WindowEventListener m_listener;
		private bool m_fullscreen = false;

		#endregion

		static GDIWindow()
		{
			// register window class
			sm_windowTable = new Hashtable();
			sm_defWndProc = DefaultWindowProcedure;
			using (StrPtr pClassName = new StrPtr(WINDOW_CLASS_NAME))
			{
				WNDCLASS wc;
				wc.style = ClassStyles.CS_HREDRAW | ClassStyles.CS_VREDRAW;
				wc.lpfnWndProc = Marshal.GetFunctionPointerForDelegate(sm_defWndProc);
				wc.cbClsExtra = 0;
				wc.cbWndExtra = 0;
				wc.hInstance = Kernel.GetModuleHandle(null);
				wc.hIcon = IntPtr.Zero;
                // A null class cursor, together with SetCursor(IntPtr.Zero) on show, leaves no
                // mouse cursor over the window.
                wc.hCursor = System.IntPtr.Zero;

                // There is no background brush, and ERASEBKGND is answered without erasing, so
                // painting relies entirely on the back buffer copy.
                wc.hbrBackground = System.IntPtr.Zero;
				wc.lpszMenuName = IntPtr.Zero;
				wc.lpszClassName = (IntPtr)pClassName;
				WM.RegisterClass(ref wc);
			}
		}

		private static uint DefaultWindowProcedure(IntPtr hwnd, WindowMessage uMsg, uint wParam, uint lParam)
		{
			uint lResult = 0;
			bool callDefault = true;

			// Messages sent during CreateWindowEx arrive before the constructor adds the HWND to
			// the table, so they go straight to DefWindowProc.
			if (sm_windowTable.ContainsKey(hwnd))
			{
				// this is one of ours
				GDIWindow win = sm_windowTable[hwnd] as GDIWindow;
                if (win != null)
                {
                    lResult = win.WindowProcedure(uMsg, wParam, lParam, out callDefault);
                }
			}

			if (callDefault)
			{
				lResult = WM.DefWindowProc(hwnd, uMsg, wParam, lParam);
			}

			return lResult;
		}

		private uint WindowProcedure(WindowMessage uMsg, uint wParam, uint lParam, out bool callDefault)
		{
			try
			{
				switch (uMsg)
				{
					case WindowMessage.DESTROY:
						// Dropping the table entry stops later messages from reaching this
						// instance; the graphics and back buffer are released because the window
						// can no longer paint.
						sm_windowTable.Remove(m_HWND);
						m_HWND = IntPtr.Zero;
						if (m_graphics != null)
						{
							m_graphics.Dispose();
							m_graphics = null;
						}
						if (m_backbuffer != null)
						{
							m_backbuffer.Dispose();
							m_backbuffer = null;
						}
						break;

					case WindowMessage.SHOWWINDOW:
                        WM.SetCursor(System.IntPtr.Zero);
						break;

					case WindowMessage.PAINT:
						if (m_scale)
						{
							PAINTSTRUCT ps;
							ps = new PAINTSTRUCT();

							IntPtr hDC = WM.BeginPaint(m_HWND, ref ps);
							m_graphics.reset();
							// The clip is set in back-buffer coordinates, which are half of device
							// coordinates. For example, a dirty rect at (40,60) sized 100x50
							// becomes (20,30) sized 50x25, and StretchBlt then doubles it back
							// onto the screen.
							m_graphics.setClip(ps.rcPaint.left >> 1, ps.rcPaint.top >> 1, ps.rcPaint.width >> 1, ps.rcPaint.height >> 1);
							m_listener.paint(m_graphics);
							if (m_graphics != null)
							{
								m_graphics.SelectBitmap();
								WM.StretchBlt(hDC, ps.rcPaint.left, ps.rcPaint.top, ps.rcPaint.width, ps.rcPaint.height,
									m_graphics.HDC, ps.rcPaint.left >> 1, ps.rcPaint.top >> 1, ps.rcPaint.width >> 1, ps.rcPaint.height >> 1,
									RasterOperation.SRCCOPY);
								m_graphics.UnselectBitmap();
							}
							WM.EndPaint(m_HWND, ref ps);
						}
						else
						{
							PAINTSTRUCT ps;
							ps = new PAINTSTRUCT();

							IntPtr hDC = WM.BeginPaint(m_HWND, ref ps);
							m_graphics.reset();
							m_graphics.setClip(ps.rcPaint.left, ps.rcPaint.top, ps.rcPaint.width, ps.rcPaint.height);
							m_listener.paint(m_graphics);
							if (m_graphics != null)
							{
								m_graphics.SelectBitmap();
								WM.BitBlt(hDC, ps.rcPaint.left, ps.rcPaint.top, ps.rcPaint.width, ps.rcPaint.height,
									m_graphics.HDC, ps.rcPaint.left, ps.rcPaint.top,
									RasterOperation.SRCCOPY);
								m_graphics.UnselectBitmap();
							}
							WM.EndPaint(m_HWND, ref ps);
						}

						callDefault = false;
						return 0;
					case WindowMessage.ERASEBKGND:
						callDefault = false;
						// Returning nonzero reports the background as erased, so the default
						// handler does not fill it before PAINT copies the buffer.
						return 1;
					case WindowMessage.SIZE:
						// lParam packs the new client width in the low word and the height in the
						// high word.
						int cx = (int)lParam & 0xFFFF;
						int cy = (int)(lParam >> 16) & 0xFFFF;
						if (m_scale)
						{
							m_listener.sizeChanged(cx >> 1, cy >> 1);
						}
						else
						{
							m_listener.sizeChanged(cx, cy);
						}
						break;
					case WindowMessage.ACTIVATE:
						// A nonzero low word means the window is being activated, and a zero high
						// word means it is not minimized. Only that case counts as shown; any
						// other activation state hides.
						if ((((UInt32)wParam) & 0xFFFF) != 0 && (((UInt32)wParam) & 0xFFFF0000) == 0)
						{
							m_listener.showNotify();
						}
						else
						{
							m_listener.hideNotify();
						}
						callDefault = false;
						return 0;
					case WindowMessage.KEYFIRST:
						{
							// Bit 30 of lParam is the previous key state: clear for a fresh press,
							// set when the key was already down and this is auto-repeat.
							if ((lParam & (uint)(1 << 30)) == 0)
							{
								m_listener.keyPressed(Util.winToMIDP((int)wParam));
							}
							else
							{
								m_listener.keyRepeated(Util.winToMIDP((int)wParam));
							}
						}
						callDefault = false;
						return 0;
					case WindowMessage.KEYUP:
						m_listener.keyReleased(Util.winToMIDP((int)wParam));
						callDefault = false;
						return 0;
					case WindowMessage.LBUTTONDOWN:
						{
							int x;
							int y;
							if (m_scale)
							{
								// Pointer coordinates arrive in the low and high words of lParam
								// and are halved when scaling, so a tap at (300,410) reaches the
								// listener as (150,205).
								x = ((int) lParam & 0xffff) >> 1;
								y = (int) (((lParam >> 16) & 0xffff) >> 1);
							}
							else
							{
								x = (int) lParam & 0xffff;
								y = (int) ((lParam >> 16) & 0xffff);
							}
							m_listener.pointerPressed(x, y);
						}
						callDefault = false;
						return 0;
					case WindowMessage.MOUSEFIRST:
						{
							int x;
							int y;
							if (m_scale)
							{
								x = ((int)lParam & 0xffff) >> 1;
								y = (int)(((lParam >> 16) & 0xffff) >> 1);
							}
							else
							{
								x = (int)lParam & 0xffff;
								y = (int)((lParam >> 16) & 0xffff);
							}
							m_listener.pointerDragged(x, y);
						}
						callDefault = false;
						return 0;
					case WindowMessage.LBUTTONUP:
						{
							int x;
							int y;
							if (m_scale)
							{
								x = ((int)lParam & 0xffff) >> 1;
								y = (int)(((lParam >> 16) & 0xffff) >> 1);
							}
							else
							{
								x = (int)lParam & 0xffff;
								y = (int)((lParam >> 16) & 0xffff);
							}
							m_listener.pointerReleased(x, y);
						}
						callDefault = false;
						return 0;
				}
			}
			catch (Exception)
			{
				throw;
			}

			callDefault = true;
			return 0U;
		}

		public GDIWindow(bool scale)
		{
            m_rect = new RECT();

			// Width is the longer screen side and height the shorter, so orientation does not
			// change the scaling test.
			int width = Math.Max(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
			int height = Math.Min(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
			// Scaling is used only if requested and both sides exceed 320 pixels; a 480x640 screen
			// qualifies, a 240x320 one does not.
			m_scale = (scale && width > 320 && height > 320);
			// The buffer is square with the longer side, so it covers the client area in either
			// orientation; for 480x640 with scaling it is 320x320.
			m_backbuffer = m_scale
				? new GDIImage(width >> 1, width >> 1)
				: new GDIImage(width, width);
			m_graphics = (GDIGraphics) m_backbuffer.getGraphics();

            Rectangle rcClip = Screen.PrimaryScreen.WorkingArea;
			m_rect.left = rcClip.Left;
			m_rect.top = rcClip.Top;
			m_rect.width = rcClip.Width;
            // Height runs from the working-area top to the bottom of the screen rather than using
            // the working-area height; screen height 640 with the working area starting at 26
            // gives 614.
            m_rect.height = Screen.PrimaryScreen.Bounds.Height - rcClip.Top;

			WM.AdjustWindowRectEx(m_rect, sm_style, false, sm_exStyle);
			m_HWND = WM.CreateWindowEx(
							sm_exStyle, WINDOW_CLASS_NAME,
							MIDP.TitleBarText,
							sm_style,
							m_rect.left, m_rect.top, m_rect.width, m_rect.height,
							IntPtr.Zero, IntPtr.Zero, Kernel.GetModuleHandle(null),
							0);

			// The handle becomes the key DefaultWindowProcedure uses to find this instance.
			sm_windowTable.Add(m_HWND, this);
		}

		#region Window Implementation

		public string Text
		{
			get
			{
				StringBuilder sb = new StringBuilder(100);
				sb.Append('\0', 100);
				WM.GetWindowText(m_HWND, sb, 100);
				return sb.ToString();
			}
			set
			{
				WM.SetWindowText(m_HWND, value);
			}
		}
		public int Width
		{
			get
			{
				// GetClientRect overwrites the shared m_rect. Its left and top are zero, so right
				// and bottom are the client size, halved into logical pixels when scaling.
				WM.GetClientRect(m_HWND, m_rect);
				return m_scale ? m_rect.right >> 1 : m_rect.right;
			}
		}
		public int Height
		{
			get
			{
				WM.GetClientRect(m_HWND, m_rect);
				return m_scale ? m_rect.bottom >> 1 : m_rect.bottom;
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
                // Each Visible assignment reapplies the full-screen or normal layout before
                // showing or hiding, so the current Fullscreen flag always takes effect here.
                WM.SetCursor(System.IntPtr.Zero);

                // Full-screen mode covers the whole screen bounds and keeps the window topmost.
                // Normal mode sends it to the bottom of the z-order and uses the same working-area
                // layout as the constructor.
                if (m_fullscreen)
				{
					Shell.FullScreen(m_HWND, true);
					WM.SetWindowPos(m_HWND, SWPInsertAfter.HWND_TOPMOST, 0, 0, 0, 0,
						SWPFlags.SWP_NOSIZE | SWPFlags.SWP_NOMOVE);
					Rectangle rcFullScreen = Screen.PrimaryScreen.Bounds;
					m_rect.left = rcFullScreen.Left;
					m_rect.top = rcFullScreen.Top;
					m_rect.width = rcFullScreen.Width;
					m_rect.height = rcFullScreen.Height;
				}
				else
				{
					Shell.FullScreen(m_HWND, false);
					WM.SetWindowPos(m_HWND, SWPInsertAfter.HWND_BOTTOM, 0, 0, 0, 0,
						SWPFlags.SWP_NOSIZE | SWPFlags.SWP_NOMOVE);
					Rectangle rcClip = Screen.PrimaryScreen.WorkingArea;
					m_rect.left = rcClip.Left;
					m_rect.top = rcClip.Top;
					m_rect.width = rcClip.Width;
					m_rect.height = Screen.PrimaryScreen.Bounds.Height - rcClip.Top;
				}
				WM.MoveWindow(m_HWND, m_rect.left, m_rect.top, m_rect.width, m_rect.height, false);
				WM.AdjustWindowRectEx(m_rect, sm_style, false, sm_exStyle);

				WM.ShowWindow(m_HWND, value ? ShowWindowCommand.SW_SHOWNORMAL : ShowWindowCommand.SW_HIDE);

			}
		}
		public WindowEventListener EventListener
		{
			set
			{
				m_listener = value;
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
				m_fullscreen = value;
				// A hidden window only records the flag; the layout is applied when Visible is
				// next set.
				if (Visible)
				{
					if (m_fullscreen)
					{
						Shell.FullScreen(m_HWND, true);
						WM.SetWindowPos(m_HWND, SWPInsertAfter.HWND_TOPMOST, 0, 0, 0, 0,
							SWPFlags.SWP_NOSIZE | SWPFlags.SWP_NOMOVE);
						Rectangle rcFullScreen = Screen.PrimaryScreen.Bounds;
						m_rect.left = rcFullScreen.Left;
						m_rect.top = rcFullScreen.Top;
						m_rect.width = rcFullScreen.Width;
						m_rect.height = rcFullScreen.Height;
					}
					else
					{
						Shell.FullScreen(m_HWND, false);
						WM.SetWindowPos(m_HWND, SWPInsertAfter.HWND_BOTTOM, 0, 0, 0, 0,
							SWPFlags.SWP_NOSIZE | SWPFlags.SWP_NOMOVE);
						Rectangle rcClip = Screen.PrimaryScreen.WorkingArea;
						m_rect.left = rcClip.Left;
						m_rect.top = rcClip.Top;
						m_rect.width = rcClip.Width;
						m_rect.height = Screen.PrimaryScreen.Bounds.Height - rcClip.Top;
					}
					WM.MoveWindow(m_HWND, m_rect.left, m_rect.top, m_rect.width, m_rect.height, false);
					WM.AdjustWindowRectEx(m_rect, sm_style, false, sm_exStyle);

					WM.ShowWindow(m_HWND, ShowWindowCommand.SW_SHOWNORMAL);
				}
			}
		}
		public bool Focused
		{
			get
			{
				return (m_HWND.Equals(WM.GetForegroundWindow()));
			}
		}

		#endregion

		#region Window Implementation

		public void Invalidate()
		{		
			// A null rectangle invalidates the whole client area, and false skips background
			// erasing.
			WM.InvalidateRect(m_HWND, null, false);
		}

		public void Invalidate(Rectangle r)
		{
			// Converts the logical rectangle to device pixels; when scaled, a rect from (5,5) to
			// (15,25) invalidates (10,10) to (30,50).
			if (m_scale)
			{
				m_rect.left = r.Left << 1;
				m_rect.top = r.Top << 1;
				m_rect.right = r.Right << 1;
				m_rect.bottom = r.Bottom << 1;
			}
			else
			{
				m_rect.left = r.Left;
				m_rect.top = r.Top;
				m_rect.right = r.Right;
				m_rect.bottom = r.Bottom;
			}
			WM.InvalidateRect(m_HWND, m_rect, false);		
		}

		public void Update()
		{
			WM.UpdateWindow(m_HWND);
		}

		public void Close()
		{
			Dispose();
		}

		public void Dispose()
		{
			if (m_HWND != IntPtr.Zero)
			{
				// DefWindowProc answers CLOSE by destroying the window, which runs the DESTROY
				// branch that unregisters it and frees the buffers. Clearing m_HWND makes later
				// calls do nothing.
				WM.SendMessage(m_HWND, WindowMessage.CLOSE, 0, 0);
				m_HWND = IntPtr.Zero;
			}
		}

		#endregion
	}
}
