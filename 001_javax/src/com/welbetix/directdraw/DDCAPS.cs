namespace com.welbetix.directdraw
{
	using System;
	using System.Runtime.InteropServices;

	/// <remarks>These structures should always be intialized with the Initialize method.</remarks>
	[StructLayout(LayoutKind.Sequential, Pack=4, Size=124)]
	public struct DDCAPS
	{
		///<summary>Size of the DDCAPS structure.</summary>
		public int dwSize;
		
		///<summary>Total amount of video memory.</summary>
		public int dwVidMemTotal;
		
		///<summary>Amount of free video memory.</summary>
		public int dwVidMemFree;
		
		///<summary>Stride of video memory.</summary>
		public int dwVidMemStride;

		///<summary>Capabilities.</summary>
		public DDSCAPS ddsCaps;

		///<summary>Unsupported fourcc codes.</summary>
		public int dwNumFourCCCodes;

		///<summary>Palette capabilities.</summary>
		public DDPaletteCaps dwPalCaps;

		///<summary>Raster operation Microsoft(tm) Windows(tm) capabilities.</summary>
		public DDBlitCaps dwBltCaps;
		
		///<summary>Color key Microsoft(tm) Windows(tm) capabilities.</summary>
		public DDColorKeyCaps dwCKeyCaps;

		///<summary>Alpha Microsoft(tm) Windows(tm) capabilities.</summary>
		public DDAlphaCaps dwAlphaCaps;
			
		///<summary>Raster operations that the device supports.</summary>
		public UInt32 dwRops0;
		
		///<summary>Raster operations that the device supports.</summary>
		public UInt32 dwRops1;

		///<summary>Raster operations that the device supports.</summary>
		public UInt32 dwRops2;

		///<summary>Raster operations that the device supports.</summary>
		public UInt32 dwRops3;
		
		///<summary>Raster operations that the device supports.</summary>
		public UInt32 dwRops4;

		///<summary>Raster operations that the device supports.</summary>
		public UInt32 dwRops5;

		///<summary>Raster operations that the device supports.</summary>
		public UInt32 dwRops6;
		
		///<summary>Raster operations that the device supports.</summary>
		public UInt32 dwRops7;
		
		///<summary>Overlay hardware capabilities.</summary>
		DDOverlayCaps dwOverlayCaps;
		
		///<summary>Maximum number of visible overlays. Will be 0 if any overlay hardware is overlapping.</summary>
		UInt32 dwMaxVisibleOverlays;
		
		///<summary>Current number of visible overlays.</summary>
		UInt32 dwCurrVisibleOverlays;
		
		///<summary>Source overlay boundary alignment requirement. This is valid for dwCaps = DDSCAPS_OVERLAY.</summary>
		UInt32 dwAlignBoundarySrc;
		
		///<summary>Source overlay size alignment requirement. This is valid for dwCaps = DDSCAPS_OVERLAY.</summary>
		UInt32 dwAlignSizeSrc;
		
		///<summary>Destination overlay boundary alignment requirement. This is valid for dwCaps = DDSCAPS_OVERLAY.</summary>
		UInt32 dwAlignBoundaryDest;
		
		///<summary>Destination overlay size alignment requirement. This is valid for dwCaps = DDSCAPS_OVERLAY.</summary>
		UInt32 dwAlignSizeDest;
		
		///<summary>Minimum stretch factor multiplied by 1000, ie. 1.0 = 1000, valid for overlays.</summary>
		UInt32 dwMinOverlayStretch;
		
		///<summary>Maximum stretch factor multiplied by 1000, ie. 1.0 = 1000, valid for overlays.</summary>
		UInt32 dwMaxOverlayStretch;
		
		///<summary>Miscellaneous capabilities.</summary>
		DDMiscCaps dwMiscCaps;
		
		/// <summary>
		/// Initializes the dwSize member.
		/// </summary>
		public void Initialize()
		{
			// Pack=4 and Size=124 fix the layout native code expects. Marshal.SizeOf therefore
			// returns at least 124 regardless of the declared fields. The overlay fields and
			// dwMiscCaps have no access modifier, so they are private, but sequential layout still
			// marshals them in declaration order. They occupy their slots in the native buffer
			// even though callers cannot read them. Call this before each capability query so
			// native code accepts the structure.
			dwSize = Marshal.SizeOf(this);
		}
		
	}
}
