using System;

namespace java.lang
{
	/// <summary>
	/// Boxed int with value equality, so it works as a Hashtable key.
	/// </summary>
	public class Integer : Object
	{
		private int m_value;

		public Integer(int value)
		{
			m_value = value;
		}

		public override bool equals(object obj)
		{
			return (obj is Integer) && ((Integer)obj).m_value == m_value;
		}

		public override int hashCode()
		{
			return m_value;
		}

		public int intValue()
		{
			return m_value;
		}

		/// <summary>
		/// Decimal only; anything else, null included, throws NumberFormatException as in Java.
		/// </summary>
		public static int parseInt(String s)
		{
			int value;
			if (s == null || !Int32.TryParse((string)s, global::System.Globalization.NumberStyles.AllowLeadingSign, global::System.Globalization.CultureInfo.InvariantCulture, out value))
				throw new NumberFormatException(s);
			return value;
		}
	}
}
