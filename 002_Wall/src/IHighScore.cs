/*
 * Contract for a high-score component with the same state, tick, draw and input methods as the
 * controller, plus scores stored in numbered tables.
 */
using javax.microedition.lcdui;

public interface IHighScore
{
	/// <summary>
	/// A score is passed as an int array, and getScore returns one in the same form for a table and
	/// position.
	/// </summary>
	int insertScore(int a_table, int[] a_score, java.lang.String a_name);

	bool setState(int a_state);

	int logicUpdate(int a_deltaTime);

	void doDraw(Graphics a_graphics);

	void keyEventOccurred(int a_keyCode, int a_eventType);

	void pointerEventOccurred(int a_x, int a_y, int a_eventType);

	int[] getScore(int table, int position);

	void clearScores();

	void initMenus();

	java.lang.String getHighScoreMenuItemLabel();

	java.lang.String getPlayerName();
}
