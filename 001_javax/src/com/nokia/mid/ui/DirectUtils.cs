/*
 * Every factory and accessor here ignores its arguments and returns null. The private constructor
 * keeps the class from being created outside itself.
 */
using System;
using javax.microedition.lcdui;

namespace com.nokia.mid.ui
{
    public class DirectUtils : java.lang.Object
    {
        public static Image createImage(byte[] imageData, int imageOffset, int imageLength) {
            return null;
        }
        public static Image createImage(int width, int height, int ARGBcolor) {
            return null;
        }
        public static DirectGraphics getDirectGraphics(Graphics g) {
            return null;
        }
        private DirectUtils()
        {
        }
    }
}
