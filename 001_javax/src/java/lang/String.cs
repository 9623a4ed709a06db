/*
 * Wraps a .NET string in m_string and maps the Java String API onto .NET string methods. Byte
 * constructors and getBytes pick an encoder through getEncoding by name, defaulting to UTF-8.
 * Conversion and + operators let .NET strings, numbers and objects mix with String values, and
 * every + builds a new String through concat.
 */
using System;
using System.Text;
using com.welbetix.blue;

namespace java.lang
{
	public class String : Object
	{
		/// <summary>
		/// Serves both as the default encoding name and as a case label in getEncoding.
		/// </summary>
		internal const string ENC_DEFAULT = "UTF-8";

		internal string m_string;

		public String()
		{
			this.m_string = "";
		}

		public String(sbyte[] bytes) : this(bytes, ENC_DEFAULT)
		{
		}

		public String(sbyte[] bytes, int off, int len) : this(bytes, off, len, ENC_DEFAULT)
		{
		}

		public String(sbyte[] bytes, int off, int len, String enc)
		{
			Encoding _encoding = getEncoding((string)enc);
			Decoder _decoder = _encoding.GetDecoder();
			// The decoder is asked for the char count of the slice first, so the output array has
			// the exact size before decoding.
			char[] _chars = new char[_decoder.GetCharCount(Util.convertBytes(bytes), off, len)];
			_decoder.GetChars(Util.convertBytes(bytes), off, len, _chars, 0);
			m_string = new string(_chars);
		}
		
		/// <summary>
		/// A null encoding name falls back to UTF-8.
		/// </summary>
		public String(sbyte[] bytes, String enc) : this(bytes, 0, bytes.Length, enc ?? ENC_DEFAULT)
		{
		}

		public String(char[] value)
		{
			m_string = new string(value);
		}

		public String(char[] value, int offset, int count)
		{
			m_string = new string(value, offset, count);
		}

		public String(String value)
		{
			this.m_string = value.m_string;
		}
		
		public String(string value)
		{
			this.m_string = value;
		}
		
		public String(StringBuffer buffer)
		{
		}

		public char charAt(int index)
		{
			return m_string[index];
		}

		/// <summary>
		/// Ordinal comparison of UTF-16 code units, so "a" against "B" is positive because 97 &gt;
		/// 66.
		/// </summary>
		public int compareTo(String anotherString)
		{
			return string.CompareOrdinal(m_string, anotherString.m_string);
		}

		public String concat(String str)
		{
			// A null argument appends the text "null", so "ab".concat(null) gives "abnull".
			return new String(m_string + ((str != null)? str.m_string : "null"));
		}

		public bool endsWith(String suffix)
		{
			return m_string.EndsWith(suffix.m_string);
		}
		
		public override bool equals(object anObject)
		{
			// Only another String can be equal, and the comparison is ordinal and case-sensitive.
			if( anObject is String )
			{
				String str = (String)anObject;
				return m_string.Equals(str.m_string);
			}
			return false;
		}

		public bool equalsIgnoreCase(String anotherString)
		{
			// Both sides are upper-cased with the current culture before they are compared.
			return string.Equals(m_string.ToUpper(), anotherString.m_string.ToUpper());
		}

		public sbyte[] getBytes()
		{
			return getBytes(ENC_DEFAULT);
		}

		public sbyte[] getBytes(String enc)
		{
			Encoding _encoding = getEncoding((string)enc);
			Encoder _encoder = _encoding.GetEncoder();
			char[] _chars = m_string.ToCharArray();
			// Counts the output bytes first, with flush true, so the array is sized for the whole
			// string.
			sbyte[] _bytes = new sbyte[_encoder.GetByteCount(_chars, 0, _chars.Length, true)];
			_encoder.GetBytes(_chars, 0, _chars.Length, Util.convertBytes(_bytes), 0, true);
			return _bytes;
		}

		public void getChars(int srcBegin, int srcEnd, char[] dst, int dstBegin)
		{
			char[] chars = m_string.ToCharArray();
			// srcEnd is exclusive, so chars srcBegin to srcEnd-1 are copied; (1, 4) copies three.
			Array.Copy(chars, srcBegin, dst, dstBegin, srcEnd-srcBegin);
		}

		public override int hashCode()
		{
			return m_string.GetHashCode();
		}

		public int indexOf(int ch)
		{
			return m_string.IndexOf((char)ch);
		}

		public int indexOf(int ch, int fromIndex)
		{
			return m_string.IndexOf((char)ch, fromIndex);
		}

		public int indexOf(String str)
		{
			return m_string.IndexOf(str.m_string);
		}

		public int indexOf(String str, int fromIndex)
		{
			return m_string.IndexOf((string)str, fromIndex);
		}

		public String intern()
		{
			return null;
		}

		public int lastIndexOf(int ch)
		{
			return m_string.LastIndexOf((char)ch);
		}

		public int lastIndexOf(int ch, int fromIndex)
		{
			return m_string.LastIndexOf((char)ch, fromIndex);
		}

