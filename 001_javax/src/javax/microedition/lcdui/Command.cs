/*
 * Defines command type codes 1 to 8 as mutable static ints. The constructors keep none of their
 * arguments, so every getter returns zero or null.
 */
using System;

namespace javax.microedition.lcdui
{
    public class Command : java.lang.Object
    {
        public static int SCREEN = 1;
        public static int BACK = 2;
        public static int CANCEL = 3;
        public static int OK = 4;
        public static int HELP = 5;
        public static int STOP = 6;
        public static int EXIT = 7;
        public static int ITEM = 8;
        /// <summary>
        /// Label, type and priority are accepted but not stored, so getLabel and getPriority cannot
        /// report them.
        /// </summary>
        public Command(java.lang.String label, int commandType, int priority) {
        }
        public Command(java.lang.String shortLabel, java.lang.String longLabel, int commandType, int priority) {
        }
        public int getCommandType() {
            return 0;
        }
        public java.lang.String getLabel() {
            return null;
        }
        public java.lang.String getLongLabel() {
            return null;
        }
        public int getPriority() {
            return 0;
        }
    }
}
