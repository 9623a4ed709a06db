using System;

using java.io;

using com.welbetix.blue;

namespace javax.microedition.lcdui
{
	public abstract class Image : IDisposable
	{
		/**
		 * Creates an immutable Image from sbyte stream
		 */
		public static Image createImage( SByte[] imageData, Int32 imageOffset, Int32 imageLength )
		{
			// The offset and length index into the converted byte array, and the stream cannot be
			// written.
			System.IO.MemoryStream stream = new System.IO.MemoryStream( Util.convertBytes( imageData ), imageOffset, imageLength, false );
			return MIDP.Backend.createImage( stream );
		}

		/**
		 * Creates an immutable Image from another image
		 */
		public static Image createImage( Image source )
		{
			return MIDP.Backend.createImage( source );
		}

		/**
		 * Creates an immutable Image from a region in another image
		 */
		public static Image createImage( Image image, Int32 x, Int32 y,	Int32 width, Int32 height, Int32 transform )
		{
			// Bit 4 in a MIDP transform code marks the transforms that swap the axes, the 90 and
			// 270 degree rotations, so the new image is height by width.
			int flags = 4;
			bool invertAxes = ( transform & flags ) != 0;

			int imageWidth = invertAxes ? height : width;
			int imageHeight = invertAxes ? width : height;

			Image tileImg = MIDP.Backend.createImage( imageWidth, imageHeight );
			Graphics g = tileImg.getGraphics();
			// The region is drawn at the origin of a new mutable image, so the result comes from a
			// mutable backing image.
			g.drawRegion( image, x, y, width, height, transform, 0, 0, Graphics.TOP|Graphics.LEFT );
			g.Dispose();

			return tileImg;
		}

		/**
		 * Creates an immutable Image from a PNG image available through an InputStream
		 */
		public static Image createImage( java.io.InputStream stream )
		{
			// A null stream is reported as a Java NullPointerException, as in MIDP.
			if ( stream == null )
			{
				throw new java.lang.NullPointerException();
			}
			return MIDP.Backend.createImage( stream.getInternalStream() );
		}

		/**
		 * Creates a new, mutable, Image for off-screen drawing
		 */
		public static Image createImage( Int32 width, Int32 height )
		{
			return MIDP.Backend.createImage( width, height );
		}

		/**
		 * Creates an immutable Image from a filename
		 */
		public static Image createImage( java.lang.String name )
		{
			try
			{
				return createImage( SystemInputStream.FromFile( (string)name ) );
			}
			catch ( System.IO.FileNotFoundException )
			{
				// A missing file surfaces to the game as a Java IOException.
				throw new java.io.IOException( "File not found" );
			}
		}

		public abstract Graphics getGraphics();

		public abstract int getHeight();

		public abstract void getRGB( int[] rgbData,	int offset, int scanlength,	int x, int y, int width, int height );

		public abstract int getWidth();

		public abstract bool isMutable();

		/**
		 * Creates an immutable Image from RGB data
		 */
		public static Image createRGBImage( int[] rgb, int width, int height, bool processAlpha )
		{
			return MIDP.Backend.createRGBImage( rgb, width, height, processAlpha );
		}

		public void Dispose()
		{ }
	}
}
