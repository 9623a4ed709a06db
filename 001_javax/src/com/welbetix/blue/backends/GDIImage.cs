/*
 * Wraps a 16-bit GDI DIB section, or a bitmap handle passed in, as an lcdui Image, and builds its
 * mirrored and turned copies on demand. Slot 0 holds the picture, and each copy is stored in the
 * slot matching its transformation code. Images built from a size keep the DIB pixel pointer;
 * images built from a handle leave it zero, and isMutable tests exactly that, so only the former
 * hand out a Graphics. For immutable images each copy is built once and cached, while for mutable
 * ones every request deletes the old copies and rebuilds, because the pixels may have been painted
 * since. Dispose deletes every nonzero slot, the handle passed in included.
 */
namespace com.welbetix.blue.backends {
    using System;
    using com.welbetix.win32;
    using java.lang;
    using javax.microedition.lcdui;

    /// <summary>
    /// Off-screen 16-bit picture. Slot 0 of m_HBITMAP holds the picture itself, and slots 1 to 7
    /// hold mirrored and turned copies indexed by transformation code.
    /// </summary>
    public class GDIImage : Image, IDisposable {
        /// <summary>
        /// Pixel memory returned by CreateDIBSection; it stays zero for handle-built images, which
        /// is what makes them immutable.
        /// </summary>
        internal IntPtr m_Bits;
        internal DIBITMAPINFO m_DIBInfo;
        /// <summary>
        /// A zero slot means that copy has not been built yet.
        /// </summary>
        internal IntPtr[] m_HBITMAP;
        private int m_height;
        private int m_width;

        public GDIImage(int width, int height) {
            this.m_HBITMAP = new IntPtr[8];
            this.m_width = width;
            this.m_height = height;
            this.m_HBITMAP[0] = CreateBitmapHandle(this.m_width, this.m_height, out this.m_Bits, out this.m_DIBInfo);
        }

        /// <summary>
        /// Used for the transformed copies, whose pixel pointer and header are thrown away.
        /// </summary>
        private static IntPtr CreateBitmapHandle(int width, int height) {
            IntPtr ptr;
            DIBITMAPINFO dibitmapinfo;
            return CreateBitmapHandle(width, height, out ptr, out dibitmapinfo);
        }

        private static IntPtr CreateBitmapHandle(int width, int height, out IntPtr bits, out DIBITMAPINFO bminfo) {
            bminfo = new DIBITMAPINFO();
            bminfo.biSize = 40;
            bminfo.biWidth = width;
            // A negative height makes the DIB top-down, so row 0 is the top row, as in lcdui
            // coordinates.
            bminfo.biHeight = -height;
            bminfo.biPlanes = 1;
            bminfo.biBitCount = 0x10;
            // With BI_BITFIELDS, GDI reads the three masks below to split each 16-bit pixel into
            // red, green and blue fields.
            bminfo.biCompression = BitmapCompression.BI_BITFIELDS;
            bminfo.biSizeImage = 0;
            bminfo.biXPelsPerMeter = 0xec4;
            bminfo.biYPelsPerMeter = 0xec4;
            bminfo.biClrUsed = 0;
            bminfo.biClrImportant = 0;
            bminfo.biRMask = 0xf800;
            bminfo.biGMask = 0x7e0;
            bminfo.biBMask = 0x1f;
            return WM.CreateDIBSection(IntPtr.Zero, ref bminfo, DIBColors.DIB_RGB_COLORS, out bits, IntPtr.Zero, 0);
        }

        /// <summary>
        /// The image takes over the handle, since Dispose deletes slot 0.
        /// </summary>
        public GDIImage(IntPtr handle, int width, int height) {
            this.m_HBITMAP = new IntPtr[8];
            this.m_HBITMAP[0] = handle;
            this.m_width = width;
            this.m_height = height;
            this.m_Bits = IntPtr.Zero;
        }

        /// <summary>
        /// Each slot is zeroed after deletion, so a second call, such as the finalizer's, deletes
        /// nothing twice.
        /// </summary>
        public void Dispose() {
            GC.SuppressFinalize(this);
            for (int i = 0; i < 8; i++) {
                if (this.m_HBITMAP[i] != IntPtr.Zero) {
                    WM.DeleteObject(this.m_HBITMAP[i]);
                    this.m_HBITMAP[i] = IntPtr.Zero;
                }
            }
        }

        ~GDIImage() {
            this.Dispose();
        }

