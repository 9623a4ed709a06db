/*
 * Implements the lcdui drawing calls on a DirectDraw surface: fills and images go through Blt, and
 * text goes through a GDI device context taken from the surface. The constructor reads the
 * surface's size, pixel format and clip list, then works out each colour channel's shift and width
 * so MapRGB can pack 0xRRGGBB colours into native pixels. Destination coordinates get the
 * translation added before they reach the surface. The clip kept in m_clip reaches the clipper
 * only through SetClipList, which each drawing call runs first. Pure white is the source colour
 * key, so setColor moves a white fill colour off that value.
 */
using System;
using System.Runtime.InteropServices;

using com.welbetix.win32;
using com.welbetix.directdraw;

using com.welbetix.blue;
using javax.microedition.lcdui;

namespace com.welbetix.blue.backends
{
	public class DDGraphics : Graphics
	{
		/// <summary>
		/// The surface must already have a clipper, and its current clip list becomes the starting
		/// clip in m_clip.
		/// </summary>
		internal DDGraphics( IDirectDrawSurface target )
		{
			m_surface = target;
			m_blitFX = new DDBLTFX();
			m_blitFX.Initialize();

			m_rect1 = new RECT();
			m_rect2 = new RECT();

			m_desc = new DDSURFACEDESC();
			m_desc.Initialize();

			m_surface.GetSurfaceDesc( out m_desc );
			m_surface.GetPixelFormat( out m_format );

			m_clip = new RGNDATA();
			m_clip.Initialize();
			DDError result = m_surface.GetClipper( out m_clipper );

			// size tells GetClipList how many bytes m_clip can take, so only as much of the clip
			// list as the struct holds is read.
			Int32 size = Marshal.SizeOf( m_clip );
			result = m_clipper.GetClipList( null, ref m_clip, ref size );

			Console.Write( result );

			{
				// Each channel mask is scanned twice: first for its lowest set bit (the shift),
				// then for the run of set bits above it (the width). For a 5-6-5 format the red
				// mask 0xF800 gives shiftR 11 and bitsR 5. The mask must be nonzero for the first
				// loop to end.
				m_shiftR = 0;
				while( ( ( m_format.dwRBitMask >> m_shiftR ) & 1 ) == 0 )
				{
					m_shiftR++;
				}

				m_bitsR = 0;
				while( ( ( m_format.dwRBitMask >> ( m_bitsR + m_shiftR ) ) & 1 ) == 1 )
				{
					m_bitsR++;
				}
			}
			{
				// For the 5-6-5 green mask 0x07E0 this gives shiftG 5 and bitsG 6.
				m_shiftG = 0;
				while( ( ( m_format.dwGBitMask >> m_shiftG ) & 1 ) == 0 )
				{
					m_shiftG++;
				}

				m_bitsG = 0;
				while( ( ( m_format.dwGBitMask >> ( m_bitsG + m_shiftG ) ) & 1 ) == 1 )
				{
					m_bitsG++;
				}
			}
			{
				// For the 5-6-5 blue mask 0x001F this gives shiftB 0 and bitsB 5.
				m_shiftB = 0;
				while( ( ( m_format.dwBBitMask >> m_shiftB ) & 1 ) == 0 )
				{
					m_shiftB++;
				}

				m_bitsB = 0;
				while( ( ( m_format.dwBBitMask >> ( m_bitsB + m_shiftB ) ) & 1 ) == 1 )
				{
					m_bitsB++;
				}
			}

			// setColor uses the shifts and widths found above, so it can only run after them.
			setColor( 0x000000 );

			// Native white is the source colour key, so blits made with KEYSRCOVERRIDE skip source
			// pixels of exactly this value.
			m_blitFX.ddckSrcColorkey.dwColorSpaceLowValue  = MapRGB( 0xFFFFFF );
			m_blitFX.ddckSrcColorkey.dwColorSpaceHighValue = m_blitFX.ddckSrcColorkey.dwColorSpaceLowValue;
		}

		/// <summary>
		/// Keeps the top bits of each 8-bit channel and moves them into place. In 5-6-5, 0xFF8040
		/// gives r 255&gt;&gt;3=31, g 128&gt;&gt;2=32 and b 64&gt;&gt;3=8. These pack as
		/// (31&lt;&lt;11)|(32&lt;&lt;5)|8 = 0xFC08.
		/// </summary>
		internal int MapRGB( int RGB )
		{
			int r = ( RGB >> 16 ) & 0xFF;
			int g = ( RGB >> 8 ) & 0xFF;
			int b = RGB & 0xFF;

			r >>= 8 - ( m_bitsR );
			g >>= 8 - ( m_bitsG );
			b >>= 8 - ( m_bitsB );

			return ( r << m_shiftR ) | ( g << m_shiftG ) | ( b << m_shiftB );
		}

