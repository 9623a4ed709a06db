/*
 * Boxes a short value, with equality by value and parsing through the .NET short.Parse.
 */
using System;

namespace java.lang
{
    public class Short : Object
    {
        public const short MAX_VALUE = 32767;
        public const short MIN_VALUE = -32768;
        private short m_value;

        public Short(short value) {
            m_value = value;
        }
        public override bool equals(object obj) {
            if (obj is Short && ((Short)obj).m_value == this.m_value)
                return true;
            return false;
        }

        public override int hashCode() {
            // XORs the value with itself shifted left 16 bits, so 1 gives 0x00010001, which is
            // 65537.
            return m_value ^ (m_value << 16);
        }
        public static short parseShort(String s) {
            return short.Parse((string)s);
        }
        public static short parseShort(String s, int radix) {
            // Returns zero whatever the string or radix.
            return 0;
        }
        public short shortValue() {
            return m_value;
        }
        public override String toString() {
            return m_value.ToString();
        }

    }
}
