/*
 * Static host for one MIDlet. Run marks it active, calls startApp, then loops until the MIDlet is
 * DESTROYED. Each pass handles platform work, pumps window messages, updates the current Display's
 * window, sleeps, and runs callbacks queued through callSerially. Quit records the exit status,
 * posts a quit message and destroys the MIDlet. The display backend is picked on first read, or
 * set once beforehand, and cannot change after that. SetTitleBarText must be called while no
 * MIDlet runs.
 */
using System;
using System.Collections;
using com.welbetix.win32;
using com.welbetix.blue.backends;
using javax.microedition.midlet;
using javax.microedition.lcdui;

namespace com.welbetix.blue {
    public sealed class MIDP {
        private static MIDlet sm_midlet;
        private static int sm_exitStatus;
        /// <summary>
        /// Created by Run, so callSerially needs Run to have started first; lock on a null queue
        /// throws.
        /// </summary>
        private static Queue sm_callbacks;

        internal static void callSerially(java.lang.Runnable target) {
            // The same lock as the loop's Count and Dequeue in Run.
            lock (sm_callbacks) {
                sm_callbacks.Enqueue(target);
            }
        }

        public static void
     Quit(int exitStatus) {
            // Stored first so ExitStatus already holds it while destroyApp and notifyDestroyed
            // run.
            sm_exitStatus = exitStatus;
            WM.PostQuitMessage(exitStatus);
            sm_midlet.destroyApp(true);
            sm_midlet.notifyDestroyed();
        }

        public static int
     ExitStatus {
            get {return sm_exitStatus;}
        }

        public static bool
     SetTitleBarText(string text) {
            if(Running)
                throw new System.InvalidOperationException("Can not change title bar text while a MIDlet is running!");

            sm_titleBarText = text;

            // If a window already has this title, it is brought to the front and the call returns
            // false with exit status -1; true means no such window was found.
            IntPtr window = WM.FindWindow(null, sm_titleBarText);

            if(window != IntPtr.Zero) {
                WM.SetForegroundWindow(window);
                sm_exitStatus = -1;
                return false;
            }

            return true;
        }

        public static string
     TitleBarText {
            // A fixed default title is used until SetTitleBarText stores one.
            get {return sm_titleBarText==null ? "Example Studio Game" : sm_titleBarText;}
        }

        /// <summary>
        /// Builds text like "System.IO.IOException: message" from the exception, or null without
        /// one, then runs a BlueScreen form until it closes and ends the application.
        /// </summary>
        private void
     showBlueScreen(Exception ex) {
            string message = null;

            if(ex != null) {
                string type = ex.GetType().ToString();
                string msg = ex.Message;
                message = type + ": " + msg;
            }

            BlueScreen bs = new BlueScreen(message);
            System.Windows.Forms.Application.Run(bs);
            System.Windows.Forms.Application.Exit();
        }

        public static com.welbetix.blue.backends.Backend
     Backend {
            get {
                // The backend is chosen on the first read and kept. The setter only accepts a value
                // while nothing is stored yet.
                if(sm_backend != null)
                    return sm_backend;
                // Tried in the order DDBackend, GDIBackend, DotNetBackend, and the first supported
                // one is kept; the setter can choose a different one only before this first read.
                if(DDBackend.IsSupported)
                    sm_backend = new DDBackend();
                else if(GDIBackend.IsSupported)
                    sm_backend = new GDIBackend();
                else if(DotNetBackend.IsSupported)
                    sm_backend = new DotNetBackend();
                else
                    throw new System.SystemException("No supported display method found");

                return sm_backend;
            }
            set {
                if(sm_backend == null)
                    sm_backend = value;
                else
                    throw new System.InvalidOperationException("Backend may not be changed once it has been set!");
            }
        }

        public static bool
     ScaleDisplay {
            get {return sm_scale;}
            set {sm_scale = value;}
        }

        public static bool
     Running {
            // True from Run's assignment of sm_midlet until the MIDlet is destroyed or Run's
            // finally clears it.
            get {return sm_midlet != null && sm_midlet.m_state != MIDlet.STATE.DESTROYED;}
        }

        public static void
     Run(MIDlet midlet) {
            // A new queue on each Run drops any callbacks left from an earlier run; capacity
            // starts at 2 and grows by a factor of 1.5.
            sm_callbacks = new Queue(2, 1.5f);

            sm_exitStatus = 0;

            sm_midlet = midlet;

            Platform.init();

            try {
                try {
                    midlet.m_state = javax.microedition.midlet.MIDlet.STATE.ACTIVE;
                    midlet.startApp();
                } catch(MIDletStateChangeException) {
                    midlet.m_state = javax.microedition.midlet.MIDlet.STATE.DESTROYED;
                    return;
                }

                while(midlet.m_state != javax.microedition.midlet.MIDlet.STATE.DESTROYED) {
                    Platform.handlePerTickIssues();
                    Kernel.PumpMessages();

                    // The state is checked again because handlers run during the message pump may
                    // have destroyed the MIDlet.
                    if(Display.m_current!=null && midlet.m_state!=MIDlet.STATE.DESTROYED)
                        Display.m_current.m_window.Update();

                    System.Threading.Thread.Sleep(Platform.getSleepTimeBetweenCycles());

                    // The count is read once, so only callbacks queued before this point run in
                    // this pass; with 3 queued and the first one queuing another, 3 run and 1
                    // waits for the next pass.
                    Queue q = sm_callbacks;
                    int i;
                    lock (q)
                        i = q.Count;

                    // Stops draining as soon as a callback destroys the MIDlet, leaving the rest
                    // queued.
                    while(i>0 && midlet.m_state!=MIDlet.STATE.DESTROYED) {
                        i--;

                        java.lang.Runnable r;
                        lock (q)
                            r = (java.lang.Runnable)sm_callbacks.Dequeue();

                        if(r != null) {
                            // Any exception from a callback is discarded so the loop goes on with
                            // the next one.
                            try {
                                r.run();
                            } catch(Exception) {
                            }

                            // Gives the rest of the time slice to other ready threads between
                            // callbacks.
                            System.Threading.Thread.Sleep(0);
                        }
                    }
                }
            } finally {
                // Clearing sm_midlet makes Running false; InvalidateRect with a zero window handle
                // asks for all windows to be redrawn.
                sm_midlet = null;
                WM.InvalidateRect(IntPtr.Zero, null, true);
            }
        }

        private static string sm_titleBarText;
        private static Backend sm_backend;
        private static bool sm_scale = false;
    }
}
