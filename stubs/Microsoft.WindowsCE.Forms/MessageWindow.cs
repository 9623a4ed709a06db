// Stand-in for Windows CE's Microsoft.WindowsCE.Forms (a .NET Compact Framework library that this
// host lacks): only what WaveDevice uses. A MessageWindow gets its Hwnd from the coredll stand-in
// (stubs/coredll), whose DispatchMessage hands each message for that handle to its WndProc.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.WindowsCE.Forms
{
	public struct Message
	{
		public IntPtr HWnd { get; set; }
		public int Msg { get; set; }
		public IntPtr WParam { get; set; }
		public IntPtr LParam { get; set; }
		public IntPtr Result { get; set; }
	}

	public class MessageWindow
	{
		private delegate IntPtr WndProcCallback(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

		[DllImport("coredll")]
		private static extern IntPtr RegisterMessageWindow(WndProcCallback proc);

		// Static, so the delegate the native side calls is never collected. Windows are held weakly:
		// nothing disposes them, and a closed WaveDevice must not be kept with its buffers.
		private static readonly WndProcCallback sm_proc = Dispatch;
		private static readonly Dictionary<IntPtr, WeakReference> sm_windows = new Dictionary<IntPtr, WeakReference>();

		public IntPtr Hwnd { get; private set; }

		public MessageWindow()
		{
			lock (sm_windows)
				sm_windows[Hwnd = RegisterMessageWindow(sm_proc)] = new WeakReference(this);
		}

		private static IntPtr Dispatch(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			WeakReference r;
			lock (sm_windows)
				if (sm_windows.TryGetValue(hwnd, out r) && !r.IsAlive)
					sm_windows.Remove(hwnd);
			MessageWindow w = r == null ? null : (MessageWindow)r.Target;
			Message m = new Message { HWnd = hwnd, Msg = msg, WParam = wParam, LParam = lParam };
			if (w != null)
				w.WndProc(ref m);
			return m.Result;
		}

		protected virtual void WndProc(ref Message m)
		{
		}
	}
}
