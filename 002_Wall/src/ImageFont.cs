/*
 * Draws and measures text either from a bitmap font sheet described by a binary data stream, or
 * from a platform Font with an optional one-pixel outline. The constructor picks the mode: with
 * graphical fonts enabled and an image given, it reads per-character metrics into parallel arrays
 * and indexes them by character through a small open-addressing hash table; otherwise it keeps the
 * system font and its colours. Every measuring and drawing method repeats the same mode test, so a
 * font stays in the mode it was built in. Graphical drawing turns the anchor into a left/baseline
 * pen position and copies one image region per glyph.
 */
using System;
using java.io;
using javax.microedition.lcdui;
using javax.microedition.lcdui.game;

public class ImageFont
{
	// Constants

	public const int  BORDER_DISABLED = -1;
	/// <summary>
	/// Returned by hashTableGet when probing reaches an empty slot or has visited every slot
	/// without a match.
	/// </summary>
	private const int CHARACTER_NOT_FOUND = -1;
	private const int SYSTEM_FONT_BORDER_WIDTH	= 1;

	// Data members

	// Graphical fonts
    private Image mFontImage = null;

	// Standard fonts
    private Font  mSystemFont       = null;
    private int   mSystemFontColor;
    private int   mSystemFontBorderColor;
	private bool  mEnableSystemBorders; // avoids calculations when borders are off

	// Common
    private int mCharacterSpacing;
    private int mFontAscent;
    private int mFontDescent;

    /// <summary>
    /// Parallel arrays, indexed by the value stored in the hash table; X is kept as a signed byte
    /// but read back as 0..255 when drawing.
    /// </summary>
    private sbyte[] mCharacterXs;
    private short[] mCharacterYs;
    private sbyte[] mCharacterWidths;
    private sbyte[] mCharacterHeights;
    private sbyte[] mCharacterAscents;

    /// <summary>
    /// Each slot packs the character in the upper 16 bits and its array index in the lower 16; a
    /// slot holding 0 counts as empty.
    /// </summary>
    private int[] mHashTableEntries;

    public ImageFont(Image fontImage, DataInputStream dis, Font systemFont, int systemFontColor, int systemFontBorderColor)
    {
        if (Statics.USE_GRAPHICAL_FONT && fontImage != null)
        {
            mFontImage = fontImage;

            // Stream header: character count as a short, then spacing, ascent and descent as
            // single bytes.
            int numCharacters = dis.readShort();
            mCharacterSpacing = dis.readByte();
            mFontAscent = dis.readByte();
            mFontDescent = dis.readByte();

            // Smallest power of two that is at least count*4/3, keeping the table no more than
            // about three quarters full and letting lookups wrap with a Length-1 mask; for 90
            // characters, 90*4/3 = 120, so size ends at 128.
            int size = 1;
            while (size < numCharacters * 4 / 3)
            {
                size <<= 1;
            }
            hashTableCreate(size);

            mCharacterXs = (sbyte[])java.lang.TransXUtils.allocateArray(typeof(sbyte), numCharacters);
            mCharacterYs = (short[])java.lang.TransXUtils.allocateArray(typeof(short), numCharacters);
            mCharacterWidths = (sbyte[])java.lang.TransXUtils.allocateArray(typeof(sbyte), numCharacters);
            mCharacterHeights = (sbyte[])java.lang.TransXUtils.allocateArray(typeof(sbyte), numCharacters);
            mCharacterAscents = (sbyte[])java.lang.TransXUtils.allocateArray(typeof(sbyte), numCharacters);
            // The rest of the stream is runs: an unsigned byte count and a start character, then
            // that many glyph records for consecutive characters. numCharacters counts down and
            // doubles as the next index, so arrays fill from the end: with 95 left, a run of 3
            // from 'A' fills indices 94, 93 and 92 for 'A', 'B' and 'C'.
            while (numCharacters > 0)
            {
                int count = dis.read();
                char from = dis.readChar();
                while (count-- > 0)
                {
                    numCharacters--;
                    // Each glyph record is x byte, y short, then width, height and ascent bytes,
                    // in that order.
                    mCharacterXs[numCharacters] = dis.readByte();
                    mCharacterYs[numCharacters] = dis.readShort();
                    mCharacterWidths[numCharacters] = dis.readByte();
                    mCharacterHeights[numCharacters] = dis.readByte();
                    mCharacterAscents[numCharacters] = dis.readByte();
                    hashTablePut(from, (short)numCharacters);
                    from++;
                }
            }
        }
        else
        {
            if (Debugger.ASSERT_ON)
				Debugger.doAssert(systemFont != null, "System font must be provided in case the graphical one is not present");
            mSystemFont = systemFont;
            mSystemFontColor = systemFontColor;
            mSystemFontBorderColor = systemFontBorderColor;
			// Passing BORDER_DISABLED as the border colour turns the outline off for every later
			// measure and draw.
			mEnableSystemBorders = (systemFontBorderColor != BORDER_DISABLED);
        }
    }

