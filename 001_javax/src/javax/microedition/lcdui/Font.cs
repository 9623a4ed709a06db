/*
 * Defines the abstract MIDP font. Face, style and size constants occupy separate bit ranges, so
 * one int holds all three and masks recover each. getFont combines the three values into a cache
 * key and asks the active backend to create a concrete font the first time a key is seen,
 * returning that same instance afterwards. Subclasses supply measurement and disposal.
 */
using System;
using System.Collections;
using com.welbetix.blue;
using com.welbetix.win32;
using java.lang;
namespace javax.microedition.lcdui
{

    public abstract class Font : java.lang.Object, System.IDisposable
    {
        public const int FACE_MONOSPACE = 32;
        public const int FACE_PROPORTIONAL = 64;
        public const int FACE_SYSTEM = 0;
        public const int SIZE_MEDIUM = 0;
        public const int SIZE_SMALL = 8;
        public const int SIZE_LARGE = 16;
        public const int STYLE_PLAIN = 0;
        public const int STYLE_BOLD = 1;
        public const int STYLE_ITALIC = 2;
        public const int STYLE_UNDERLINED = 4;
        public const int FONT_STATIC_TEXT = 0;
        public const int FONT_INPUT_TEXT = 1;

        /// <summary>
        /// The masks are disjoint: face uses bits 5-6, size bits 3-4 and style bits 0-2, so OR-ing
        /// them loses nothing.
        /// </summary>
        private const int FACE_MASK = FACE_MONOSPACE | FACE_PROPORTIONAL; // 0x0060
        private const int STYLE_MASK = STYLE_BOLD | STYLE_ITALIC | STYLE_UNDERLINED; // 0x0007
        private const int SIZE_MASK = SIZE_SMALL | SIZE_LARGE; // 0x0018

        #region Static Fields

        /// <summary>
        /// The cache is created on first use in getFont; cached fonts are never removed or disposed
        /// here.
        /// </summary>
        private static Hashtable sm_fontCache;

        #endregion

        #region Fields

        private int m_style;

        #endregion

        public abstract int charsWidth(char[] ch, int offset, int length);
        public abstract int charWidth(char ch);
        public abstract int getBaselinePosition();
        public abstract int getHeight();
        public abstract int stringWidth(java.lang.String str);
        public abstract int substringWidth(java.lang.String str, int offset, int len);

        public abstract void Dispose();

        public static Font getDefaultFont()
        {
            return getFont(FACE_SYSTEM, STYLE_PLAIN, SIZE_MEDIUM);
        }

        public static Font getFont(int fontSpecifier)
        {
            switch (fontSpecifier)
            {
                // Static text uses the bold system font; input text and any other value use the
                // plain medium system font, the same as the default.
                case FONT_STATIC_TEXT:
                    return getFont(FACE_SYSTEM, STYLE_BOLD, SIZE_MEDIUM);
                case FONT_INPUT_TEXT:
                    return getFont(FACE_SYSTEM, STYLE_PLAIN, SIZE_MEDIUM);
                default:
                    return getDefaultFont();
            }
        }

        public static Font getFont(int face, int style, int size)
        {
            if (sm_fontCache == null)
            {
                sm_fontCache = new Hashtable();
            }

            // Since the bit ranges do not overlap, the OR is unique per combination; monospace
            // (32), bold (1) and large (16) give key 49.
            int hash = face | style | size;
            if (!sm_fontCache.ContainsKey(hash))
            {
                sm_fontCache.Add(hash, MIDP.Backend.createFont(face, style, size));
            }
            return (Font)sm_fontCache[hash];
        }

        #region Accessors

        /// <summary>
        /// System face and medium size are zero, so they read back as 0 here.
        /// </summary>
        public int getFace()
        {
            return m_style & FACE_MASK;
        }

        public int getSize()
        {
            return m_style & SIZE_MASK;
        }

        public int getStyle()
        {
            return m_style & STYLE_MASK;
        }

        #endregion

        #region Methods

        public bool isBold()
        {
            return (m_style & STYLE_BOLD) == STYLE_BOLD;
        }

        public bool isItalic()
        {
            return (m_style & STYLE_ITALIC) == STYLE_ITALIC;
        }

        public bool isPlain()
        {
            // Plain means no style bit is set, so an underlined-only font is not plain.
            return (m_style & STYLE_MASK) == STYLE_PLAIN;
        }

        public bool isUnderlined()
        {
            return (m_style & STYLE_UNDERLINED) == STYLE_UNDERLINED;
        }

        #endregion


        internal Font(int face, int style, int size)
        {
            // This stores the same combined value getFont uses as its cache key.
            m_style = face | style | size;
        }
    }


}
