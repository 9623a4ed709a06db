/*
 * Gives managed names to Win32, GDI and Windows CE shell constants, and lays out matching
 * structures so native calls can take them directly. Every structure uses sequential layout, so
 * fields reach native code in declaration order and must not be reordered or removed. sRECT is a
 * value type for embedding inside PAINTSTRUCT, RGNDATAHEADER and RGNDATA, while RECT and POINT are
 * classes passed by reference. RGNDATA fills its own header through Initialize or Set before it
 * goes to native code.
 */
using System;
using System.Runtime.InteropServices;

namespace 
	com.welbetix.win32
{
    public enum SWPInsertAfter
        : int
    {
        
        // Winuser.h, line 1260

        HWND_TOP            =  0,
        HWND_TOPMOST        = -1,
        HWND_NOTOPMOST      = -2,
        HWND_BOTTOM         =  1
    }
    
    /// <summary>
    /// Members combine with OR; SWP_NOSIZE | SWP_NOMOVE = 0x0003 keeps size and position and leaves
    /// only z-order or show state to change.
    /// </summary>
    [Flags]
    public enum SWPFlags
        :   uint
    {
        None            = 0x00,
        SWP_NOSIZE          = 0x0001,
        SWP_NOMOVE          = 0x0002,
        SWP_NOZORDER        = 0x0004,
        SWP_NOACTIVATE      = 0x0010,
        SWP_FRAMECHANGED    = 0x0020,
        SWP_SHOWWINDOW      = 0x0040,
        SWP_HIDEWINDOW      = 0x0080,
        SWP_NOOWNERZORDER   = 0x0200,
        /// <summary>
        /// SWP_DRAWFRAME repeats the 0x0020 of SWP_FRAMECHANGED, and SWP_NOREPOSITION repeats the
        /// 0x0200 of SWP_NOOWNERZORDER, so either name sets the same bit and ToString may print
        /// either name.
        /// </summary>
        SWP_DRAWFRAME       = 0x0020,
        SWP_NOREPOSITION    = 0x0200,
        SWP_NOSTARTUP       = 0x04000000,
        SWP_STARTUP         = 0x08000000,
    }
    
    /// <summary>
    /// Bits ORed into WNDCLASS.style; CS_VREDRAW | CS_HREDRAW = 0x0003 repaints the whole client
    /// area after any resize.
    /// </summary>
    [Flags]
    public enum ClassStyles
        :   uint
    {
        // Windows.h, line 4704

        None            = 0x00000000,   // not in Platform SDK

        CS_VREDRAW          = 0x00000001,   
        CS_HREDRAW          = 0x00000002,
        CS_DBLCLKS          = 0x00000008,
        CS_OWNDC            = 0x00000020,
        CS_CLASSDC          = 0x00000040,
        CS_PARENTDC         = 0x00000080,
        CS_NOCLOSE          = 0x00000200,
        CS_SAVEBITS         = 0x00000800,
        CS_BYTEALIGNCLIENT  = 0x00001000,
        CS_BYTEALIGNWINDOW  = 0x00002000,
        CS_GLOBALCLASS      = 0x00004000,

        CS_IME              = 0x00010000,
        CS_DROPSHADOW       = 0x00020000
    }

    /// <summary>
    /// Negative offsets pick a built-in window field for the window-long calls; zero and up would
    /// index the extra bytes sized by WNDCLASS.cbWndExtra.
    /// </summary>
    public enum WindowLong
        :   int
    {
        // Winuser.h, line 1431

        GWL_WNDPROC         = ( -4 ),
        GWL_STYLE           = ( -16 ),
        GWL_EXSTYLE         = ( -20 ),
        GWL_USERDATA        = ( -21 ),
        GWL_ID              = ( -12 ),
    }
    
    
    /// <summary>
    /// Values carried in the wParam of a size message, telling why the size changed.
    /// </summary>
    public enum SizeChange
        :   uint
    {
        // Winuser.h, line 1279

        SIZE_RESTORED       = 0,
        SIZE_MINIMIZED      = 1,
        SIZE_MAXIMIZED      = 2,
        SIZE_MAXSHOW        = 3,
        SIZE_MAXHIDE        = 4
    }       
    
    public enum WindowActivation
        :   uint
    {
        // Winuser.h, line 1206

        WA_INACTIVE     = 0,
        WA_ACTIVE       = 1,
        WA_CLICKACTIVE  = 2
    }
    

    /// <summary>
    /// Goes in DIBITMAPINFO.biCompression; BI_BITFIELDS makes the three colour masks after the
    /// header define each channel's bits.
    /// </summary>
    public enum BitmapCompression
        :   uint
    {
        //  Wingdi.h, line 41

        BI_RGB          = 0,
        BI_BITFIELDS    = 3,
        BI_ALPHABITFIELDS = 6,
        BI_FOURCC       = 7
    }
        
    public enum DIBColors
        :   uint
    {
        // Wingdi.h, line 1724

        DIB_RGB_COLORS  = 0,
        DIB_PAL_COLORS  = 1
    }
    

    public enum PenStyle
        :   int
    {
        // Wingdi.h, line 17

        PS_SOLID        = 0,
        PS_DASH         = 1,
        PS_NULL         = 5
    }

    /// <summary>
    /// Pick at most one value per group and OR them: TA_CENTER | TA_BASELINE = 6 | 24 = 30. The
    /// zero members mean left, top and no current-position update all at once.
    /// </summary>
    [Flags]
    public enum TextAlignment
        :   uint
    {
        // Wingdi.h, line 821

        TA_NOUPDATECP   = 0,
        TA_UPDATECP     = 1,

        TA_LEFT         = 0,
        TA_RIGHT        = 2,
        /// <summary>
        /// TA_CENTER = 6 includes the TA_RIGHT bit 2, and TA_BASELINE = 24 includes TA_BOTTOM's 8,
        /// so test alignment by masking (value &amp; 6, value &amp; 24) and comparing the result,
        /// not by checking a single bit.
        /// </summary>
        TA_CENTER       = 6,

        TA_TOP          = 0,
        TA_BOTTOM       = 8,
        TA_BASELINE     = 24,

        TA_RTLREADING   = 256
    }

    /// <summary>
    /// ETO_OPAQUE fills the given rectangle with the background colour before drawing text;
    /// ETO_CLIPPED keeps the text inside that rectangle.
    /// </summary>
    [Flags]
    public enum ExtTextOutOptions
        :   uint
    {
        // Winbase.h, line 1046

        None                = 0,    // not in Platform SDK
        ETO_OPAQUE          = 0x0002,
        ETO_CLIPPED         = 0x0004,

        ETO_RTLREADING      = 128,
        ETO_IGNORELANGUAGE  = 0x00001000
    }

    
    public enum BackgroundMode
        :   int
    {
        // Wingdi.h, line 746

        TRANSPARENT     = 1,
        OPAQUE          = 2
    }
	
    
    // Winuser.h, line 1287
    public enum RegionResult
        :   int
    {
        NULLREGION      = 1,
        SIMPLEREGION    = 2,
        COMPLEXREGION   = 3,
        /// <summary>
        /// Zero signals failure, so check for RGN_ERROR before reading the result as a region's
        /// complexity.
        /// </summary>
        RGN_ERROR       = 0
    }


    /// <summary>
    /// Show and hide bits come in pairs; set at most one of each pair, for example SHFS_HIDETASKBAR
    /// | SHFS_HIDESIPBUTTON = 0x000A.
    /// </summary>
    [Flags]
    public enum SHFSState
        :   uint
    {
        // connect to SHFullScreen
        SHFS_SHOWTASKBAR = 0x0001,
        SHFS_HIDETASKBAR = 0x0002,
        SHFS_SHOWSIPBUTTON = 0x0004,
        SHFS_HIDESIPBUTTON = 0x0008,
        SHFS_SHOWSTARTICON = 0x0010,
        SHFS_HIDESTARTICON = 0x0020
    }

    public enum DoneButton
        :   uint
    {
        // define done button states for shell
        SHDB_SHOW       = 0x0001,
        SHDB_HIDE       = 0x0002,
        SHDB_SHOWCANCEL = 0x0004
    }

    public enum SIPState
        :   int
	{
		SIP_UP          = 0,
		SIP_DOWN        = 1,
		SIP_FORCEDOWN   = 2,
        SIP_UNCHANGED   = 3,
        SIP_INPUTDIALOG = 4
	}
	
	//
    // Structures
    //

    // Winuser.h, line 1399
	[StructLayout( LayoutKind.Sequential )]
	public struct PAINTSTRUCT
	{
		public IntPtr	hdc;
		/// <summary>
		/// A C# bool here marshals as a four-byte Win32 BOOL, keeping the following fields at their
		/// native offsets.
		/// </summary>
		public bool		fErase;

		// connvet'ed from RECT (user32)
		public sRECT	rcPaint;

		public bool		fRestore;
		public bool		fIncUpdate;

		/// <summary>
		/// Eight ints fill the 32 reserved bytes of the native structure so its total size matches.
		/// </summary>
		public int		rgbReserved0;
        public int      rgbReserved1;
        public int      rgbReserved2;
        public int      rgbReserved3;
        public int      rgbReserved4;
        public int      rgbReserved5;
        public int      rgbReserved6;
        public int      rgbReserved7;
	}


    // Wingdi.h, line 471
    [StructLayout( LayoutKind.Sequential )]
    public struct LOGFONT
    {
        /// <summary>
        /// Negative picks the font by character height, positive by cell height, and zero takes a
        /// default size.
        /// </summary>
        public int      lfHeight;
        public int      lfWidth;
        public int      lfEscapement;
        public int      lfOrientation;
        /// <summary>
        /// Weight scale, e.g. 400 for normal and 700 for bold; 0 lets the font mapper choose.
        /// </summary>
        public int      lfWeight;

        public byte     lfItalic;
        public byte     lfUnderline;
        public byte     lfStrikeOut;
        public byte     lfCharSet;
        public byte     lfOutPrecision;
        public byte     lfClipPrecision;
        public byte     lfQuality;

        public FontPitchAndFamily lfPitchAndFamily;

        /// <summary>
        /// Thirty-two single-character fields stand in for the fixed face-name array; write the
        /// name one character per field and end it with a zero, so at most 31 characters fit.
        /// </summary>
        public char     lfFaceName0; 
        public char	    lfFaceName1;
        public char	    lfFaceName2;
        public char	    lfFaceName3;
        public char	    lfFaceName4;
        public char	    lfFaceName5;
        public char	    lfFaceName6;
        public char	    lfFaceName7;
        public char	    lfFaceName8;
        public char	    lfFaceName9;
        public char	    lfFaceName10;
        public char	    lfFaceName11;
        public char	    lfFaceName12;
        public char	    lfFaceName13;
        public char	    lfFaceName14;
        public char	    lfFaceName15;
        public char	    lfFaceName16;
        public char	    lfFaceName17;
        public char	    lfFaceName18;
        public char	    lfFaceName19;
        public char	    lfFaceName20;
        public char	    lfFaceName21;
        public char	    lfFaceName22;
        public char	    lfFaceName23;
        public char	    lfFaceName24;
        public char	    lfFaceName25;
        public char	    lfFaceName26;
        public char	    lfFaceName27;
        public char	    lfFaceName28;
        public char	    lfFaceName29;
        public char	    lfFaceName30;
        public char	    lfFaceName31;
    }
	

    // Region data header struct
    [StructLayout(LayoutKind.Sequential)]
    public struct RGNDATAHEADER
    {
        /// <summary>
        /// Byte size of this header; RGNDATA.Initialize sets it to 32, the four ints plus the
        /// 16-byte sRECT.
        /// </summary>
        public int      dwSize;
        public int      iType;
        /// <summary>
        /// nCount counts the rectangles after the header and nRgnSize gives their size in bytes.
        /// </summary>
        public int      nCount;
        public int      nRgnSize;
        public sRECT    rcBound;
    }
	
    /// <summary>
    /// Indices for the stock-object call; a null pen or brush draws nothing, which lets a shape be
    /// filled without an outline or outlined without a fill.
    /// </summary>
    public enum StockObject
        :   int
    {
        // Wingdi.h

        NULL_BRUSH          = 5,
        NULL_PEN            = 8
    }

    public enum ShowWindowCommand
        :   int
    {
        // Winuser.h

        SW_HIDE             = 0,
        SW_SHOWNORMAL       = 1,
        SW_MAXIMIZE         = 3,
        SW_SHOW             = 5,
        SW_MINIMIZE         = 6
    }

    public enum RegionCombineMode
        :   int
    {
        // Wingdi.h

        RGN_AND             = 1
    }

    /// <summary>
    /// One byte, as LOGFONT.lfPitchAndFamily: the pitch in the low bits ORed with the family.
    /// </summary>
    [Flags]
    public enum FontPitchAndFamily
        :   byte
    {
        // Wingdi.h

        DEFAULT_PITCH       = 0,
        FIXED_PITCH         = 1,
        VARIABLE_PITCH      = 2,
        /// <summary>
        /// Families live in the high four bits and pitch in the low two: FF_SWISS | VARIABLE_PITCH
        /// = 0x20 | 0x02 = 0x22.
        /// </summary>
        FF_ROMAN            = ( 1 << 4 ),
        FF_SWISS            = ( 2 << 4 )
    }

    public enum RasterOperation
        :   uint
    {
        // Wingdi.h

        SRCCOPY             = 0x00CC0020
    }

    [Flags]
    public enum WindowStyle
        :   uint
    {
        // Winuser.h

        WS_GROUP            = 0x00020000,
        WS_MAXIMIZE         = 0x01000000,
        /// <summary>
        /// 0x80000000 is outside int range, which needs the uint base of this enum.
        /// </summary>
        WS_POPUP            = 0x80000000
    }

    [Flags]
    public enum WindowExStyles
        :   uint
    {
        // Winuser.h

        WS_EX_TOPMOST       = 0x00000008,
        WS_EX_APPWINDOW     = 0x00040000
    }

    public enum WindowMessage
        :   uint
    {
        // Winuser.h

        DESTROY             = 0x0002,
        SIZE                = 0x0005,
        ACTIVATE            = 0x0006,
        PAINT               = 0x000F,
        CLOSE               = 0x0010,
        ERASEBKGND          = 0x0014,
        SHOWWINDOW          = 0x0018,
        WININICHANGE        = 0x001A,
        WINDOWPOSCHANGED    = 0x0047,
        KEYFIRST            = 0x0100,   // WM_KEYDOWN
        KEYUP               = 0x0101,
        MOUSEFIRST          = 0x0200,   // WM_MOUSEMOVE
        LBUTTONDOWN         = 0x0201,
        LBUTTONUP           = 0x0202
    }

    /// <summary>
    /// Compared with the low word of a uint wParam, so a uint constant and not an enum.
    /// </summary>
    public static class WA
    {
        public const uint   WA_INACTIVE = 0;
    }

    /// <summary>
    /// RECT as a value type, for use inside other structures; right and bottom are exclusive.
    /// </summary>
    [StructLayout( LayoutKind.Sequential )]
    public struct sRECT
    {
        public int      left;
        public int      top;
        public int      right;
        public int      bottom;

        /// <summary>
        /// Right is exclusive, so left 10 and right 30 give width 20.
        /// </summary>
        public int width
        {
            get { return right - left; }
        }

        public int height
        {
            get { return bottom - top; }
        }
    }

    /// <summary>
    /// A class, so the native call fills the caller's instance and null passes a null pointer.
    /// Setting width or height moves right or bottom.
    /// </summary>
    [StructLayout( LayoutKind.Sequential )]
    public class RECT
    {
        public int      left;
        public int      top;
        public int      right;
        public int      bottom;

        /// <summary>
        /// Setting width keeps left and moves right: left 10 with width = 50 gives right 60; the
        /// height setter works the same way on top and bottom.
        /// </summary>
        public int width
        {
            get { return right - left; }
            set { right = left + value; }
        }

        public int height
        {
            get { return bottom - top; }
            set { bottom = top + value; }
        }

        /// <summary>
        /// Rectangle.Right and Bottom are X + Width and Y + Height, so the exclusive edges carry
        /// over: X 5 with Width 20 gives left 5, right 25.
        /// </summary>
        public static RECT FromRectangle( System.Drawing.Rectangle r )
        {
            RECT rect = new RECT();
            rect.left = r.Left;
            rect.top = r.Top;
            rect.right = r.Right;
            rect.bottom = r.Bottom;
            return rect;
        }
    }

    /// <summary>
    /// A class, so a native call that fills a point writes into the caller's instance.
    /// </summary>
    [StructLayout( LayoutKind.Sequential )]
    public class POINT
    {
        public int      x;
        public int      y;
    }

    /// <summary>
    /// BITMAPINFOHEADER followed by the three BI_BITFIELDS colour masks.
    /// </summary>
    // Wingdi.h
    [StructLayout( LayoutKind.Sequential )]
    public struct DIBITMAPINFO
    {
        public uint     biSize;
        public int      biWidth;
        public int      biHeight;
        public ushort   biPlanes;
        public ushort   biBitCount;
        public BitmapCompression biCompression;
        public uint     biSizeImage;
        public int      biXPelsPerMeter;
        public int      biYPelsPerMeter;
        public uint     biClrUsed;
        public uint     biClrImportant;
        /// <summary>
        /// Used with BI_BITFIELDS; for 16-bit RGB565 the masks are 0xF800, 0x07E0 and 0x001F.
        /// </summary>
        public uint     biRMask;
        public uint     biGMask;
        public uint     biBMask;
    }

    /// <summary>
    /// Region data holding exactly one rectangle.
    /// </summary>
    [StructLayout( LayoutKind.Sequential )]
    public struct RGNDATA
    {
        private const int RDH_RECTANGLES = 1;

        public RGNDATAHEADER rdh;
        public sRECT    rect;

        /// <summary>
        /// Fills every header field but rcBound; dwSize comes to 32 and nRgnSize to 16, the size of
        /// one rectangle.
        /// </summary>
        public void Initialize()
        {
            rdh.dwSize = Marshal.SizeOf( typeof( RGNDATAHEADER ) );
            rdh.iType = RDH_RECTANGLES;
            rdh.nCount = 1;
            rdh.nRgnSize = Marshal.SizeOf( typeof( sRECT ) );
        }

        /// <summary>
        /// Calls Initialize first so a default-constructed value gets a valid header, then copies
        /// the rectangle into rcBound, since one rectangle is its own bound: Set(0, 0, 240, 320)
        /// leaves both fields at 0, 0, 240, 320.
        /// </summary>
        public void Set( int left, int top, int right, int bottom )
        {
            Initialize();
            rect.left = left;
            rect.top = top;
            rect.right = right;
            rect.bottom = bottom;
            rdh.rcBound = rect;
        }
    }

    // Winuser.h
    [StructLayout( LayoutKind.Sequential )]
    public struct WNDCLASS
    {
        public ClassStyles style;
        /// <summary>
        /// If this pointer comes from a delegate, that delegate must stay referenced while the
        /// class is registered, or the garbage collector can reclaim it.
        /// </summary>
        public IntPtr   lpfnWndProc;
        public int      cbClsExtra;
        public int      cbWndExtra;
        public IntPtr   hInstance;
        public IntPtr   hIcon;
        public IntPtr   hCursor;
        public IntPtr   hbrBackground;
        public IntPtr   lpszMenuName;
        public IntPtr   lpszClassName;
    }

    /// <summary>
    /// TEXTMETRICW, the only form Windows CE has.
    /// </summary>
    // Wingdi.h
    [StructLayout( LayoutKind.Sequential, CharSet = CharSet.Unicode )]
    public struct TEXTMETRIC
    {
        public int      tmHeight;
        public int      tmAscent;
        public int      tmDescent;
        public int      tmInternalLeading;
        public int      tmExternalLeading;
        public int      tmAveCharWidth;
        public int      tmMaxCharWidth;
        public int      tmWeight;
        public int      tmOverhang;
        public int      tmDigitizedAspectX;
        public int      tmDigitizedAspectY;
        /// <summary>
        /// CharSet.Unicode makes each char two bytes here, matching the wide-character fields of
        /// TEXTMETRICW.
        /// </summary>
        public char     tmFirstChar;
        public char     tmLastChar;
        public char     tmDefaultChar;
        public char     tmBreakChar;
        public byte     tmItalic;
        public byte     tmUnderlined;
        public byte     tmStruckOut;
        public byte     tmPitchAndFamily;
        public byte     tmCharSet;
    }
}
