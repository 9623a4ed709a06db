namespace com.welbetix.directdraw
{
	using System.Runtime.InteropServices;

	using com.welbetix.win32;

	/// <summary>
	/// The DDBLTFX structure is used to pass override information to the DirectDrawSurface3.Blt method.
	/// </summary>
	/// <remarks>These structures should always be intialized with the Initialize method.</remarks>
	[StructLayout(LayoutKind.Sequential, Size=92)]
	public struct DDBLTFX
	{
		///<summary>Structure size.</summary>
		public int dwSize;
		///<summary>Raster Operation. DDBLTFX_NOTEARING (interleave Blt with display).</summary>
		public RasterOperation dwROP;
		///<summary>Uses the low-order 32bits. Fill color for blts.</summary>
		public int dwFillColor;
		///<summary>Destination surface color key.</summary>
		public DDCOLORKEY ddckDestColorkey;
		///<summary>Source surface color key.</summary>
		public DDCOLORKEY ddckSrcColorkey;	
		
		/// <summary>
		/// Initializes the dwSize member.
		/// </summary>
		public void Initialize()
		{
			// Size=92 sets the marshaled size, so dwSize is at least 92. It must be set before the
			// structure is handed to a blit.
			dwSize = Marshal.SizeOf(this);
		}
	}

}
