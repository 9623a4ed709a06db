/*
 * Keeps a small saved high-score list for each table and drives the menus that show it. The
 * constructor sizes the score arrays from the game's table list, marks empty slots and loads the
 * saved values, and insertScore ranks a new score and saves the list. setState picks the first
 * screen. logicUpdate then switches menus, fills the score screen and turns menu events into
 * screen changes until BACK reaches the exit, when it returns 1. The score arrays and counters are
 * static, so each new instance resets and reloads them for everyone using the class.
 */
using java.lang;
using java.io;
using javax.microedition.lcdui;

public class ReferenceHighScore : IHighScore
{
    /// <summary>
    /// Length of m_menus and m_lastScreens, which are indexed by SCREEN_TABLE_SELECTION and
    /// SCREEN_VIEW_SCORES.
    /// </summary>
    private const int SCREEN_COUNT = 2;
    private const int COLUMN_COUNT = 1; // 1 for players score only, 2 for players score and banker's name

    private const int KEY_COLUMN = 0;

    private const int MENU_NO_EVENT = -1; // special so that 0 can be a valid event id.

    private const int SCREEN_TABLE_SELECTION = 0;
    private const int SCREEN_VIEW_SCORES = 1;
    /// <summary>
    /// Negative, so it can never be a menu index; localProcessEvents must catch it before
    /// logicUpdate indexes m_menus with it.
    /// </summary>
    private const int SCREEN_EXIT = -7;

    /// <summary>
    /// Number of ranked rows per table; each table holds one extra row as a spare slot for shifting
    /// during insertion.
    /// </summary>
    private static int MAX_NUMBER_OF_SCORES = 1;
    /// <summary>
    /// Read from Statics once, when the class is loaded; every comparison and the int.MaxValue
    /// empty marker depend on it.
    /// </summary>
    private static bool LOWEST_SCORE_IS_BEST = Statics.LOWEST_SCORE_IS_THE_BEST;

    /// <summary>
    /// One entry per table; element [0] is the table's display name, used for titles and selection
    /// items.
    /// </summary>
    private static String[][] m_scoreTableStrings;

    private static String RMS_NAME = "hs";

    /// <summary>
    /// Indexed as [table][row][column], with row 0 the best score.
    /// </summary>
    private static int[][][] m_ownScores;
    /// <summary>
    /// Shared counters, indexed by the INT_VAR_* constants and sized by INT_TABLE_SIZE.
    /// </summary>
    private static int[] m_intVars;
    private bool m_comingFromGame;

    private const int INT_VAR_NUMBER_OF_TABLES = 0;
    private const int INT_VAR_NUMBER_OF_COLUMNS = 1;
    private const int INT_VAR_CURRENT_TABLE_ID = 2;
    private const int INT_VAR_CURRENT_SCREEN = 3;
    private const int INT_VAR_PLAYER_RANK = 4;
    private const int INT_TABLE_SIZE = 5;

    private IMenu m_currentMenu;
    private IMenu[] m_menus;
    /// <summary>
    /// For each screen, the screen that BACK leads to, or SCREEN_EXIT.
    /// </summary>
    private int[] m_lastScreens;

    public ReferenceHighScore()
    {
        m_intVars = new int[INT_TABLE_SIZE];

        String[][] scoreTableStrings = WelbeTixMIDlet.getInstance().getHighscoreTables();

        m_intVars[INT_VAR_NUMBER_OF_TABLES] = scoreTableStrings.Length;
        m_intVars[INT_VAR_NUMBER_OF_COLUMNS] = COLUMN_COUNT;

        m_ownScores = new int[m_intVars[INT_VAR_NUMBER_OF_TABLES]][][];
        for (int i = 0; i < m_intVars[INT_VAR_NUMBER_OF_TABLES]; i++)
        {
            // MAX_NUMBER_OF_SCORES + 1 rows: the last row only receives scores pushed out by
            // localUpdateScores and is never saved.
            m_ownScores[i] = new int[MAX_NUMBER_OF_SCORES + 1][];
            for (int j = 0; j <= MAX_NUMBER_OF_SCORES; j++)
            {
                m_ownScores[i][j] = new int[m_intVars[INT_VAR_NUMBER_OF_COLUMNS]];
            }
        }
        // When lower is better, empty ranked rows hold int.MaxValue so any real score beats them,
        // and getScoreString shows them as "-". Otherwise the array default of 0 marks them.
        if (LOWEST_SCORE_IS_BEST)
        {
            for (int i = 0; i < m_intVars[INT_VAR_NUMBER_OF_TABLES]; i++)
            {
                for (int j = 0; j < MAX_NUMBER_OF_SCORES; j++)
                {
                    m_ownScores[i][j][0] = int.MaxValue;
                }
            }
        }

        // Saved values overwrite the defaults only if a record exists; otherwise the defaults
        // above stay.
        readRecordStore();
    }

