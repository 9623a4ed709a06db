/*
 * Gives .NET code a way to call DirectDraw through COM. It declares sequential-layout structures,
 * flag and status enumerations, the DDError result codes, two enumeration callback delegates and
 * the IDirectDraw interface. Structures and enum values are passed straight into IDirectDraw calls
 * by value or by ref, so their field order, sizes and bit values must match what the native
 * runtime reads and writes. IDirectDraw is declared as an IUnknown-based interface, so each method
 * maps to a native call slot by its position. Inserting or reordering methods would call the wrong
 * native function.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using com.welbetix.blue.backends;

namespace com.welbetix.directdraw {
	/// <summary>
	/// Each enumeration callback returns one of these for every item the native enumerator reports:
	/// CANCEL stops the enumeration and OK asks for the next item.
	/// </summary>
	public enum DDEnumerationResult : int {
		CANCEL = 0,
		OK = 1
	}

	#region Structure definitions
	// Our structures translated into .NET
	[StructLayout(LayoutKind.Sequential)]
	public struct DDDEVICEIDENTIFIER {
		/// <summary>
		/// Size=1024 makes each nested struct take 1024 bytes inline although it declares only one
		/// char, which reproduces a fixed native text buffer so later fields keep their native
		/// offsets; only FixedElementField is directly addressable, so the text is read from its
		/// address.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Size=1024)] public struct DriverString { public char FixedElementField; }
		[StructLayout(LayoutKind.Sequential, Size=1024)] public struct DescriptionString { public char FixedElementField; }
		public DriverString szDriver;
		public DescriptionString szDescription;
		/// <summary>
		/// With sequential layout and two 1024-byte buffers in front, this 64-bit version field
		/// starts at byte offset 2048.
		/// </summary>
		public long liDriverVersion;
		public uint dwVendorId;
		public uint dwDeviceId;
		public uint dwSubSysId;
		public uint dwRevision;
		public Guid guidDeviceIdentifier;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct DDALPHABLTFX {
		/// <summary>
		/// dwSize holds the structure's byte size before the call, here 12 bytes (4 for dwSize, 4
		/// for the packed DDARGB, 4 for dwFillColor); dwFillColor is read when the blit carries
		/// DDAlphaBlit.COLORFILL.
		/// </summary>
		public int dwSize;
		public DDARGB ddargbScaleFactors;
		public int dwFillColor;
	}

	/// <summary>
	/// The fields run blue, green, red, alpha, so read as one little-endian 32-bit value the bytes
	/// form 0xAARRGGBB; for example alpha 0xFF, red 0x10, green 0x20 and blue 0x30 give 0xFF102030.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct DDARGB {
		public byte blue;
		public byte green;
		public byte red;
		public byte alpha;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct DDPIXELFORMAT {
		/// <summary>
		/// dwSize must hold the structure size, 32 bytes for these eight 4-byte fields. dwFlags
		/// decides which later fields matter: RGB makes the bit count and colour masks meaningful,
		/// FOURCC makes dwFourCC meaningful, and ALPHAPIXELS makes dwRGBAlphaBitMask meaningful.
		/// </summary>
		public uint dwSize;
		public DDPixelFormatFlags dwFlags;
		public uint dwFourCC;
		public uint dwRGBBitCount;
		public uint dwRBitMask;
		public uint dwGBitMask;
		public uint dwBBitMask;
		public uint dwRGBAlphaBitMask;
	}

	/// <summary>
	/// A colour key covers the inclusive range from the low to the high value; setting both to the
	/// same value keys a single colour.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct DDCOLORKEY {
		public int dwColorSpaceLowValue;
		public int dwColorSpaceHighValue;
	}

	/// <summary>
	/// Wraps one DDSurfaceCapsFlags word so it can be passed by ref, as GetAvailableVidMem does.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct DDSCAPS {
		public DDSurfaceCapsFlags dwCaps;
	}

	/// <summary>
	/// dwSize must be set to 28 bytes here (three ints plus two 8-byte colour keys); the keys apply
	/// when DDOverlay.KEYDESTOVERRIDE or KEYSRCOVERRIDE is passed.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct DDOVERLAYFX {
		public int dwSize;
		public int dwAlphaConstBitDepth;
		public int dwAlphaConst;
		public DDCOLORKEY dckDestColorkey;
		public DDCOLORKEY dckSrcColorkey;
	}
	#endregion

	#region enums
	// Our enums translated into .NET
	[Flags]
	public enum DDAlphaBlit : uint {
		/// <summary>
		/// Flag enums like this one are ORed into a single dwFlags word, for example WAITNOTBUSY |
		/// COLORFILL, and tested by masking.
		/// </summary>
		NOBLEND = 0x02000000,
		COLORFILL = 0x00100000,
		ALPHADESTNEG = 0x00000004,
		ALPHASRCNEG = 0x00000080,
		WAITNOTBUSY = 0x01000000,
		WAITVSYNC = 0x00000001,
	}

	[Flags]
	public enum DDAlphaCaps : uint {
		ALPHAPIXELS = 0x00000001,
		ALPHASURFACE = 0x00000002,
		ALPHAPALETTE = 0x00000004,
		ALPHACONSTANT = 0x00000008,
		ARGBSCALE = 0x00000010,
		SATURATE = 0x00000020,
		PREMULT = 0x00000040,
		NONPREMULT = 0x00000080,
		ALPHAFILL = 0x00000800,
		ALPHANEG = 0x00000100
	}
	/// <summary>
	/// KEYSRC and KEYDEST use colour keys already attached to the surfaces, while the OVERRIDE
	/// variants take the keys from the call's effect structure instead.
	/// </summary>
	[Flags]
	public enum DDBlit : uint {
		COLORFILL = 0x00000400,
		KEYDEST = 0x00002000,
		KEYDESTOVERRIDE = 0x00004000,
		KEYSRC = 0x00008000,
		KEYSRCOVERRIDE = 0x00010000,
		ROP = 0x00020000,
		WAITNOTBUSY = 0x01000000,
		WAITVSYNC = 0x00000001
	}

	[Flags]
	public enum DDBlitCaps : uint {
		READSYSMEM = 0x00000001,
		WRITESYSMEM = 0x00000002,
		FOURCCTORGB = 0x00000004,
		COPYFOURCC = 0x00000008,
		FILLFOURCC = 0x00000010
	}

	/// <summary>
	/// Enums without [Flags] are passed one value at a time: CANBLT asks whether a blit may start,
	/// and ISBLTDONE asks whether the last one has finished.
	/// </summary>
	public enum DDBlitStatus : uint {
		CANBLT = 0x00000001,
		ISBLTDONE = 0x00000002
	}

	[Flags]
	public enum DDColorKey : uint {
		COLORSPACE = 0x00000001,
		DESTBLT = 0x00000002,
		DESTOVERLAY = 0x00000004,
		SRCBLT = 0x00000008,
		SRCOVERLAY = 0x00000010
	}

	[Flags]
	public enum DDColorKeyCaps : uint {
		DESTBLT = 0x00000001,
		DESTBLTCLRSPACE = 0x00000002,
		DESTBLTCLRSPACEYUV = 0x00000004,
		SRCBLT = 0x00000200,
		SRCBLTCLRSPACE = 0x00000400,
		SRCBLTCLRSPACEYUV = 0x00000800,
		BOTHBLT = 0x00001000
	}

	/// <summary>
	/// Passed to SetCooperativeLevel together with a window handle; exactly one of these values is
	/// given.
	/// </summary>
	public enum DDCooperativeLevel : uint {
		NORMAL = 0x00000000,
		FULLSCREEN = 0x00000001
	}

	[Flags]
	public enum DDEnumOverlayZ : uint {
		FRONTTOBACK = 0x00000001
	}
	/// <summary>
	/// Methods marked PreserveSig return these codes instead of throwing. OK is zero, and every
	/// other member has its high bit set, so it is negative as an int; success checks compare
	/// against OK.
	/// </summary>
	public enum DDError : int {
		OK = 0,
		/// <summary>
		/// unchecked is required because these hexadecimal literals exceed int.MaxValue; the cast
		/// keeps the same 32 bits, e.g. 0x80004005 becomes -2147467259.
		/// </summary>
		CURRENTLYNOTAVAIL = unchecked((int)0x88760028),
		GENERIC = unchecked((int)0x80004005),
		HEIGHTALIGN = unchecked((int)0x8876005a),
		INCOMPATIBLEPRIMARY = unchecked((int)0x8876005f),
		INVALIDCAPS = unchecked((int)0x88760064),
		INVALIDCLIPLIST = unchecked((int)0x8876006e),
		INVALIDMODE = unchecked((int)0x88760078),
		INVALIDOBJECT = unchecked((int)0x88760082),
		INVALIDPARAMS = unchecked((int)0x80000003),
		INVALIDPIXELFORMAT = unchecked((int)0x88760091),
		INVALIDRECT = unchecked((int)0x88760096),
		LOCKEDSURFACES = unchecked((int)0x887600a0),
		NOCLIPLIST = unchecked((int)0x887600cd),
		NOALPHAHW = unchecked((int)0x887600b4),
		NOCOLORCONVHW = unchecked((int)0x887600d2),
		NOCOOPERATIVELEVELSET = unchecked((int)0x887600d4),
		NOCOLORKEYHW = unchecked((int)0x887600d7),
		NOFLIPHW = unchecked((int)0x887600e6),
		NOTFOUND = unchecked((int)0x887600ff),
		NOOVERLAYHW = unchecked((int)0x88760104),
		OVERLAPPINGRECTS = unchecked((int)0x8876010e),
		NORASTEROPHW = unchecked((int)0x88760118),
		NOSTRETCHHW = unchecked((int)0x88760136),
		NOVSYNCHW = unchecked((int)0x8876014f),
		NOZOVERLAYHW = unchecked((int)0x8876015e),
		OUTOFCAPS = unchecked((int)0x88760168),
		OUTOFMEMORY = unchecked((int)0x8007000e),
		OUTOFVIDEOMEMORY = unchecked((int)0x8876017c),
		PALETTEBUSY = unchecked((int)0x88760183),
		COLORKEYNOTSET = unchecked((int)0x88760190),
		SURFACEBUSY = unchecked((int)0x887601ae),
		CANTLOCKSURFACE = unchecked((int)0x887601b3),
		SURFACELOST = unchecked((int)0x887601c2),
		TOOBIGHEIGHT = unchecked((int)0x887601d6),
		TOOBIGSIZE = unchecked((int)0x887601e0),
		TOOBIGWIDTH = unchecked((int)0x887601ea),
		UNSUPPORTED = unchecked((int)0x80000001),
		UNSUPPORTEDFORMAT = unchecked((int)0x88760218),
		VERTICALBLANKINPROGRESS = unchecked((int)0x88760219),
		WASSTILLDRAWING = unchecked((int)0x8876021c),
		DIRECTDRAWALREADYCREATED = unchecked((int)0x88760232),
		PRIMARYSURFACEALREADYEXISTS = unchecked((int)0x88760234),
		REGIONTOOSMALL = unchecked((int)0x88760236),
		CLIPPERISUSINGHWND = unchecked((int)0x88760237),
		NOCLIPPERATTACHED = unchecked((int)0x88760238),
		NOPALETTEATTACHED = unchecked((int)0x8876023c),
		NOPALETTEHW = unchecked((int)0x8876023d),
		NOBLTHW = unchecked((int)0x8876023f),
		OVERLAYNOTVISIBLE = unchecked((int)0x88760241),
		NOOVERLAYDEST = unchecked((int)0x88760242),
		INVALIDPOSITION = unchecked((int)0x88760243),
		NOTAOVERLAYSURFACE = unchecked((int)0x88760244),
		EXCLUSIVEMODEALREADYSET = unchecked((int)0x88760245),
		NOTFLIPPABLE = unchecked((int)0x88760246),
		NOTLOCKED = unchecked((int)0x88760248),
		CANTCREATEDC = unchecked((int)0x88760249),
		NODC = unchecked((int)0x8876024a),
		WRONGMODE = unchecked((int)0x8876024b),
		IMPLICITLYCREATED = unchecked((int)0x8876024c),
		NOTPALETTIZED = unchecked((int)0x8876024d),
		DCALREADYCREATED = unchecked((int)0x8876026c),
		MOREDATA = unchecked((int)0x887602b2),
		VIDEONOTACTIVE = unchecked((int)0x887602b7),
		DEVICEDOESNTOWNSURFACE = unchecked((int)0x887602bb),
	}
	[Flags]
	public enum DDFlip : uint {
		EVEN = 0x00000002,
		ODD = 0x00000004,
		INTERVAL1 = 0x01000000,
		INTERVAL2 = 0x02000000,
		INTERVAL4 = 0x04000000,
		WAITNOTBUSY = 0x00000008,
		WAITVSYNC = 0x00000001
	}

	public enum DDFlipStatus : uint {
		CANFLIP = 0x00000001,
		ISFLIPDONE = 0x00000002
	}

	/// <summary>
	/// READONLY and WRITEONLY are separate bits, so a lock with neither of them asks for read-write
	/// access.
	/// </summary>
	[Flags]
	public enum DDLock : uint {
		READONLY = 0x00000001,
		WRITEONLY = 0x00000002,
		DISCARD = 0x00000004,
		WAITNOTBUSY = 0x00000008
	}

	[Flags]
	public enum DDMiscCaps : uint {
		READSCANLINE = 0x00000001,
		READMONITORFREQ = 0x00000002,
		READVBLANKSTATUS = 0x00000004,
		FLIPINTERVAL = 0x00000008,
		FLIPODDEVEN = 0x00000010,
		FLIPVSYNCWITHVBI = 0x00000020,
		COLORCONTROLOVERLAY = 0x00000040,
		COLORCONTROLPRIMARY = 0x00000080,
		GAMMACONTROLOVERLAY = 0x00000100,
		GAMMACONTROLPRIMARY = 0x00000200
	}

	[Flags]
	public enum DDOverlay : uint {
		ALPHADEST = 0x00000001,
		ALPHADESTNEG = 0x00000002,
		ALPHASRC = 0x00000004,
		ALPHASRCNEG = 0x00000008,
		ALPHACONSTOVERRIDE = 0x00000010,
		HIDE = 0x00000020,
		KEYDEST = 0x00000040,
		KEYDESTOVERRIDE = 0x00000080,
		KEYSRC = 0x00000100,
		KEYSRCOVERRIDE = 0x00000200,
		SHOW = 0x00000400,
		MIRRORLEFTRIGHT = 0x00001000,
		MIRRORUPDOWN = 0x00002000,
		WAITNOTBUSY = 0x00004000,
		WAITVSYNC = 0x00008000,
	}

	[Flags]
	public enum DDOverlayCaps : uint {
		FLIP = 0x00000001,
		FOURCC = 0x00000004,
		ZORDER = 0x00000008,
		MIRRORLEFTRIGHT = 0x00000010,
		MIRRORUPDOWN = 0x00000020,
		CKEYSRC = 0x00000040,
		CKEYSRCCLRSPACE = 0x00000080,
		CKEYSRCCLRSPACEYUV = 0x00000100,
		CKEYDEST = 0x00000200,
		CKEYDESTCLRSPACE = 0x00000400,
		CKEYDESTCLRSPACEYUV = 0x00000800,
		CKEYBOTH = 0x00001000,
		ALPHADEST = 0x00002000,
		ALPHASRC = 0x00008000,
		ALPHADESTNEG = 0x00002000,
		ALPHASRCNEG = 0x00008000,
		ALPHACONSTANT = 0x00010000,
		ALPHAPREMULT = 0x00040000,
		ALPHANONPREMULT = 0x00080000,
		ALPHAANDKEYDEST = 0x00100000,
		OVERLAYSUPPORT = 0x80000000
	}

	/// <summary>
	/// Not a flags enum: each call passes one position, and INSERTINFRONTOF and INSERTINBACKOF
	/// place the overlay relative to a reference surface.
	/// </summary>
	public enum DDOverlayZ : uint {
		SENDTOFRONT = 0x00000000,
		SENDTOBACK = 0x00000001,
		MOVEFORWARD = 0x00000002,
		MOVEBACKWARD = 0x00000003,
		INSERTINFRONTOF = 0x00000004,
		INSERTINBACKOF = 0x00000005
	}

	[Flags]
	public enum DDPaletteCaps : uint {
		PRIMARYSURFACE = 0x00000010,
		ALPHA = 0x00000400
	}

	[Flags]
	public enum DDPixelFormatFlags : uint {
		ALPHAPIXELS = 0x00000001,
		ALPHA = 0x00000002,
		FOURCC = 0x00000004,
		PALETTEINDEXED = 0x00000020,
		RGB = 0x00000040,
		ALPHAPREMULT = 0x00008000
	}

	[Flags]
	public enum DDSurfaceCapsFlags : uint {
		/// <summary>
		/// None is zero, the value of a default DDSCAPS, which requests no capability bits.
		/// </summary>
		None = 0x0000000,
		ALPHA = 0x00000001,
		BACKBUFFER = 0x00000002,
		FLIP = 0x00000004,
		FRONTBUFFER = 0x00000008,
		OVERLAY = 0x00000010,
		PALETTE = 0x00000020,
		PRIMARYSURFACE = 0x00000040,
		SYSTEMMEMORY = 0x00000080,
		VIDEOMEMORY = 0x00000100,
		WRITEONLY = 0x00000200,
		READONLY = 0x0000800,
		NOTUSERLOCKABLE = 0x00002000,
		DYNAMIC = 0x00004000,
	}

	[Flags]
	public enum DDSurfaceFlags : uint {
		/// <summary>
		/// These bits mark which fields of a surface description are valid, e.g. CAPS | WIDTH |
		/// HEIGHT for a surface of a chosen size; fields whose flag is clear are ignored.
		/// </summary>
		CAPS = 0x00000001,
		HEIGHT = 0x00000002,
		WIDTH = 0x00000004,
		PITCH = 0x00000008,
		XPITCH = 0x00000010,
		BACKBUFFERCOUNT = 0x00000020,
		LPSURFACE = 0x00000800,
		PIXELFORMAT = 0x00001000,
		CKDESTOVERLAY = 0x00002000,
		CKDESTBLT = 0x00004000,
		CKSRCOVERLAY = 0x00008000,
		CKSRCBLT = 0x00010000,
		REFRESHRATE = 0x00040000,
		SURFACESIZE = 0x00080000
	}

	/// <summary>
	/// BLOCKBEGIN waits for the start of the vertical blank and BLOCKEND waits for its end.
	/// </summary>
	public enum DDWaitVBlank : uint {
		BLOCKBEGIN = 0x00000001,
		BLOCKEND = 0x00000004
	}
	#endregion

	#region Delegates
	/// <summary>
	/// The delegate is marshalled as a native function pointer that is valid for the length of the
	/// Enum call. The description arrives by ref, and lpContext is the pointer the caller passed to
	/// the Enum method.
	/// </summary>
	public delegate DDEnumerationResult EnumModesCallback(ref DDSURFACEDESC lpDDSurfaceDesc, IntPtr lpContext);
	public delegate DDEnumerationResult EnumSurfacesCallback(IDirectDrawSurface lpDDSurface, ref DDSURFACEDESC lpDDSurfaceDesc, IntPtr lpContext);
	#endregion

	#region COM interfaces
	// Description for IDirectDraw
	[ComImport,
	Guid("9c59509a-39bd-11d1-8c4a-00c04fd930c5"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDirectDraw {
		/// <summary>
		/// The out clipper is meaningful only when the result is OK; pUnkOuter is handed through as
		/// the outer IUnknown.
		/// </summary>
		[PreserveSig,]
		DDError CreateClipper(
			[In]        uint dwFlags,
			[MarshalAs(UnmanagedType.Interface)]    
			out IDirectDrawClipper lplpDDClipper,
			[In, MarshalAs(UnmanagedType.IUnknown)] object pUnkOuter);

		[PreserveSig,]
		DDError CreatePalette(
			[In]        uint dwFlags,
			[MarshalAs(UnmanagedType.Interface)]
			out IDirectDrawPalette lplpDDPalette,
			[In, MarshalAs(UnmanagedType.IUnknown)] object pUnkOuter);

		/// <summary>
		/// The description is in and out: the caller sets dwSize, the DDSurfaceFlags bits and the
		/// matching fields, and the native call can write back the values it chose.
		/// </summary>
		[PreserveSig,]
		DDError CreateSurface(
			[In, Out]    ref DDSURFACEDESC lpDDSurfaceDesc,
			[MarshalAs(UnmanagedType.Interface)]
			out IDirectDrawSurface lplpDDSurface,
			[In, MarshalAs(UnmanagedType.IUnknown)] object pUnkOuter);


		//These two methods pass structures to delegates:
		// for the PreserveSig attribute see
		// http://discuss.develop.com/archives/wa.exe?A2=ind0303&L=DOTNET&P=R929
		[PreserveSig,]
		DDError EnumDisplayModes(
			[In]    uint dwFlags,
			out DDSURFACEDESC lpDDSurfaceDesc,
			[In]        IntPtr lpContext,
			[In]    EnumModesCallback lpEnumModesCallback);

		/// <summary>
		/// The callback runs once per matching surface until it returns DDEnumerationResult.CANCEL
		/// or the surfaces run out.
		/// </summary>
		[PreserveSig,]
		DDError EnumSurfaces(
			[In]     uint dwFlags,
			out DDSURFACEDESC lpDDSD,
			[In]     IntPtr lpContext,
			[In]     EnumSurfacesCallback lpEnumSurfacesCallback
			);

		[PreserveSig]
		DDError FlipToGDISurface();

		/// <summary>
		/// Fills two capability structures, one for driver support and one for emulated support;
		/// each needs its dwSize set first.
		/// </summary>
		[PreserveSig]
		DDError GetCaps(
			[In,Out]    ref DDCAPS lpDDDriverCaps,
			[In,Out]    ref DDCAPS lpDDEmulCaps);

		[PreserveSig,]
		DDError GetDisplayMode(
			out DDSURFACEDESC lpDDSurfaceDesc);

		/// <summary>
		/// Two-step use: with lpCodes null, lpNumCodes receives the count; an array of that length
		/// then receives the codes.
		/// </summary>
		[PreserveSig,]
		DDError GetFourCCCodes(
			[In,Out]   ref uint lpNumCodes,
			[In,Out] 
			int[]                                               lpCodes);

		[PreserveSig,]
		DDError GetGDISurface(
			[MarshalAs(UnmanagedType.Interface)]    
			out IDirectDrawSurface lplpGDIDDSSurface);

		[PreserveSig,]
		DDError GetMonitorFrequency(
			out int lpdwFrequency);

		[PreserveSig,]
		DDError GetScanLine(
			out int lpdwScanLine);

		[PreserveSig,]
		DDError GetVerticalBlankStatus(
			out bool lpbIsInVB);

		[PreserveSig,]
		DDError RestoreDisplayMode();

		[PreserveSig,]
		DDError SetCooperativeLevel(
			[In] IntPtr hWnd,
			[In] DDCooperativeLevel dwFlags);

		[PreserveSig,]
		DDError SetDisplayMode(
			[In] int dwWidth,
			[In] int dwHeight,
			[In] int dwBPP,
			[In] int dwRefreshRate,
			[In] int dwFlags);

		/// <summary>
		/// hEvent is passed through unchanged, and dwFlags picks the edge of the vertical blank to
		/// wait for.
		/// </summary>
		[PreserveSig,]
		DDError WaitForVerticalBlank(
			[In] DDWaitVBlank dwFlags,
			[In] IntPtr hEvent);

		/// <summary>
		/// Reports total and free bytes of memory for surfaces with the capabilities given in
		/// lpDDSCaps.
		/// </summary>
		[PreserveSig,]
		DDError GetAvailableVidMem(
			[In] ref DDSCAPS lpDDSCaps,
			out int lpdwTotal,
			out int lpdwFree);

		[PreserveSig,]
		DDError GetSurfaceFromDC(
			[In] IntPtr hdc,
			[MarshalAs(UnmanagedType.Interface)] out IDirectDrawSurface lpDDS);

		[PreserveSig,]
		DDError RestoreAllSurfaces();

		[PreserveSig,]
		DDError TestCooperativeLevel();

		[PreserveSig,]
		DDError GetDeviceIdentifier(
			out DDDEVICEIDENTIFIER lpDDDeviceIdentifier);

	}
	#endregion
}
