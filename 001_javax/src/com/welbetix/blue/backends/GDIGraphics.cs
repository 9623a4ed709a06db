#if ! UNITY_IPHONE && ! UNITY_ANDROID && ! UNITY_WEBGL && ! UNITY_WINRT

using System;
using javax.microedition.lcdui;
using com.welbetix.win32;

namespace com.welbetix.blue.backends {
    class GDIGraphics : Graphics {
        internal const int COLORKEY = 0xFFFFFF;

        private IntPtr m_HDC;

        public IntPtr HDC {
            get { return m_HDC; }
            set { m_HDC = value; }
        }
        private int m_color;
        private int m_colorRef;
        private PenStyle m_style;
        private IntPtr m_brush;
        private IntPtr m_hollowBrush;
        private IntPtr m_pen;
        private IntPtr m_invisiblePen;
        private RECT m_rect;
        private IntPtr m_region;
        internal bool m_releaseHDC;
        public GDIGraphics(IntPtr hDC) : this(hDC, IntPtr.Zero) {
        }
        private IntPtr m_HBITMAP = IntPtr.Zero;
        private IntPtr m_oldBitmap;
        public GDIGraphics(IntPtr hDC, IntPtr hBitmap) {
            m_HDC = hDC;
            m_HBITMAP = hBitmap;
            m_releaseHDC = (m_HBITMAP != IntPtr.Zero);
            m_color = 0x000000;
            m_colorRef = 0x000000;
            m_style = PenStyle.PS_SOLID;

            m_brush = WM.CreateSolidBrush(m_color);
            m_pen = WM.CreatePen(PenStyle.PS_SOLID, 0, m_color);
            m_hollowBrush = WM.GetStockObject(StockObject.NULL_BRUSH);
            m_invisiblePen = WM.GetStockObject(StockObject.NULL_PEN);

            m_rect = new RECT();

            setClip(0, 0, 30000, 30000);
        }

        public override void clipRect(int x, int y, int width, int height) {
            int right = x + width;
            int bottom = y + height;

            WM.GetClipRgn(m_HDC, m_region);
            IntPtr rgn = WM.CreateRectRgn(x, y, right, bottom);

            WM.CombineRgn(m_region, m_region, rgn, RegionCombineMode.RGN_AND);

            WM.DeleteObject(rgn);
            WM.SelectClipRgn(m_HDC, m_region);
        }

        public override void copyArea(int x_src, int y_src, int width, int height, int x_dest, int y_dest, int anchor) {
        }

        public override void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle) {
        }

        public override void drawChar(char character, int x, int y, int anchor) {
        }

        public override void drawChars(char[] data, int offset, int length, int x, int y, int anchor) {

        }

        public override void drawImage(Image img, int x, int y, int anchor) {
            GDIImage image = img as GDIImage;

            int w = img.getWidth();
            int h = img.getHeight();

            setAnchor(anchor, ref x, ref y, w, h);
            SelectBitmap();
            WM.TransparentImage(m_HDC, x, y, w, h, image.GetTransformedImage(0), 0, 0, w, h, COLORKEY);
            UnselectBitmap();
        }

        internal void drawHandle(IntPtr handle, int x, int y, int w, int h, int anchor) {
            setAnchor(anchor, ref x, ref y, w, h);
            SelectBitmap();
            WM.TransparentImage(m_HDC, x, y, w, h, handle, 0, 0, w, h, COLORKEY);
            UnselectBitmap();
        }

        public override void drawLine(int x1, int y1, int x2, int y2) {
            SelectBitmap();
            IntPtr hOldPen = WM.SelectObject(m_HDC, m_pen);
            WM.MoveToEx(m_HDC, x1, y1, null);
            WM.LineTo(m_HDC, x2, y2);
            WM.SetPixel(m_HDC, x2, y2, m_colorRef);
            IntPtr hOldPen2 = WM.SelectObject(m_HDC, hOldPen);
            UnselectBitmap();
        }

        public override void drawRect(int x, int y, int width, int height) {
            SelectBitmap();
            IntPtr hOldPen = WM.SelectObject(m_HDC, m_pen);
            IntPtr hOldBrush = WM.SelectObject(m_HDC, m_hollowBrush);
            WM.Rectangle(m_HDC, x, y, x + width + 1, y + height + 1);
            IntPtr hOldBrush2 = WM.SelectObject(m_HDC, hOldBrush);
            IntPtr hOldPen2 = WM.SelectObject(m_HDC, hOldPen);
            UnselectBitmap();
        }

