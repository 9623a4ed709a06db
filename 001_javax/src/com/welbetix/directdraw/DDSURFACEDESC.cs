namespace com.welbetix.directdraw
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Describes a surface's properties.
	/// </summary>
	/// <remarks>These structures should always be intialized with the Initialize method.</remarks>
	[StructLayout(LayoutKind.Sequential, Size=108)]
	public struct DDSURFACEDESC
	{
		///<summary>Specifies the size, in bytes, of the DDSURFACEDESC structure.</summary>
		public int dwSize;
		///<summary>Surface properties flags.</summary>
		public DDSurfaceFlags dwFlags;
		///<summary>Height of surface to be created, in pixels.</summary>
		public int dwHeight;
		///<summary>Width of surface to be created, in pixels.</summary>
		public int dwWidth;
		///<summary>Distance in bytes to start of next line.</summary>
		public int lPitch;
		///<summary>This value is deprecated and should not be used.</summary>
		public int lXPitch;
		///<summary>Number of backbuffers that the surface should contain.</summary>
		public int dwBackBufferCount;
		///<summary>Refresh rate.</summary>
		public int dwRefreshRate;
		///<summary>Pointer to the surface's memory.</summary>
		public IntPtr lpSurface;
		///<summary>Color key values for the video memory destination surface.</summary>
		public DDCOLORKEY ddckCKDestOverlay;
		///<summary>Color key for blits from destination surface whose pixel format is used for the video memory destination surface.</summary>
		public DDCOLORKEY ddckCKDestBlt;
		///<summary>Color key values for the video memory source surface.</summary>
		public DDCOLORKEY ddckCKSrcOverlay;
		///<summary>Colorkey for blits from source surface whose pixel format is used for the video memory destination surface.</summary>
		public DDCOLORKEY ddckCKSrcBlt;
		///<summary>Describes the surface's pixel format.</summary>
		public DDPIXELFORMAT ddpfPixelFormat;
		///<summary>Describes the capabilities of a surface.</summary>
		public DDSCAPS ddsCaps;
		///<summary>Surface size in bytes. Only valid if DDSD_SURFACESIZE is enabled.</summary>
		public UInt32 dwSurfaceSize;
		
		/// <summary>
		/// Initializes the dwSize member.
		/// </summary>
		public void Initialize()
		{
			// StructLayout Size=108 sets the marshaled size, so dwSize reports at least 108 even
			// if the declared fields add up to less. Native DirectDraw uses dwSize to check the
			// structure version, so every instance must call this before it is passed across.
			// Marshal.SizeOf works on a boxed copy, which only affects the size query.
			dwSize = Marshal.SizeOf(this);
		}
	}

}
