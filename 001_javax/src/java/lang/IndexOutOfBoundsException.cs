/*
 * Unchecked exception that passes an optional message to RuntimeException.
 */
using System;

namespace java.lang
{
    public class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException() {
        }
        public IndexOutOfBoundsException(String s)
            : base(s) {
        }
    }
}