    // Methods for the common interface

    private int getCharIndex(char character)
    {
        int result = hashTableGet(character);

        // An unknown character is measured and drawn with the space glyph's index.
        if (result == CHARACTER_NOT_FOUND)
        {
            if (Debugger.DEBUG)
                Debugger.doAssert(false, "Character '" + character + "' (" + ((int)character) + ") not found");

            result = hashTableGet(' ');
        }

        return result;
    }

    // MIDP LCD-UI Font mimic implementation

    public virtual int stringWidth(java.lang.String text)
    {
        if (Statics.USE_GRAPHICAL_FONT && mFontImage != null)
        {
            int result = 0;

            // Sums glyph width plus spacing per character. With negative spacing one spacing is
            // added back, so widths 5 and 6 with spacing -1 give 4 + 5 = 9, then 10. Positive
            // spacing keeps the trailing gap: spacing 1 gives 13.
            for (int i = 0; i < text.length(); i++)
            {
                char c = text.charAt(i);
                int index = getCharIndex(c);
                result += mCharacterWidths[index] + mCharacterSpacing;
            }

            if (mCharacterSpacing < 0)
                result -= mCharacterSpacing;

            return result;
        }
        else
        {
            // Two extra pixels cover the one-pixel outline on the left and right.
            return mSystemFont.stringWidth(text) + (mEnableSystemBorders ? 2 : 0);
        }
    }

    public virtual int charWidth(char character)
    {
        if (Statics.USE_GRAPHICAL_FONT && mFontImage != null)
        {
            int index = getCharIndex(character);
            return mCharacterWidths[index] + mCharacterSpacing;
        }
        else
        {
            // Returns the platform width alone, without the outline padding that stringWidth adds.
            return mSystemFont.charWidth(character);
        }
    }

    public virtual int getEmptyStringWidth()
    {
        if (Statics.USE_GRAPHICAL_FONT && mFontImage != null)
        {
            return 0;
        }
        else
        {
            // Matches the padding that stringWidth adds to any string, so measuring an empty
            // string still accounts for the outline.
            if (mEnableSystemBorders == false)
            {
                return 0;
            }

            return 2 * SYSTEM_FONT_BORDER_WIDTH;
        }
    }

    public virtual int getHeight()
    {
        if (Statics.USE_GRAPHICAL_FONT && mFontImage != null)
        {
            return mFontAscent + mFontDescent;
        }
        else
        {
            // Two extra pixels cover the outline above and below.
            return mSystemFont.getHeight() + (mEnableSystemBorders ? 2 : 0);
        }
    }