    /**
     * Call if the game wants to be able to automatically add a high score. Returns what position the score got in
     * the high score table or -1 if no entry was added. a_name is not stored and may be null.
     */
    public virtual int insertScore(int a_table, int[] a_score, String a_name)
    {
        // Also selects the table that the score screen will show next.
        m_intVars[INT_VAR_CURRENT_TABLE_ID] = a_table;
        m_intVars[INT_VAR_PLAYER_RANK] = localUpdateScores(a_table, a_score, a_name);

        return m_intVars[INT_VAR_PLAYER_RANK];
    }

    /**
     * Sets the screen to start from. Returns false for STATE_SHOW_COMPLETE and STATE_HIDE_ALL, else true.
     */
    public virtual bool setState(int a_state)
    {
        // m_comingFromGame stops the score screen from going back to table selection, so BACK
        // exits straight out.
        m_comingFromGame = a_state == 1; // 1 == STATE_SHOW_COMPLETE, messy hack around to get a return-to-game option

        // With exactly one table no selection menu is built (see initMenus), so the score screen
        // must be used.
        if (m_intVars[INT_VAR_NUMBER_OF_TABLES] != 1 && !m_comingFromGame) // if more than 1 table and not from game, then move from table selection menu.
        {
            m_intVars[INT_VAR_CURRENT_SCREEN] = SCREEN_TABLE_SELECTION;
        }
        else // automatically move to view scores.
        {
            m_intVars[INT_VAR_CURRENT_SCREEN] = SCREEN_VIEW_SCORES;
        }

        return a_state != 2 && a_state != 1; // 2 == STATE_HIDE_ALL, 1 == STATE_SHOW_COMPLETE
    }

    /**
     * Makes the menu operations needed to provide a highscore screen with tables and columns the size of the screen.
     * Use doDraw to draw the highscore screens and logicUpdate to respond to user actions on these screens.
     * Return 1 when state is done, else 0;
     */
    public virtual int logicUpdate(int a_deltaTime)
    {
        if (Statics.USE_LICENSE_MANAGER && Statics.USE_TIMER_FOR_LICENSE_MANAGER)
        {
            WelbeTixMIDlet.skipTimer();
        }

        int l_status = 0;

        // m_menus is null before the first update and after localProcessEvents exits, so menus are
        // rebuilt on each new visit.
        if (m_menus == null) // do when going from STATE_SHOW_COMPLETE
        {
            initMenus();
        }

        // A screen change takes a whole frame to set up and returns 0; events are only passed to
        // the menu on later frames.
        if (m_currentMenu != m_menus[m_intVars[INT_VAR_CURRENT_SCREEN]])
        {
            m_currentMenu = m_menus[m_intVars[INT_VAR_CURRENT_SCREEN]];
            if (m_intVars[INT_VAR_CURRENT_SCREEN] == SCREEN_VIEW_SCORES)
            {
                // BACK returns to table selection only when that menu exists and the visit did not
                // start from the game.
                if (!m_comingFromGame && m_intVars[INT_VAR_NUMBER_OF_TABLES] > 1)
                {
                    m_lastScreens[SCREEN_VIEW_SCORES] = SCREEN_TABLE_SELECTION;
                }
                else
                {
                    m_lastScreens[SCREEN_VIEW_SCORES] = SCREEN_EXIT;
                }

                m_currentMenu.setTitleBar(m_scoreTableStrings[m_intVars[INT_VAR_CURRENT_TABLE_ID]][0], null, 0);

                String scoreString = "";
                // Ranks are 1-based here; getScoreString maps rank i to row i - 1.
                for (int i = 1; i <= MAX_NUMBER_OF_SCORES; i++)
                {
                    scoreString += getScoreString(m_intVars[INT_VAR_CURRENT_TABLE_ID], i);
                    if (i < MAX_NUMBER_OF_SCORES)
                    {
                        scoreString += "\\n";
                    }
                }

                m_currentMenu.setItem(0, 1, scoreString, null, MENU_NO_EVENT);
                m_currentMenu.setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
            }

            m_currentMenu.setVisible();
        }
        else
        {
            int[] args = m_currentMenu.logicUpdate(a_deltaTime);
            if (args != null)
            {
                // Only a non-null result from the menu counts as an event; a return of 1 means
                // BACK reached SCREEN_EXIT.
                l_status = localProcessEvents(args);
            }
        }

        return l_status;
    }