        public override Graphics getGraphics() {
            if (!this.isMutable()) {
                throw new IllegalStateException((java.lang.String) "Painting not allowed on immutable images");
            }
            // Each call makes a new memory DC and hands it to GDIGraphics together with the slot 0
            // bitmap.
            IntPtr targetGraphics = WM.CreateCompatibleDC(IntPtr.Zero);
            GDIGraphics graphics1 = new GDIGraphics(targetGraphics, this.m_HBITMAP[0]);
            return graphics1;
        }

        public override int getHeight() {
            return this.m_height;
        }

        public override void getRGB(int[] rgbData, int offset, int scanlength, int x, int y, int width, int height) {
            throw new global::System.Exception("The method or operation is not implemented.");
        }

        public override int getWidth() {
            return this.m_width;
        }

        internal IntPtr GetTransformedImage(int transformation) {
            // The loop starts at 1, so the picture itself is never deleted here, and code 0 then
            // just returns slot 0.
            if (this.isMutable()) {
                for (int k = 1; k < 8; k++) {
                    if (this.m_HBITMAP[k] != IntPtr.Zero) {
                        WM.DeleteObject(this.m_HBITMAP[k]);
                        this.m_HBITMAP[k] = IntPtr.Zero;
                    }
                }
                return this.CreateTransformedImage(transformation);
            }
            if (this.m_HBITMAP[transformation] == IntPtr.Zero) {
                return this.CreateTransformedImage(transformation);
            }
            return this.m_HBITMAP[transformation];
        }

        private IntPtr CreateTransformedImage(int transformation) {
            // Code 0 needs no copy, so no new handle is made or stored.
            if (transformation == 0) {
                return this.m_HBITMAP[0];
            }
            // Codes 4 to 7 turn the picture a quarter, so their copy has width and height swapped.
            IntPtr transformed = transformation < 4 ? CreateBitmapHandle(this.m_width, this.m_height) : CreateBitmapHandle(this.m_height, this.m_width);
            IntPtr source = this.m_HBITMAP[0];
            IntPtr destDC = WM.CreateCompatibleDC(IntPtr.Zero);
            IntPtr srcDC = WM.CreateCompatibleDC(IntPtr.Zero);
            // The old bitmaps are kept so they can be selected back before the DCs are deleted.
            IntPtr oldDestBitmap = WM.SelectObject(destDC, transformed);
            IntPtr oldSrcBitmap = WM.SelectObject(srcDC, source);
            switch (transformation) {
                case 1:
                    // Starting at the bottom row with a negative height flips vertically; for a
                    // picture 4 high, drawing starts at y = 4 and runs upward. Case 2 does the
                    // same across x, and case 3 does both.
                    WM.StretchBlt(destDC, 0, this.m_height, this.m_width, -this.m_height, srcDC, 0, 0, this.m_width, this.m_height, RasterOperation.SRCCOPY);
                    break;

                case 2:
                    WM.StretchBlt(destDC, this.m_width, 0, -this.m_width, this.m_height, srcDC, 0, 0, this.m_width, this.m_height, RasterOperation.SRCCOPY);
                    break;

                case 3:
                    WM.StretchBlt(destDC, this.m_width, this.m_height, -this.m_width, -this.m_height, srcDC, 0, 0, this.m_width, this.m_height, RasterOperation.SRCCOPY);
                    break;

                default:
                    // No blit turns a picture, so a quarter turn is copied pixel by pixel. Code 4
                    // swaps x and y; 5 and 7 also mirror the new x, 6 and 7 the new y.
                    for (int y = 0; y < this.m_height; y++) {
                        for (int x = 0; x < this.m_width; x++) {
                            // For code 5 on a picture 3 wide and 2 high, the source pixel at (2,
                            // 0) lands at (1, 2) in the copy, which is 2 wide and 3 high.
                            WM.SetPixel(destDC, (transformation & 1) == 1 ? this.m_height - 1 - y : y, transformation >= 6 ? this.m_width - 1 - x : x, WM.GetPixel(srcDC, x, y));
                        }
                    }
                    break;
            }
            WM.SelectObject(destDC, oldDestBitmap);
            WM.SelectObject(srcDC, oldSrcBitmap);
            WM.DeleteDC(destDC);
            WM.DeleteDC(srcDC);
            // The copy is stored even for mutable images, where the next request deletes it.
            this.m_HBITMAP[transformation] = transformed;
            return transformed;
        }

        public override bool isMutable() {
            return (this.m_Bits != IntPtr.Zero);
        }
    }
}
