/*
 * Declares the List screen with the Choice methods. Its members keep no state: mutators return
 * without effect, and queries return 0, false or null whatever was appended or selected.
 */
using System;

namespace javax.microedition.lcdui {
    public class List : Screen, Choice {
        public List(java.lang.String title, int listType) {}

        public List(java.lang.String title, int listType, java.lang.String[] stringElements, Image[] imageElements) {}

        /// <summary>
        /// Returns index 0 for every call.
        /// </summary>
        public int append(java.lang.String stringPart, Image imagePart) {return 0;}

        public void delete(int elementNum) {}

        public void deleteAll() {}

        public int getFitPolicy() {return 0;}

        public Font getFont(int elementNum) {return null;}

        public Image getImage(int elementNum) {return null;}

        /// <summary>
        /// Leaves selectedArray_return unchanged and reports 0 selected.
        /// </summary>
        public int getSelectedFlags(bool[] selectedArray_return) {return 0;}

        public int getSelectedIndex() {return 0;}

        public java.lang.String getString(int elementNum) {return null;}

        public void insert(int elementNum, java.lang.String stringPart, Image imagePart) {}

        public bool isSelected(int elementNum) {return false;}

        public override void removeCommand(Command cmd) {}

        public void set(int elementNum, java.lang.String stringPart, Image imagePart) {}

        public void setFitPolicy(int fitPolicy) {}

        public void setFont(int elementNum, Font font) {}

        public void setSelectCommand(Command command) {}

        public void setSelectedFlags(bool[] selectedArray) {}

        public void setSelectedIndex(int elementNum, bool selected) {}

        public override void setTicker(Ticker ticker) {}

        public override void setTitle(java.lang.String s) {}

        public int size() {return 0;}

        /// <summary>
        /// One static Command shared by all lists, with an empty label, type SCREEN and priority 0.
        /// </summary>
        public static Command SELECT_COMMAND = new Command("", Command.SCREEN, 0);
    }
}