    /**
     * Tell the engine to draw a high score screen. This should normally be called from the doDraw.
     */
    public virtual void doDraw(Graphics a_graphics)
    {
        if (m_currentMenu != null)
        {
            m_currentMenu.doDraw(a_graphics, 0, 0);
        }
    }

    /**
     * Use this instead of logicUpdate to tell menus about events. E.g. moving the cursor.
     */
    public virtual void keyEventOccurred(int a_keyCode, int a_eventType)
    {
        if (m_currentMenu != null)
        {
            m_currentMenu.keyEventOccurred(a_keyCode, a_eventType);
        }
    }

    /**
     * Use this instead of logicUpdate to tell menus about events. E.g. moving the cursor.
     */
    public virtual void pointerEventOccurred(int a_x, int a_y, int a_eventType)
    {
        if (m_currentMenu != null)
        {
            m_currentMenu.pointerEventOccurred(a_x, a_y, a_eventType);
        }
    }

    /**
     * Returns the score row at the given position of a table.
     */
    public virtual int[] getScore(int table, int position)
    {
        // position is 1-based, so position 1 gives row 0. The stored row array itself is returned,
        // not a copy.
        return m_ownScores[table][position - 1];
    }

    /// <summary>
    /// Returns the 1-based rank, or MENU_NO_EVENT (-1) when the score does not beat the last ranked
    /// row. Ties do not count as a better score.
    /// </summary>
    private int localUpdateScores(int a_table, int[] a_score, String a_name)
    {
        int rank = MAX_NUMBER_OF_SCORES + 1; // represents not in table

        // A new array is stored, so the table never holds the caller's a_score array.
        int[] scores = new int[1];

        for (int i = 0; i < a_score.Length; i++)
        {
            scores[i] = a_score[i];
        }

        // if table is of type lower is better sort
        if ((!LOWEST_SCORE_IS_BEST && scores[0] > m_ownScores[a_table][MAX_NUMBER_OF_SCORES - 1][0]) ||
            (LOWEST_SCORE_IS_BEST && scores[0] < m_ownScores[a_table][MAX_NUMBER_OF_SCORES - 1][0]))
        {

            // Walks up from the last ranked row, pushing each beaten row down one slot. Example
            // with highest-is-best, stored 50 and new 80: row 1 becomes the 50 row, rank falls
            // from 2 to 1, row 0 becomes [80], and 1 is returned.
            for (int i = MAX_NUMBER_OF_SCORES - 1; i >= 0; i--)
            {

                if ((!LOWEST_SCORE_IS_BEST && scores[0] > m_ownScores[a_table][i][0]) ||
                    (LOWEST_SCORE_IS_BEST && scores[0] < m_ownScores[a_table][i][0]))
                {
                    m_ownScores[a_table][i + 1] = m_ownScores[a_table][i];
                    rank--;

                    if (i == 0)
                    {
                        m_ownScores[a_table][i] = scores;
                        break;
                    }
                }
                // The new score is not better than row i, so it goes just below it, into the slot
                // freed by the previous shift.
                if ((!LOWEST_SCORE_IS_BEST && scores[0] <= m_ownScores[a_table][i][0] ||
                     (LOWEST_SCORE_IS_BEST && scores[0] >= m_ownScores[a_table][i][0])))
                {
                    m_ownScores[a_table][i + 1] = scores;
                    break;
                }
            }
            // Saved only after a change; a rejected score leaves the record untouched.
            writeRecordStore();
        }
        else
        {
            return MENU_NO_EVENT;
        }


        return rank;
    }