    public virtual void drawString(Graphics g, java.lang.String text, int x, int y, int anchor)
    {
        if (Statics.USE_GRAPHICAL_FONT && mFontImage != null)
        {
            // Moves x to the left edge: half the width back for HCENTER, the full width for RIGHT.
            if ((anchor & Graphics.HCENTER) != 0)
            {
                x -= stringWidth(text) >> 1;
            }
            else if ((anchor & Graphics.RIGHT) != 0)
            {
                x -= stringWidth(text);
            }

            // Moves y to the baseline: TOP goes down by the ascent, BOTTOM up by the descent;
            // BASELINE leaves y as is. Each glyph's top is then drawn at y minus its own ascent.
            if ((anchor & Graphics.TOP) != 0)
            {
                y += mFontAscent;
            }
            else if ((anchor & Graphics.BOTTOM) != 0)
            {
                y -= mFontDescent;
            }

            // VCENTER draws nothing, even though x and y were already adjusted above.
            if ((anchor & Graphics.VCENTER) != 0)
            {
                if (Debugger.DEBUG)
                    Debugger.doAssert(false, "Graphics.VCENTER is not a valid anchor point when drawing strings. Consider using Graphics.BASELINE instead.");
                return;
            }

            // Draw it using a region of the key font image
            for (int i = 0; i < text.length(); i++)
            {
                char c = text.charAt(i);
                int index = getCharIndex(c);
                int charWidth = mCharacterWidths[index];
                // Spaces only advance the pen and are never copied from the sheet.
                if (c != ' ') // white space
                {
                    int charAscent = mCharacterAscents[index];
                    int charHeight = mCharacterHeights[index];
                    // The 0xff mask recovers sheet columns 128 to 255 from the signed byte, so a
                    // stored -56 becomes column 200.
                    g.drawRegion(mFontImage, ((int)(sbyte)mCharacterXs[index]) & 0xff, (int)mCharacterYs[index], charWidth, charHeight, Sprite.TRANS_NONE, x, y - charAscent, Graphics.LEFT | Graphics.TOP);
                }
                x += charWidth + mCharacterSpacing;
            }
        }
        else
        {
            g.setFont(mSystemFont);
            int oldColor = g.getColor();

            // The anchor point is pulled one border width inward from a LEFT, RIGHT, TOP or BOTTOM
            // edge so the outline stays inside the padded size. The text is then drawn four times
            // in the border colour, one pixel up, left, right and down, and the fill colour goes
            // on top. The caller's colour is restored afterwards.
            if (mEnableSystemBorders)
            {
                if ((anchor & Graphics.LEFT) != 0)
                {
                    x += SYSTEM_FONT_BORDER_WIDTH;
                }
                else if ((anchor & Graphics.RIGHT) != 0)
                {
                    x -= SYSTEM_FONT_BORDER_WIDTH;
                }

                if ((anchor & Graphics.TOP) != 0)
                {
                    y += SYSTEM_FONT_BORDER_WIDTH;
                }
                else if ((anchor & Graphics.BOTTOM) != 0)
                {
                    y -= SYSTEM_FONT_BORDER_WIDTH;
                }

                g.setColor(mSystemFontBorderColor);
                g.drawString(text, x, y - SYSTEM_FONT_BORDER_WIDTH, anchor);
                g.drawString(text, x - SYSTEM_FONT_BORDER_WIDTH, y, anchor);
                g.drawString(text, x + SYSTEM_FONT_BORDER_WIDTH, y, anchor);
                g.drawString(text, x, y + SYSTEM_FONT_BORDER_WIDTH, anchor);
            }
            g.setColor(mSystemFontColor);
            g.drawString(text, x, y, anchor);

            g.setColor(oldColor);
        }
    }

