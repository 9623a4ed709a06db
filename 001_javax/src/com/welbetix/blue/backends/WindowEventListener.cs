/*
 * Callbacks that a backend window sends to the listener set through its EventListener property:
 * key and pointer input, paint requests, size changes and show or hide notices.
 */
using java.lang;
using javax.microedition.lcdui;

namespace com.welbetix.blue.backends {
	interface WindowEventListener {
		void keyPressed(int keyCode);
		void keyReleased(int keyCode);
		void keyRepeated(int keyCode);
		void pointerPressed(int x, int y);
		void pointerDragged(int x, int y);
		void pointerReleased(int x, int y);
		void paint(javax.microedition.lcdui.Graphics g);
		void sizeChanged(int w, int h);
		void showNotify();
		void hideNotify();

	}
}