    /// <summary>
    /// Builds "rank. score " for one row. For example rank 1 gives "1. " followed by the formatted
    /// score and a space.
    /// </summary>
    private String getScoreString(int tableIndex, int rankIndex)
    {
        String returnString = rankIndex + ". ";

        for (int columnIndex = 0; columnIndex < COLUMN_COUNT; columnIndex++)
        {
            // An int.MaxValue row in a lowest-is-best table is an empty slot, so it shows as "-".
            if (LOWEST_SCORE_IS_BEST && (m_ownScores[tableIndex][rankIndex - 1][0] == int.MaxValue))
            {
                returnString += "-";
            }
            else
            {
                // The value is looked up in the current table, not in tableIndex; the two match
                // for every call made here.
                returnString += WelbeTixMIDlet.getInstance().getFormattedScore(tableIndex, columnIndex, m_ownScores[m_intVars[INT_VAR_CURRENT_TABLE_ID]][rankIndex - 1][columnIndex]);
            }
            if (rankIndex != 0)
            {
                returnString += " ";
            }
        }

        return returnString;
    }

    /// <summary>
    /// Writes tables × MAX_NUMBER_OF_SCORES × columns ints, table by table, as 4-byte big-endian
    /// values. readRecordStore must read them back in the same order.
    /// </summary>
    private void writeRecordStore()
    {
        try
        {
            ByteArrayOutputStream byteStream = new ByteArrayOutputStream();
            DataOutputStream dataStream = new DataOutputStream(byteStream);

            for (int tableIndex = 0; tableIndex < m_intVars[INT_VAR_NUMBER_OF_TABLES]; tableIndex++)
            {
                for (int scoreIndex = 0; scoreIndex < MAX_NUMBER_OF_SCORES; scoreIndex++)
                {
                    for (int columnIndex = 0; columnIndex < m_intVars[INT_VAR_NUMBER_OF_COLUMNS]; columnIndex++)
                    {
                        dataStream.writeInt(m_ownScores[tableIndex][scoreIndex][columnIndex]);
                    }
                }
            }

            Toolkit.writeRecord(RMS_NAME, byteStream.toByteArray());
            dataStream.close(); dataStream = null;
            byteStream.close(); byteStream = null;
        }
        catch (java.lang.Exception a_exception)
        {
            // Any failure is swallowed, so the scores stay in memory but are not saved. It is only
            // reported in debug builds.
            if (Debugger.DEBUG_TOOLKIT)
            {
                Debugger.exceptionCaught(a_exception, "HighScoreManager::writeRecordStore()");
                a_exception.printStackTrace();
            }
        }
    }

    private void readRecordStore()
    {
        try
        {
            sbyte[] saveData = Toolkit.readRecord(RMS_NAME);

            // With no saved record, the constructor's defaults stay.
            if (saveData != null)
            {
                ByteArrayInputStream byteStream = new ByteArrayInputStream(saveData);
                DataInputStream dataStream = new DataInputStream(byteStream);

                // The layout has no header, so changing the table, row or column count changes how
                // an older record is read. A record that is too short throws partway through, and
                // the rows read before that point keep their saved values.
                for (int tableIndex = 0; tableIndex < m_intVars[INT_VAR_NUMBER_OF_TABLES]; tableIndex++)
                {
                    for (int scoreIndex = 0; scoreIndex < MAX_NUMBER_OF_SCORES; scoreIndex++)
                    {
                        for (int columnIndex = 0; columnIndex < m_intVars[INT_VAR_NUMBER_OF_COLUMNS]; columnIndex++)
                        {
                            m_ownScores[tableIndex][scoreIndex][columnIndex] = dataStream.readInt();
                        }
                    }
                }

                dataStream.close(); dataStream = null;
                byteStream.close(); byteStream = null;
            }
        }
        catch (java.lang.Exception a_exception)
        {
            if (Debugger.DEBUG_TOOLKIT)
            {
                Debugger.exceptionCaught(a_exception, "HighScoreManager::readRecordStore");
            }
        }
    }

