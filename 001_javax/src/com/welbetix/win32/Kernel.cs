/*
 * Platform-invoke declarations for coredll message, library, key and performance-counter
 * functions, plus PumpMessages, which empties the calling thread's message queue and then lets
 * Windows Forms handle its own pending events.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace com.welbetix.win32 {
    public class Kernel {
        [DllImport("coredll.dll", SetLastError=true)]
        public static extern bool PeekMessage(ref WMMessage lpMsg, int hwnd, int wMsgFilterMin, int wMsgFilterMax, PeekMessageOption wRemoveMsg);

        [DllImport("coredll.dll", SetLastError=true)]
        public static extern bool TranslateMessage(ref WMMessage lpMsg);

        [DllImport("coredll.dll", SetLastError=true)]
        public static extern int DispatchMessage(ref WMMessage lpMsg);

        [DllImport("coredll.dll", SetLastError=true)]
        public static extern void PostQuitMessage(int nExitCode);

        [DllImport("coredll", SetLastError = true)] 
        public static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("coredll", SetLastError = true)]
        public static extern bool FreeLibrary(IntPtr hLibModule);

        [DllImport("coredll", SetLastError = true)]
        public static extern IntPtr GetModuleHandle(string lpModuleName);

        [DllImport("coredll", SetLastError = true)]
        public static extern bool AllKeys(bool bAllKeys);

        [DllImport("coredll", SetLastError = true)]
        public static extern bool QueryPerformanceCounter(out long lpPerformanceCount);

        [DllImport("coredll", SetLastError = true)]
        public static extern bool QueryPerformanceFrequency(out long lpFrequency);

        /// <summary>
        /// PeekMessage with Remove, window 0 and filters 0,0 takes one message of any window and
        /// type per call; messages are dispatched until none remain, and then DoEvents runs.
        /// </summary>
        public static void PumpMessages() {    
            while(PeekMessage(ref sm_message, 0, 0, 0, PeekMessageOption.Remove))
                DispatchMessage(ref sm_message);
            Application.DoEvents();
        }

        /// <summary>
        /// Private so the class is used only through its static members.
        /// </summary>
        private Kernel() {
        }

        public enum PeekMessageOption : int {
            NoRemove = 0,
            Remove = 1
        }

        public struct APIPoint {
            public int x;
            public int y;
        }

        /// <summary>
        /// Passed by reference to PeekMessage and DispatchMessage, so the field order must follow
        /// the native message structure.
        /// </summary>
        public struct WMMessage {
            public int hwnd;
            public int message;
            public int wParam;
            public int lParam;
            public int time;
            public APIPoint pt;
        }

        /// <summary>
        /// One message buffer reused by every PumpMessages call.
        /// </summary>
        private static WMMessage sm_message = new WMMessage();
    }
}