        public override void drawRegion(Image src, int x_src, int y_src, int width, int height, int transform, int x_dest, int y_dest, int anchor) {
            GDIImage gdiImg = src as GDIImage;


            if (transform < 4) {
                setAnchor(anchor, ref x_dest, ref y_dest, width, height);
                SelectBitmap();
                WM.TransparentImage(m_HDC, x_dest, y_dest, width, height, gdiImg.GetTransformedImage(transform), x_src, y_src, width, height, COLORKEY);
                UnselectBitmap();
            } else {
                // A quarter turn draws the turned copy, whose width and height are swapped.
                setAnchor(anchor, ref x_dest, ref y_dest, height, width);
                SelectBitmap();
                WM.TransparentImage(m_HDC, x_dest, y_dest, height, width, gdiImg.GetTransformedImage(transform), y_src, x_src, height, width, COLORKEY);
                UnselectBitmap();
            }
        }

        public override void drawRGB(int[] rgbData, int offset, int scanlength, int x, int y, int width, int height, bool processAlpha) {
        }

        public override void drawRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight) {
            x += m_translateX;
            y += m_translateY;


            SelectBitmap();

            //caps
            IntPtr hOldBrush = WM.SelectObject(m_HDC, m_brush);
            m_rect.left = x + arcWidth;
            m_rect.top = y;
            m_rect.width = width - 2 * arcWidth;
            m_rect.height = 1;
            WM.FillRect(m_HDC, m_rect, m_brush);
            m_rect.top = y + height;
            m_rect.height = 1;
            WM.FillRect(m_HDC, m_rect, m_brush);
            //sides
            m_rect.left = x;
            m_rect.top = y + arcHeight;
            m_rect.width = 1;
            m_rect.height = height - 2 * arcHeight;
            WM.FillRect(m_HDC, m_rect, m_brush);
            m_rect.left = x + width;
            m_rect.width = 1;
            WM.FillRect(m_HDC, m_rect, m_brush);
            WM.SelectObject(m_HDC, hOldBrush);

            //corners
            int a = arcWidth;
            int b = arcHeight;
            int a2 = arcWidth * arcWidth;
            int b2 = arcHeight * arcHeight;
            int x1 = x + arcWidth;
            int y1 = y + arcHeight;
            int x2 = x + width - arcWidth;
            int y2 = y + height - arcHeight;
            if (a <= 0 || b <= 0) {
                UnselectBitmap();
                return;
            }

            int xf = a;
            int yf = 0;
            int d1 = b2 * a / 2;
            int yv = 1;
            do {
                WM.SetPixel(m_HDC, x1 - xf, y2 + yf, m_colorRef);
                WM.SetPixel(m_HDC, x2 + xf, y2 + yf, m_colorRef);
                WM.SetPixel(m_HDC, x2 + xf, y1 - yf, m_colorRef);
                WM.SetPixel(m_HDC, x1 - xf, y1 - yf, m_colorRef);
                yf++;
                d1 -= a2 * yf;
                while (d1 < 0) {
                    xf--;
                    d1 += b2 * xf;
                }
            } while (b2 * xf >= a2 * yf);

            xf = 0;
            yf = b;
            d1 = 1;
            yv = a2 * b / 2;
            do {
                WM.SetPixel(m_HDC, x1 - xf, y2 + yf, m_colorRef);
                WM.SetPixel(m_HDC, x2 + xf, y2 + yf, m_colorRef);
                WM.SetPixel(m_HDC, x2 + xf, y1 - yf, m_colorRef);
                WM.SetPixel(m_HDC, x1 - xf, y1 - yf, m_colorRef);
                xf++;
                yv -= b2 * xf;
                while (yv < 0) {
                    yf--;
                    yv += a2 * yf;
                }
            } while (a2 * yf > b2 * xf);

            UnselectBitmap();
        }

        public override void drawString(java.lang.String str, int x, int y, int anchor) {
            GDIFont font = m_font as GDIFont;
            setAnchor(anchor, ref x, ref y, font.stringWidth(str), font.getHeight(), font.getBaselinePosition());
            drawString(str.m_string, x, y);
        }

        public override void drawSubstring(java.lang.String str, int offset, int len, int x, int y, int anchor) {
            GDIFont font = m_font as GDIFont;
            string sub = str.m_string.Substring(offset, len);
            setAnchor(anchor, ref x, ref y, font.stringWidth(sub), font.getHeight(), font.getBaselinePosition());
            drawString(sub, x, y);
        }

        internal void drawString(string str, int x, int y) {
            SelectBitmap();
            GDIFont font = m_font as GDIFont;
            IntPtr hOldFont = WM.SelectObject(m_HDC, font.m_HFONT);
            WM.SetTextAlign(m_HDC, TextAlignment.TA_NOUPDATECP);
            WM.SetBkMode(m_HDC, BackgroundMode.TRANSPARENT);
            WM.ExtTextOut(m_HDC, x, y, ExtTextOutOptions.None, null, str, str.Length, null);
            WM.SelectObject(m_HDC, hOldFont);
            UnselectBitmap();
        }

        public override void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle) {
        }

        public override void fillRect(int x, int y, int width, int height) {
            SelectBitmap();
            IntPtr hOldBrush = WM.SelectObject(m_HDC, m_brush);
            m_rect.left = x;
            m_rect.top = y;
            m_rect.width = width;
            m_rect.height = height;
            WM.FillRect(m_HDC, m_rect, m_brush);
            WM.SelectObject(m_HDC, hOldBrush);
            UnselectBitmap();
        }

        public override void fillRoundRect(int x, int y, int width, int height, int arcWidth, int arcHeight) {
        }

        public override void fillTriangle(int x1, int y1, int x2, int y2, int x3, int y3) {
            SelectBitmap();
            sPOINT[] points = new sPOINT[3];
            points[0].x = x1;
            points[0].y = y1;
            points[1].x = x2;
            points[1].y = y2;
            points[2].x = x3;
            points[2].y = y3;
            IntPtr oldPen = WM.SelectObject(m_HDC, m_invisiblePen);
            IntPtr oldBrush = WM.SelectObject(m_HDC, m_brush);
            WM.Polygon(m_HDC, points, points.Length);
            WM.SelectObject(m_HDC, oldBrush);
            WM.SelectObject(m_HDC, oldPen);
            UnselectBitmap();
        }

        public override int getBlueComponent() {
            return m_color & 0xff;
        }

        public override int getClipHeight() {
            WM.GetClipRgn(m_HDC, m_region);
            WM.GetRgnBox(m_region, m_rect);
            return m_rect.height;
        }

        public override int getClipWidth() {
            WM.GetClipRgn(m_HDC, m_region);
            WM.GetRgnBox(m_region, m_rect);
            return m_rect.width;
        }

        public override int getClipX() {
            WM.GetClipRgn(m_HDC, m_region);
            WM.GetRgnBox(m_region, m_rect);
            return m_rect.left;
        }

        public override int getClipY() {
            WM.GetClipRgn(m_HDC, m_region);
            WM.GetRgnBox(m_region, m_rect);
            return m_rect.top;
        }

        public override int getColor() {
            return m_color;
        }

        public override int getDisplayColor(int color) {
            return swapColor(WM.GetNearestColor(m_HDC, swapColor(color)));
        }

        public override int getGreenComponent() {
            return (m_color >> 8) & 0xff;
        }

        public override int getRedComponent() {
            return (m_color >> 16) & 0xff;
        }

        public override void setClip(int x, int y, int width, int height) {
            m_rect.left = x;
            m_rect.top = y;
            m_rect.width = width;
            m_rect.height = height;

            WM.DeleteObject(m_region);
            m_region = WM.CreateRectRgnIndirect(m_rect);
            WM.SelectClipRgn(m_HDC, m_region);
        }

        public override void setColor(int RGB) {
            m_color = RGB;
            m_colorRef = swapColor(RGB);

            WM.DeleteObject(m_brush);
            m_brush = WM.CreateSolidBrush(m_colorRef);
            WM.DeleteObject(m_pen);
            m_pen = WM.CreatePen(PenStyle.PS_SOLID, 0, m_colorRef);
            WM.SetTextColor(m_HDC, m_colorRef);
        }

        internal override void resetClip() {
            setClip(0, 0, 30000, 30000);
        }
        internal override void Dispose() {
            GC.SuppressFinalize(this);

            if (m_brush != IntPtr.Zero) {
                WM.DeleteObject(m_brush);
                m_brush = IntPtr.Zero;
            }
            if (m_pen != IntPtr.Zero) {
                WM.DeleteObject(m_pen);
                m_pen = IntPtr.Zero;
            }
            if (m_region != IntPtr.Zero) {
                WM.DeleteObject(m_region);
                m_region = IntPtr.Zero;
            }
            if (m_releaseHDC && m_HDC != IntPtr.Zero) {
                WM.DeleteDC(m_HDC);
                m_releaseHDC = false;
            }
            m_HDC = IntPtr.Zero;
            m_invisiblePen = IntPtr.Zero;
            m_hollowBrush = IntPtr.Zero;
        }

        internal void SelectBitmap() {
            if (m_HBITMAP != IntPtr.Zero) {
                m_oldBitmap = WM.SelectObject(m_HDC, m_HBITMAP);
            }
        }

        internal void UnselectBitmap() {
            if (m_HBITMAP != IntPtr.Zero) {
                WM.SelectObject(m_HDC, m_oldBitmap);
            }
        }
        ~GDIGraphics() {
            Dispose();
        }
        static int swapColor(int orig) {
            int r = (orig >> 16) & 0xff;
            int g = (orig >> 8) & 0xff;
            int b = (orig >> 0) & 0xff;
            return r
                | (g << 8)
                | (b << 16);
        }
    }
}
#endif