    private int localProcessEvents(int[] a_event)
    {
        int l_state = 0; // STATE_NOT_DONE

        // A first value of 0 with a second value of 5 matches softkey 5, which initMenus sets up
        // as BACK.
        if (a_event[0] == 0) // menu id
        {
            if (a_event[1] == 5) // command index
            {
                // Moves to the screen recorded for the current one; SCREEN_EXIT ends the
                // high-score state.
                m_intVars[INT_VAR_CURRENT_SCREEN] = m_lastScreens[m_intVars[INT_VAR_CURRENT_SCREEN]];

                if (m_intVars[INT_VAR_CURRENT_SCREEN] == SCREEN_EXIT)
                {
                    l_state = 1; // STATE_DONE
                    m_currentMenu = null;
                    // Clearing m_menus makes the next logicUpdate rebuild the menus.
                    m_menus = null;
                }
            }
        }
        else if (a_event[0] == 1 && m_intVars[INT_VAR_CURRENT_SCREEN] == SCREEN_TABLE_SELECTION)
        {
            // The item's event id is the table index, as set in initMenus.
            m_intVars[INT_VAR_CURRENT_TABLE_ID] = a_event[1]; // item id
            m_intVars[INT_VAR_CURRENT_SCREEN] = SCREEN_VIEW_SCORES;
        }

        return l_state;
    }

    /// <summary>
    /// Each call builds a new instance, which resets the shared static scores and reloads them from
    /// the record.
    /// </summary>
    public static IHighScore getHighScoreManager()
    {
        return new ReferenceHighScore();
    }

    public virtual void clearScores()
    {

        for (int tableIndex = 0; tableIndex < m_intVars[INT_VAR_NUMBER_OF_TABLES]; tableIndex++)
        {
            for (int scoreIndex = 0; scoreIndex < MAX_NUMBER_OF_SCORES; scoreIndex++)
            {
                for (int columnIndex = 0; columnIndex < m_intVars[INT_VAR_NUMBER_OF_COLUMNS]; columnIndex++)
                {
                    // Resets rows to the same empty markers the constructor uses, then saves them,
                    // so the cleared state lasts.
                    m_ownScores[tableIndex][scoreIndex][columnIndex] = (LOWEST_SCORE_IS_BEST && columnIndex == 0) ? int.MaxValue : 0;
                }
            }
        }

        writeRecordStore();
    }

    public virtual void initMenus()
    {
        // Reloaded here because the static field is only set by initMenus, not by the constructor.
        m_scoreTableStrings = WelbeTixMIDlet.getInstance().getHighscoreTables();
        m_menus = new IMenu[SCREEN_COUNT];
        m_lastScreens = new int[SCREEN_COUNT];
        // The table-selection menu is only built for a table count other than one; with one table,
        // m_menus[0] stays null and setState never selects it.
        if (m_intVars[INT_VAR_NUMBER_OF_TABLES] != 1)
        {
            // SCREEN_TABLE_SELECTION, multiple tables
            m_menus[SCREEN_TABLE_SELECTION] = WelbeTixMIDlet.getInstance().getNewMenuObject();
            m_lastScreens[SCREEN_TABLE_SELECTION] = SCREEN_EXIT;

            m_menus[SCREEN_TABLE_SELECTION].setScreen(SCREEN_TABLE_SELECTION, m_intVars[INT_VAR_NUMBER_OF_TABLES], 0);
            m_menus[SCREEN_TABLE_SELECTION].setTitleBar(Toolkit.getText(349), null, 0);
            for (int i = 0; i < m_intVars[INT_VAR_NUMBER_OF_TABLES]; i++)
            {
                // The item's event id is i, which localProcessEvents reads back as the table
                // index.
                m_menus[SCREEN_TABLE_SELECTION].setItem(i, 0, m_scoreTableStrings[i][0], null, i);
            }


            m_menus[SCREEN_TABLE_SELECTION].setSoftkey(0, 0); // SELECT
            m_menus[SCREEN_TABLE_SELECTION].setSoftkey(5, 1); // BACK

            m_menus[SCREEN_TABLE_SELECTION].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
        }

        m_menus[SCREEN_VIEW_SCORES] = WelbeTixMIDlet.getInstance().getNewMenuObject();
        // A single item, whose text and title logicUpdate fills in when the screen becomes
        // current.
        m_menus[SCREEN_VIEW_SCORES].setScreen(SCREEN_VIEW_SCORES, 1, 0);

        m_menus[SCREEN_VIEW_SCORES].setSoftkey(5, 1); // BACK
    }

    public virtual String getHighScoreMenuItemLabel()
    {
        return Toolkit.getText(349);
    }

    public virtual String getPlayerName()
    {
        // Names are not stored, so there is never a name to return.
        return null;
    }
}
