using System;
using System.Runtime.InteropServices;

namespace com.welbetix.win32
{
	///<summary>
	///<para>This class contains P/Invoked methods from shell32.dll</para>
	///</summary>
	public sealed class Shell
	{
		#region Windows API Stuff

		/// <summary>
		/// Bit flags for SHELLEXECUTEINFO.fMask. Values are single bits, so they can be combined
		/// with |.
		/// </summary>
		[Flags]
		private enum Mask : uint
		{
			ClassName = 0x00000001,
			Hotkey = 0x00000020,
			NoCloseProcess = 0x00000040,
			FlagNoUI = 0x00000400
		}

		private enum ShowWindow : uint
		{
			Hide            = 0, //  Hides the window and activates another window.
			ShowNormal      = 1, //   Activates and displays a window. If the window is minimized or maximized, Windows restores it to its original size and position. An application should specify this flag when displaying the window for the first time.
			ShowNoActivate  = 4, //  Displays a window in its most recent size and position. The active window remains active.
			Show			= 5, //  Activates the window and displays it in its current size and position.
			Minimize		= 6, //  Minimizes the specified window and activates the next top-level window in the Z order.
			ShowNA			= 8, //  Displays the window in its current state. The active window remains active.
			ShowMaximized	= 11,
			Maximize		= 12, //  Maximizes the specified window.
			Restore			= 13  // Activates and displays the window. If the window is minimized or maximized, Windows restores it to its original size and position. An application should specify this flag when restoring a minimized window.
		}

		/// <summary>
		///	Contains information used by ShellExecuteEx
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
			private class SHELLEXECUTEINFO
		{
			/// <summary>
			/// Field order and types must match the native SHELLEXECUTEINFO layout, because the
			/// class is marshaled by sequential layout.
			/// </summary>
			public uint cbSize;
			public Mask fMask;
			public IntPtr hwnd;
			public IntPtr lpVerb;
			public IntPtr lpFile;
			public IntPtr lpParameters;
			public IntPtr lpDirectory;
			public ShowWindow nShow;
			public IntPtr hInstApp;
			public IntPtr lpIDList;
			public IntPtr lpClass;
			public IntPtr hkeyClass;
			public uint dwHotKey;
			public IntPtr hIcon;
			public IntPtr hProcess;
		};

		/// <summary>
		/// On Windows CE the shell entry point is taken from coredll rather than shell32.
		/// </summary>
		[DllImport("coredll", SetLastError=true)]
		private static extern bool ShellExecuteEx(SHELLEXECUTEINFO lpExecInfo);

		[System.Runtime.InteropServices.DllImport("aygshell", EntryPoint="SHDoneButton", SetLastError=true)]
		public static extern bool DoneButton(IntPtr hwndRequester, com.welbetix.win32.DoneButton dwState);

		[System.Runtime.InteropServices.DllImport("aygshell", SetLastError=true)]
		private static extern bool SHFullScreen(IntPtr hwndRequester, com.welbetix.win32.SHFSState dwState);

		#endregion // Windows API Stuff

		/// <summary>
		/// Private constructor, because the class only holds static members.
		/// </summary>
		private Shell()
		{
		}

        /// <summary>
        /// Opens the specified resource in its default application.
        /// </summary>
        /// <param name="resource">The name of the resource to open.</param>
		/// <returns>Return value is TRUE if successful, or FALSE otherwise.</returns>
		public static bool Execute(string resource)
		{
			// The default verb is "Open".
			return Execute("Open", resource);
		}

