/*
 * Windows Forms window behind the Window interface that passes key, pointer, paint, resize and
 * activation events to one WindowEventListener, with key values translated through Util.winToMIDP.
 * Painting goes through a back-buffer bitmap wrapped in a DotNetGraphics. The bitmap is made on
 * the first paint, the listener draws into it, and it is copied to the screen. A resize that
 * outgrows the bitmap drops it so the next paint rebuilds it. EventListener must be set before the
 * window gets events, since the handlers call the listener without a null check.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using javax.microedition.lcdui;

namespace com.welbetix.blue.backends {
    class DotNetWindow : System.Windows.Forms.Form, Window {
        private WindowEventListener m_listener;
        /// <summary>
        /// Code of the key last pressed and not yet released, or Keys.None; a repeated KeyDown with
        /// this code counts as a repeat.
        /// </summary>
        private Keys m_lastKey;
        internal Bitmap m_backBuffer;
        internal javax.microedition.lcdui.Graphics m_graphics;

        public DotNetWindow() : base() {}

        public WindowEventListener
     EventListener {
            set {m_listener = value;}
        }

        public bool
     Fullscreen {
            get {return WindowState == FormWindowState.Maximized;}
            set {
                // Without a window manager Maximized does nothing, so full screen also takes the
                // screen's bounds without a border.
                if(value) {
                    FormBorderStyle = FormBorderStyle.None;
                    StartPosition = FormStartPosition.Manual;
                    Bounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                }
                WindowState = value ? FormWindowState.Maximized : FormWindowState.Normal;
            }
        }

        protected override void
     OnKeyDown(KeyEventArgs e) {
            // Holding a key sends KeyDown again with the same code, so the listener gets
            // keyPressed once and then keyRepeated for each further KeyDown, until OnKeyUp sets
            // m_lastKey back to None.
            if(m_lastKey != e.KeyCode) {
                m_lastKey = e.KeyCode;
                m_listener.keyPressed(Util.winToMIDP(e.KeyValue));
            } else
                m_listener.keyRepeated(Util.winToMIDP(e.KeyValue));

            // Marks the key as consumed so the form does no default handling of it.
            e.Handled = true;
        }

        protected override void
     OnKeyUp(KeyEventArgs e) {
            m_lastKey = Keys.None;
            m_listener.keyReleased(Util.winToMIDP(e.KeyValue));
            e.Handled = true;
        }

        protected override void
     OnMouseDown(MouseEventArgs e) {
            m_listener.pointerPressed(e.X, e.Y);
        }

        protected override void
     OnMouseMove(MouseEventArgs e) {
            // Only a move with a button held is a drag; a hovering mouse is no pointer.
            if(e.Button != MouseButtons.None)
                m_listener.pointerDragged(e.X, e.Y);
        }

        protected override void
     OnMouseUp(MouseEventArgs e) {
            m_listener.pointerReleased(e.X, e.Y);
        }

        protected override void
     OnPaint(PaintEventArgs e) {
            // The buffer is made on the first paint or after OnResize dropped it, and is filled
            // white (0xffffff) only at creation.
            if(m_backBuffer == null) {
                m_backBuffer = new Bitmap(Width, Height);
                m_graphics = new DotNetGraphics(System.Drawing.Graphics.FromImage(m_backBuffer), m_backBuffer);
                m_graphics.setColor(0xffffff);
                m_graphics.fillRect(0, 0, Width, Height);
            }

            m_graphics.reset();

            // When the paint covers only part of the window, the listener's graphics get the same
            // clip; an infinite clip means the whole window and leaves the clip alone.
            if(!e.Graphics.Clip.IsInfinite(e.Graphics))
                            m_graphics.setClip((int)e.Graphics.ClipBounds.X, (int)e.Graphics.ClipBounds.Y, (int)e.Graphics.ClipBounds.Width, (int)e.Graphics.ClipBounds.Height);

            m_listener.paint(m_graphics);

            // The whole buffer is copied at the origin after the listener has drawn.
            e.Graphics.DrawImage(m_backBuffer, 0, 0);
        }

        /// <summary>
        /// Left empty so Forms does not erase the window before the buffer is drawn over it, which
        /// would flicker.
        /// </summary>
        protected override void
     OnPaintBackground(PaintEventArgs e) {
        }

        protected override void
     OnResize(EventArgs e) {
            m_listener.sizeChanged(ClientSize.Width, ClientSize.Height);

            // Only growth past the buffer in either direction drops it; a 240x320 buffer is
            // dropped on a resize to 240x400 but kept on one to 200x300.
            if(m_backBuffer != null)
                if(m_backBuffer.Width<Width || m_backBuffer.Height<Height) {
                    m_backBuffer.Dispose();
                    m_backBuffer = null;
                    m_graphics.Dispose();
                    m_graphics = null;
                }
        }

        protected override void
     OnActivated(EventArgs e) {
            m_listener.showNotify();
        }

        protected override void
     OnDeactivate(EventArgs e) {
            m_listener.hideNotify();
        }

        /// <summary>
        /// Reports the client area, which leaves out the border that Width and Height in OnPaint
        /// include.
        /// </summary>
        int
     Window.Width {
            get {return ClientSize.Width;}
        }

        int
     Window.Height {
            get {return ClientSize.Height;}
        }

        bool
     Window.Visible {
            get {return Visible;}
            set {Visible = value;}
        }

        void
     Window.Invalidate() {Invalidate();}

        void
     Window.Invalidate(System.Drawing.Rectangle r) {Invalidate(r);}

        void
     Window.Update() {Update();}

        void
     Window.Close() {Close();}
    }
}
