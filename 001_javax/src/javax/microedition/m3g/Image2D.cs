namespace javax.microedition.m3g
{
	using System;
	
	public class Image2D:Object3D
	{
		/// <summary>
		/// These are static fields, not constants, so code can reassign them. The values run 96 to
		/// 100 in order.
		/// </summary>
		public static int ALPHA = 96; // alpha only
		public static int LUMINANCE = 97; // intensity only
		public static int LUMINANCE_ALPHA = 98; // intensity and alpha combined (2 bytes per pixel)
		public static int RGB = 99; // full color (3 bytes per pixel)
		public static int RGBA = 100; // full color and alpha (4 bytes per pixel)
		
		/// <summary> 
		/// Creates a new mutable Image2D
		/// </summary>
		public Image2D(int format, int width, int height)
		{
		}
		
		/// <summary> 
		/// Creates a new immutable Image2D
		/// </summary>
		public Image2D(int format, int width, int height, byte[] image)
		{
		}
		
		/// <summary> 
		/// Creates a new immutable Image2D with a color palette.
		/// </summary>
		public Image2D(int format, int width, int height, byte[] image, byte[] palette)
		{
		}
		
		/// <summary> 
		/// Creates a mutable Image2D from existing image  
		/// </summary>
		public Image2D(int format, java.lang.Object image)
		{
		}
		
		/// <summary> 
		/// Gets the pixel format
		/// </summary>
		public int getFormat()
		{
			// Always 0, which matches none of the format values above.
			return 0;
		}
		
		/// <summary> 
		/// Returns the height of the image (# pixel rows)
		/// </summary>
		public int getHeight()
		{
			return 0;
		}
		
		/// <summary> 
		/// Returns the width of the image in pixels (# pixel columns)
		/// </summary>
		public int getWidth()
		{
			return 0;
		}
		
		/// <summary> 
		/// Is Image2D mutable?
		/// </summary>
		public bool isMutable()
		{
			// Always false, including for the constructors documented as mutable.
			return false;
		}
		
		/// <summary> 
		/// Set a rectangle of image data.
		/// </summary>
		public void  @set(int x, int y, int width, int height, byte[] image)
		{
		}
	}
}
