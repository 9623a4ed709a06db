// Stand-in for Windows CE's Microsoft.WindowsCE.Forms (a .NET Compact Framework library that this
// host lacks): only what WaveDevice uses.
using System;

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
		public IntPtr Hwnd { get; private set; }

		protected virtual void WndProc(ref Message m)
		{
		}
	}
}