    public virtual void drawChar(Graphics g, char character, int x, int y, int anchor)
    {
        if (Statics.USE_GRAPHICAL_FONT && mFontImage != null)
        {
            if ((anchor & Graphics.HCENTER) != 0)
            {
                // charWidth includes the spacing, so centring and right alignment here count the
                // gap after the glyph too.
                x -= charWidth(character) >> 1;
            }
            else if ((anchor & Graphics.RIGHT) != 0)
            {
                x -= charWidth(character);
            }

            if ((anchor & Graphics.TOP) != 0)
            {
                y += mFontAscent;
            }
            else if ((anchor & Graphics.BOTTOM) != 0)
            {
                y -= mFontDescent;
            }

            if ((anchor & Graphics.VCENTER) != 0)
            {
                if (Debugger.DEBUG)
                    Debugger.doAssert(false, "Graphics.VCENTER is not a valid anchor point when drawing strings. Consider using Graphics.BASELINE instead.");
                return;
            }

            // Draw it using a region of the key font image
            int index = getCharIndex(character);
            int width = mCharacterWidths[index];
            if (character != ' ') // white space
            {
                int charAscent = mCharacterAscents[index];
                int charHeight = mCharacterHeights[index];
                g.drawRegion(mFontImage, ((int)(sbyte)mCharacterXs[index]) & 0xff, (int)mCharacterYs[index], width, charHeight, Sprite.TRANS_NONE, x, y - charAscent, Graphics.LEFT | Graphics.TOP);
            }
        }
        else
        {
            g.setFont(mSystemFont);
            int oldColor = g.getColor();

            // Same inward offset and four-way outline as drawString, applied to a single
            // character.
            if (mEnableSystemBorders)
            {
                if ((anchor & Graphics.LEFT) != 0)
                {
                    x += SYSTEM_FONT_BORDER_WIDTH;
                }
                else if ((anchor & Graphics.RIGHT) != 0)
                {
                    x -= SYSTEM_FONT_BORDER_WIDTH;
                }

                if ((anchor & Graphics.TOP) != 0)
                {
                    y += SYSTEM_FONT_BORDER_WIDTH;
                }
                else if ((anchor & Graphics.BOTTOM) != 0)
                {
                    y -= SYSTEM_FONT_BORDER_WIDTH;
                }

                g.setColor(mSystemFontBorderColor);
                g.drawChar(character, x, y - SYSTEM_FONT_BORDER_WIDTH, anchor);
                g.drawChar(character, x - SYSTEM_FONT_BORDER_WIDTH, y, anchor);
                g.drawChar(character, x + SYSTEM_FONT_BORDER_WIDTH, y, anchor);
                g.drawChar(character, x, y + SYSTEM_FONT_BORDER_WIDTH, anchor);
            }
            g.setColor(mSystemFontColor);
            g.drawChar(character, x, y, anchor);

            g.setColor(oldColor);
        }
    }

    // Hashtable methods

    private void hashTableCreate(int size)
    {
        mHashTableEntries = (int[])java.lang.TransXUtils.allocateArray(typeof(int), size);
    }

    private void hashTablePut(char key, short value)
    {
        int hashCode = hashTableHashCode(key);

        // Linear probing: starts at the masked hash and steps one slot at a time until it finds an
        // empty one. Duplicates are not checked, so a second put of the same character adds
        // another entry, and gets return the first one found. If every slot is taken, the key is
        // not stored.
        for (int i = 0; i < mHashTableEntries.Length; i++)
        {
            int entry = mHashTableEntries[hashCode & (mHashTableEntries.Length - 1)];
            if (entry == 0)
            {
                // For 'A' (65) at index 7, the entry is 0x00410007.
                mHashTableEntries[hashCode & (mHashTableEntries.Length - 1)] = (key << 16) | (value & (char)(0xffff));
                break;
            }
            hashCode++;
        }
    }

    private int hashTableGet(char key)
    {
        int hashCode = hashTableHashCode(key);

        // Follows the same probe sequence as hashTablePut and stops at the first empty slot, since
        // put fills slots in probe order.
        for (int i = 0; i < mHashTableEntries.Length; i++)
        {
            int entry = mHashTableEntries[hashCode & (mHashTableEntries.Length - 1)];
            if (entry == 0)
                break;
            // The unsigned shift keeps the upper half free of sign extension before it is compared
            // with the key.
            if (((int)(((uint)entry) >> 16)) == key)
                return entry & (char)0xffff;
            hashCode++;
        }

        return CHARACTER_NOT_FOUND;
    }

    private int hashTableHashCode(char key)
    {
        // The product may overflow and wrap, but only the bits under the mask are used. For 'A':
        // (65+4660)*(65+17185) = 81,506,250, which masked with 127 lands in slot 74.
        return (key + 0x1234) * (key + 0x4321);
    }
}