		public int length()
		{
			return m_string.Length;
		}

		public bool regionMatches(bool ignoreCase, int toffset, String other, int ooffset, int len)
		{
			// Substring throws ArgumentOutOfRangeException when either region runs past the end of
			// its string.
			string subString = m_string.Substring(toffset, len);
			string subStringOther = other.m_string.Substring(ooffset, len);
			
			if(ignoreCase)
			{
				return string.Equals(subString.ToUpper(), subStringOther.ToUpper());
			}
			return string.Equals(subString, subStringOther);
		}

		public String replace(char oldChar, char newChar)
		{
			return new String(m_string.Replace(oldChar, newChar));
		}

		public bool startsWith(String prefix)
		{
			return m_string.StartsWith(prefix.m_string);
		}

		public bool startsWith(String prefix, int toffset)
		{
			return false;
		}

		public String substring(int beginIndex)
		{
			return new String(m_string.Substring(beginIndex));
		}

		public String substring(int beginIndex, int endIndex)
		{
			// endIndex is exclusive and is turned into a length: "hello".substring(1, 3) calls
			// Substring(1, 2) and yields "el".
			return new String(m_string.Substring(beginIndex, endIndex-beginIndex));
		}

		public char[] toCharArray()
		{
			return m_string.ToCharArray();
		}

		public String toLowerCase()
		{
			return new String(m_string.ToLower());
		}
		
		public override String toString()
		{
			return this;
		}

		public String toUpperCase()
		{
			return new String(m_string.ToUpper());
		}

		public String trim()
		{
			return new String(m_string.Trim());
		}

		public static String valueOf(bool b)
		{
			return new String(b ? "true" : "false");
		}

		public static String valueOf(char c)
		{
			return new String(c.ToString());
		}

		public static String valueOf(char[] data)
		{
			return new String(new string(data));
		}

		public static String valueOf(char[] data, int offset, int count)
		{
			return new String(new string(data, offset, count));
		}

		public static String valueOf(double d)
		{
			// Numeric text comes from .NET ToString under the current culture.
			return new String(d.ToString());
		}

		public static String valueOf(float f)
		{
			return new String(f.ToString());
		}

		public static String valueOf(int i)
		{
			return new String(i.ToString());
		}

		public static String valueOf(long l)
		{
			return new String(l.ToString());
		}
		
		public static String valueOf(Object obj)
		{
			return obj.toString();
		}
		
		
		/// <summary>
		/// Maps the common Java encoding names to .NET encodings. Other names go to
		/// Encoding.GetEncoding, and any failure there becomes UnsupportedEncodingException.
		/// </summary>
		internal Encoding getEncoding(string name)
		{
			switch(name)
			{
			case "US-ASCII":
				return new ASCIIEncoding();
			case "ISO-8859-1":
				return Encoding.GetEncoding("ISO-8859-1");
			case ENC_DEFAULT:
				// UTF-8 with no byte order mark, which replaces invalid bytes instead of throwing.
				return new UTF8Encoding(false, false);
			case "UTF-16BE":
				return new UnicodeEncoding(true, false);
			case "UTF-16LE":
				return new UnicodeEncoding(false, false);
			case "UTF-16":
				// Plain UTF-16 is big-endian and, unlike the two explicit forms, emits a byte
				// order mark.
				return new UnicodeEncoding(true, true);
			default:
				try
				{
					return Encoding.GetEncoding(name);
				}
				catch(global::System.Exception)
				{
					throw new java.io.UnsupportedEncodingException(name);
				}
			}
		}
		
		/// <summary>
		/// Both string conversions carry null through, so null on one side stays null on the other.
		/// </summary>
		public static explicit operator string(String from)
		{
			return from == null ? null : from.m_string;
		}
		
		public static implicit operator String(string from)
		{
			return from == null ? null : new String(from);
		}
		
		public static String operator+(String first, String second)
		{
			return first.concat(second);
		}
		
		public static String operator+(String first, Object second)
		{
			return first.concat(second.toString());
		}
		
		/// <summary>
		/// For a .NET object the text comes from ToString and becomes a String through the implicit
		/// conversion.
		/// </summary>
		public static String operator+(String first, object second)
		{
			return first.concat((String)second.ToString());
		}
		
		public static String operator+(Object first, String second)
		{
			return first.toString().concat(second);
		}
		
		/// <summary>
		/// Numeric and char values convert through ToString, so 42 becomes "42" wherever a String
		/// is expected.
		/// </summary>
		public static implicit operator String(sbyte value)
		{
			return new String(value.ToString());
		}
		public static implicit operator String(short value)
		{
			return new String(value.ToString());
		}
		public static implicit operator String(char value)
		{
			return new String(value.ToString());
		}
		public static implicit operator String(int value)
		{
			return new String(value.ToString());
		}
		public static implicit operator String(long value)
		{
			return new String(value.ToString());
		}
	}
}