        /// <summary>
        /// Opens the specified resource in its default application.
        /// </summary>
        /// <param name="verb">The action to perform on this object once it's created.</param>
		/// <param name="resource">The name of an object that the system can be directed to open. This can be the name of an executable file, a document file, or some other file or folder name. An error message is displayed if the file does not exist in the specified directory</param>
		/// <returns>Return value is true if successful, or false otherwise.</returns>
		public static bool Execute(string verb, string resource)
		{
			SHELLEXECUTEINFO shellexec = new SHELLEXECUTEINFO();
			// The native side reads a raw pointer, so the verb is copied into a NUL-terminated
			// buffer. For example, "Open" becomes 5 chars with '\0' last.
			char[] vchr = new char[verb.Length + 1];
			Array.Copy(verb.ToCharArray(),vchr, verb.Length);
			vchr[verb.Length] = '\0';
			// The buffer is pinned so the GC cannot move it while ShellExecuteEx holds its
			// address.
			GCHandle verbHandle = GCHandle.Alloc(vchr,GCHandleType.Pinned);

			char[] rchr = new char[resource.Length + 1];
			Array.Copy(resource.ToCharArray(),rchr, resource.Length);
			rchr[resource.Length] = '\0';
			GCHandle resourceHandle = GCHandle.Alloc(rchr,GCHandleType.Pinned);
			// cbSize is taken from the marshaled size, so it stays correct if fields change.
			shellexec.cbSize    = (uint) Marshal.SizeOf(shellexec);
			shellexec.fMask     = Mask.NoCloseProcess;
			shellexec.hwnd      = System.IntPtr.Zero;
			shellexec.lpVerb    = verbHandle.AddrOfPinnedObject();
			shellexec.lpFile    = resourceHandle.AddrOfPinnedObject();
			shellexec.lpParameters  = System.IntPtr.Zero;
			shellexec.lpDirectory   = System.IntPtr.Zero;
			shellexec.nShow         = ShowWindow.Show;
			shellexec.hInstApp      = System.IntPtr.Zero;
			shellexec.lpIDList      = System.IntPtr.Zero;
			shellexec.lpClass       = System.IntPtr.Zero;
			shellexec.hkeyClass     = System.IntPtr.Zero;
			shellexec.dwHotKey      = 0;
			shellexec.hIcon         = System.IntPtr.Zero;
			shellexec.hProcess      = System.IntPtr.Zero;

			// The handles are freed in finally even if the call throws. The addresses stored in
			// shellexec are invalid afterwards.
			bool success = false;
			try
			{
				success = ShellExecuteEx(shellexec);
			}
			finally
			{
				verbHandle.Free();
				resourceHandle.Free();
			}
			return success;
		}

		/// <summary>
		/// Sets the IProcess window to fullscreen mode
		/// </summary>
		/// <param name="hWND">Handle to process window</param>
		/// <param name="fullscreen">TRUE to turn fullscreen mode on, FALSE to turn mode off.</param>
		public static void FullScreen(IntPtr hWND,bool fullscreen)
		{
			// The taskbar is looked up by its window class. It is hidden and disabled in
			// full-screen mode and restored otherwise.
			IntPtr hWndchild = WM.FindWindow("HHTaskBar", null);

			if(fullscreen)
			{
				com.welbetix.win32.Shell.SHFullScreen(hWND,
					SHFSState.SHFS_HIDETASKBAR |
					SHFSState.SHFS_HIDESIPBUTTON |
					SHFSState.SHFS_HIDESTARTICON);
				com.welbetix.win32.WM.EnableWindow(hWndchild, false);
				com.welbetix.win32.WM.ShowWindow(hWndchild, ShowWindowCommand.SW_HIDE);
			} 
			else 
			{
				// The SIP button stays hidden in both modes.
				com.welbetix.win32.Shell.SHFullScreen(hWND,
					SHFSState.SHFS_SHOWTASKBAR |
					SHFSState.SHFS_HIDESIPBUTTON |
					SHFSState.SHFS_SHOWSTARTICON);
				// The taskbar is shown first, then re-enabled, then invalidated so it repaints
				// over what the full-screen window left.
				com.welbetix.win32.WM.ShowWindow(hWndchild, ShowWindowCommand.SW_SHOWNORMAL);
				com.welbetix.win32.WM.EnableWindow(hWndchild, true);
				com.welbetix.win32.WM.InvalidateRect(hWndchild, null, true);
			}
		}
	}
}
