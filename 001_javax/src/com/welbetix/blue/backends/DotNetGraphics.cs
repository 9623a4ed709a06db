/*
 * Implements the MIDP Graphics drawing calls on top of System.Drawing, either through the wrapped
 * Graphics object or, for drawRGB and copyArea, straight on the Bitmap buffer. Each caller
 * coordinate has the translation offsets m_translateX and m_translateY added before it reaches
 * GDI+. Anchored calls first pass the item's size to setAnchor, which moves x and y by reference.
 * One colour is kept in both the pen and the brush, so outlines and fills always match. Images are
 * drawn through one shared colour key that skips pure white pixels, and arcs and rounded corners
 * are plotted pixel by pixel with an incremental ellipse walk.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace com.welbetix.blue.backends
{
	internal class DotNetGraphics: javax.microedition.lcdui.Graphics
	{
		/// <summary>
		/// Shared by every instance and built once by the first constructor. Its key range runs
		/// from White to White, so only pixels that are exactly white are left undrawn by drawImage
		/// and drawRegion.
		/// </summary>
		static private ImageAttributes sm_colorKey;
		
		//------------------------------------------------------------------------------------------
		public override void clipRect (int x, int y, int width, int height)
		{
			// The Clip getter hands back a copy, so the intersected region has to be assigned back
			// or the narrowing would be lost.
			Region region = m_graphics.Clip;
			region.Intersect (new Rectangle (x + m_translateX, y + m_translateY, width, height));
			m_graphics.Clip = region;
		}

		//------------------------------------------------------------------------------------------
		public override void copyArea (int x_src, int y_src, int width, int height, int x_dest, int y_dest, int anchor)
		{
			// Only the destination is anchored. The source rectangle is always read from its
			// top-left corner.
			setAnchor (anchor, ref x_dest, ref y_dest, width, height);
			
			Rectangle source = new Rectangle (x_src + m_translateX, y_src + m_translateY, width, height);
			Rectangle dest = new Rectangle (x_dest + m_translateX, y_dest + m_translateY, width, height);
			
			// Pixels are read from m_buffer and written through m_graphics, and both rectangles
			// use translated coordinates.
			m_graphics.DrawImage (m_buffer, dest, source, GraphicsUnit.Pixel);
		}

		//------------------------------------------------------------------------------------------
		public override void drawArc (int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			// A sweep of 360 degrees or more is drawn as a whole ellipse, which skips the
			// per-pixel work below.
			if (arcAngle >= 360)
			{
				m_graphics.DrawEllipse (m_pen, x + m_translateX, y + m_translateY, width, height);
				return;
			}
			// With a radius of 0 the ellipse walk has nothing to step along, so a degenerate box
			// is filled instead.
			if ((width < 2) || (height < 2))
			{
				fillRect (x, y, width, height);
				return;
			}
			
			int radiusX = width / 2;
			int radiusY = height / 2;
			int radiusX2 = width * width / 4;
			int radiusY2 = height * height / 4;
			
			// For an odd size the right and bottom mirrors add (width & 1) or (height & 1), so the
			// arc still spans width+1 pixels. Example: width 7 gives radiusX 3, centre x+3, left
			// edge x and right edge x+3+3+1 = x+7.
			int centerX = x + radiusX + m_translateX;
			int centerY = y + radiusY + m_translateY;
			
			// A negative sweep is turned into the same span swept the positive way. Example: start
			// 100, arc -40 becomes start 60, arc 40.
			if (arcAngle < 0)
			{
				startAngle += arcAngle;
				arcAngle = - arcAngle;
			}
			
			// startAngle is brought into 0..359, and endAngle may then go past 360. Example: start
			// -30, arc 60 gives start 330 and end 390, which is why the quadrant tests below also
			// check the ranges from 360 to 720.
			startAngle = ((startAngle % 360) + 360) % 360;
			int endAngle = startAngle + ((arcAngle % 360) + 360) % 360;
			// math.Tan function works in radians.
			// We represent 1.0 by 1000, so 879 means that the minor axis is 0.879 of the major
			int tanStart = (int) (1000 * System.Math.Tan ((startAngle + 0.5) * Math.PI / 180));
			// The angles are whole degrees, so the +0.5 offset keeps them off 90 and 270, where
			// the tangent would be infinite.
			int tanEnd = (int) (1000 * System.Math.Tan ((endAngle + 0.5) * Math.PI / 180));
			
			// From the current draw (RIM) the first pixel is drawn on the middle of the arc
			// and so on drawing toward the corners. To get the same figure in .NET we need
			// to determine which pixels we need to draw too
			int currentMajor = radiusX;
			int currentMinor = 0;
			// The walk starts at the rightmost point (radiusX, 0). Each pass moves one row in the
			// minor direction and then pulls currentMajor inwards until the error term is no
			// longer negative.
			int error = radiusY2 * radiusX / 2;
			int otherError = 1;
			// first we draw all the pixels with a slopes greater than 1 (approx to the vertical lines)
			do
			{
				// at the rigth of the vertical Y axis
				if (((startAngle < 90) && (endAngle < 90) && (radiusY * tanStart * currentMajor < radiusX * 1000 * currentMinor) && (radiusY * tanEnd * currentMajor > radiusX * 1000 * currentMinor)) ||
												((startAngle < 90) && (endAngle >= 90) && (radiusY * tanStart * currentMajor < radiusX * 1000 * currentMinor)) ||
												((endAngle < 360 + 90) && (endAngle >= 360) && (radiusY * tanEnd * currentMajor > radiusX * 1000 * currentMinor)) ||
												(endAngle >= 360 + 90))
				{
					// Each quadrant block tests whether the mirrored point lies between the start
					// and end rays. It does this by comparing radiusY*tan*major against
					// radiusX*1000*minor, which compares the point's slope with the ray's tangent
					// scaled to the ellipse's aspect. The extra cases catch sweeps that cover a
					// whole quadrant or wrap past 360.
					m_graphics.FillRectangle (m_brush, centerX + currentMajor + (width & 1), centerY - currentMinor, 1, 1);
				}
				// at the left of the vertical Y axis
				if (((startAngle < 180) && (endAngle < 180) && (startAngle >= 90) && (endAngle >= 90) && (- (radiusY * tanStart * currentMajor) > radiusX * 1000 * currentMinor) && ( - (radiusY * tanEnd * currentMajor) < radiusX * 1000 * currentMinor)) ||
												((startAngle < 180) && (endAngle >= 180) && ( - (radiusY * tanStart * currentMajor) > radiusX * 1000 * currentMinor)) ||
												((startAngle < 180 - 90) && (endAngle < 180) && (endAngle >= 180 - 90) && ( - (radiusY * tanEnd * currentMajor) < radiusX * 1000 * currentMinor)) ||
												((endAngle < 180 + 360) && (endAngle >= 90 + 360) && ( - (radiusY * tanEnd * currentMajor) < radiusX * 1000 * currentMinor)) ||
												((startAngle < 180 - 90) && (endAngle >= 180)) || (endAngle >= 180 + 360))
				{
					m_graphics.FillRectangle (m_brush, centerX - currentMajor, centerY - currentMinor, 1, 1);
				}
				// at the left of the vertical Y axis - mirror
				if (((startAngle < 270) && (endAngle < 270) && (startAngle >= 180) && (endAngle >= 180) && (radiusY * tanStart * currentMajor < radiusX * 1000 * currentMinor) && ( radiusY * tanEnd * currentMajor > radiusX * 1000 * currentMinor)) ||
												((startAngle < 270) && (endAngle >= 270) && (radiusY * tanStart * currentMajor < radiusX * 1000 * currentMinor)) ||
												((startAngle < 270 - 90) && (endAngle < 270) && (endAngle >= 270 - 90) && (radiusY * tanEnd * currentMajor > radiusX * 1000 * currentMinor)) ||
												((endAngle < 270 + 360) && (endAngle >= 180 + 360) && ( radiusY * tanEnd * currentMajor > radiusX * 1000 * currentMinor)) ||
												((startAngle < 270 - 90) && (endAngle >= 270)) || (endAngle >= 270 + 360))
				{
					m_graphics.FillRectangle (m_brush, centerX - currentMajor, centerY + currentMinor + (height & 1), 1, 1);
				}
				// at the rigth of the vertical Y axis - mirror
				if (((startAngle < 360) && (endAngle < 360) && (startAngle >= 270) && (endAngle >= 270) && ( - (radiusY * tanStart * currentMajor) > radiusX * 1000 * currentMinor) && ( - (radiusY * tanEnd * currentMajor) < radiusX * 1000 * currentMinor)) ||
												((startAngle < 360) && (endAngle >= 360) && ( - (radiusY * tanStart * currentMajor) > radiusX * 1000 * currentMinor)) ||
												((startAngle < 360 - 90) && (endAngle < 360) && (endAngle >= 360 - 90) && ( - (radiusY * tanEnd * currentMajor) < radiusX * 1000 * currentMinor)) ||
												((endAngle < 360 + 360) && (endAngle >= 270 + 360) && ( - (radiusY * tanEnd * currentMajor) < radiusX * 1000 * currentMinor)) ||
												((startAngle < 360 - 90) && (endAngle >= 360)) || (endAngle >= 360 + 360))
				{
					m_graphics.FillRectangle (m_brush, centerX + currentMajor + (width & 1), centerY + currentMinor + (height & 1), 1, 1);
				}
				
				currentMinor ++;
				error -= radiusX2 * currentMinor;
				while(error < 0)
				{
					currentMajor--;
					error += radiusY2 *currentMajor;
				}
			} while(radiusY2 * currentMajor > radiusX2 * currentMinor);
			
			// now we draw all the pixels with a slopes smaller than 1 (approx to the horizontal lines)
			currentMajor = 0;
			// The second walk starts at the top point (0, radiusY) and steps currentMajor, so the
			// flatter part near the vertical axis has no gaps.
			currentMinor = radiusY;
			error = 1;
			otherError = radiusX2 * radiusY / 2;
			do
			{
				// at the rigth of the vertical Y axis
				if (((startAngle < 90) && (endAngle < 90) && (radiusY * tanStart * currentMajor < radiusX * 1000 * currentMinor) && (radiusY * tanEnd * currentMajor > radiusX * 1000 * currentMinor)) ||
												((startAngle < 90) && (endAngle >= 90) && (radiusY * tanStart * currentMajor < radiusX * 1000 * currentMinor)) ||
												((endAngle < 360 + 90) && (endAngle >= 360) && (radiusY * tanEnd * currentMajor > radiusX * 1000 * currentMinor)) ||
												(endAngle >= 360 + 90))
				{
					m_graphics.FillRectangle (m_brush, centerX + currentMajor + (width & 1), centerY - currentMinor, 1, 1);
				}
				// at the left of the vertical Y axis
				if (((startAngle < 180) && (endAngle < 180) && (startAngle >= 90) && (endAngle >= 90) && (- (radiusY * tanStart * currentMajor) > radiusX * 1000 * currentMinor) && ( - (radiusY * tanEnd * currentMajor) < radiusX * 1000 * currentMinor)) ||
												((startAngle < 180) && ( endAngle >= 180) && ( - (radiusY * tanStart * currentMajor) > radiusX * 1000 * currentMinor)) ||
												((startAngle < 180 - 90) && (endAngle < 180) && (endAngle >= 180 - 90) && (- (radiusY * tanEnd * currentMajor) < radiusX * 1000 * currentMinor)) ||
												((endAngle < 180 + 360) && (endAngle >= 90 + 360) && ( - (radiusY * tanEnd * currentMajor) < radiusX * 1000 * currentMinor)) ||
												((startAngle < 180 - 90) && (endAngle >= 180)) || (endAngle >= 180 + 360))
				{
					m_graphics.FillRectangle (m_brush, centerX - currentMajor, centerY - currentMinor, 1, 1);
				}
				// at the left of the vertical Y axis - mirror
				if (((startAngle < 270) && (endAngle < 270) && (startAngle >= 180) && (endAngle >= 180) && (radiusY * tanStart * currentMajor < radiusX * 1000 * currentMinor) && ( radiusY * tanEnd * currentMajor > radiusX * 1000 * currentMinor)) ||
												((startAngle < 270) && (endAngle >= 270) && (radiusY * tanStart * currentMajor < radiusX * 1000 * currentMinor)) ||
												((startAngle < 270 - 90) && (endAngle < 270) && (endAngle >= 270 - 90) && (( radiusY * tanEnd * currentMajor) > radiusX * 1000 * currentMinor)) ||
												((endAngle < 270 + 360) && (endAngle >= 180 + 360) && ( radiusY * tanEnd * currentMajor > radiusX * 1000 * currentMinor)) ||
												((startAngle < 270 - 90) && (endAngle >= 270)) || (endAngle >= 270 + 360))
				{
					m_graphics.FillRectangle (m_brush, centerX - currentMajor, centerY + currentMinor + (height & 1), 1, 1);
				}
				// at the rigth of the vertical Y axis - mirror
				if (((startAngle < 360) && (endAngle < 360) && (startAngle >= 270) && (endAngle >= 270) && ( - (radiusY * tanStart * currentMajor) > radiusX * 1000 * currentMinor) && ( - (radiusY * tanEnd * currentMajor) < radiusX * 1000 * currentMinor)) ||
												((startAngle < 360) && (endAngle >= 360) && (- (radiusY * tanStart * currentMajor) > radiusX * 1000 * currentMinor)) ||
												((startAngle < 360 - 90) && (endAngle < 360) && (endAngle >= 360 - 90) && (- (radiusY * tanEnd * currentMajor) < radiusX * 1000 * currentMinor)) ||
												((endAngle < 360 + 360) && (endAngle >= 270 + 360) && (- ( radiusY * tanEnd * currentMajor) < radiusX * 1000 * currentMinor)) ||
												((startAngle < 360 - 90) && (endAngle >= 360)) || (endAngle >= 360 + 360))
				{
					m_graphics.FillRectangle (m_brush, centerX + currentMajor + (width & 1), centerY + currentMinor + (height & 1), 1, 1);
				}
				
				currentMajor ++;
				
				otherError -= radiusY2 * currentMajor;
				while(otherError < 0)
				{
					currentMinor--;
					otherError += radiusX2 *currentMinor;
				}
			} while(radiusX2 * currentMinor > radiusY2 * currentMajor);
		}

		//------------------------------------------------------------------------------------------
		public override void drawChar (char character, int x, int y, int anchor)
		{
			// The 'as' cast gives null for a font of any other type, and font.measureWidth then
			// throws.
			DotNetFont font = m_font as DotNetFont;
			string sentence = new string (character, 1);
			// The baseline position is passed as well as width and height, so setAnchor can
			// resolve anchors that depend on the text's baseline.
			setAnchor (anchor, ref x, ref y, font.measureWidth (sentence), font.getHeight (), font.getBaselinePosition ());
			m_graphics.DrawString (sentence, font.m_systemFont, m_brush, x + m_translateX, y + m_translateY);
		}

		//------------------------------------------------------------------------------------------
		public override void drawChars (char[] data, int offset, int length, int x, int y, int anchor)
		{
			DotNetFont font = m_font as DotNetFont;
			string sentence = new string (data, offset, length);
			setAnchor (anchor, ref x, ref y, font.measureWidth (sentence), font.getHeight (), font.getBaselinePosition ());
			m_graphics.DrawString (sentence, font.m_systemFont, m_brush, x + m_translateX, y + m_translateY);
		}

		//------------------------------------------------------------------------------------------
		public override void drawImage (javax.microedition.lcdui.Image img, int x, int y, int anchor)
		{
			DotNetImage image = img as DotNetImage;
			// The image is always drawn whole at its natural size, with no scaling.
			int width = image.m_image.Width;
			int height = image.m_image.Height;
			setAnchor (anchor, ref x, ref y, width, height);
			m_graphics.DrawImage (image.m_image, new Rectangle (x + m_translateX, y + m_translateY, width, height), 0, 0, width, height, GraphicsUnit.Pixel, sm_colorKey);
		}
		
		//------------------------------------------------------------------------------------------
		public override void drawLine (int x1, int y1, int x2, int y2)
		{
			m_graphics.DrawLine (m_pen, x1 + m_translateX, y1 + m_translateY, x2 + m_translateX, y2 + m_translateY);
		}

		//------------------------------------------------------------------------------------------
		public override void drawRect (int x, int y, int width, int height)
		{
			m_graphics.DrawRectangle (m_pen, x + m_translateX, y + m_translateY, width, height);
		}

		//------------------------------------------------------------------------------------------
		public override void drawRegion (javax.microedition.lcdui.Image src, int x_src, int y_src, int width, int height, int transform, int x_dest, int y_dest, int anchor)
		{
			// Here the translation is added before setAnchor, while most other methods add it
			// after, so the anchor offset is applied to translated coordinates.
			x_dest += m_translateX;
			y_dest += m_translateY;
			Rectangle destinationRectangle;
			Bitmap bitmap;
			DotNetImage image = src as DotNetImage;
			switch (transform)
			{
				// Quarter-turn cases draw from the pre-rotated bitmap and swap width and height
				// for anchoring. GDI+ mirrors an image drawn into a rectangle with a negative
				// width or height, and the cases use that to produce the flips.
				case javax.microedition.lcdui.game.Sprite.TRANS_ROT90:
					bitmap = image.Rotated;
					setAnchor (anchor, ref x_dest, ref y_dest, height, width);
					destinationRectangle = new Rectangle (x_dest + height, y_dest, -height - 2, width);
					break;
				case javax.microedition.lcdui.game.Sprite.TRANS_ROT180:
					bitmap = image.m_image;
					setAnchor (anchor, ref x_dest, ref y_dest, width, height);
					destinationRectangle = new Rectangle (x_dest + width, y_dest + height, -width - 2, -height - 2);
					break;
				case javax.microedition.lcdui.game.Sprite.TRANS_ROT270:
					bitmap = image.Rotated;
					setAnchor (anchor, ref x_dest, ref y_dest, height, width);
					destinationRectangle = new Rectangle (x_dest, y_dest + width, height, -width - 2);
					break;
				case javax.microedition.lcdui.game.Sprite.TRANS_MIRROR:
					bitmap = image.m_image;
					setAnchor (anchor, ref x_dest, ref y_dest, width, height);
					destinationRectangle = new Rectangle (x_dest + width - 1, y_dest, - width - 2, height);
					break;
				case javax.microedition.lcdui.game.Sprite.TRANS_MIRROR_ROT180:
					bitmap = image.m_image;
					setAnchor (anchor, ref x_dest, ref y_dest, width, height);
					destinationRectangle = new Rectangle (x_dest, y_dest + height, width, - height - 2);
					break;
				case javax.microedition.lcdui.game.Sprite.TRANS_MIRROR_ROT90:
					bitmap = image.Rotated;
					setAnchor (anchor, ref x_dest, ref y_dest, height, width);
					destinationRectangle = new Rectangle (x_dest + height - 1, y_dest + width, - height -2, - width -2);
					break;
				case javax.microedition.lcdui.game.Sprite.TRANS_MIRROR_ROT270:
					bitmap = image.Rotated;
					setAnchor (anchor, ref x_dest, ref y_dest, height, width);
					destinationRectangle = new Rectangle (x_dest, y_dest, height, width);
					break;
				case javax.microedition.lcdui.game.Sprite.TRANS_NONE:
				// Any value that matches no known transform is drawn unchanged.
				default:
					bitmap = image.m_image;
					setAnchor (anchor, ref x_dest, ref y_dest, width, height);
					destinationRectangle = new Rectangle (x_dest, y_dest, width, height);
					break;
			}
			// The source rectangle is always (x_src, y_src, width, height), taken from whichever
			// bitmap the switch chose.
			m_graphics.DrawImage (bitmap, destinationRectangle, x_src, y_src, width, height, GraphicsUnit.Pixel, sm_colorKey);
		}

		//------------------------------------------------------------------------------------------
		public override void drawRGB (int[] rgbData, int offset, int scanlength, int x, int y, int width, int height, bool processAlpha)
		{
			x += m_translateX;
			y += m_translateY;
			// Rows and columns at negative coordinates are skipped by starting the loops at -y and
			// -x. The row loop returns and the column loop breaks at the buffer's far edges, so
			// SetPixel never goes out of range. Writes go straight into m_buffer, so the clip
			// region does not limit them.
			for (int i = y < 0 ? - y : 0; i < height; i++)
			{
				if (i + y >= m_buffer.Height)
					return;
				for (int j = x < 0 ? - x : 0; j < width; j++)
				{
					if (j + x >= m_buffer.Width)
						break;
					// rgbData must hold offset + (height-1)*scanlength + width entries, or the
					// read throws.
					int color = rgbData[offset + i * scanlength + j];
					// With processAlpha, a pixel whose alpha is 0 is skipped and any other alpha
					// is drawn fully opaque. Example: 0x80FF0000 is written as 0xFFFF0000. Without
					// processAlpha every pixel is written opaque.
					if ((! processAlpha) || ((color & 0xff000000) != 0))
						m_buffer.SetPixel (j + x, i + y, Color.FromArgb (color | unchecked((int) 0xff000000)));
				}
			}
		}

		//------------------------------------------------------------------------------------------
		public override void drawRoundRect (int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			x += m_translateX;
			y += m_translateY;
			
			// The four straight edges are inset by arcWidth and arcHeight at each end, and the
			// corner arcs below fill the gaps.
			m_graphics.DrawLine (m_pen, x + arcWidth, y, x + width - arcWidth, y);
			m_graphics.DrawLine (m_pen, x + arcWidth, y + height, x + width - arcWidth, y + height);
			m_graphics.DrawLine (m_pen, x, y + arcHeight, x, y + height - arcHeight);
			m_graphics.DrawLine (m_pen, x + width, y + arcHeight, x + width, y + height - arcHeight);
			
			int radiusX = arcWidth;
			int radiusY = arcHeight;
			int radiusX2 = arcWidth * arcWidth;
			int radiusY2 = arcHeight * arcHeight;
			// adjustedX, adjustedY, adjustedWidth and adjustedHeight are the coordinates of the
			// four corner-arc centres, not sizes.
			int adjustedX = x + arcWidth;
			int adjustedY = y + arcHeight;
			int adjustedWidth = x + width - arcWidth;
			int adjustedHeight = y + height - arcHeight;
			

			int currentMajor = radiusX;
			int currentMinor = 0;
			int error = radiusY2 * radiusX / 2;
			int otherError = 1;

			do
			{
				// Each point of the quarter-ellipse walk is plotted once in each of the four
				// corners, mirrored about that corner's centre.
				m_graphics.FillRectangle (m_brush, adjustedX - currentMajor, adjustedHeight + currentMinor, 1, 1);
				m_graphics.FillRectangle (m_brush, adjustedWidth + currentMajor, adjustedHeight + currentMinor, 1, 1);
				m_graphics.FillRectangle (m_brush, adjustedWidth + currentMajor, adjustedY - currentMinor, 1, 1);
				m_graphics.FillRectangle (m_brush, adjustedX - currentMajor, adjustedY - currentMinor, 1, 1);

				currentMinor ++;
				error -= radiusX2 * currentMinor;
				while(error < 0)
				{
					currentMajor--;
					error += radiusY2 *currentMajor;
				}
			} while(radiusY2 * currentMajor >= radiusX2 * currentMinor);
			
			currentMajor = 0;
			currentMinor = radiusY;
			error = 1;
			otherError = radiusX2 * radiusY / 2;
			
			do
			{
				m_graphics.FillRectangle (m_brush, adjustedX - currentMajor, adjustedHeight + currentMinor, 1, 1);
				m_graphics.FillRectangle (m_brush, adjustedWidth + currentMajor, adjustedHeight + currentMinor, 1, 1);
				m_graphics.FillRectangle (m_brush, adjustedWidth + currentMajor, adjustedY - currentMinor, 1, 1);
				m_graphics.FillRectangle (m_brush, adjustedX - currentMajor, adjustedY - currentMinor, 1, 1);

				currentMajor ++;
				
				otherError -= radiusY2 * currentMajor;
				while(otherError < 0)
				{
					currentMinor--;
					otherError += radiusX2 *currentMinor;
				}
			} while(radiusX2 * currentMinor > radiusY2 * currentMajor);
		}

		//------------------------------------------------------------------------------------------
		public override void drawString (java.lang.String str, int x, int y, int anchor)
		{
			DotNetFont font = m_font as DotNetFont;
			setAnchor (anchor, ref x, ref y, font.stringWidth(str), font.getHeight (), font.getBaselinePosition ());
			// The width comes from stringWidth on the Java string, while the drawn text is its
			// underlying .NET string.
			m_graphics.DrawString (str.m_string, font.m_systemFont, m_brush, x + m_translateX, y + m_translateY);
		}

		//------------------------------------------------------------------------------------------
		public override void drawSubstring (java.lang.String str, int offset, int len, int x, int y, int anchor)
		{
			DotNetFont font = m_font as DotNetFont;
			// Substring throws if offset+len runs past the end of the string.
			string substring = str.m_string.Substring(offset, len);
			setAnchor (anchor, ref x, ref y, font.measureWidth (substring), font.getHeight (), font.getBaselinePosition ());
			m_graphics.DrawString (substring, font.m_systemFont, m_brush, x + m_translateX, y + m_translateY);
		}

		//------------------------------------------------------------------------------------------
		public override void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			// Same shortcuts as drawArc: a full sweep becomes a filled ellipse, and a box narrower
			// than 2 pixels is filled.
			if (arcAngle >= 360)
			{
				m_graphics.FillEllipse(m_brush, x + m_translateX, y + m_translateY, width, height);
				return;
			}
			if ((width < 2) || (height < 2))
			{
				fillRect(x, y, width, height);
				return;
			}
			
			int radiusX = width / 2;
			int radiusY = height / 2;
			int radiusX2 = width * width / 4;
			int radiusY2 = height * height / 4;
			
			int centerX = x + radiusX + m_translateX;
			int centerY = y + radiusY + m_translateY;
			
			if (arcAngle < 0)
			{
				startAngle += arcAngle;
				arcAngle = - arcAngle;
			}
			
			// Angles are moved to a clockwise frame measured from the vertical axis: start becomes
			// 90-start and end becomes start-arc, both in 0..359. Example: start 30, arc 45 gives
			// 60 and 15. Start 0, arc 90 gives 90 and 0.
			startAngle = (((90 - startAngle) % 360) + 360) % 360;
			int endAngle = (((startAngle - arcAngle) % 360) + 360) % 360;
			// math.Tan function works in radians.
			// We represent 1.0 by 1000, so 879 means that the minor axis is 0.879 of the major
			int tanStart = (int) (1000 * System.Math.Tan ((startAngle + 0) * Math.PI / 180));
			int tanEnd = (int) (1000 * System.Math.Tan ((endAngle + 0) * Math.PI / 180));
			
			// Initial point is at the rigth end of the alt
			int currentMajor = radiusX;
			int currentMinor = 0;
			int error = radiusY2 * radiusX / 2;
			
			do
			{
				int x1, x2;
				// x3 and x4 are the ellipse's left and right edges on the current row, and every
				// span below is cut to fit between them.
				int x3 = centerX - currentMajor;
				int x4 = centerX + currentMajor + (width & 1);
				// both limits are in the second of third square
				if ((startAngle >= 90) && (startAngle <= 180 + 90) && (endAngle >= 90) && (endAngle <= 180 + 90) && ((startAngle < endAngle)))
				{
					// When both rays lie in the lower half of this frame, the whole upper row lies
					// inside the sweep and is filled edge to edge.
					m_graphics.FillRectangle (m_brush, x3, centerY - currentMinor, x4 - x3, 1);
				}
				else
				{
					x1 = centerX + tanStart * currentMinor / 1000;
					x2 = centerX + tanEnd * currentMinor / 1000;
					
					// START INSIDE FIRST, END IN FIRST
					if ((Math.Min (x1, x4) > Math.Max(x2, x3)) && ((startAngle < 90) || (startAngle > 270)) && ((endAngle < 90) || (endAngle > 270)))
						m_graphics.FillRectangle(m_brush, Math.Max(x2, x3), centerY - currentMinor, Math.Min(x1, x4) - Math.Max(x2, x3), 1);
					else
					{
						// START OUTSIDE FIRST, END IN FIRST
						if ((Math.Min(x1, x4) >= x3) && (((startAngle < 90) && (endAngle <= 270) && (endAngle > startAngle)) || ((startAngle > 270) && (startAngle < endAngle)) || ((startAngle > 270) && (endAngle <= 270))))
							m_graphics.FillRectangle(m_brush, x3, centerY - currentMinor, Math.Min(x1, x4) - x3, 1);
						// END OUTSIDE FIRST, START in FIRST
						if ((Math.Max(x3, x2) <= x4) && (((startAngle >= 90) && (endAngle < 90)) || ((startAngle >= 90) && (endAngle > 270) && (startAngle < endAngle)) || ((startAngle < 90) && (endAngle < 90) && (endAngle > startAngle))))
							m_graphics.FillRectangle(m_brush, Math.Max(x3, x2), centerY - currentMinor, x4 - Math.Max(x3, x2), 1);
					}
				}
				
				// For the lower row the ray crossings are mirrored about the centre line before
				// the spans are chosen.
				x1 = centerX - tanStart * currentMinor / 1000;
				x2 = centerX - tanEnd * currentMinor / 1000;
				
				//BOTH OUTSIDE FIRST
				if (((startAngle <= 90) || (startAngle >= 270)) &&
					((endAngle <= 90) || (endAngle >= 270)) &&
					((startAngle < endAngle) && ((startAngle > 90) || (endAngle < 270))) ||
					((endAngle <= 90) && (startAngle >= 270)))
					m_graphics.FillRectangle(m_brush, x3, centerY + currentMinor, x4 - x3, 1);
				// START INSIDE SECON, END IN SECOND
				else if ((Math.Min(x2, x4) > Math.Max(x1, x3)) && (startAngle > 90) && (startAngle < 270) && (endAngle > 90) && (endAngle < 270))
					m_graphics.FillRectangle (m_brush, Math.Max(x1, x3), centerY + currentMinor, Math.Min(x2, x4) - Math.Max(x1, x3), 1);
				// END INSIDE SECOND, START IN SECOND
				else
				{
					if ((Math.Max(x1, x3) < x4) && (startAngle > 90) && (startAngle < 270) && ((endAngle <= 90) || (endAngle > startAngle)))
						m_graphics.FillRectangle(m_brush, Math.Max(x1, x3), centerY + currentMinor, x4 - Math.Max(x1, x3), 1);
					if ((Math.Min (x2, x4) > x3) && (endAngle > 90) && (endAngle < 270) && ((startAngle < endAngle) || (startAngle >= 270)))
						m_graphics.FillRectangle(m_brush, x3, centerY + currentMinor, Math.Min(x2, x4) - x3, 1);
				}
				
				currentMinor ++;
				
				// Move to the next pixel
				error -= radiusX2 * currentMinor;
				while(error < 0)
				{
					currentMajor--;
					error += radiusY2 *currentMajor;
				}
			} while(currentMinor <= radiusY);
		}
		
		//------------------------------------------------------------------------------------------
		public override void fillRect (int x, int y, int width, int height)
		{
			m_graphics.FillRectangle (m_brush, x + m_translateX, y + m_translateY, width, height);
		}

		//------------------------------------------------------------------------------------------
		public override void fillRoundRect (int x, int y, int width, int height, int arcWidth, int arcHeight)
		{
			x += m_translateX;
			y +=m_translateY;
			
			int radiusX = arcWidth;
			int radiusY = arcHeight;
			int radiusX2 = arcWidth * arcWidth;
			int radiusY2 = arcHeight * arcHeight;
			int currentMajor = arcWidth;
			int currentMinor = 0;
			int error = radiusY2 * radiusX / 2;
			
			do
			{
				// Each pass fills one row of the top cap and one of the bottom cap. The span is
				// width - 2*arcWidth + 2*currentMajor, so it is the full width at currentMinor 0
				// and narrows as the corner curves in.
				m_graphics.FillRectangle(m_brush, x + arcWidth - currentMajor, y + arcHeight - currentMinor, width - 2 * arcWidth  + 2 * currentMajor, 1);
				m_graphics.FillRectangle(m_brush, x + arcWidth - currentMajor, y + height - arcHeight + currentMinor, width - 2 * arcWidth  + 2 * currentMajor, 1);

				currentMinor ++;
				
				error -= radiusX2 * currentMinor;
				while(error < 0)
				{
					currentMajor--;
					error += radiusY2 * currentMajor;
				}
			} while(currentMinor < radiusY);
			
			m_graphics.FillRectangle(m_brush, x, y + arcHeight, width, height - 2 * arcHeight);
		}

		//------------------------------------------------------------------------------------------
		public override void fillTriangle (int x1, int y1, int x2, int y2, int x3, int y3)
		{
			Point[] points = { new Point (x1 + m_translateX, y1 + m_translateY), new Point (x2 + m_translateX, y2 + m_translateY), new Point (x3 + m_translateX, y3 + m_translateY) };
			// GDI+ fills the polygon with its default fill mode. Coordinates are translated like
			// every other shape.
			m_graphics.FillPolygon (m_brush, points);
		}

		//------------------------------------------------------------------------------------------
		public override int getBlueComponent ()
		{
			// The pen and brush always share one colour, so reading from the pen reflects the last
			// setColor.
			return m_pen.Color.B;
		}

		//------------------------------------------------------------------------------------------
		public override int getClipHeight ()
		{
			// An infinite clip means none has been set, so the whole buffer size is reported.
			if (m_graphics.Clip.IsInfinite (m_graphics))
				return m_buffer.Height;
			return (int) m_graphics.ClipBounds.Height;
		}

		//------------------------------------------------------------------------------------------
		public override int getClipWidth ()
		{
			if (m_graphics.Clip.IsInfinite (m_graphics))
				return m_buffer.Width;
			return (int) m_graphics.ClipBounds.Width;
		}

		//------------------------------------------------------------------------------------------
		public override int getClipX ()
		{
			// Clip coordinates are given back in the caller's translated space by subtracting the
			// offset. With no clip, the buffer origin is reported as -translate.
			if (m_graphics.Clip.IsInfinite (m_graphics))
				return - m_translateX;
			// ClipBounds is a float rectangle, and the cast truncates it.
			return (int) m_graphics.ClipBounds.X - m_translateX;
		}

		//------------------------------------------------------------------------------------------
		public override int getClipY ()
		{
			if (m_graphics.Clip.IsInfinite (m_graphics))
				return - m_translateY;
			return (int) m_graphics.ClipBounds.Y - m_translateY;
		}

		//------------------------------------------------------------------------------------------
		public override int getColor ()
		{
			// The alpha byte is masked off, so the result is a plain 0xRRGGBB value.
			return m_pen.Color.ToArgb () & 0x00FFFFFF;
		}

		//------------------------------------------------------------------------------------------
		public override int getDisplayColor (int color)
		{
			// The only change made is dropping the top byte. Colours are not reduced to a smaller
			// palette.
			return color & 0x00FFFFFF;
		}

		//------------------------------------------------------------------------------------------
		public override int getGreenComponent ()
		{
			return m_pen.Color.G;
		}
	
		//------------------------------------------------------------------------------------------
		public override int getRedComponent ()
		{
			return m_pen.Color.R;
		}
		
		//------------------------------------------------------------------------------------------
		public override void setClip (int x, int y, int width, int height)
		{
			// Replaces any earlier clip rather than intersecting with it as clipRect does.
			m_graphics.Clip = new Region (new Rectangle (x + m_translateX, y + m_translateY, width, height));
		}

		//------------------------------------------------------------------------------------------
		public override void setColor (int RGB)
		{
			// The OR forces alpha to 0xFF whatever the caller's top byte holds, so every drawing
			// colour is opaque.
			Color color = Color.FromArgb (unchecked((int) 0xff000000) | RGB);
			m_brush.Color = color;
			m_pen.Color = color;
		}
		
		//------------------------------------------------------------------------------------------
		internal override void Dispose ()
		{
			// Only the Graphics object is disposed here. The buffer, pen and brush are left as
			// they are.
			m_graphics.Dispose ();
		}
		
		//------------------------------------------------------------------------------------------
		internal override void resetClip ()
		{
			// The clip is reset to the whole buffer in untranslated coordinates.
			m_graphics.Clip = new Region (new Rectangle (0, 0, m_buffer.Width, m_buffer.Height));
		}
		
		#region Private fields.
		/// <summary>
		/// The target of every shape, text and image call.
		/// </summary>
		private System.Drawing.Graphics m_graphics;
		
		/// <summary>
		/// Read and written directly by copyArea and drawRGB. Its size is also the fallback for the
		/// clip queries and resetClip.
		/// </summary>
		private System.Drawing.Bitmap m_buffer;

		private System.Drawing.SolidBrush m_brush;
		
		private System.Drawing.Pen m_pen;
		#endregion
		
		//------------------------------------------------------------------------------------------
		internal DotNetGraphics (System.Drawing.Graphics graphics, System.Drawing.Bitmap buffer)
		{
			// Only the first constructor call creates the shared key, and later instances reuse
			// it.
			if (sm_colorKey == null)
			{
				sm_colorKey = new ImageAttributes ();
				sm_colorKey.SetColorKey (Color.White, Color.White);
			}
			m_graphics = graphics;
			m_buffer = buffer;
			
			m_brush = new System.Drawing.SolidBrush (System.Drawing.Color.Black);
			m_pen = new System.Drawing.Pen (System.Drawing.Color.Black);
			
			// Called last, once the graphics target, buffer, brush and pen are all set.
			reset ();
			
		}
	}
}