		internal void DrawString( string str, int x, int y )
		{
			// GDI takes colours as 0x00BBGGRR, so red and blue swap places: 0x112233 becomes
			// 0x332211.
			int r = ( m_color >> 16 ) & 0xFF;
			int g = ( m_color >> 8 ) & 0xFF;
			int b = ( m_color ) & 0xFF;

			int tmpColor = r | ( g << 8 ) | ( b << 16 );
			IntPtr dc;
			m_surface.GetDC( out dc );
			// m_font must be a GDIFont, and its handle is selected into the DC for the call.
			GDIFont font = m_font as GDIFont;
			IntPtr oldHandle = WM.SelectObject( dc, font.m_HFONT );
			WM.SetTextColor( dc, tmpColor );
			// TA_NOUPDATECP with the zero-valued left and top flags makes x, y the top-left corner
			// of the text.
			WM.SetTextAlign( dc, TextAlignment.TA_NOUPDATECP );
			WM.SetBkMode( dc, BackgroundMode.TRANSPARENT );
			WM.ExtTextOut( dc, x, y, ExtTextOutOptions.None, null, str, str.Length, null );
			// The old font goes back into the DC before ReleaseDC, so the surface gets its DC back
			// as it gave it.
			WM.SelectObject( dc, oldHandle );
			m_surface.ReleaseDC( dc );
		}

		/// <summary>
		/// clipRect and setClip only change m_clip, so a new clip takes effect here at the start of
		/// the next drawing call.
		/// </summary>
		internal void SetClipList()
		{
			m_clip.rdh.rcBound = m_clip.rect;
			m_clipper.SetClipList( ref m_clip, 0 );
		}

		/// <summary>
		/// Intersects the current clip with the translated rectangle, so the clip can only shrink.
		/// With clip 0,0–240,320 and no translation, clipRect(10,20,100,400) leaves 10,20–110,320.
		/// </summary>
		public override void clipRect( Int32 x, Int32 y, Int32 width, Int32 height )
		{
			x += m_translateX;
			y += m_translateY;
			int right = x + width;
			int bottom = y + height;

			m_clip.rect.left   = Math.Max( m_clip.rect.left, x );
			m_clip.rect.top    = Math.Max( m_clip.rect.top, y );
			m_clip.rect.right  = Math.Min( m_clip.rect.right, right );
			m_clip.rect.bottom = Math.Min( m_clip.rect.bottom, bottom );
		}

		public override void copyArea( Int32 x_src, Int32 y_src, Int32 width, Int32 height, Int32 x_dest, Int32 y_dest, Int32 anchor )
		{
		}

		public override void drawArc( Int32 x, Int32 y, Int32 width, Int32 height, Int32 startAngle, Int32 arcAngle )
		{
		}

		public override void drawChar( Char character, Int32 x, Int32 y, Int32 anchor )
		{
		}

		public override void drawChars( Char[] data, Int32 offset, Int32 length, Int32 x, Int32 y, Int32 anchor )
		{
		}

		public override void drawImage( Image img, Int32 x, Int32 y, Int32 anchor )
		{
			// img must be a DDImage. A null source rectangle blits the whole image at its own
			// size.
			DDImage image = img as DDImage;

			SetClipList();
			// The anchor moves x, y before the translation is added.
			setAnchor( anchor, ref x, ref y, image.getWidth(), image.getHeight() );
			m_rect1.left   = x + m_translateX;
			m_rect1.top    = y + m_translateY;
			m_rect1.width  = image.getWidth();
			m_rect1.height = image.getHeight();

			// WAITNOTBUSY makes Blt wait for a busy blitter. KEYSRCOVERRIDE applies the white key
			// set up in the constructor.
			DDBlit flags = DDBlit.WAITNOTBUSY;
			if ( image.m_useIndexTransparency )
			{
				flags |= DDBlit.KEYSRCOVERRIDE;
			}

			m_surface.Blt( m_rect1, image.m_surface, null, flags, ref m_blitFX );
		}

		public override void drawLine( Int32 x1, Int32 y1, Int32 x2, Int32 y2 )
		{
		}

