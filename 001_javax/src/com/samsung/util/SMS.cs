/*
 * Sending a message through send has no effect, since its body is empty.
 */
using System;

namespace com.samsung.util
{
    public class SMS : java.lang.Object
    {
        public static void send(SM message) {
        }
    }
}
