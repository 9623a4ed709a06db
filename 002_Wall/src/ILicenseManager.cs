/*
 * Contract for a license component that follows the same state, tick, draw and input pattern and
 * also reports a license mode.
 */
using javax.microedition.lcdui;

public interface ILicenseManager
{
	bool setState(int a_state);

	int logicUpdate(int a_deltaTime);

	void doDraw(Graphics a_graphics);

	void keyEventOccurred(int a_keyCode, int a_eventType);

	void pointerEventOccurred(int a_x, int a_y, int a_eventType);

	void initMenus();

	/// <summary>
	/// Takes a real elapsed time, separate from the delta that logicUpdate receives.
	/// </summary>
	void updateTimer(int realDeltaTime);

	java.lang.String getLicenseManagerMenuItemLabel();

	int getLicenseManagerMenuItemPosition();

	int getLicenseMode();
}