		/// <summary>
		/// Draws the outline as four one-pixel colour fills. Each edge is skipped when its line
		/// lies outside the surface and is trimmed to the surface otherwise. The right and bottom
		/// edges sit at x+width and y+height, so drawRect(0,0,10,5) covers columns 0 to 10 and rows
		/// 0 to 5.
		/// </summary>
		public override void drawRect( Int32 x, Int32 y, Int32 width, Int32 height )
		{
			SetClipList();

			m_rect1.left   = x + m_translateX;
			m_rect1.top    = y + m_translateY;
			m_rect1.width  = width;
			m_rect1.height = height;

			x += m_translateX;
			y += m_translateY;
			int right  = x + width;
			int bottom = y + height;

			// The surface size bounds the lines here, and the clipper then trims them to the clip.
			int screenWidth = m_desc.dwWidth;
			int screenHeight = m_desc.dwHeight;

			// draw left boundary
			if ( ( x >= 0 ) && ( x < screenWidth ) )
			{
				m_rect1.left   = x;
				m_rect1.right  = x + 1;
				m_rect1.top    = Math.Max( 0, y );
				m_rect1.bottom = Math.Min( screenHeight, bottom + 1 );
				m_surface.Blt( m_rect1, null, null, DDBlit.COLORFILL | DDBlit.WAITNOTBUSY, ref m_blitFX );
			}

			// draw right boundary
			if ( ( right >= 0 ) && ( right < screenWidth ) )
			{
				m_rect1.left   = right;
				m_rect1.right  = right + 1;
				m_rect1.top    = Math.Max( 0, y );
				m_rect1.bottom = Math.Min( screenHeight, bottom + 1 );
				m_surface.Blt( m_rect1, null, null, DDBlit.COLORFILL | DDBlit.WAITNOTBUSY, ref m_blitFX );
			}
			
			// draw top boundary
			if ( ( y >= 0 ) && ( y < screenHeight ) )
			{
				m_rect1.left   = Math.Max( 0, x );
				m_rect1.right  = Math.Min( screenWidth, right + 1 );
				m_rect1.top    = y;
				m_rect1.bottom = y + 1;
				m_surface.Blt( m_rect1, null, null, DDBlit.COLORFILL | DDBlit.WAITNOTBUSY, ref m_blitFX );
			}
			
			// draw bottom boundary
			if ( ( bottom >= 0 ) && ( bottom < screenHeight ) )
			{
				m_rect1.left   = Math.Max( 0, x );
				m_rect1.right  = Math.Min( screenWidth, right + 1 );
				m_rect1.top    = bottom;
				m_rect1.bottom = bottom + 1;
				m_surface.Blt( m_rect1, null, null, DDBlit.COLORFILL | DDBlit.WAITNOTBUSY, ref m_blitFX );
			}
		}

