/*
 * Contract for a menu screen configured by type, item capacity and alignment, with items, softkeys
 * and a title bar set by index, then ticked, drawn at a position and fed input.
 */
using javax.microedition.lcdui;

public interface IMenu
{
	void setScreen(int type, int maxItemCount, int alignment);

	void setSize(int width, int height);

	void releaseScreen();

	void setVisible();

	void setSoftkey(int softkeyID, int which);

	void setTitleBar(java.lang.String text, Image icon, int alignment);

	void setItem(int index, int type, java.lang.String text, Image[] icon, int event2);

	/// <summary>
	/// Input items also take an input type and a maximum length.
	/// </summary>
	void setInputItem(int index, int inputType, java.lang.String text, java.lang.String label, Image[] icons, int maxLength, int event2);

	void drawLoadingScreen(Graphics graphics, java.lang.String[] loadingText, int loadingPercentage);

	void doDraw(Graphics graphics, int x, int y);

	java.lang.String getItemStringValue(int index);

	int getItemIntValue(int index);

	/// <summary>
	/// Unlike the other components, this logicUpdate returns an int array rather than a single int.
	/// </summary>
	int[] logicUpdate(int deltaTime);

	void keyEventOccurred(int keyCode, int eventType);

	void pointerEventOccurred(int x, int y, int eventType);

	void destroyItem(int index);

	void setSelectedItem(int index);

	int getSelectedItem();
}
