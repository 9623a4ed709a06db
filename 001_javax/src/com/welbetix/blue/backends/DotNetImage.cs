/*
 * Wraps a System.Drawing bitmap as an lcdui Image, built from another image, a stream, a blank
 * size or an ARGB array. getRGB reads pixels from m_image, and the DotNetGraphics that getGraphics
 * returns draws into that same bitmap, so drawing shows up in later reads. Rotated builds a
 * transposed copy on first use and keeps it.
 */
using javax.microedition.lcdui;
using System.IO;
using com.welbetix.win32;

namespace com.welbetix.blue.backends
{
    class DotNetImage : Image
    {
        internal System.Drawing.Bitmap m_image;
        private System.Drawing.Bitmap m_rotated;
        public DotNetImage(System.Drawing.Image source) {
            m_image = new System.Drawing.Bitmap(source);
        }
        public DotNetImage(Stream fromStream) {
            m_image = new System.Drawing.Bitmap(fromStream);
        }
        public DotNetImage(int width, int height) {
            m_image = new System.Drawing.Bitmap(width, height);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(m_image);
            g.Clear(System.Drawing.Color.White);
            g.Dispose();
        }
        public DotNetImage(int[] rgb, int width, int height, bool processAlpha) {
            m_image = new System.Drawing.Bitmap(width, height);
            for (int row = 0; row < height; row++) {
                for (int col = 0; col < width; col++) {
                    if (processAlpha) {
                        // With processAlpha, a pixel whose alpha byte is zero becomes opaque
                        // white, and every other pixel is forced fully opaque, so partial alpha is
                        // dropped. For example, 0x00123456 gives white and 0x80123456 gives
                        // 0xFF123456.
                        m_image.SetPixel(col, row, (rgb[col + row * width] & 0xff000000) == 0 ? System.Drawing.Color.White : System.Drawing.Color.FromArgb(rgb[col + row * width] | unchecked((int)0xff000000)));
                    } else {
                        m_image.SetPixel(col, row, System.Drawing.Color.FromArgb(rgb[col + row * width] | unchecked((int)0xff000000)));
                    }
                }
            }
        }
        internal System.Drawing.Bitmap Rotated {
            get {
                if (m_rotated == null) {
                    // Width and height swap, so a 40x10 image yields a 10x40 copy in which pixel
                    // (col,row) lands at (row,col).
                    m_rotated = new System.Drawing.Bitmap(m_image.Height, m_image.Width);
                    for (int row = 0; row < m_image.Height; row++) {
                        for (int col = 0; col < m_image.Width; col++) {
                            m_rotated.SetPixel(row, col, m_image.GetPixel(col, row));
                        }
                    }
                }
                return m_rotated;
            }
        }
        public override int getWidth() {
            return m_image.Width;
        }
        /// <summary>
        /// Output rows are written scanlength entries apart, starting at offset, while x and y
        /// shift the area read from the source.
        /// </summary>
        public override void getRGB(int[] rgbData, int offset, int scanlength, int x, int y, int width, int height) {
            for (int row = 0; row < height; row++) {
                for (int col = 0; col < width; col++) {
                    int v = m_image.GetPixel(col + x, row + y).ToArgb();
                    // Opaque white is reported as 0x00FFFFFF, white with zero alpha. This matches
                    // the constructor, which turns zero-alpha pixels into white.
                    if (v == unchecked((int)0xffffffff)) {
                        v = 0x00ffffff;
                    }
                    rgbData[offset + row * scanlength + col] = v;
                }
            }
        }
        public override int getHeight() {
            return m_image.Height;
        }
        public override javax.microedition.lcdui.Graphics getGraphics() {
            return new DotNetGraphics(System.Drawing.Graphics.FromImage(m_image), m_image);
        }
        public override bool isMutable() {
            return true;
        }
    }
}