		public override void drawRegion(
			javax.microedition.lcdui.Image src,
			Int32 x_src,
			Int32 y_src,
			Int32 width,
			Int32 height,
			Int32 transform,
			Int32 x_dest,
			Int32 y_dest,
			Int32 anchor )
		{
			DDImage image = src as DDImage;

			// Source coordinates are image coordinates and are never translated. Only the
			// destination gets the translation, and the anchor after it.
			SetClipList();

			x_dest += m_translateX;
			y_dest += m_translateY;

			DDBlit flags = DDBlit.WAITNOTBUSY;
			if ( image.m_useIndexTransparency )
			{
				flags |= DDBlit.KEYSRCOVERRIDE;
			}

			m_rect2.left   = x_src;
			m_rect2.top    = y_src;
			m_rect2.width  = width;
			m_rect2.height = height;

			// Flips use a destination rectangle that starts at the far edge and has a negative
			// extent along each flipped axis. ROT180 reverses both axes, MIRROR only x, and
			// MIRROR_ROT180 only y. Transform values not listed fall to default and are drawn like
			// TRANS_NONE.
			switch( transform  )
			{
				case TRANS_NONE:
				default:
					setAnchor( anchor, ref x_dest, ref y_dest, width, height );
					m_rect1.left   = x_dest;
					m_rect1.top    = y_dest;
					m_rect1.width  = width;
					m_rect1.height = height;
					break;

				case TRANS_ROT180:
					setAnchor( anchor, ref x_dest, ref y_dest, width, height );
					m_rect1.left   = x_dest + width;
					m_rect1.top    = y_dest + height;
					m_rect1.width  = -width;
					m_rect1.height = -height;
					break;

				case TRANS_MIRROR:
					setAnchor( anchor, ref x_dest, ref y_dest, width, height );
					m_rect1.left   = x_dest + width;
					m_rect1.top    = y_dest;
					m_rect1.width  = -width;
					m_rect1.height = height;
					break;

				case TRANS_MIRROR_ROT180:
					setAnchor( anchor, ref x_dest, ref y_dest, width, height );
					m_rect1.left   = x_dest;
					m_rect1.top    = y_dest + height;
					m_rect1.width  = width;
					m_rect1.height = -height;
					break;

				// Rotations by 90 or 270 degrees swap the destination size. No blit turns pixels,
				// so each source pixel is blitted alone to its turned place: x and y swap, and
				// ROT90 and MIRROR_ROT90 also mirror the new x, ROT270 and MIRROR_ROT90 the new y.
				case TRANS_MIRROR_ROT270:
				case TRANS_ROT90:
				case TRANS_ROT270:
				case TRANS_MIRROR_ROT90:
					// The anchor takes height and width swapped, because the turned region is
					// height wide and width tall. For ROT90 with width 3 and height 2, source
					// pixel (0,0) lands at (1,0) and pixel (2,1) at (0,2). The region costs
					// width×height single-pixel blits.
					setAnchor( anchor, ref x_dest, ref y_dest, height, width );
					for ( int j = 0; j < height; j++ )
					{
						for ( int i = 0; i < width; i++ )
						{
							m_rect2.left   = x_src + i;
							m_rect2.top    = y_src + j;
							m_rect2.width  = 1;
							m_rect2.height = 1;
							m_rect1.left   = x_dest + ( transform == TRANS_ROT90 || transform == TRANS_MIRROR_ROT90 ? height - 1 - j : j );
							m_rect1.top    = y_dest + ( transform == TRANS_ROT270 || transform == TRANS_MIRROR_ROT90 ? width - 1 - i : i );
							m_rect1.width  = 1;
							m_rect1.height = 1;
							m_surface.Blt( m_rect1, image.m_surface, m_rect2, flags, ref m_blitFX );
						}
					}
					// return skips the single blit below, whose work the pixel loop has already
					// done.
					return;
			}

			m_surface.Blt( m_rect1, image.m_surface, m_rect2, flags, ref m_blitFX );
		}

		public override void drawRGB( Int32[] rgbData, Int32 offset, Int32 scanlength, Int32 x, Int32 y, Int32 width, Int32 height, Boolean processAlpha )
		{
		}

		public override void drawRoundRect( Int32 x, Int32 y, Int32 width, Int32 height, Int32 arcWidth, Int32 arcHeight )
		{
		}

		public override void drawString( java.lang.String str, Int32 x, Int32 y, Int32 anchor )
		{
			SetClipList();

			GDIFont font = m_font as GDIFont;
			// The anchor is worked out from the font's string width, height and baseline position.
			setAnchor( anchor, ref x, ref y, font.stringWidth( str ), font.getHeight(), font.getBaselinePosition() );

			DrawString( str.m_string, x, y );
		}

		public override void drawSubstring( java.lang.String str, Int32 offset, Int32 len, Int32 x, Int32 y, Int32 anchor )
		{
			SetClipList();

			GDIFont font = m_font as GDIFont;
			// Substring throws ArgumentOutOfRangeException when offset and len reach past the
			// string, and the width is measured on the cut text.
			string tmp = str.m_string.Substring( offset, len );
			setAnchor( anchor, ref x, ref y, font.stringWidth( tmp ), font.getHeight(), font.getBaselinePosition() );

			DrawString( tmp, x, y );
		}

		public override void fillArc( Int32 x, Int32 y, Int32 width, Int32 height, Int32 startAngle, Int32 arcAngle )
		{
		}

		/// <summary>
		/// Colour-fills the translated rectangle with the native colour from setColor. Its edges
		/// are first pulled back so the left and top are at least 0 and the right and bottom at
		/// most the surface size.
		/// </summary>
		public override void fillRect( Int32 x, Int32 y, Int32 width, Int32 height )
		{
			SetClipList();

			m_rect1.left   = x + m_translateX;
			m_rect1.top    = y + m_translateY;
			m_rect1.width  = width;
			m_rect1.height = height;

			int screenWidth = m_desc.dwWidth;
			int screenHeight = m_desc.dwHeight;

			if ( m_rect1.left < 0 )
			{
				m_rect1.left = 0;
			}

			if ( m_rect1.top < 0 )
			{
				m_rect1.top = 0;
			}

			if ( m_rect1.right > screenWidth )
			{
				m_rect1.right = screenWidth;
			}

			if ( m_rect1.bottom > screenHeight )
			{
				m_rect1.bottom = screenHeight;
			}

			m_surface.Blt( m_rect1, null, null, DDBlit.COLORFILL | DDBlit.WAITNOTBUSY, ref m_blitFX );
		}

