/*
 * Contract for a state-driven screen component that is ticked with elapsed time, drawn onto a
 * Graphics, and fed key and pointer events.
 */
using javax.microedition.lcdui;

public interface IController
{
	bool setState(int a_state);

	int logicUpdate(int a_deltaTime);

	void doDraw(Graphics a_graphics);

	void keyEventOccurred(int a_keyCode, int a_eventType);

	void pointerEventOccurred(int a_x, int a_y, int a_eventType);

	string getControllerMenuItemLabel();

	string getControllerAboutText();

	void initMenus();

	bool isControllerEnabled();

	bool isControllerSupported();
}
