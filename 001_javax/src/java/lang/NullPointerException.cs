/*
 * Declares two unchecked exception types, each with an empty constructor and one that passes a
 * message to RuntimeException.
 */
using System;

namespace java.lang
{
    public class NullPointerException : RuntimeException
    {
        public NullPointerException()
        {
        }

        public NullPointerException(String s)
            : base(s)
        {
        }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException()
        {
        }

        public IllegalStateException(String s)
            : base(s)
        {
        }
    }
}