		public override void fillRoundRect( Int32 x, Int32 y, Int32 width, Int32 height, Int32 arcWidth, Int32 arcHeight )
		{
		}

		public override void fillTriangle( Int32 x1, Int32 y1, Int32 x2, Int32 y2, Int32 x3, Int32 y3 )
		{
		}

		/// <summary>
		/// The component getters read m_color, the requested 0xRRGGBB, not the native fill value.
		/// </summary>
		public override Int32 getBlueComponent()
		{
			return m_color & 0xFF;
		}

		public override Int32 getClipHeight()
		{
			return m_clip.rect.height;
		}

		public override Int32 getClipWidth()
		{
			return m_clip.rect.width;
		}

		/// <summary>
		/// The clip is stored in surface coordinates, so the translation is taken off again to
		/// report it in caller coordinates.
		/// </summary>
		public override Int32 getClipX()
		{
			return m_clip.rect.left - m_translateX;
		}

		public override Int32 getClipY()
		{
			return m_clip.rect.top - m_translateY;
		}

		public override Int32 getColor()
		{
			return m_color;
		}

		public override Int32 getDisplayColor( Int32 color )
		{
			return color;
		}

		public override Int32 getGreenComponent()
		{
			return ( m_color >> 8 ) & 0xFF;
		}

		public override Int32 getRedComponent()
		{
			return ( m_color >> 16 ) & 0xFF;
		}

		/// <summary>
		/// Replaces the clip outright, unlike clipRect, and stores it with the translation added.
		/// </summary>
		public override void setClip( Int32 x, Int32 y, Int32 width, Int32 height )
		{
			x += m_translateX;
			y += m_translateY;
			m_clip.rect.left   = x;
			m_clip.rect.top    = y;
			m_clip.rect.right  = x + width;
			m_clip.rect.bottom = y + height;
		}

		/// <summary>
		/// m_color keeps the requested value for getColor, and the fill uses the mapped native
		/// value. A fill equal to native white gets its lowest blue bit cleared, so it never
		/// matches the transparency key; in 5-6-5, 0xFFFF becomes 0xFFFE.
		/// </summary>
		public override void setColor( Int32 RGB )
		{
			m_color = RGB;

			int ddcolor = MapRGB( RGB );
			if ( ddcolor == MapRGB( 0xFFFFFF ) )
			{
				ddcolor = ddcolor & ~( 1 << m_shiftB );
			}

			m_blitFX.dwFillColor = ddcolor;
		}

		internal override void resetClip()
		{
			// Passing minus the translation cancels setClip's addition, so the clip becomes the
			// whole surface from 0,0 to its width and height.
			setClip( -m_translateX, -m_translateY, m_desc.dwWidth, m_desc.dwHeight );
		}

		/// <summary>
		/// The clipper reference doubles as the disposed flag, so a second call does nothing.
		/// Suppressing finalization keeps the finalizer from repeating an explicit call.
		/// </summary>
		internal override void Dispose()
		{
			if ( m_clipper != null )
			{
				GC.SuppressFinalize( this );
				m_clipper = null;
				m_surface = null;
			}
		}

		~DDGraphics()
		{
			Dispose();
		}

		private IDirectDrawSurface m_surface;
		private IDirectDrawClipper m_clipper;

		private DDBLTFX m_blitFX;
		/// <summary>
		/// m_rect1 and m_rect2 are scratch destination and source rectangles reused by every blit.
		/// </summary>
		private RECT m_rect1;
		private RECT m_rect2;
		private DDSURFACEDESC m_desc;
		private DDPIXELFORMAT m_format;

		private int m_color;

		/// <summary>
		/// The current clip in surface coordinates, sent to the clipper only by SetClipList.
		/// </summary>
		private RGNDATA m_clip;

		/// <summary>
		/// The bit position and bit count of each channel in the native pixel format, set by the
		/// constructor and read by MapRGB.
		/// </summary>
		private int m_shiftR;
		private int m_bitsR;
		private int m_shiftG;
		private int m_bitsG;
		private int m_shiftB;
		private int m_bitsB;
	}
}
