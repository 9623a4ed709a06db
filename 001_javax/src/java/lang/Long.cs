/*
 * Wraps a 64-bit integer in a Java-style Long object with value conversions, equality, hashing,
 * parsing and decimal text conversion. parseLong hands decimal parsing to Int64.Parse, and the
 * toString overloads without a radix use .NET's ToString.
 */
using System;

namespace java.lang
{
    public class Long : Object
    {
        public static long MAX_VALUE = (long) 9223372036854775807L;

        /// <summary>
        /// The unchecked cast reinterprets the bit pattern, giving -9223372036854775808.
        /// </summary>
        public static long MIN_VALUE = unchecked((long) 0x8000000000000000L);
        private long m_value;

        public Long(long value)
        {
            m_value = value;
        }

        public double doubleValue()
        {
            // The implicit conversion can lose precision for values beyond 2^53 as a double, and
            // beyond 2^24 in floatValue.
            return m_value;
        }

        public override bool equals(object obj)
        {
            // Only another Long with the same value compares equal, so null or any other type
            // gives false.
            if ((obj is Long) && ((Long)obj).m_value == m_value)
                return true;
            return false;
        }

        public float floatValue()
        {
            return m_value;
        }

        public override int hashCode()
        {
            // ORs the high 32 bits into the low ones and keeps the low 32. Example: 0x100000002
            // gives 0x100000003, which truncates to 3.
            return (int)(m_value | (m_value >> 32));
        }

        public long longValue()
        {
            return m_value;
        }

        public static long parseLong(String s)
        {
            // Int64.Parse throws FormatException on text that is not a number and
            // OverflowException outside the long range.
            return Int64.Parse((string) s);
        }

        public static long parseLong(String s, int radix)
        {
            return 0;
        }

        public override String toString()
        {
            return new String(m_value.ToString());
        }

        public static String toString(long i)
        {
            return new String(i.ToString());
        }

        public static String toString(long i, int radix)
        {
            return null;
        }
    }
}
