/*
 * Java-style Character holding one char. Equality and hash depend on the stored value, and the
 * static tests and case conversions call System.Char, whose ToLower and ToUpper use the current
 * culture.
 */
using System;

namespace java.lang {
	class Character : Object {
		public const int MAX_RADIX = 36;
        public const char MAX_VALUE = '\uFFFF';
        public const int MIN_RADIX = 2;
        public const char MIN_VALUE = '\u0000';

		/// <summary>
		/// The only state; it is set once by the constructor.
		/// </summary>
		char m_value;

		public Character(char val) {
			m_value = val;
		}

        public char charValue() {
            return m_value;
        }

        public static int digit(char ch, int radix) {
            throw new global::System.NotSupportedException();
        }
        
        /// <summary>
        /// Equal only to another Character with the same code unit; null or any other type gives
        /// false.
        /// </summary>
        public override bool equals(object obj) {
            if (obj is Character && ((Character)obj).m_value == m_value)
                return true;
            
            return false;
        }
        
        public override int hashCode() {
            return m_value.GetHashCode();
        }
        
        public static bool isDigit(char ch) {
            return char.IsDigit(ch);
        }

        public static bool isLowerCase(char ch) {
            return char.IsLower(ch);
        }

        public static bool isUpperCase(char ch) {
            return char.IsUpper(ch);
        }

        public static char toLowerCase(char ch) {
            return char.ToLower(ch);
        }

        /// <summary>
        /// Returns a one-character java.lang.String of the stored value.
        /// </summary>
        public String toString() {
            return new String(m_value.ToString());
        }

        public static char toUpperCase(char ch) {
            return char.ToUpper(ch);
        }
	}
}
