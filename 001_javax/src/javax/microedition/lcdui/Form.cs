/*
 * Presents the form API but stores no items. Every append returns index 0, size returns 0 and get
 * returns null, while delete, insert, set and the listener setter do nothing.
 */
using System;

namespace javax.microedition.lcdui
{
    public class Form : Screen
    {
        public Form(java.lang.String title) {
        }
        public Form(java.lang.String title, Item[] items) {
        }
        public int append(Image img) {
            return 0;
        }
        public int append(Item item) {
            return 0;
        }
        public int append(java.lang.String str) {
            return 0;
        }
        public void delete(int itemNum) {
        }
        public void deleteAll() {
        }
        public Item get(int itemNum) {
            return null;
        }
        /// <summary>
        /// Reports a height and width of 0 rather than any screen size.
        /// </summary>
        public override int getHeight() {
            return 0;
        }
        public override int getWidth() {
            return 0;
        }
        public void insert(int itemNum, Item item) {
        }
        public void set(int itemNum, Item item) {
        }
        public void setItemStateListener(ItemStateListener iListener) {
        }
        public int size() {
            return 0;
        }
    }
}
