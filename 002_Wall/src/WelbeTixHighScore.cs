/*
 * WelbeTixHighScore.cs
 */

using java.io;
using java.lang;

using javax.microedition.io;
using javax.microedition.lcdui;

using Display = javax.microedition.lcdui.Display;

/// <summary>
/// This class implements highscore functionality that is needed to
/// submit and query highscores over the internet.
/// </summary>
public class WelbeTixHighScore : IHighScore, Runnable, CommandListener
{
    /// <summary>
    /// Each table keeps MAX_NUMBER_OF_SCORES visible rows plus one extra row below them, which the
    /// constructor allocates as a scratch slot. localUpdateScores shifts entries down into that
    /// slot during an insert. Only the first MAX_NUMBER_OF_SCORES rows are written to the record
    /// store, shown on screen or sent to the server. With the value 1, each table shows and uploads
    /// just one best score, and row 1 only receives the displaced entry.
    /// </summary>
    private static int MAX_NUMBER_OF_SCORES = 1;
    /// <summary>
    /// When false, an auto-login request writes only the common header and no account fields. The
    /// server-side fallback from auto-login to creating a validated account in run is also never
    /// taken.
    /// </summary>
    private static bool ML_USE_AUTO_LOGIN = false;
    /// <summary>
    /// Sent as the Content-Type header of every POST in run. The body is the binary stream built
    /// with DataOutputStream, not form data.
    /// </summary>
    private static String ML_CONTENT_TYPE = "application/octet-stream";
    /// <summary>
    /// When true, run also sets an Accept-Language header from the current language code text. The
    /// same code is written into the body of account-creation requests.
    /// </summary>
    private static bool ML_SET_HTTP_HEADERS_MANUALLY = true;

    private const int TEXT_INPUT_INDEX = 0;
    private const int NUMBER_INPUT_INDEX = 1;

    /// <summary>
    /// The ML_SCREEN_* values index both m_menus and m_lastScreens, which mlInitMenus sizes to
    /// ML_SCREEN_ERROR + 1 = 17 entries. They are also stored in INT_VAR_CURRENT_SCREEN and used as
    /// item event values, so a menu item's event value is often the screen it leads to. Local mode
    /// reuses indices 0 and 1 of the same arrays for its own two screens.
    /// </summary>
    private const int ML_SCREEN_MAIN_MENU = 0;
    private const int ML_SCREEN_MY_SCORES = 1;
    private const int ML_SCREEN_ONLINE_SCORES = 2;
    private const int ML_SCREEN_LOGOFF_EXPLAIN = 3;
    private const int ML_SCREEN_HELP = 4;
    private const int ML_SCREEN_REGLOG_EXPLAIN = 5;
    private const int ML_SCREEN_REGLOG_SELECT = 6;
    private const int ML_SCREEN_REGISTER_EXPLAIN = 7;
    private const int ML_SCREEN_REGISTER_INPUT = 8;
    private const int ML_SCREEN_REGISTER_PLEASE_WAIT = 9;
    private const int ML_SCREEN_LOGIN_EXPLAIN = 10;
    private const int ML_SCREEN_LOGIN_INPUT = 11;
    private const int ML_SCREEN_LOGIN_PLEASE_WAIT = 12;
    private const int ML_SCREEN_REGISTER_EXPLAIN_PIN_SMS = 13;
    private const int ML_SCREEN_VIEW_MY_SCORES = 14;
    private const int ML_SCREEN_VIEW_ONLINE_SCORES = 15;
    private const int ML_SCREEN_ERROR = 16;

    // Indicator constants.

    // These indicators are used for determining which index in the score table
    // and the score table strings are needed.
    private const int LOGOFF_ITEM_INDEX = 2;

    /// <summary>
    /// Written into every leaderboard request. Together with ML_ADJACENT_SCORES it adds up to 5 + 3
    /// = 8, the number of rows run allocates per table for the reply. A reply with more rows than
    /// that is rejected by the bounds check.
    /// </summary>
    private const int ML_TOP_SCORES = 5;
    private const int ML_ADJACENT_SCORES = 3;

    // Table coordinates constants.
    private const int COLUMN_COUNT = 1;
    /// <summary>
    /// Column of a table-strings row that holds the table's display name, used as the title bar of
    /// the score views. Column 1 is used only for the "All" entry, where it holds the chip score
    /// label.
    /// </summary>
    private const int KEY_COLUMN = 0;

    // Menu event constants.
    private const int MENU_NO_EVENT = -1;

    // Screen index constants.

    // "Temporary" screens.
    private const int SCREEN_TABLE_SELECTION = 0;
    /// <summary>
    /// Local mode has only these two screens: the table selection list (0) and the score view (1).
    /// setState skips the selection list when only one table exists or when the player arrives from
    /// a game.
    /// </summary>
    private const int SCREEN_VIEW_SCORES = 1;

    private const int SCREEN_COUNT = 17;
    /// <summary>
    /// Negative sentinel stored in m_lastScreens and INT_VAR_CURRENT_SCREEN. It means the highscore
    /// component should be left. Both event handlers return 1 when back navigation reaches it.
    /// initMenus and the constructor avoid using it as an array index.
    /// </summary>
    private const int SCREEN_EXIT = -7;

    // Variable indices.


    // Table size indices.
    private const int INT_VAR_NUMBER_OF_TABLES = 0;
    /// <summary>
    /// Always set to COLUMN_COUNT (1) by the constructor. It sizes each score row, the persisted
    /// record layout, the submitted tables and the formatted score text.
    /// </summary>
    private const int INT_VAR_NUMBER_OF_COLUMNS = 1;
    /// <summary>
    /// Numerator and denominator are only read from the leaderboard reply and logged in debug
    /// builds. Nothing shown here displays them.
    /// </summary>
    private const int INT_VAR_CHIP_NUMERATOR = 2;
    private const int INT_VAR_CHIP_DENOMINATOR = 3;
    private const int INT_VAR_TOTAL_GLOBAL_CHIPS = 4;
    private const int INT_VAR_GAME_GLOBAL_CHIPS = 5;
    /// <summary>
    /// Upload counter sent with every score submit. A successful login sets it to 1, each
    /// successful submit increments it, and log-off resets it to 0. It is persisted in the online
    /// record layout.
    /// </summary>
    private const int INT_VAR_UPLOAD_COUNT = 6;
    private const int INT_VAR_GAMES_PLAYED = 7;
    /// <summary>
    /// Chips collected through insertScore with table -1. They are persisted, sent with the next
    /// submit, cleared after a successful submit, and shown on the "my scores" screen.
    /// </summary>
    private const int INT_VAR_UNSENT_CHIPS = 8;
    /// <summary>
    /// Holds one of the COMM_* codes and drives the network thread. Each successful reply advances
    /// it to the next step of the chain (login → submit → leaderboard). The loop in run stops when
    /// it becomes COMM_NO_OPERATION.
    /// </summary>
    private const int INT_VAR_REQUEST_TYPE = 9;
    private const int INT_VAR_LIB_RETURN_CODE = 10;
    private const int INT_VAR_NET_RETURN_CODE = 11;
    private const int INT_VAR_SERVER_RETURN_CODE = 12;
    private const int INT_VAR_CURRENT_TABLE_ID = 13;
    private const int INT_VAR_NEXT_TABLE_ID = 14;
    private const int INT_VAR_AFTER_EXPLANATION_SCREEN = 15;
    private const int INT_VAR_AFTER_HIGHSCORE_SCREEN = 16;
    private const int INT_VAR_PREVIOUS_SCREEN = 17;
    /// <summary>
    /// Index of the screen to show. logicUpdate compares m_menus at this index with m_currentMenu
    /// to detect a screen change. Event handlers, commandAction and the network thread change it.
    /// </summary>
    private const int INT_VAR_CURRENT_SCREEN = 18;
    private const int INT_VAR_PLAYER_RANK = 19;
    private const int INT_VAR_CHANGE_MODE = 20;
    /// <summary>
    /// First and last table index sent in a leaderboard request. The constructor sets them to 0 and
    /// number-of-tables − 1, so every game table is requested.
    /// </summary>
    private const int INT_VAR_FIRST_TABLE = 21;
    private const int INT_VAR_LAST_TABLE = 22;
    private const int INT_VAR_CURRENT_STATE = 23;

    /// <summary>
    /// One past the highest INT_VAR_* index (23). The constructor allocates m_intVars with this
    /// size.
    /// </summary>
    private const int INT_TABLE_SIZE = 24;


    // Text variable indices.
    private const int STRING_VAR_HOT_CHOCOLATE = 0;
    private const int STRING_VAR_MEMBER_NAME = 1;
    private const int STRING_VAR_PHONE_NUMBER = 2;
    /// <summary>
    /// Session token from a successful login. An empty string means not logged in, which decides
    /// whether setState and the main menu start an upload or show the register/login explanation.
    /// It is persisted, and cleared on log-off or after a failed login.
    /// </summary>
    private const int STRING_VAR_TOKEN = 3;
    private const int STRING_VAR_PIN = 4;
    private const int STRING_VAR_DEVICE_ID = 5;
    private const int STRING_VAR_CARRIER_ID = 6;
    private const int STRING_VAR_LOCALE = 7;
    private const int STRING_VAR_RESPONSE_ENCODING = 8;
    private const int STRING_VAR_REQUEST_URL = 9;
    private const int STRING_VAR_SERVER_MESSAGE = 10;
    private const int STRING_VAR_SCREEN_TEXT = 11;
    private const int STRING_VAR_APPLICATION_ID = 12;
    private const int STRING_VAR_SEND_PIN_SMS = 13;
    private const int STRING_VAR_HASH_CODE = 14;

    /// <summary>
    /// One past the highest STRING_VAR_* index (14). It sizes m_stringVars.
    /// </summary>
    private const int STRING_TABLE_SIZE = 15;

    /// <summary>
    /// Per-table metadata indices into m_scoreTableInfo rows, filled from the leaderboard reply:
    /// row count, column count, the player's rank (−1 is shown as "-") and the total number of
    /// users.
    /// </summary>
    private const int ST_INFO_ROWS = 0;
    private const int ST_INFO_COLUMNS = 1;
    private const int ST_INFO_USERRANK = 2;
    private const int ST_INFO_USERS = 3;

    /// <summary>
    /// Request codes stored in INT_VAR_REQUEST_TYPE. Each code is also the index of its service
    /// name in SERVICE_NAME, so the order of both must stay in sync.
    /// </summary>
    private const int COMM_NO_OPERATION = 0;
    private const int COMM_CREATE_ACCOUNT = 1;
    private const int COMM_LOGIN = 2;
    private const int COMM_SCORES_SUBMIT = 3;
    private const int COMM_LEADERBOARD_REQUEST = 4;
    private const int COMM_CREATE_VALIDATED_ACCOUNT = 5;
    private const int COMM_AUTO_LOGIN = 6;

    // Return codes
    private const short NET_SUCCESS = 0;
    private const short NET_INVALID_PARAMETERS = 1;
    private const short NET_INTERNAL_ERROR = 2;
    private const short NET_INVALID_TOKEN = 3;
    private const short NET_ACCOUNT_SUSPENDED = 4;
    private const short NET_INVALID_USERNAME_OR_PIN = 100;
    private const short NET_INVALID_MEMBERNAME = 101;
    private const short NET_USERNAME_EXISTS = 200;
    private const short NET_PHONE_NUMBER_ALREADY_REGISTERED = 202;
    private const short NET_INVALID_UPLOAD_COUNT = 300;
    private const short NET_INVALID_TABLE = 301;
    private const short NET_UNKNOWN_USERNAME = 400;
    private const short NET_UNKNOWN_TABLE = 500;

    /// <summary>
    /// Build flags copied into statics. ENABLE_MOBILE_LEAGUE together with ENABLE_HYBRID_HIGHSCORES
    /// and m_useReference chooses between local mode and online mode throughout the class.
    /// </summary>
    private static bool ENABLE_HYBRID_HIGHSCORES = Statics.USE_HYBRID_HIGHSCORES;
    private static bool ENABLE_MOBILE_LEAGUE = Statics.USE_MOBILE_LEAGUE;
    private static bool LOWEST_SCORE_IS_BEST = Statics.LOWEST_SCORE_IS_THE_BEST;
    private static long HASH_SECRET = 14531089L;

    /// <summary>
    /// Forces logicUpdate to rebuild and resize the current screen even when the screen index has
    /// not changed. Table cycling, initMenus and every pass of the network loop set it so updated
    /// text appears.
    /// </summary>
    private bool m_redrawScreen = false;

    /// <summary>
    /// Record store name. The constructor builds it as "hs" plus the application id, after the
    /// mode-specific setup, and before readRecordStore is called.
    /// </summary>
    private static String RMS_NAME = "";

    /// <summary>
    /// Service path segments appended to the server URL in run, indexed by the COMM_* request code.
    /// Index 0 belongs to COMM_NO_OPERATION, which never reaches a request.
    /// </summary>
    private static String[] SERVICE_NAME = { "", "createAccount", "login", "reportStats", "getLeaderBoard", "createValidatedAccount", "findAccountByPhoneNumber" };

    // Current menu, parameters and last screens.

    private bool m_comingFromGame;

    /// <summary>
    /// The menu currently shown. It is compared by reference against m_menus[current screen] to
    /// detect screen changes. It is set to null when a native input form takes over or when the
    /// component exits, which makes doDraw and the input handlers do nothing.
    /// </summary>
    private IMenu m_currentMenu;
    /// <summary>
    /// One menu object per screen index. Local mode fills indices 0 (only with several tables) and
    /// 1. Online mode fills all 17. With FREE_MENUS_IN_NETWORK_COMPONENTS the array is dropped on
    /// exit and rebuilt by logicUpdate.
    /// </summary>
    private IMenu[] m_menus;
    /// <summary>
    /// Back target for each screen. Back navigation copies the entry into INT_VAR_CURRENT_SCREEN.
    /// For the login and register explanation screens the entry is the forward target used by
    /// softkey 1, and their back key is handled separately.
    /// </summary>
    private int[] m_lastScreens;

    // Flag that controls the thread in the network operations
    private bool m_startThread;

    // Menu data.
    private static String[][] m_scoreTableStrings;

    /// <summary>
    /// True when toolkit property 3 returns null. Combined with ENABLE_HYBRID_HIGHSCORES it forces
    /// local mode even when the online flag is set.
    /// </summary>
    private static bool m_useReference;

    /// <summary>
    /// Local best scores as [table][row][column]. Rows 0..MAX_NUMBER_OF_SCORES−1 are real entries
    /// and the last row is the insertion scratch slot. In lowest-is-best mode, Int32.MaxValue in
    /// column 0 marks an empty entry and is displayed as "-".
    /// </summary>
    private static int[][][] m_ownScores;

    /// <summary>
    /// Shared integer and string state addressed by the INT_VAR_* and STRING_VAR_* indices. The
    /// fields are static, so every instance and the network thread read and write the same arrays.
    /// </summary>
    private static int[] m_intVars;
    private static String[] m_stringVars;

    // The thread that handles network functions.
    private static Thread m_runner;

    /// <summary>
    /// Set by the cancel softkey and by restartComm. run resets it at start and checks it under the
    /// lock before applying a reply, so a cancelled reply does not change the shown screen or the
    /// stored data.
    /// </summary>
    private static bool m_requestCancelled;
    /// <summary>
    /// Leaderboard rows as [table][row][column] strings. Column 0 is the rank, column 1 the name,
    /// and columns 2 onward the score values. Index number-of-tables holds the "All" table.
    /// </summary>
    private static String[][][] m_globalScores;
    /// <summary>
    /// One row of four ST_INFO_* values per game table plus one for the "All" table. The chips view
    /// at index number-of-tables + 1 has no row here and does not need one.
    /// </summary>
    private static int[][] m_scoreTableInfo;

    /*******************************
     * ALL SYSTEM INPUT RELATED THINGS
     *******************************/

    private TextField m_phoneNumber;

    /// <summary>
    /// Native text fields and forms, used only when USE_SYSTEM_INPUT is set. A non-null form makes
    /// logicUpdate return early. commandAction reads the fields and nulls the forms to hand control
    /// back to the menus.
    /// </summary>
    private TextField m_memberName;

    private TextField m_pinCode;

    private Form m_loginForm;

    private Form m_registerForm;

    /// <summary>
    /// Commands of the native forms. commandAction recognises them by reference, so they are
    /// recreated each time a form is built.
    /// </summary>
    private Command m_editCmd;
    private Command m_doneCmd;
    private Command m_backCmd;

    /// <summary>
    /// Set after the first keep-alive ConnectionTimer is started and not cleared anywhere in this
    /// class. Only the first request started by this instance gets a watchdog.
    /// </summary>
    private bool m_connectionOpened;


    /// <summary>
    /// Constructor
    /// </summary>
    public WelbeTixHighScore()
    {

        // The shared static arrays are reallocated by every constructor call. All state of an
        // earlier instance is replaced, and then reloaded from the record store at the end.
        m_intVars = new int[INT_TABLE_SIZE];
        m_stringVars = new String[STRING_TABLE_SIZE];

        // No screen is active until setState picks one. SCREEN_EXIT also keeps initMenus from
        // indexing m_menus with an invalid value.
        m_intVars[INT_VAR_CURRENT_SCREEN] = SCREEN_EXIT;

        // Each row returned by getHighscoreTables describes one table: column 0 is its display
        // name. The row count becomes the number of tables used everywhere else.
        String[][] tables = WelbeTixMIDlet.getInstance().getHighscoreTables();
        m_intVars[INT_VAR_NUMBER_OF_TABLES] = tables.Length;
        m_intVars[INT_VAR_NUMBER_OF_COLUMNS] = COLUMN_COUNT;
        // Allocates MAX_NUMBER_OF_SCORES + 1 rows per table, one scratch row more than are stored,
        // each with INT_VAR_NUMBER_OF_COLUMNS ints initialised to 0.
        m_ownScores = new int[m_intVars[INT_VAR_NUMBER_OF_TABLES]][][];
        for (int i = 0; i < m_intVars[INT_VAR_NUMBER_OF_TABLES]; i++)
        {
            m_ownScores[i] = new int[MAX_NUMBER_OF_SCORES + 1][];
            for (int j = 0; j <= MAX_NUMBER_OF_SCORES; j++)
            {
                m_ownScores[i][j] = new int[m_intVars[INT_VAR_NUMBER_OF_COLUMNS]];
            }
        }

        // In lowest-is-best mode an empty entry must lose against any real score, so the visible
        // rows start at Int32.MaxValue. The scratch row stays 0 because it is never compared
        // before being overwritten.
        if (LOWEST_SCORE_IS_BEST)
        {
            for (int i = 0; i < m_intVars[INT_VAR_NUMBER_OF_TABLES]; i++)
            {
                for (int j = 0; j < MAX_NUMBER_OF_SCORES; j++)
                {
                    m_ownScores[i][j][0] = System.Int32.MaxValue;
                }
            }
        }

        m_useReference = Toolkit.getToolkitProperty(3) == null;

        // Local mode is used when online scores are disabled, or in hybrid builds when
        // m_useReference is true. The same condition selects the code path in setState,
        // logicUpdate, the record layout, initMenus and getHighScoreMenuItemLabel.
        if (ENABLE_MOBILE_LEAGUE == false || (ENABLE_HYBRID_HIGHSCORES && m_useReference))
        {
            // With FREE_MENUS_IN_NETWORK_COMPONENTS the menus are not built here. logicUpdate
            // builds them on first use and they are freed again on exit.
            if (!Statics.FREE_MENUS_IN_NETWORK_COMPONENTS)
            {
                localInitMenus();
            }
        }
        else
        {

            // Create variable arrays for ML use.
            m_scoreTableInfo = new int[(m_intVars[INT_VAR_NUMBER_OF_TABLES] + 1)][];
            // Each metadata row holds the four ST_INFO_* ints and starts at zero. Before the first
            // leaderboard reply the online views therefore show no rows and a rank of 0.
            for (int i = 0; i < m_scoreTableInfo.Length; i++)
            {
                m_scoreTableInfo[i] = new int[4];
            }

            // These strings start empty rather than null. The token is compared with equals("") in
            // several places, and member name and token are written with writeUTF when the record
            // is saved.
            m_stringVars[STRING_VAR_HOT_CHOCOLATE] = "";
            m_stringVars[STRING_VAR_SCREEN_TEXT] = "";
            m_stringVars[STRING_VAR_TOKEN] = "";
            m_stringVars[STRING_VAR_MEMBER_NAME] = "";
            m_stringVars[STRING_VAR_PIN] = "";

            if (Statics.DYNAMIC_APP_NAME_AND_ID)
            {
                m_stringVars[STRING_VAR_APPLICATION_ID] = WelbeTixMIDlet.getInstance().getApplicationID();
            }
            else
            {
                m_stringVars[STRING_VAR_APPLICATION_ID] = Statics.APPLICATION_ID;
            }

            // Fixed values sent with account creation and login: the request for the PIN text
            // message, a device id of "0", the carrier id from the toolkit, and the platform
            // locale property.
            m_stringVars[STRING_VAR_SEND_PIN_SMS] = "yes";
            m_stringVars[STRING_VAR_DEVICE_ID] = "0";
            m_stringVars[STRING_VAR_CARRIER_ID] = Toolkit.getToolkitProperty(Toolkit.PROPERTY_ID_CARRIER_ID);
            m_stringVars[STRING_VAR_LOCALE] = "" + java.lang.System.getProperty("microedition-locale");
            // Leaderboard requests cover the range from the first to the last game table.
            m_intVars[INT_VAR_FIRST_TABLE] = 0;
            m_intVars[INT_VAR_LAST_TABLE] = m_intVars[INT_VAR_NUMBER_OF_TABLES] - 1;

            if (!Statics.FREE_MENUS_IN_NETWORK_COMPONENTS)
            {
                // Online menus built eagerly, unless they are freed between uses.
                mlInitMenus();
            }
        }

        
        // Init the record store.
        RMS_NAME = "hs" + m_stringVars[STRING_VAR_APPLICATION_ID];
        // Loads persisted data after the mode is known and RMS_NAME is built, because both the
        // record layout and its name depend on them. Stored values overwrite the defaults set
        // above, including the MaxValue markers. When no record exists, the defaults stay.
        readRecordStore(); // populates data variables
    }

    /// <summary>
    /// Inserts an already sorted score to the specified table. After this
    /// insert any scores after the given table and position is shifted down
    /// one element so that if there was a last entry it is now removed (from
    /// that table).
    /// </summary>
    /// <param name="a_table">Table number to insert the score to</param>
    /// <param name="a_score">The score to insert, int[]{score}</param>
    /// <param name="a_name">The name of the user</param>
    public int insertScore(int a_table, int[] a_score, String a_name)
    {
        // Table −1 means chips, and only in online builds. The amount is added to the unsent chip
        // total and saved, and the rank 0 is returned without touching any score table.
        if (ENABLE_MOBILE_LEAGUE == true && a_table == -1)
        {
            m_intVars[INT_VAR_UNSENT_CHIPS] += a_score[0];
            writeRecordStore();
            return 0;
        }

        // The current table is remembered so that setState entering from a game opens the view for
        // the same table.
        m_intVars[INT_VAR_CURRENT_TABLE_ID] = a_table;
        // The rank comes from localUpdateScores: 1..MAX_NUMBER_OF_SCORES when the score made the
        // table, or −1 when it did not.
        m_intVars[INT_VAR_PLAYER_RANK] = localUpdateScores(a_table, a_score, a_name);

        return m_intVars[INT_VAR_PLAYER_RANK];
    }

    public bool setState(int a_state)
    {
        // Records whether the component was entered from a finished game. Local mode uses it for
        // the view's back target and online mode uses it to start an upload.
        m_comingFromGame = (a_state == IHighScoreVars.ENTER_FROM_GAME);
        if (ENABLE_MOBILE_LEAGUE == false || (ENABLE_HYBRID_HIGHSCORES && m_useReference))
        {
            // With several tables and not coming from a game, the player first picks a table.
            // Otherwise the view opens directly on INT_VAR_CURRENT_TABLE_ID, normally the table
            // set by the last insertScore.
            if (m_intVars[INT_VAR_NUMBER_OF_TABLES] != 1 &&
                !m_comingFromGame)
            {
                m_intVars[INT_VAR_CURRENT_SCREEN] = SCREEN_TABLE_SELECTION;
            }
            else
            {
                m_intVars[INT_VAR_CURRENT_SCREEN] = SCREEN_VIEW_SCORES;
            }
        }
        else
        {
            // Mobile League states

            if (m_comingFromGame &&
                (m_stringVars[STRING_VAR_TOKEN].equals("") ||
                 m_stringVars[STRING_VAR_TOKEN] == null))
            {
                // Not logged in after a game: the register/login explanation is shown instead of
                // uploading.
                m_intVars[INT_VAR_CURRENT_SCREEN] = ML_SCREEN_REGLOG_EXPLAIN;
            }
            else if (m_comingFromGame)
            {
                // Logged in after a game: a score submit is queued. The flag makes the next
                // logicUpdate start the network thread. After the submit, run chains on to a
                // leaderboard refresh while this wait screen shows progress text.
                m_intVars[INT_VAR_CURRENT_SCREEN] = ML_SCREEN_LOGIN_PLEASE_WAIT;
                m_stringVars[STRING_VAR_SCREEN_TEXT] = Toolkit.getText(Toolkit.HIGHSCORE_ML_VALIDATING_DATA);
                m_intVars[INT_VAR_REQUEST_TYPE] = COMM_SCORES_SUBMIT;
                m_startThread = true;
            }
            else
            {
                // Entered from the menu: the online main menu is shown without any network
                // activity.
                m_intVars[INT_VAR_CURRENT_SCREEN] = ML_SCREEN_MAIN_MENU;
            }
        }

        // The return value is false when entered from help and, in hybrid builds that fall back to
        // local mode, also when entered from a game. It is true in every other case.
        if (ENABLE_HYBRID_HIGHSCORES && m_useReference)
        {
            return (a_state != Toolkit.HIGHSCORE_FROM_HELP &&
                    a_state != IHighScoreVars.ENTER_FROM_GAME);
        }
        return (a_state != Toolkit.HIGHSCORE_FROM_HELP);
    }

    /// <summary>
    /// Updates the subscreen based on the user choice.
    /// This function is called from the main game class.
    /// </summary>
    /// <param name="a_deltaTime">Time elapsed between two logic updates</param>
    /// <returns>Finish state of the subscreen (0 == not finished)</returns>
    public int logicUpdate(int a_deltaTime)
    {
        // Calls skipTimer on each frame when the license manager is timer-driven.
        if (Statics.USE_LICENSE_MANAGER && Statics.USE_TIMER_FOR_LICENSE_MANAGER)
        {
            WelbeTixMIDlet.skipTimer();
        }

        // Optional 1 ms sleep per update, gives other threads such as the network thread time to
        // run. Interruptions are ignored.
        if (Statics.SLEEP_IN_ML_LOGIC_UPDATE)
        {
            try
            {
                Thread.sleep(1);
            }
            catch (Exception)
            {
                //ignore.
            }
        }

        // Stays 0 while the component should remain open. Event processing sets it to 1 when back
        // navigation reaches SCREEN_EXIT.
        int retVal = 0;

        // Lazily rebuilds the menus when they were freed on the previous exit, choosing the local
        // or online set by the same mode condition as the constructor.
        if (Statics.FREE_MENUS_IN_NETWORK_COMPONENTS && m_menus == null)
        {
            if (ENABLE_MOBILE_LEAGUE == false || 
                (ENABLE_HYBRID_HIGHSCORES && m_useReference))
            {
                localInitMenus();
            }
            else
            {
                mlInitMenus();
            }
        }

        // Network threads are started only here, on the update path, after an event handler has
        // set the flag and the request type. Assigning a new m_runner makes any older thread stop
        // applying results, because run keeps acting only while m_runner is still its own thread.
        if (m_startThread)
        {
            m_runner = new Thread(this);
            
            // The canvas is hidden while a connection is opened. run makes it visible again once
            // the connection exists or when an error occurs.
            if (Statics.HIDE_CANVAS_IN_MOBILE_LEAGUE)
            {
                Toolkit.setVisible(false);
            }

            // Keep-alive watchdog. The timer thread waits six seconds. If run has not finished by
            // then, the timer closes the connection and calls restartComm with the request type
            // captured here. run sets ConnectionTimer.done when it ends.
            if (Statics.CONNECTION_KEEPALIVE && m_connectionOpened == false)
            {
                ConnectionTimer.done = false;
                ConnectionTimer ct = new ConnectionTimer(this, m_intVars[INT_VAR_REQUEST_TYPE]);
                Thread oThread = new Thread(ct);
                oThread.start();
                m_connectionOpened = true;
            }
             m_runner.start();
            m_startThread = false;
        }

        // While a native login or register form is on screen, menu handling pauses. commandAction
        // clears the forms to resume it.
        if (Statics.USE_SYSTEM_INPUT)
        {
            if (m_loginForm != null ||
                m_registerForm != null)
            {
                return retVal;
            }
        }
        // A screen change, or a redraw request, rebuilds the screen contents first. Events are
        // processed only on later updates, in the else branch.
        if (m_currentMenu != m_menus[m_intVars[INT_VAR_CURRENT_SCREEN]] || m_redrawScreen)
        {
            m_currentMenu = m_menus[m_intVars[INT_VAR_CURRENT_SCREEN]];
            m_redrawScreen = false;

            // In local mode only the score view needs dynamic content. The selection list was
            // fully set up in localInitMenus.
            if (ENABLE_MOBILE_LEAGUE == false || (ENABLE_HYBRID_HIGHSCORES && m_useReference))
            {
                if (m_intVars[INT_VAR_CURRENT_SCREEN] == SCREEN_VIEW_SCORES)
                {
                    // Set the (possibly) changed values for this screen.
                    if (!m_comingFromGame &&
                        m_intVars[INT_VAR_NUMBER_OF_TABLES] > 1)
                    {
                        // The back target depends on how the view was reached. After table
                        // selection it returns to the list; when entered from a game or with a
                        // single table it leaves the component.
                        m_lastScreens[1] = SCREEN_TABLE_SELECTION;
                    }
                    else
                    {
                        m_lastScreens[1] = SCREEN_EXIT;
                    }
                    // The title is the table's display name, taken from column 0 of its
                    // table-strings row.
                    m_currentMenu.setTitleBar((m_scoreTableStrings[m_intVars[INT_VAR_CURRENT_TABLE_ID]])[KEY_COLUMN],
                                               null, 0);
                    // Builds one line per visible rank, with the two-character sequence
                    // backslash-n as separator. With MAX_NUMBER_OF_SCORES = 1 and a stored score
                    // of 1200 in the current table, the text is "1. " + the formatted 1200 + " ",
                    // with no separator.
                    String scoreStr = "";
                    for (int i = 1; i <= MAX_NUMBER_OF_SCORES; i++)
                    {
                        scoreStr += getScoreString(m_intVars[INT_VAR_CURRENT_TABLE_ID], i);
                        if (i < MAX_NUMBER_OF_SCORES)
                        {
                            scoreStr += "\\n";
                        }
                    }
                    m_currentMenu.setItem(0, 1, scoreStr, null, MENU_NO_EVENT);
                    m_currentMenu.setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
                }
            }
            else if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_MAIN_MENU &&
                     (m_comingFromGame))
            {
                // Initialize the menu items that reference this screen the second time.
                m_lastScreens[ML_SCREEN_MAIN_MENU] = SCREEN_EXIT;

                // The log-off item is rebuilt on each entry because the token and member name can
                // change through login or log-off while the menus stay alive.
                if (!m_stringVars[STRING_VAR_TOKEN].equals(""))
                {
                    m_menus[ML_SCREEN_MAIN_MENU].setItem(LOGOFF_ITEM_INDEX, 0,
                                                          Toolkit.getText(Toolkit.HIGHSCORE_LOGOFF)
                                                          + " (" + m_stringVars[STRING_VAR_MEMBER_NAME] + ")",
                                                          null, ML_SCREEN_LOGOFF_EXPLAIN);
                }
                else
                {
                    // Without a token there is no session to end, so slot 2 is removed.
                    m_menus[ML_SCREEN_MAIN_MENU].destroyItem(LOGOFF_ITEM_INDEX);
                }
                m_menus[ML_SCREEN_MAIN_MENU].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
            }
            else if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_MAIN_MENU)
            {
                // Initialize the menu items that reference this screen the second time.
                if (!m_stringVars[STRING_VAR_TOKEN].equals(""))
                {
                    m_menus[ML_SCREEN_MAIN_MENU].setItem(LOGOFF_ITEM_INDEX, 0,
                                                          Toolkit.getText(Toolkit.HIGHSCORE_LOGOFF)
                                                          + " (" + m_stringVars[STRING_VAR_MEMBER_NAME] + ")",
                                                          null, ML_SCREEN_LOGOFF_EXPLAIN);
                }
                else
                {
                    m_menus[ML_SCREEN_MAIN_MENU].destroyItem(LOGOFF_ITEM_INDEX);
                }
                // Resizing after setting or destroying items lets the menu lay out the changed
                // item list.
                m_menus[ML_SCREEN_MAIN_MENU].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
            }
            else if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_VIEW_MY_SCORES)
            {
                // The "my scores" view shows the local best scores and unsent chips of the current
                // table. Its text comes from ml_getScoreScreenText, which branches on the current
                // screen.
                m_currentMenu.setTitleBar((m_scoreTableStrings[m_intVars[INT_VAR_CURRENT_TABLE_ID]])[KEY_COLUMN],
                                           null, 0);
                String myScoreScreenText = ml_getScoreScreenText();
                m_currentMenu.setItem(0, 1, myScoreScreenText, null, MENU_NO_EVENT);
                m_currentMenu.setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
            }
            else if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_VIEW_ONLINE_SCORES)
            {
                // The online view shows the downloaded leaderboard of the current table id. That
                // id may also be the "All" table (number of tables) or the chips summary (number
                // of tables + 1).
                m_currentMenu.setTitleBar((m_scoreTableStrings[m_intVars[INT_VAR_CURRENT_TABLE_ID]])[KEY_COLUMN],
                                           null, 0);
                String onlineScreenText = ml_getScoreScreenText();
                m_currentMenu.setItem(0, 1, onlineScreenText, null, MENU_NO_EVENT);
                m_currentMenu.setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
            }
            else if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_LOGIN_PLEASE_WAIT)
            {
                // The wait screen shows STRING_VAR_SCREEN_TEXT, which run extends after each
                // finished step of the request chain. The redraw flag set on each loop pass brings
                // the new text on screen.
                m_currentMenu.setItem(0, 1, m_stringVars[STRING_VAR_SCREEN_TEXT], null, MENU_NO_EVENT);
                m_currentMenu.setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
            }
            else if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_ERROR)
            {
                // Error text is either the server's message or the generic error text, set by run.
                m_currentMenu.setTitleBar(Toolkit.getText(Toolkit.HIGHSCORE_ML_GENERAL_ERROR_HEADER), null, 0);
                m_currentMenu.setItem(0, 1, m_stringVars[STRING_VAR_SCREEN_TEXT], null, MENU_NO_EVENT);
                m_currentMenu.setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
            }
            // Explanation screen for sending the PIN code in a text message.
            else if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_REGISTER_EXPLAIN_PIN_SMS)
            {
                // The PIN text-message explanation inserts the member name into its localized
                // text. It is shown after a successful account creation.
                IMenu pinMessageMenu = m_menus[ML_SCREEN_REGISTER_EXPLAIN_PIN_SMS];
                int itemIndex = 0;
                int commandIndex = 1;
                String screenText = Toolkit.getText(Toolkit.HIGHSCORE_ML_REGISTER_EXPLAIN_PIN_SMS);
                String[] parameters = new String[1];
                parameters[0] = m_stringVars[STRING_VAR_MEMBER_NAME];
                pinMessageMenu.setItem(itemIndex, commandIndex, 
                                        Toolkit.replaceParameters(screenText, parameters),
                                        null, MENU_NO_EVENT);
                m_currentMenu.setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
            }
            else if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_LOGIN_INPUT)
            {
                // For devices that have native text fields.
                if (Statics.USE_SYSTEM_INPUT)
                {
                    // On devices with native text input, the menu is replaced by a form. Soft keys
                    // and the canvas are removed, and m_currentMenu is nulled so drawing and key
                    // handling stop until commandAction returns control.
                    Toolkit.removeAllSoftKeys();
                    m_currentMenu = null;

                    Toolkit.setVisible(false);

                    // Member name accepts any text, PIN only digits, each at most 15 characters.
                    // The fields start empty, and commandAction reads them when the done command
                    // fires.
                    m_memberName = new TextField(
                                                   Toolkit.getText(Toolkit.HIGHSCORE_ML_MEMBER_NAME),
                                                   "", 15, TextField.ANY);
                    m_pinCode = new TextField(
                                                   Toolkit.getText(Toolkit.HIGHSCORE_ML_PIN_CODE),
                                                   "", 15, TextField.NUMERIC);
                    m_loginForm = new Form(Toolkit.getText(Toolkit.HIGHSCORE_ML_PERFORM_LOGIN));
                    m_loginForm.append(m_memberName);
                    m_loginForm.append(m_pinCode);

                    m_editCmd = new Command(Toolkit.getText(Toolkit.COMMAND_EDIT), Command.SCREEN, 0);
                    m_doneCmd = new Command(Toolkit.getText(Toolkit.HIGHSCORE_ML_PERFORM_LOGIN), Command.OK, 0);
                    m_backCmd = new Command(Toolkit.getText(Toolkit.COMMAND_BACK), Command.BACK, 0);

                    m_loginForm.addCommand(m_editCmd);
                    m_loginForm.addCommand(m_doneCmd);
                    m_loginForm.addCommand(m_backCmd);
                    m_loginForm.setCommandListener(this);
                    WelbeTixMIDlet.setCurrent(m_loginForm);
                    // Returns before setVisible so the hidden canvas menu is not shown over the
                    // form.
                    return retVal;
                }
                // The input items are rebuilt on every entry. The selected item index is saved and
                // restored so a redraw does not move the cursor. The member name is pre-filled
                // from the last value and the PIN always starts empty.
                int itemID = m_menus[ML_SCREEN_LOGIN_INPUT].getSelectedItem();
                m_menus[ML_SCREEN_LOGIN_INPUT].setInputItem(0, 0, m_stringVars[STRING_VAR_MEMBER_NAME],
                                                             Toolkit.getText(Toolkit.HIGHSCORE_ML_MEMBER_NAME),
                                                             null, Toolkit.TEXT_INPUT, MENU_NO_EVENT);
                m_menus[ML_SCREEN_LOGIN_INPUT].setInputItem(1, 3, "",
                                                             Toolkit.getText(Toolkit.HIGHSCORE_ML_PIN_CODE),
                                                             null, Toolkit.NUMBER_INPUT, MENU_NO_EVENT);
                m_currentMenu.setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
                m_menus[ML_SCREEN_LOGIN_INPUT].setSelectedItem(itemID);
            }
            else if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_LOGOFF_EXPLAIN ||
                     m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_HELP ||
                     m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_REGLOG_EXPLAIN ||
                     m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_REGISTER_EXPLAIN ||
                     m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_REGISTER_PLEASE_WAIT ||
                     m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_LOGIN_EXPLAIN)
            {
                // These screens have static text set in mlInitMenus and only need a resize.
                m_currentMenu.setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
            }
            else if (Statics.USE_SYSTEM_INPUT &&
                     m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_REGISTER_INPUT)
            {
                // For devices that have native text fields.

                Toolkit.removeAllSoftKeys();
                // The same native-form handover as for login, here with member name and phone
                // number fields.
                m_currentMenu = null;

                Toolkit.setVisible(false);

                m_memberName = new TextField(
                                               Toolkit.getText(Toolkit.HIGHSCORE_ML_MEMBER_NAME),
                                               "", 15, TextField.ANY);
                m_phoneNumber = new TextField(
                                               Toolkit.getText(Toolkit.HIGHSCORE_ML_PHONE_NUMBER),
                                               "", 15, TextField.PHONENUMBER);
                m_registerForm = new Form(Toolkit.getText(Toolkit.HIGHSCORE_ML_REGISTER));
                m_registerForm.append(m_memberName);
                m_registerForm.append(m_phoneNumber);

                m_editCmd = new Command(Toolkit.getText(Toolkit.COMMAND_EDIT), Command.SCREEN, 0);
                m_doneCmd = new Command(Toolkit.getText(Toolkit.HIGHSCORE_ML_REGISTER), Command.OK, 0);
                m_backCmd = new Command(Toolkit.getText(Toolkit.COMMAND_BACK), Command.BACK, 0);

                m_registerForm.addCommand(m_editCmd);
                m_registerForm.addCommand(m_doneCmd);
                m_registerForm.addCommand(m_backCmd);
                m_registerForm.setCommandListener(this);
                
                // The form replaces the canvas on the display. commandAction hands control back
                // when back or done is used.
                WelbeTixMIDlet.setCurrent(m_registerForm);

                return retVal;
                
            }
            // Shows the rebuilt menu. Native-form branches return before this line.
            m_currentMenu.setVisible();
        }

        // Call the menu and process the event.
        else
        {
            // Without a screen change, the menu runs its own logic. A non-null result is an event
            // pair: event kind in index 0 and value in index 1.
            int[] menuEvent = m_currentMenu.logicUpdate(a_deltaTime);

            if (menuEvent != null)
            {
                // Events go to the local or the online handler by the usual mode condition. Only
                // these handlers can make logicUpdate return non-zero.
                if (ENABLE_MOBILE_LEAGUE == false || (ENABLE_HYBRID_HIGHSCORES && m_useReference))
                {
                    retVal = localProcessEvents(menuEvent);
                }
                else
                {
                    retVal = mlProcessEvents(menuEvent);
                }
            }
        }

        return retVal;
    }

    /// <summary>
    /// Draws the highscore submenu.
    /// </summary>
    /// <param name="a_graphics">Graphics to draw to</param>
    public void doDraw(Graphics a_graphics)
    {
        // Nothing is drawn while a native form is shown or after the component has exited, because
        // m_currentMenu is null then.
        if (m_currentMenu != null)
        {
            m_currentMenu.doDraw(a_graphics, 0, 0);
        }
    }

    public void keyEventOccurred(int a_keyCode, int a_eventType)
    {
        if (m_currentMenu != null)
        {
            bool eventSent = false;
            // Releasing the GAME_A key cycles tables on the two score views. The online view wraps
            // over game tables plus "All" and chips. With 3 tables the id goes 0, 1, 2, 3, 4, then
            // back to 0. The "my scores" view wraps over the game tables only.
            if ((a_eventType == Toolkit.KEY_RELEASED) &&
              (Toolkit.getToolkitGameAction(a_keyCode) == Toolkit.GAME_A))
            {
                if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_VIEW_ONLINE_SCORES)
                {
                    m_intVars[INT_VAR_CURRENT_TABLE_ID] =
                        ((m_intVars[INT_VAR_CURRENT_TABLE_ID] + 1) %
                          (m_intVars[INT_VAR_NUMBER_OF_TABLES] + 2));
                    // Setting the redraw flag makes the next logicUpdate rebuild the view text for
                    // the new table.
                    m_redrawScreen = true;
                    eventSent = true;
                }
                else if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_VIEW_MY_SCORES)
                {
                    m_intVars[INT_VAR_CURRENT_TABLE_ID] =
                        (m_intVars[INT_VAR_CURRENT_TABLE_ID] + 1) %
                         m_intVars[INT_VAR_NUMBER_OF_TABLES];
                    m_redrawScreen = true;
                    eventSent = true;
                }
            }
            // A key used for table cycling is not passed on, so the menu does not also act on it.
            if (!eventSent)
            {
                m_currentMenu.keyEventOccurred(a_keyCode, a_eventType);
            }
        }
    }

    public void commandAction(Command a_command, Displayable a_displayable)
    {
        // Only the native-form build uses these commands. The back and done commands are matched
        // by reference against the ones created with the current form.
        if (Statics.USE_SYSTEM_INPUT)
        {
            // BACK command.
            if (a_command == m_backCmd)
            {
                // Back returns to the stored previous screen (register/login selection for both
                // input screens). Clearing both forms and showing the canvas lets logicUpdate take
                // over again.
                m_intVars[INT_VAR_CURRENT_SCREEN] = m_lastScreens[m_intVars[INT_VAR_CURRENT_SCREEN]];
                m_registerForm = null;
                m_loginForm = null;
                Toolkit.setVisible(true);
            }
            if (a_command == m_doneCmd)
            {
                if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_LOGIN_INPUT)
                {
                    // The PIN and member name are read before the form is dropped. Setting the
                    // request type and the thread flag makes the next logicUpdate start the login,
                    // and the progress text appears on the wait screen.
                    m_stringVars[STRING_VAR_PIN] = m_pinCode.getString();
                    m_intVars[INT_VAR_CURRENT_SCREEN] = ML_SCREEN_LOGIN_PLEASE_WAIT;
                    m_intVars[INT_VAR_REQUEST_TYPE] = COMM_LOGIN;
                    m_stringVars[STRING_VAR_MEMBER_NAME] = m_memberName.getString();
                    m_stringVars[STRING_VAR_SCREEN_TEXT] = Toolkit.getText(Toolkit.HIGHSCORE_ML_VALIDATING_DATA);
                    m_loginForm = null;
                    Toolkit.setVisible(true);
                    m_startThread = true;
                }
                else if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_REGISTER_INPUT)
                {
                    // Registration sends member name and phone number, but no PIN. The server
                    // reply leads to the PIN text-message explanation screen.
                    m_stringVars[STRING_VAR_PHONE_NUMBER] = m_phoneNumber.getString();
                    m_intVars[INT_VAR_CURRENT_SCREEN] = ML_SCREEN_REGISTER_PLEASE_WAIT;
                    m_intVars[INT_VAR_REQUEST_TYPE] = COMM_CREATE_ACCOUNT;
                    m_stringVars[STRING_VAR_MEMBER_NAME] = m_memberName.getString();
                    m_stringVars[STRING_VAR_SCREEN_TEXT] = Toolkit.getText(Toolkit.HIGHSCORE_ML_VALIDATING_DATA);
                    m_registerForm = null;
                    Toolkit.setVisible(true);
                    m_startThread = true;
                }
            }
        }
    }


    public void pointerEventOccurred(int a_x, int a_y, int a_eventType)
    {
        if (m_currentMenu != null)
        {
            // Pointer input is forwarded only while a menu is active.
            m_currentMenu.pointerEventOccurred(a_x, a_y, a_eventType);
        }
    }

    /// <summary>
    /// For Legacy Support,gets the current high score.
    /// </summary>
    /// <param name="table">Table number, -1 for chips</param>
    /// <param name="position">Position in the table</param>
    /// <returns>High score</returns>
    public int[] getScore(int table, int position)
    {
        // Table −1 returns the unsent chip total in a new one-element array.
        if (table == -1)
        {
            int[] ret = { m_intVars[INT_VAR_UNSENT_CHIPS] };
            return ret;
        }
        // Positions are 1-based, so position 1 is row 0. The returned array is the stored row
        // itself, so changes to it change the table.
        return m_ownScores[table][position - 1];
    }

    /// <summary>
    /// Local mode: inserts a score into the local table.
    /// </summary>
    /// <param name="tableIndex">The index of the table to update</param>
    /// <param name="score">The score to insert</param>
    /// <param name="name">The name of the user</param>
    /// <returns>The rank of the score, -1 if it did not make the table</returns>
    private int localUpdateScores(int tableIndex, int[] score, String name)
    {
        // The rank starts one below the last visible place and drops by one for each entry the new
        // score passes. With MAX_NUMBER_OF_SCORES = 1 it starts at 2.
        int rank = MAX_NUMBER_OF_SCORES + 1;
        int i;

        // Makes sure there is enough room to put any other information, i.e. name 
        // next to the score.
        int[] playerScore = new int[1];

        // Copies the score into a fresh array that the table will own, so later changes to the
        // caller's array do not alter the stored entry.
        for (i = 0; i < score.Length; i++)
        {
            playerScore[i] = score[i];
        }
        // The score must beat the last visible entry strictly: higher, or lower in lowest-is-best
        // mode. Otherwise −1 is returned and nothing is saved. An equal score does not enter the
        // table.
        if ((!LOWEST_SCORE_IS_BEST && playerScore[0] >
             m_ownScores[tableIndex][MAX_NUMBER_OF_SCORES - 1][0]) ||
             LOWEST_SCORE_IS_BEST && playerScore[0] <
             m_ownScores[tableIndex][MAX_NUMBER_OF_SCORES - 1][0])
        {
            // Walks upward from the last visible row. Every entry the new score beats is moved one
            // row down, the last one into the scratch row. The new score goes into the row just
            // below the first entry it does not beat, or into row 0. Trace with highest-is-best,
            // stored 500, new 800: j = 0, 800 > 500, row 0 moves to row 1, rank 2 → 1, and 800
            // lands in row 0. The result is rank 1.
            for (int j = MAX_NUMBER_OF_SCORES - 1; j >= 0; j--)
            {
                if ((!LOWEST_SCORE_IS_BEST && playerScore[0] >
                     m_ownScores[tableIndex][j][0]) ||
                     LOWEST_SCORE_IS_BEST && playerScore[0] <
                     m_ownScores[tableIndex][j][0])
                {
                    // Moves the row array reference, not its values. Row j+1 and row j share one
                    // array until row j is overwritten in the next step or by the new score.
                    m_ownScores[tableIndex][j + 1] = m_ownScores[tableIndex][j];
                    rank--;
                    if (j == 0)
                    {
                        m_ownScores[tableIndex][j] = playerScore;
                        break;
                    }
                }
                else if ((!LOWEST_SCORE_IS_BEST && playerScore[0] <=
                         m_ownScores[tableIndex][j][0]) ||
                          (LOWEST_SCORE_IS_BEST && playerScore[0] >=
                         m_ownScores[tableIndex][j][0]))
                {
                    // The first entry the new score does not beat stays in place, so the score
                    // goes just below it and the loop ends. The rank already reflects the entries
                    // passed.
                    m_ownScores[tableIndex][j + 1] = playerScore;
                    break;
                }
            }

            // Score inserted, now save the tables.
            writeRecordStore();
        }
        else
        {
            return -1;
        }
        // Only reached after an insert. The record store was written just before, so a returned
        // rank always means the table was persisted.
        return rank;
    }

    /// <summary>
    /// Returns a string to display the single score given the index and the mode
    /// </summary>
    /// <param name="tableIndex">The table index to include</param>
    /// <param name="rankIndex">The rank/index index to include</param>
    /// <returns>The string to display</returns>
    private String getScoreString(int tableIndex, int rankIndex)
    {
        // Builds "rank. " followed by each column value and a space.
        String scoreString = (rankIndex) + ". ";
        for (int scoreIndex = 0; scoreIndex < m_intVars[INT_VAR_NUMBER_OF_COLUMNS]; scoreIndex++)
        {
            // In lowest-is-best mode an untouched MaxValue entry is shown as "-" instead of a
            // formatted number.
            if (LOWEST_SCORE_IS_BEST && m_ownScores[tableIndex][rankIndex - 1][0] ==
                System.Int32.MaxValue)
            {
                scoreString += "-";
            }
            else
            {
                // Formatting takes its table index from tableIndex but reads the value from the
                // row of INT_VAR_CURRENT_TABLE_ID. The only caller passes the current table id, so
                // both point at the same table.
                scoreString += WelbeTixMIDlet.getInstance().getFormattedScore(tableIndex,
                                                                             scoreIndex,
                                                                             m_ownScores[m_intVars[INT_VAR_CURRENT_TABLE_ID]][rankIndex - 1][scoreIndex]);
            }

            // The caller passes ranks starting at 1, so a space follows every column.
            if (rankIndex != 0)
            {
                scoreString += " ";
            }
        }
        return scoreString;
    }

    /// <summary>
    /// Stores the score information permanently to the phone's memory.
    /// </summary>
    private void writeRecordStore()
    {
        // Serializes to memory first and hands the complete byte array to the toolkit in one
        // write.
        try
        {
            ByteArrayOutputStream outputBytes = new ByteArrayOutputStream();
            DataOutputStream output = new DataOutputStream(outputBytes);

            // Local layout: only the visible score rows, table by table, row by row, column by
            // column, as ints. The scratch row is never stored.
            if (ENABLE_MOBILE_LEAGUE == false || (ENABLE_HYBRID_HIGHSCORES && m_useReference))
            {
                for (int table = 0; table < m_intVars[INT_VAR_NUMBER_OF_TABLES]; table++)
                {
                    for (int score = 0; score < MAX_NUMBER_OF_SCORES; score++)
                    {
                        for (int column =
                         0; column < m_intVars[INT_VAR_NUMBER_OF_COLUMNS]; column++)
                        {
                            output.writeInt(m_ownScores[table][score][column]);
                        }
                    }
                }
            }
            else
            {
                // Online layout: upload count, games played and unsent chips as ints, then member
                // name and token as UTF strings, then the same score ints as in local mode.
                // readRecordStore must read exactly this order.
                output.writeInt(m_intVars[INT_VAR_UPLOAD_COUNT]);
                output.writeInt(m_intVars[INT_VAR_GAMES_PLAYED]);
                output.writeInt(m_intVars[INT_VAR_UNSENT_CHIPS]);
                output.writeUTF(m_stringVars[STRING_VAR_MEMBER_NAME]);
                output.writeUTF(m_stringVars[STRING_VAR_TOKEN]);
                for (int table = 0; table < m_intVars[INT_VAR_NUMBER_OF_TABLES]; table++)
                {
                    for (int score = 0; score < MAX_NUMBER_OF_SCORES; score++)
                    {
                        for (int column =
                         0; column < m_intVars[INT_VAR_NUMBER_OF_COLUMNS]; column++)
                        {
                            output.writeInt(m_ownScores[table][score][column]);
                        }
                    }
                }
            }

            // The record is handed over before the streams are closed. Writing is not forced, as
            // the toolkit's DONT_FORCE_WRITING flag requests.
            Toolkit.writeRecord(RMS_NAME, outputBytes.toByteArray(), Toolkit.DONT_FORCE_WRITING);

            output.close();
            output = null;
            outputBytes.close();
            outputBytes = null;
        }
        catch (Exception e)
        {
            // Any failure is swallowed. Scores stay in memory but may not be persisted, and only
            // debug builds log the exception.
            if (Debugger.DEBUG_TOOLKIT)
            {
                Debugger.exceptionCaught(e, "HighScoreManager::writeRecordStore()");
                e.printStackTrace();
            }
        }
    }

    /// <summary>
    /// Reads the score information permanently to the phone's memory.
    /// </summary>
    private void readRecordStore()
    {
        try
        {
            // A null result means no record exists yet. The defaults set in the constructor then
            // stay in place.
            sbyte[] inputBytes = Toolkit.readRecord(RMS_NAME);

            if (inputBytes != null)
            {
                ByteArrayInputStream bytes = new ByteArrayInputStream(inputBytes);
                DataInputStream input = new DataInputStream(bytes);

                // The layout is chosen by the same mode condition as in writeRecordStore. Each
                // value is stored as soon as it is read.
                if (ENABLE_MOBILE_LEAGUE == false || (ENABLE_HYBRID_HIGHSCORES && m_useReference))
                {
                    for (int table = 0; table < m_intVars[INT_VAR_NUMBER_OF_TABLES]; table++)
                    {
                        for (int score = 0; score < MAX_NUMBER_OF_SCORES; score++)
                        {
                            for (int column =
                             0; column < m_intVars[INT_VAR_NUMBER_OF_COLUMNS]; column++)
                            {
                                m_ownScores[table][score][column] = input.readInt();
                            }
                        }
                    }
                }
                else
                {
                    // Must mirror the online write order exactly. A shorter record throws partway,
                    // leaving the fields read so far updated and the rest at their defaults.
                    m_intVars[INT_VAR_UPLOAD_COUNT] = input.readInt();
                    m_intVars[INT_VAR_GAMES_PLAYED] = input.readInt();
                    m_intVars[INT_VAR_UNSENT_CHIPS] = input.readInt();
                    m_stringVars[STRING_VAR_MEMBER_NAME] = input.readUTF();
                    m_stringVars[STRING_VAR_TOKEN] = input.readUTF();
                    for (int table = 0; table < m_intVars[INT_VAR_NUMBER_OF_TABLES]; table++)
                    {
                        for (int score = 0; score < MAX_NUMBER_OF_SCORES; score++)
                        {
                            for (int column =
                             0; column < m_intVars[INT_VAR_NUMBER_OF_COLUMNS]; column++)
                            {
                                m_ownScores[table][score][column] = input.readInt();
                            }
                        }
                    }
                }
                input.close();
                input = null;
                bytes.close();
                bytes = null;
            }
        }
        catch (Exception e)
        {
            // Read errors are ignored outside debug builds. The component then continues with
            // whatever state was loaded.
            if (Debugger.DEBUG_TOOLKIT)
            {
                Debugger.exceptionCaught(e, "HighScoreManager::readRecordStore");
            }
        }
    }

    private void mlInitMenus()
    {
        // When the screen size can change while the player is on a login or register input screen,
        // the typed values are saved first. The menus are recreated below, and the new input items
        // are filled from these saved strings.
        String[] inputItemStrings = null;
        if (Statics.USE_CHANGING_SCREEN_SIZE)
        {
            if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_LOGIN_INPUT ||
                m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_REGISTER_INPUT)
            {
                inputItemStrings = new String[2];
                inputItemStrings[0] = m_currentMenu.getItemStringValue(0);
                inputItemStrings[1] = m_currentMenu.getItemStringValue(1);
            }
        }

        // Delete the old menu objects if any.
        m_menus = null;

        // Builds the online table list: the game tables first, then an "All" entry whose second
        // string is the chip score label, then a "Your chips" entry. These indices are the table
        // ids handled by ml_getScoreScreenText and by table cycling.
        String[][] tempScoreTableStrings = WelbeTixMIDlet.getInstance().getHighscoreTables();
        m_scoreTableStrings = new String[m_intVars[INT_VAR_NUMBER_OF_TABLES] + 2][]; // + 2, To include "All"/Chips tables.
        for (int i = m_intVars[INT_VAR_NUMBER_OF_TABLES] - 1; i >= 0; i--)
        {
            m_scoreTableStrings[i] = tempScoreTableStrings[i];
        }
        m_scoreTableStrings[m_intVars[INT_VAR_NUMBER_OF_TABLES]] =
          new String[] {Toolkit.getText(Toolkit.HIGHSCORE_ML_TOP),
                    Toolkit.getText(Toolkit.HIGHSCORE_ML_CHIP_SCORE)};
        m_scoreTableStrings[m_intVars[INT_VAR_NUMBER_OF_TABLES] + 1] =
          new String[] {Toolkit.getText(Toolkit.HIGHSCORE_ML_YOUR_CHIPS),
                        ""};

        // One menu and one back target for each of the 17 online screens, indexed by the
        // ML_SCREEN_* constants.
        m_menus = new IMenu[(ML_SCREEN_ERROR + 1)];

        m_lastScreens = new int[ML_SCREEN_ERROR + 1];

        // Create new graphic menu objects.
        for (int i = (ML_SCREEN_ERROR); i >= 0; i--)
        {
            // Every online screen gets a fresh menu object from the MIDlet. The previous array was
            // dropped above.
            m_menus[i] = WelbeTixMIDlet.getInstance().getNewMenuObject();
        }

        // Initialize menu items.

        String titleText = Toolkit.getText(Toolkit.HIGHSCORE_ML_UPLOAD_SCORES_HEADER);
        // Label shared by the main menu item and the table chooser title.
        String viewMyScoresText = Toolkit.getText(Toolkit.HIGHSCORE_ML_VIEW_MY_SCORES);

        // 0 - The main ML menu.
        m_menus[ML_SCREEN_MAIN_MENU].setScreen(0, 4, 0);
        m_menus[ML_SCREEN_MAIN_MENU].setTitleBar(titleText, null, 0);
        // With several tables, "my scores" goes to a table chooser first. With one table it opens
        // the view directly on table 0, which mlProcessEvents sets on every main menu selection.
        if (m_intVars[INT_VAR_NUMBER_OF_TABLES] > 1)
        {
            m_menus[ML_SCREEN_MAIN_MENU].setItem(0, 0, viewMyScoresText, null, ML_SCREEN_MY_SCORES);
        }
        else
        {
            m_menus[ML_SCREEN_MAIN_MENU].setItem(0, 0, viewMyScoresText, null, ML_SCREEN_VIEW_MY_SCORES);
        }
        // This item targets the register/login explanation. When a token is present,
        // mlProcessEvents intercepts it and starts a score submit instead.
        m_menus[ML_SCREEN_MAIN_MENU].setItem(1, 0,
                             Toolkit.getText(Toolkit.HIGHSCORE_ML_OLINE_SCORES), null,
                             ML_SCREEN_REGLOG_EXPLAIN);
        String helpText = Toolkit.getText(Toolkit.HIGHSCORE_ML_HELP);
        // Help is placed in slot 3, leaving slot 2 for the log-off item that logicUpdate adds or
        // removes.
        m_menus[ML_SCREEN_MAIN_MENU].setItem(3, 0, helpText, null, ML_SCREEN_HELP);
        m_menus[ML_SCREEN_MAIN_MENU].setSoftkey(Toolkit.SK_ID_SELECT, IMenuVars.SOFTKEY_POSITIVE);
        m_menus[ML_SCREEN_MAIN_MENU].setSoftkey(Toolkit.SK_ID_BACK, IMenuVars.SOFTKEY_NEGATIVE);
        // Back from the online main menu leaves the component.
        m_lastScreens[ML_SCREEN_MAIN_MENU] = SCREEN_EXIT;

        // 1 - My scores
        if (m_intVars[INT_VAR_NUMBER_OF_TABLES] > 1)
        {
            // The table chooser is built only with several tables. Each item's event value is the
            // table index, which mlProcessEvents stores before opening the view.
            m_menus[ML_SCREEN_MY_SCORES].setScreen(0, m_intVars[INT_VAR_NUMBER_OF_TABLES], 0);
            m_menus[ML_SCREEN_MY_SCORES].setTitleBar(viewMyScoresText, null, 0);
            for (int i = 0; i < m_intVars[INT_VAR_NUMBER_OF_TABLES]; i++)
            {
                m_menus[ML_SCREEN_MY_SCORES].setItem(i, 0, m_scoreTableStrings[i][0], null, i);
            }
            m_menus[ML_SCREEN_MY_SCORES].setSoftkey(Toolkit.SK_ID_SELECT, IMenuVars.SOFTKEY_POSITIVE);
            m_menus[ML_SCREEN_MY_SCORES].setSoftkey(Toolkit.SK_ID_BACK, IMenuVars.SOFTKEY_NEGATIVE);
            m_lastScreens[ML_SCREEN_MY_SCORES] = ML_SCREEN_MAIN_MENU;
        }

        // 2 - Online highscores
        m_menus[ML_SCREEN_ONLINE_SCORES].setScreen(0,
                                     m_intVars[INT_VAR_NUMBER_OF_TABLES] + 2, 0);
        // + 2 for the "All" and "Your Chips" tables
        m_menus[ML_SCREEN_ONLINE_SCORES].setTitleBar(titleText, null, 0);
        // Lists game tables, "All" and "Your chips". Each item's event value is its index in
        // m_scoreTableStrings, which becomes the current table id.
        for (int i = 0; i < (m_intVars[INT_VAR_NUMBER_OF_TABLES] + 2); i++)
        {
            m_menus[ML_SCREEN_ONLINE_SCORES].setItem(i, 0,
                                       (m_scoreTableStrings[i])[0], null, i);
        }
        m_menus[ML_SCREEN_ONLINE_SCORES].setSoftkey(Toolkit.SK_ID_SELECT, IMenuVars.SOFTKEY_POSITIVE);
        m_menus[ML_SCREEN_ONLINE_SCORES].setSoftkey(Toolkit.SK_ID_BACK, IMenuVars.SOFTKEY_NEGATIVE);
        m_lastScreens[ML_SCREEN_ONLINE_SCORES] = ML_SCREEN_MAIN_MENU;

        //  3 - Logoff confirmation
        m_menus[ML_SCREEN_LOGOFF_EXPLAIN].setScreen(1, 1, 0);

        // Log-off confirmation. mlProcessEvents treats softkey event 2 on this screen as confirm,
        // which clears the token and upload count and saves, and event 7 as returning to the main
        // menu.
        String logoffText = Toolkit.getText(Toolkit.HIGHSCORE_LOGOFF);
        m_menus[ML_SCREEN_LOGOFF_EXPLAIN].setTitleBar(logoffText, null, 0);
        m_menus[ML_SCREEN_LOGOFF_EXPLAIN].setItem(0, 1, Toolkit.getText(Toolkit.HIGHSCORE_ML_LOGOFF_WARNING), null,
                                    MENU_NO_EVENT);
        m_menus[ML_SCREEN_LOGOFF_EXPLAIN].setSoftkey(2, IMenuVars.SOFTKEY_POSITIVE);
        m_menus[ML_SCREEN_LOGOFF_EXPLAIN].setSoftkey(7, IMenuVars.SOFTKEY_NEGATIVE);
        m_lastScreens[ML_SCREEN_LOGOFF_EXPLAIN] = ML_SCREEN_MAIN_MENU;

        //  4 - Help screen
        m_menus[ML_SCREEN_HELP].setScreen(1, 1, 0);
        m_menus[ML_SCREEN_HELP].setTitleBar(helpText, null, 0);
        // With dynamic naming, the help text gets the application name inserted as its parameter.
        if (Statics.DYNAMIC_APP_NAME_AND_ID)
        {
            String noRegistration = Toolkit.getText(Toolkit.HIGHSCORE_ML_NO_REGISTRATION);
            String[] pmList = { WelbeTixMIDlet.getInstance().getApplicationName() };
            noRegistration = Toolkit.replaceParameters(noRegistration, pmList);
            m_menus[ML_SCREEN_HELP].setItem(0, 1, noRegistration, null, MENU_NO_EVENT);
        }
        else
        {
            m_menus[ML_SCREEN_HELP].setItem(0, 1, Toolkit.getText(Toolkit.HIGHSCORE_ML_NO_REGISTRATION), null, MENU_NO_EVENT);
        }
        m_menus[ML_SCREEN_HELP].setSoftkey(Toolkit.SK_ID_BACK, IMenuVars.SOFTKEY_NEGATIVE);
        m_lastScreens[ML_SCREEN_HELP] = ML_SCREEN_MAIN_MENU;

        // 5 - Register / login explanation screen
        m_menus[ML_SCREEN_REGLOG_EXPLAIN].setScreen(1, 1, 0);

        String titleTextShort = Toolkit.getText(Toolkit.HIGHSCORE_ML_REGISTER_LOGIN);
        m_menus[ML_SCREEN_REGLOG_EXPLAIN].setTitleBar(titleTextShort, null, 0);
        m_menus[ML_SCREEN_REGLOG_EXPLAIN].setItem(0, 1, Toolkit.getText(Toolkit.HIGHSCORE_ML_NO_LOGIN), null,
                                    MENU_NO_EVENT);
        // Softkey event 1 on this screen moves on to the register/login selection, as handled in
        // mlProcessEvents.
        m_menus[ML_SCREEN_REGLOG_EXPLAIN].setSoftkey(1, IMenuVars.SOFTKEY_POSITIVE);
        m_menus[ML_SCREEN_REGLOG_EXPLAIN].setSoftkey(Toolkit.SK_ID_BACK, IMenuVars.SOFTKEY_NEGATIVE);
        m_lastScreens[ML_SCREEN_REGLOG_EXPLAIN] = ML_SCREEN_MAIN_MENU;

        // 6 - Register / login selection
        m_menus[ML_SCREEN_REGLOG_SELECT].setScreen(0, 2, 0);
        m_menus[ML_SCREEN_REGLOG_SELECT].setTitleBar(titleText, null, 0);
        // Item values are the target screens: registering leads to the registration explanation
        // and logging in to the login explanation.
        m_menus[ML_SCREEN_REGLOG_SELECT].setItem(0, 0, Toolkit.getText(Toolkit.HIGHSCORE_ML_REGISTER),
                                   null, ML_SCREEN_REGISTER_EXPLAIN);
        // The login label is reused as the login screens' title and as the login item text.
        String loginText = Toolkit.getText(Toolkit.HIGHSCORE_ML_PERFORM_LOGIN);
        m_menus[ML_SCREEN_REGLOG_SELECT].setItem(1, 0, loginText, null, ML_SCREEN_LOGIN_EXPLAIN);
        m_menus[ML_SCREEN_REGLOG_SELECT].setSoftkey(Toolkit.SK_ID_SELECT, IMenuVars.SOFTKEY_POSITIVE);
        m_menus[ML_SCREEN_REGLOG_SELECT].setSoftkey(Toolkit.SK_ID_BACK, IMenuVars.SOFTKEY_NEGATIVE);
        m_lastScreens[ML_SCREEN_REGLOG_SELECT] = ML_SCREEN_MAIN_MENU;

        // 7 - Registration explanation
        m_menus[ML_SCREEN_REGISTER_EXPLAIN].setScreen(1, 1, 0);
        String registerText = Toolkit.getText(Toolkit.HIGHSCORE_ML_REGISTER);
        m_menus[ML_SCREEN_REGISTER_EXPLAIN].setTitleBar(registerText, null, 0);
        m_menus[ML_SCREEN_REGISTER_EXPLAIN].setItem(0, 1,
                                      Toolkit.getText(Toolkit.HIGHSCORE_ML_REGISTER_EXPLAIN), null,
                                      MENU_NO_EVENT);
        // On the explanation screens, m_lastScreens holds the forward target: softkey 1 moves
        // there. Their back key is special-cased in mlProcessEvents to return to the
        // register/login selection.
        m_menus[ML_SCREEN_REGISTER_EXPLAIN].setSoftkey(1, IMenuVars.SOFTKEY_POSITIVE);
        m_menus[ML_SCREEN_REGISTER_EXPLAIN].setSoftkey(Toolkit.SK_ID_BACK, IMenuVars.SOFTKEY_NEGATIVE);
        m_lastScreens[ML_SCREEN_REGISTER_EXPLAIN] = ML_SCREEN_REGISTER_INPUT;

        // 8 - Registration input
        m_menus[ML_SCREEN_REGISTER_INPUT].setScreen(0, 3, 0);
        m_menus[ML_SCREEN_REGISTER_INPUT].setTitleBar(registerText, null, 0);
        String memberNameText = Toolkit.getText(Toolkit.HIGHSCORE_ML_MEMBER_NAME);
        // After a screen-size change on this screen, the name typed before the rebuild is
        // restored. Otherwise the field starts empty.
        if (Statics.USE_CHANGING_SCREEN_SIZE &&
            m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_REGISTER_INPUT)
        {
            m_menus[ML_SCREEN_REGISTER_INPUT].setInputItem(0, 0, inputItemStrings[0], memberNameText,
                                         null, Toolkit.TEXT_INPUT,
                                         MENU_NO_EVENT);
        }
        else
        {
            m_menus[ML_SCREEN_REGISTER_INPUT].setInputItem(0, 0, "", memberNameText,
                                         null, Toolkit.TEXT_INPUT,
                                         MENU_NO_EVENT);
        }
        // The phone field is pre-filled with the country code property when the toolkit has one,
        // otherwise with an empty string.
        String phoneNumber = Toolkit.getToolkitProperty(Toolkit.PROPERTY_ID_NUMERAL_COUNTRY_CODE);
        if (phoneNumber == null || 
            phoneNumber.equals(""))
        {
            phoneNumber = "";
        }
        // After a screen-size change, the phone number typed before the rebuild replaces the
        // country-code default.
        if (Statics.USE_CHANGING_SCREEN_SIZE &&
            m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_REGISTER_INPUT)
        {
            phoneNumber = inputItemStrings[1];
        }
        m_menus[ML_SCREEN_REGISTER_INPUT].setInputItem(1, 2, phoneNumber,
                                     Toolkit.getText(Toolkit.HIGHSCORE_ML_PHONE_NUMBER),
                                     null, INT_VAR_CHANGE_MODE,
                                     MENU_NO_EVENT);
        // Selecting this item produces the REGISTER_PLEASE_WAIT event, which mlProcessEvents turns
        // into an account creation request.
        m_menus[ML_SCREEN_REGISTER_INPUT].setItem(2, 0,
                                    registerText, null, ML_SCREEN_REGISTER_PLEASE_WAIT);
        m_menus[ML_SCREEN_REGISTER_INPUT].setSoftkey(1, IMenuVars.SOFTKEY_POSITIVE);
        m_menus[ML_SCREEN_REGISTER_INPUT].setSoftkey(Toolkit.SK_ID_BACK, IMenuVars.SOFTKEY_NEGATIVE);
        m_lastScreens[ML_SCREEN_REGISTER_INPUT] = ML_SCREEN_REGLOG_SELECT;

        // 9 - Manual registration (PIN Code from text message wait screen)
        m_menus[ML_SCREEN_REGISTER_PLEASE_WAIT].setScreen(1, 1, 0);
        // Wait screen for registration. It offers only cancel, and cancelling returns to the main
        // menu. Its stored back target is the PIN text-message explanation.
        String screenTitle = Toolkit.getText(Toolkit.HIGHSCORE_ML_REGISTER_EXPLAIN_PIN_SMS_2);
        m_menus[ML_SCREEN_REGISTER_PLEASE_WAIT].setTitleBar(screenTitle, null, 0);
        m_menus[ML_SCREEN_REGISTER_PLEASE_WAIT].setItem(0, 1, 
                                          Toolkit.getText(Toolkit.HIGHSCORE_ML_PLEASE_WAIT),
                                          null, MENU_NO_EVENT);
        m_menus[ML_SCREEN_REGISTER_PLEASE_WAIT].setSoftkey(Toolkit.SK_ID_CANCEL, IMenuVars.SOFTKEY_NEGATIVE);
        m_lastScreens[ML_SCREEN_REGISTER_PLEASE_WAIT] = ML_SCREEN_REGISTER_EXPLAIN_PIN_SMS;

        // 10 - Login explanation.
        m_menus[ML_SCREEN_LOGIN_EXPLAIN].setScreen(1, 1, 0);
        m_menus[ML_SCREEN_LOGIN_EXPLAIN].setTitleBar(loginText, null, 0);
        m_menus[ML_SCREEN_LOGIN_EXPLAIN].setItem(0, 1,
                                   Toolkit.getText(Toolkit.HIGHSCORE_ML_LOGIN_EXPLAIN), null,
                                   MENU_NO_EVENT);
        m_menus[ML_SCREEN_LOGIN_EXPLAIN].setSoftkey(1, IMenuVars.SOFTKEY_POSITIVE);
        m_menus[ML_SCREEN_LOGIN_EXPLAIN].setSoftkey(Toolkit.SK_ID_BACK, IMenuVars.SOFTKEY_NEGATIVE);
        // The login explanation's forward target is the login input screen.
        m_lastScreens[ML_SCREEN_LOGIN_EXPLAIN] = ML_SCREEN_LOGIN_INPUT;

        // 11 - Manual login
        m_menus[ML_SCREEN_LOGIN_INPUT].setScreen(0, 3, 0);
        m_menus[ML_SCREEN_LOGIN_INPUT].setTitleBar(loginText, null, 0);
        // Restores both typed login values after a screen-size change, otherwise both fields start
        // empty.
        if (Statics.USE_CHANGING_SCREEN_SIZE &&
            m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_LOGIN_INPUT)
        {
            m_menus[ML_SCREEN_LOGIN_INPUT].setInputItem(0, 0, inputItemStrings[0], memberNameText, 
                                  null, Toolkit.TEXT_INPUT, MENU_NO_EVENT);
            m_menus[ML_SCREEN_LOGIN_INPUT].setInputItem(1, 3, inputItemStrings[1], Toolkit.getText(Toolkit.HIGHSCORE_ML_PIN_CODE),
                                  null, Toolkit.NUMBER_INPUT, MENU_NO_EVENT);
        }
        else
        {
            m_menus[ML_SCREEN_LOGIN_INPUT].setInputItem(0, 0, "", memberNameText, null,
                                  Toolkit.TEXT_INPUT, MENU_NO_EVENT);
            m_menus[ML_SCREEN_LOGIN_INPUT].setInputItem(1, 3, "", Toolkit.getText(Toolkit.HIGHSCORE_ML_PIN_CODE),
                                  null, Toolkit.NUMBER_INPUT, MENU_NO_EVENT);
        }
        // Selecting this item produces the LOGIN_PLEASE_WAIT event, which starts a login request.
        m_menus[ML_SCREEN_LOGIN_INPUT].setItem(2, 0, loginText, null,
                                 ML_SCREEN_LOGIN_PLEASE_WAIT);
        m_menus[ML_SCREEN_LOGIN_INPUT].setSoftkey(1, IMenuVars.SOFTKEY_POSITIVE);
        m_menus[ML_SCREEN_LOGIN_INPUT].setSoftkey(Toolkit.SK_ID_BACK, IMenuVars.SOFTKEY_NEGATIVE);
        // Back from either input screen returns to the register/login selection.
        m_lastScreens[ML_SCREEN_LOGIN_INPUT] = ML_SCREEN_REGLOG_SELECT;

        // 12 - Wait
        m_menus[ML_SCREEN_LOGIN_PLEASE_WAIT].setScreen(1, 1, 0);
        m_menus[ML_SCREEN_LOGIN_PLEASE_WAIT].setTitleBar(screenTitle, null, 0);
        // The static text set here is replaced by STRING_VAR_SCREEN_TEXT when logicUpdate shows
        // this screen.
        m_menus[ML_SCREEN_LOGIN_PLEASE_WAIT].setItem(0, 1, Toolkit.getText(341),
                                       null, MENU_NO_EVENT);
        m_menus[ML_SCREEN_LOGIN_PLEASE_WAIT].setSoftkey(Toolkit.SK_ID_CANCEL, IMenuVars.SOFTKEY_NEGATIVE);
        m_lastScreens[ML_SCREEN_LOGIN_PLEASE_WAIT] = ML_SCREEN_ONLINE_SCORES;

        // 13 - PIN code text message explanation
        m_menus[ML_SCREEN_REGISTER_EXPLAIN_PIN_SMS].setScreen(1, 1, 0);
        // Softkey event 1 follows m_lastScreens, which sends the player to the main menu. The body
        // text with the member name is filled in by logicUpdate.
        m_menus[ML_SCREEN_REGISTER_EXPLAIN_PIN_SMS].setTitleBar(Toolkit.getText(337), null, 0);
        m_menus[ML_SCREEN_REGISTER_EXPLAIN_PIN_SMS].setSoftkey(1, IMenuVars.SOFTKEY_POSITIVE);
        m_lastScreens[ML_SCREEN_REGISTER_EXPLAIN_PIN_SMS] = ML_SCREEN_MAIN_MENU;

        // 14 - View my scores
        m_menus[ML_SCREEN_VIEW_MY_SCORES].setScreen(1, 1, 0);
        // Softkey event 12 cycles tables and is offered only when more than one table exists. It
        // is handled in mlProcessEvents like the GAME_A key.
        if (m_intVars[INT_VAR_NUMBER_OF_TABLES] > 1)
        {
            m_menus[ML_SCREEN_VIEW_MY_SCORES].setSoftkey(12, IMenuVars.SOFTKEY_POSITIVE);
        }
        m_menus[ML_SCREEN_VIEW_MY_SCORES].setSoftkey(Toolkit.SK_ID_BACK, IMenuVars.SOFTKEY_NEGATIVE);
        if (m_intVars[INT_VAR_NUMBER_OF_TABLES] > 1)
        {
            m_lastScreens[ML_SCREEN_VIEW_MY_SCORES] = ML_SCREEN_MY_SCORES;
        }
        else
        {
            m_lastScreens[ML_SCREEN_VIEW_MY_SCORES] = ML_SCREEN_MAIN_MENU;
        }

        // 15 - View online scores
        m_menus[ML_SCREEN_VIEW_ONLINE_SCORES].setScreen(1, 1, 0);
        // The online view always allows cycling, because it covers at least the "All" and "Your
        // chips" entries as well.
        m_menus[ML_SCREEN_VIEW_ONLINE_SCORES].setSoftkey(12, IMenuVars.SOFTKEY_POSITIVE);
        m_menus[ML_SCREEN_VIEW_ONLINE_SCORES].setSoftkey(Toolkit.SK_ID_BACK, IMenuVars.SOFTKEY_NEGATIVE);
        m_lastScreens[ML_SCREEN_VIEW_ONLINE_SCORES] = ML_SCREEN_ONLINE_SCORES;

        // 16 - Error
        m_menus[ML_SCREEN_ERROR].setScreen(1, 1, 0);
        // The error screen only offers back, which returns to the main menu.
        m_menus[ML_SCREEN_ERROR].setSoftkey(Toolkit.SK_ID_BACK, IMenuVars.SOFTKEY_NEGATIVE);
        m_lastScreens[ML_SCREEN_ERROR] = ML_SCREEN_MAIN_MENU;

        // Lays out every screen for the current size. The table chooser is skipped when it was
        // never set up because there is only one table.
        for (int i = ML_SCREEN_ERROR; i >= 0; i--)
        {
            if (i != ML_SCREEN_MY_SCORES || m_intVars[INT_VAR_NUMBER_OF_TABLES] > 1)
            {
                m_menus[i].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
            }
        }
    }

    /// <summary>
    /// Handles the menu events.
    /// </summary>
    /// <param name="a_event">The event to handle</param>
    /// <returns>The result of the event</returns>
    private int mlProcessEvents(int[] a_event)
    {
        // Softkey and item events change the current screen, start network requests, or end the
        // component with a return value of 1.
        int retVal = 0;
        if (a_event[0] == IMenuVars.EVENT_SOFTKEY)
        {
            if (a_event[1] == 1)
            {
                // From the register/login explanation, the positive key moves on to the selection.
                if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_REGLOG_EXPLAIN)
                {
                    m_intVars[INT_VAR_CURRENT_SCREEN] = ML_SCREEN_REGLOG_SELECT;
                }

                // These go to their follow-up screen
                else if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_LOGIN_EXPLAIN ||
                         m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_REGISTER_EXPLAIN ||
                         m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_REGISTER_EXPLAIN_PIN_SMS)
                {
                    // The explanation screens move forward to their stored follow-up: login
                    // explanation to login input, registration explanation to registration input,
                    // and PIN text-message explanation to the main menu.
                    m_intVars[INT_VAR_CURRENT_SCREEN] = m_lastScreens[m_intVars[INT_VAR_CURRENT_SCREEN]];
                    if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_LOGIN_PLEASE_WAIT)
                    {
                        m_stringVars[STRING_VAR_SCREEN_TEXT] = Toolkit.getText(Toolkit.HIGHSCORE_ML_VALIDATING_DATA);
                        m_intVars[INT_VAR_REQUEST_TYPE] = COMM_LOGIN;
                        m_startThread = true;
                    }
                }
            }
            else if (a_event[1] == Toolkit.SK_ID_BACK)
            {
                // Explanation screens return to the register/login selection because their
                // m_lastScreens entries point forward.
                if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_LOGIN_EXPLAIN ||
                    m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_REGISTER_EXPLAIN)
                {
                    m_intVars[INT_VAR_CURRENT_SCREEN] = ML_SCREEN_REGLOG_SELECT;
                }
                else
                {
                    // Every other screen goes back through m_lastScreens. Reaching SCREEN_EXIT
                    // returns 1, nulls the current menu and optionally frees all menus.
                    m_intVars[INT_VAR_CURRENT_SCREEN] = m_lastScreens[m_intVars[INT_VAR_CURRENT_SCREEN]];
                    if (m_intVars[INT_VAR_CURRENT_SCREEN] == SCREEN_EXIT)
                    {
                        retVal = 1;
                        m_currentMenu = null;
                        if (Statics.FREE_MENUS_IN_NETWORK_COMPONENTS)
                        {
                            m_menus = null;
                        }
                    }
                }
            }
            else if (a_event[1] == 2)
            {
                // Log off confirmed.
                if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_LOGOFF_EXPLAIN)
                {
                    // Log-off clears the token and upload count and saves them. The member name
                    // stays stored, so the login form can pre-fill it later.
                    m_intVars[INT_VAR_CURRENT_SCREEN] = ML_SCREEN_MAIN_MENU;
                    m_stringVars[STRING_VAR_TOKEN] = "";
                    m_intVars[INT_VAR_UPLOAD_COUNT] = 0;
                    writeRecordStore();
                }
            }
            else if (a_event[1] == 7)
            {
                if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_LOGOFF_EXPLAIN)
                {
                    m_intVars[INT_VAR_CURRENT_SCREEN] = ML_SCREEN_MAIN_MENU;
                }
            }
            else if (a_event[1] == Toolkit.SK_ID_CANCEL)
            {
                // Cancel the pending network request.
                if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_LOGIN_PLEASE_WAIT ||
                    m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_REGISTER_PLEASE_WAIT)
                {
                    // Cancelling marks the running request. The thread keeps running until its
                    // current read ends, but run discards the reply and ends the chain. The main
                    // menu is shown at once.
                    m_requestCancelled = true;
                    m_intVars[INT_VAR_CURRENT_SCREEN] = ML_SCREEN_MAIN_MENU;
                }
            }
            else if (a_event[1] == 12)
            {
                // Softkey event 12 cycles the online view over game tables, "All" and chips, and
                // the "my scores" view over game tables only, like the GAME_A key.
                if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_VIEW_ONLINE_SCORES)
                {
                    m_intVars[INT_VAR_CURRENT_TABLE_ID] =
                        (m_intVars[INT_VAR_CURRENT_TABLE_ID] + 1) %
                        (m_intVars[INT_VAR_NUMBER_OF_TABLES] + 2);
                    m_redrawScreen = true;
                }
                else if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_VIEW_MY_SCORES)
                {
                    m_intVars[INT_VAR_CURRENT_TABLE_ID] =
                        (m_intVars[INT_VAR_CURRENT_TABLE_ID] + 1) %
                         m_intVars[INT_VAR_NUMBER_OF_TABLES];
                    m_redrawScreen = true;
                }
            }
        }
        else if (a_event[0] == IMenuVars.EVENT_ITEM)
        {
            // Only the submit item of the login screen acts. The member name and PIN are read from
            // input items 0 and 1 before the login request is queued.
            if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_LOGIN_INPUT)
            {
                if (a_event[1] == ML_SCREEN_LOGIN_PLEASE_WAIT)
                {
                    m_stringVars[STRING_VAR_MEMBER_NAME] = m_menus[ML_SCREEN_LOGIN_INPUT].getItemStringValue(0);
                    m_stringVars[STRING_VAR_PIN] = m_menus[ML_SCREEN_LOGIN_INPUT].getItemStringValue(1);
                    m_intVars[INT_VAR_CURRENT_SCREEN] = ML_SCREEN_LOGIN_PLEASE_WAIT;
                    m_stringVars[STRING_VAR_SCREEN_TEXT] = Toolkit.getText(Toolkit.HIGHSCORE_ML_VALIDATING_DATA);
                    m_intVars[INT_VAR_REQUEST_TYPE] = COMM_LOGIN;
                    m_startThread = true;
                }
            }
            else if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_REGISTER_INPUT)
            {
                // The registration submit reads member name and phone number from input items 0
                // and 1 and queues an account creation.
                if (a_event[1] == ML_SCREEN_REGISTER_PLEASE_WAIT)
                {
                    m_stringVars[STRING_VAR_MEMBER_NAME] = m_menus[ML_SCREEN_REGISTER_INPUT].getItemStringValue(0);
                    m_stringVars[STRING_VAR_PHONE_NUMBER] = m_menus[ML_SCREEN_REGISTER_INPUT].getItemStringValue(1);
                    m_intVars[INT_VAR_CURRENT_SCREEN] = ML_SCREEN_REGISTER_PLEASE_WAIT;
                    m_stringVars[STRING_VAR_SCREEN_TEXT] = Toolkit.getText(Toolkit.HIGHSCORE_ML_VALIDATING_DATA);
                    m_intVars[INT_VAR_REQUEST_TYPE] = COMM_CREATE_ACCOUNT;
                    m_startThread = true;
                }
            }
            else if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_MAIN_MENU)
            {
                // Any main menu selection resets the table to 0, so views open on the first table.
                m_intVars[INT_VAR_CURRENT_TABLE_ID] = 0;

                // Upload score request.
                if (a_event[1] == ML_SCREEN_REGLOG_EXPLAIN &&
                    !(m_stringVars[STRING_VAR_TOKEN].equals("")))
                {
                    // With a stored token, choosing online scores skips registration and submits
                    // scores. After that, run chains a leaderboard refresh and ends on the online
                    // score list.
                    m_intVars[INT_VAR_CURRENT_SCREEN] = ML_SCREEN_LOGIN_PLEASE_WAIT;
                    m_stringVars[STRING_VAR_SCREEN_TEXT] = Toolkit.getText(Toolkit.HIGHSCORE_ML_VALIDATING_DATA);
                    m_intVars[INT_VAR_REQUEST_TYPE] = COMM_SCORES_SUBMIT;
                    m_startThread = true;
                }
                else
                {
                    // Any other item value is used directly as the next screen id.
                    m_intVars[INT_VAR_CURRENT_SCREEN] = a_event[1];
                }
            }
            else if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_MY_SCORES)
            {
                // The selected table index becomes the current table before its view opens.
                m_intVars[INT_VAR_CURRENT_TABLE_ID] = a_event[1];
                m_intVars[INT_VAR_CURRENT_SCREEN] = ML_SCREEN_VIEW_MY_SCORES;
            }
            else if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_ONLINE_SCORES)
            {
                m_intVars[INT_VAR_CURRENT_TABLE_ID] = a_event[1];
                m_intVars[INT_VAR_CURRENT_SCREEN] = ML_SCREEN_VIEW_ONLINE_SCORES;
            }
            else if (m_intVars[INT_VAR_CURRENT_SCREEN] == ML_SCREEN_REGLOG_SELECT)
            {
                // Selection items carry the registration or login explanation screen id.
                m_intVars[INT_VAR_CURRENT_SCREEN] = a_event[1];
            }
        }
        return retVal;
    }

    private String ml_getScoreScreenText()
    {
        // Builds the body text of the two score views, chosen by the current screen and, for
        // online views, by the table id range: below the number of tables is a game table, equal
        // to it is "All", above it is the chips summary.
        StringBuffer text = new StringBuffer("");
        
        switch (m_intVars[INT_VAR_CURRENT_SCREEN])
        {
            case ML_SCREEN_VIEW_MY_SCORES:
                for (int ind = 0; ind < MAX_NUMBER_OF_SCORES; ind++)
                {
                    // Rank prefixes are written only when more than one entry exists. With a
                    // single entry the line starts with the column value.
                    if (MAX_NUMBER_OF_SCORES > 1)
                    {
                        text.append(ind + 1);
                        text.append(". ");
                    }

                    for (int col = 0; col < m_intVars[INT_VAR_NUMBER_OF_COLUMNS]; col++)
                    {

                        // Each column starts with a space. Trace with one column, score 1500 and
                        // 40 unsent chips: " " + formatted 1500 + backslash-n, then backslash-n,
                        // the unsent-chips label, ": 40".
                        text.append(" ");
                        // An untouched MaxValue entry in lowest-is-best mode is shown as "-".
                        if (LOWEST_SCORE_IS_BEST &&
                             m_ownScores[m_intVars[INT_VAR_CURRENT_TABLE_ID]][ind][0] ==
                            System.Int32.MaxValue)
                        {
                            text.append("-");
                        }
                        else
                        {
                            text.append(WelbeTixMIDlet.getInstance().getFormattedScore(m_intVars[INT_VAR_CURRENT_TABLE_ID], col,
                                                             m_ownScores[m_intVars[INT_VAR_CURRENT_TABLE_ID]][ind][col]));
                        }

                        if (col < m_intVars[INT_VAR_NUMBER_OF_COLUMNS] - 1)
                        {
                            text.append(" ");
                        }
                    }
                    text.append("\\n");
                }
                text.append("\\n");
                text.append(Toolkit.getText(Toolkit.HIGHSCORE_ML_UNSENT_CHIPS));
                text.append(": ");
                text.append(m_intVars[INT_VAR_UNSENT_CHIPS]);
                break;
            default:
                // Single game table.
                if (m_intVars[INT_VAR_CURRENT_TABLE_ID] < m_intVars[INT_VAR_NUMBER_OF_TABLES])
                {
                    // The row count comes from the last leaderboard reply. Before any reply it is
                    // 0, and only the rank line is produced.
                    for (int row = 0;
                          row < m_scoreTableInfo[m_intVars[INT_VAR_CURRENT_TABLE_ID]][ST_INFO_ROWS];
                          row++)
                    {
                        // Column 0 holds the rank and column 1 the name. The columns from 2 on are
                        // scores.
                        text.append(m_globalScores[m_intVars[INT_VAR_CURRENT_TABLE_ID]][row][0]);
                        text.append(". ");
                        text.append(m_globalScores[m_intVars[INT_VAR_CURRENT_TABLE_ID]][row][1]);
                        text.append(": ");

                        for (int col = 2;
                              col < m_scoreTableInfo[m_intVars[INT_VAR_CURRENT_TABLE_ID]][ST_INFO_COLUMNS];
                              col++)
                        {
                            // Score columns start at index 2 in the downloaded rows, so the
                            // formatter receives the column number shifted back by two.
                            int formColNbr = col - 2;
                            // Numeric values get the game's score formatting. Values that do not
                            // parse as int are shown as the server sent them.
                            try
                            {
                                text.append(WelbeTixMIDlet.getInstance().getFormattedScore(m_intVars[INT_VAR_CURRENT_TABLE_ID], formColNbr,
                                                                 Integer.parseInt(m_globalScores[m_intVars[INT_VAR_CURRENT_TABLE_ID]][row][col])));

                            }
                            catch (NumberFormatException)
                            {
                                text.append(m_globalScores[m_intVars[INT_VAR_CURRENT_TABLE_ID]][row][col]);
                            }

                        }
                        text.append("\\n");
                    }
                    text.append("\\n");

                    // Adds the player's rank and the user count to the localized rank text. A rank
                    // of −1 is shown as "-".
                    text.append(Toolkit.replaceParameters(Toolkit.getText(Toolkit.HIGHSCORE_ML_USERRANK_USERS),
                                               new String[] {
                                               (m_scoreTableInfo[m_intVars[INT_VAR_CURRENT_TABLE_ID]][ST_INFO_USERRANK] == -1 ? "-" : "" + m_scoreTableInfo[m_intVars[INT_VAR_CURRENT_TABLE_ID]][ST_INFO_USERRANK]),
                                               "" + m_scoreTableInfo[m_intVars[INT_VAR_CURRENT_TABLE_ID]][ST_INFO_USERS] }));
                    text.append("\\n\\n");
                    text.append(m_stringVars[STRING_VAR_HOT_CHOCOLATE]);
                }
                // All scores.
                else if (m_intVars[INT_VAR_CURRENT_TABLE_ID] == m_intVars[INT_VAR_NUMBER_OF_TABLES])
                {
                    // The "All" table prints score values unformatted, joined without separators.
                    for (int row = 0;
                          row < m_scoreTableInfo[m_intVars[INT_VAR_CURRENT_TABLE_ID]][ST_INFO_ROWS];
                          row++)
                    {
                        text.append(m_globalScores[m_intVars[INT_VAR_CURRENT_TABLE_ID]][row][0]);
                        text.append(". ");
                        text.append(m_globalScores[m_intVars[INT_VAR_CURRENT_TABLE_ID]][row][1]);
                        text.append(": ");

                        for (int col = 2;
                              col < m_scoreTableInfo[m_intVars[INT_VAR_CURRENT_TABLE_ID]][ST_INFO_COLUMNS];
                              col++)
                        {
                            text.append(m_globalScores[m_intVars[INT_VAR_CURRENT_TABLE_ID]][row][col]);
                        }
                        text.append("\\n");
                    }
                    text.append("\\n");

                    text.append(Toolkit.replaceParameters(Toolkit.getText(Toolkit.HIGHSCORE_ML_USERRANK_USERS),
                                               new String[] {
                                               (m_scoreTableInfo[m_intVars[INT_VAR_CURRENT_TABLE_ID]][ST_INFO_USERRANK] == -1 ? "-" : "" + m_scoreTableInfo[m_intVars[INT_VAR_CURRENT_TABLE_ID]][ST_INFO_USERRANK]),
                                               "" + m_scoreTableInfo[m_intVars[INT_VAR_CURRENT_TABLE_ID]][ST_INFO_USERS] }));
                    text.append("\\n\\n");
                    text.append(m_stringVars[STRING_VAR_HOT_CHOCOLATE]);
                }
                // My chips.
                else
                {
                    // The chips summary shows the member name, this game's chip score and the
                    // overall chip total from the last leaderboard reply. It has no metadata row.
                    text.append(Toolkit.getText(Toolkit.HIGHSCORE_ML_USERNAME));
                    text.append(": ");
                    text.append(m_stringVars[STRING_VAR_MEMBER_NAME]);
                    text.append("\\n\\n");

                    if (Statics.DYNAMIC_APP_NAME_AND_ID)
                    {
                        text.append(WelbeTixMIDlet.getInstance().getApplicationName());
                    }
                    else
                    {
                        text.append(Toolkit.getText(Toolkit.HIGHSCORE_DDO_SUBMENU_ITEMS));
                    }
                    text.append(" ");
                    text.append(Toolkit.getText(Toolkit.HIGHSCORE_ML_CHIP_SCORE));
                    text.append(": ");
                    text.append(m_intVars[INT_VAR_GAME_GLOBAL_CHIPS]);

                    text.append("\\n");
                    text.append(Toolkit.getText(Toolkit.HIGHSCORE_ML_OVERALL_CHIPS));
                    text.append(": ");
                    text.append(m_intVars[INT_VAR_TOTAL_GLOBAL_CHIPS]);

                    text.append("\\n\\n");
                    text.append(m_stringVars[STRING_VAR_HOT_CHOCOLATE]);
                }
                break;
        }

        return text.toString();
    }


    /*******************************
     * THE LOCAL MODE OF THE HIGHSCORE COMPONENT
     *******************************/

    /// <summary>
    /// Initializes the menus in the local mode, i.e. non-online mode.
    /// </summary>
    private void localInitMenus()
    {
        // Delete the old menu objects if any.
        m_menus = null;

        // Local mode takes the table list directly from the MIDlet, without the "All" and chips
        // entries.
        m_scoreTableStrings = WelbeTixMIDlet.getInstance().getHighscoreTables();
        m_menus = new IMenu[(ML_SCREEN_ERROR + 1)];
        m_lastScreens = new int[(ML_SCREEN_ERROR + 1)];

        // The selection list exists only when the table count is not 1. setState never selects
        // screen 0 in that case, so the null entry is not reached.
        if (m_intVars[INT_VAR_NUMBER_OF_TABLES] != 1)
        {
            m_menus[0] = WelbeTixMIDlet.getInstance().getNewMenuObject();
            m_lastScreens[0] = SCREEN_EXIT;
            m_menus[0].setScreen(0, m_intVars[INT_VAR_NUMBER_OF_TABLES], 0);
            m_menus[0].setTitleBar(Toolkit.getText(Toolkit.HIGHSCORE_SUBMENU_TITLE), null, 0);
            for (int i = 0; i < m_intVars[INT_VAR_NUMBER_OF_TABLES]; i++)
            {
                // Each item's event value is the table index, which localProcessEvents stores as
                // the current table.
                m_menus[0].setItem(i, 0, (m_scoreTableStrings[i])[0], null, i);
            }
            m_menus[0].setSoftkey(Toolkit.SK_ID_SELECT, IMenuVars.SOFTKEY_POSITIVE);
            m_menus[0].setSoftkey(Toolkit.SK_ID_BACK, IMenuVars.SOFTKEY_NEGATIVE);
            m_menus[0].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
        }

        // Initalize screen 1.
        m_menus[1] = WelbeTixMIDlet.getInstance().getNewMenuObject();
        m_menus[1].setScreen(1, 1, 0);
        m_menus[1].setSoftkey(Toolkit.SK_ID_BACK, IMenuVars.SOFTKEY_NEGATIVE);
    }

    /// <summary>
    /// Processes the menu events in the local mode, i.e. non-online mode
    /// </summary>
    /// <param name="a_event">The event to handle</param>
    /// <returns>The result of the event</returns>
    private int localProcessEvents(int[] a_event)
    {
        // Local mode reacts only to back and to selections on the table list. Other events are
        // ignored.
        int retVal = 0;
        if (a_event[0] == IMenuVars.EVENT_SOFTKEY)
        {
            if (a_event[1] == Toolkit.SK_ID_BACK)
            {
                // Back follows m_lastScreens. When it reaches SCREEN_EXIT, the component ends with
                // 1 and optionally frees its menus.
                m_intVars[INT_VAR_CURRENT_SCREEN] = m_lastScreens[m_intVars[INT_VAR_CURRENT_SCREEN]];
                if (m_intVars[INT_VAR_CURRENT_SCREEN] == SCREEN_EXIT)
                {
                    retVal = 1;
                    m_currentMenu = null;
                    if (Statics.FREE_MENUS_IN_NETWORK_COMPONENTS)
                    {
                        m_menus = null;
                    }
                }
            }
        }
        else if
          (a_event[0] == IMenuVars.EVENT_ITEM &&
           m_intVars[INT_VAR_CURRENT_SCREEN] == SCREEN_TABLE_SELECTION)
        {

            // If we are on the selection screen a selection will display the selected
            // highscore list.
            m_intVars[INT_VAR_CURRENT_TABLE_ID] = a_event[1];
            // Showing the view makes logicUpdate fill in the chosen table's title and scores.
            m_intVars[INT_VAR_CURRENT_SCREEN] = SCREEN_VIEW_SCORES;
        }
        return retVal;
    }

    /// <summary>
    /// This thread is activated when the component needs to use network
    /// connections. This threads keeps running until there is no
    /// requests left. It will then terminate itself and give up
    /// thread ownership.
    /// </summary>
    public void run()
    {
        // With full removal, the display is cleared once for the whole request chain and restored
        // after the loop.
        if (Statics.REMOVE_DISPLAYABLE_IN_NETWORK_COMMUNICATIONS &&
            Statics.REMOVE_DISPLAYABLE_FULLY)
        {
            Toolkit.setVisible(false);
            WelbeTixMIDlet.setCurrent(null);
        }
        // Only online builds perform requests, and the thread ends at once otherwise.
        if (ENABLE_MOBILE_LEAGUE)
        {
            // Variable declarations.
            HttpConnection conn = null;
            DataInputStream input = null;
            InputStream iStream = null;
            DataOutputStream output = null;
            // The server message is cleared so an error screen does not show the text of an
            // earlier failure.
            m_stringVars[STRING_VAR_SERVER_MESSAGE] = null;

            // A fresh start clears any earlier cancel. Whether the thread is still current is
            // checked separately against m_runner.
            m_requestCancelled = false;
            // Only the most recently started thread may act on a reply.
            Thread thisRunner = m_runner;
            // Go on until the manager decides to quit or error is encountered.
            while (m_runner == thisRunner && m_intVars[INT_VAR_REQUEST_TYPE] != COMM_NO_OPERATION)
            {

                // Each pass sends one request for the current request type over a new connection.
                // A successful reply sets the next type, so login, submit and leaderboard run in
                // sequence on one thread.
                try
                {
                    // Go on until the manager decides to quit or server error code is OK.
                    if (Statics.REMOVE_DISPLAYABLE_IN_NETWORK_COMMUNICATIONS &&
                        !Statics.REMOVE_DISPLAYABLE_FULLY)
                    {
                        Toolkit.setVisible(false);
                        WelbeTixMIDlet.setCurrent(null);
                    }

                    // The service URL is the server property, then "services/hybrid/", then the
                    // name for the request type.
                    conn = (HttpConnection)Connector.open(Toolkit.getToolkitProperty(Toolkit.PROPERTY_ID_ML_SERVER)
                                            + "services/hybrid/" + SERVICE_NAME[ m_intVars[ INT_VAR_REQUEST_TYPE ] ]);
                    // Registers the connection so the keep-alive timer can close it.
                    ConnectionTimer.setConn(conn);

                    if (Statics.REMOVE_DISPLAYABLE_IN_NETWORK_COMMUNICATIONS &&
                        !Statics.REMOVE_DISPLAYABLE_FULLY)
                    {
                        Toolkit.setVisible(true);
                    }
                    if (Statics.HIDE_CANVAS_IN_MOBILE_LEAGUE)
                    {
                        Toolkit.setVisible(true);
                    }
                    // Every request is a POST whose body is a binary DataOutputStream payload.
                    conn.setRequestMethod(HttpConnectionVars.POST);

                    conn.setRequestProperty("Content-Type", ML_CONTENT_TYPE);
                    if (ML_SET_HTTP_HEADERS_MANUALLY)
                    {
                        conn.setRequestProperty("Accept-Language", Toolkit.getText(TextIDsVars.LANGUAGE_CODE));
                    }

                    // The body is built in memory first, so its length is known for the
                    // Content-Length header. Every request starts with application id, carrier id
                    // and the MIDlet version property as UTF strings.
                    ByteArrayOutputStream outputBytes = new ByteArrayOutputStream();
                    DataOutputStream outputStream = new DataOutputStream(outputBytes);

                    // All messages have common header.
                    outputStream.writeUTF(m_stringVars[STRING_VAR_APPLICATION_ID]);
                    outputStream.writeUTF(m_stringVars[STRING_VAR_CARRIER_ID]);
                    outputStream.writeUTF(WelbeTixMIDlet.getInstance().getAppProperty("MIDlet-Version"));

                    switch (m_intVars[INT_VAR_REQUEST_TYPE])
                    {
                        // Create account.
                        case COMM_CREATE_ACCOUNT:
                        // Both account creation kinds send member name, phone number, language
                        // code, locale, device id and the PIN text-message flag.
                        case COMM_CREATE_VALIDATED_ACCOUNT:
                            outputStream.writeUTF(m_stringVars[STRING_VAR_MEMBER_NAME]);
                            outputStream.writeUTF(m_stringVars[STRING_VAR_PHONE_NUMBER]);
                            outputStream.writeUTF(Toolkit.getText(TextIDsVars.LANGUAGE_CODE));
                            outputStream.writeUTF(m_stringVars[STRING_VAR_LOCALE]);
                            outputStream.writeUTF(m_stringVars[STRING_VAR_DEVICE_ID]);
                            outputStream.writeUTF(m_stringVars[STRING_VAR_SEND_PIN_SMS]);
                            break;
                        // Validate account.
                        case COMM_LOGIN:
                            // Login sends member name, PIN and device id.
                            outputStream.writeUTF(m_stringVars[STRING_VAR_MEMBER_NAME]);
                            outputStream.writeUTF(m_stringVars[STRING_VAR_PIN]);
                            outputStream.writeUTF(m_stringVars[STRING_VAR_DEVICE_ID]);
                            break;
                        case COMM_AUTO_LOGIN:
                            // Without the auto-login flag this request carries only the common
                            // header.
                            if (ML_USE_AUTO_LOGIN)
                            {
                                outputStream.writeUTF(m_stringVars[STRING_VAR_MEMBER_NAME]);
                                outputStream.writeUTF(m_stringVars[STRING_VAR_PHONE_NUMBER]);
                                outputStream.writeUTF(m_stringVars[STRING_VAR_HASH_CODE]);
                                outputStream.writeUTF(m_stringVars[STRING_VAR_DEVICE_ID]);
                            }
                            break;
                        // High score submit.
                        case COMM_SCORES_SUBMIT:
                            // Score submit sends token, upload count, games played, unsent chips,
                            // and the best score of each table as a text built by addTables.
                            outputStream.writeUTF(m_stringVars[STRING_VAR_TOKEN]);
                            outputStream.writeInt(m_intVars[INT_VAR_UPLOAD_COUNT]);
                            outputStream.writeInt(m_intVars[INT_VAR_GAMES_PLAYED]);
                            outputStream.writeInt(m_intVars[INT_VAR_UNSENT_CHIPS]);
                            outputStream.writeUTF(addTables());
                            break;
                        // Refresh high score.
                        case COMM_LEADERBOARD_REQUEST:
                            // Leaderboard requests ask for 5 top rows and 3 adjacent rows for the
                            // table range from first to last.
                            outputStream.writeUTF(m_stringVars[STRING_VAR_TOKEN]);
                            outputStream.writeInt(ML_TOP_SCORES);
                            outputStream.writeInt(ML_ADJACENT_SCORES);
                            outputStream.writeInt(m_intVars[INT_VAR_FIRST_TABLE]);
                            outputStream.writeInt(m_intVars[INT_VAR_LAST_TABLE]);
                            break;
                    }

                    // Ensure that data is flushed.
                    try
                    {
                        // Closing the data stream flushes it into the byte buffer before the
                        // length is taken. Close failures are ignored.
                        outputStream.close();
                    }
                    catch (IOException)
                    {
                        // Empty
                    }
                    outputStream = null;

                    // Add length information.
                    conn.setRequestProperty("Content-Length", "" + outputBytes.toByteArray().Length);
                    // Sends the prepared bytes and closes the output, after which the reply is
                    // read.
                    output = conn.openDataOutputStream();
                    output.write(outputBytes.toByteArray());
                    // Ensure that data is flushed.
                    try
                    {
                        outputBytes.close();
                    }
                    catch (IOException)
                    {
                        // Empty
                    }
                    outputBytes = null;
                    // Ensure that data is flushed.
                    try
                    {
                        output.close();
                    }
                    catch (IOException)
                    {
                        // Empty
                    }
                    output = null;

                    // The reply is read either through the hand-written readers below or through a
                    // standard DataInputStream. Both expect big-endian ints and length-prefixed
                    // UTF strings.
                    if (Statics.USE_CUSTOM_DATA_INPUT_STREAM)
                    {
                        iStream = conn.openInputStream();
                    }
                    else
                    {
                        input = conn.openDataInputStream();
                    }

                    // Handle received information.
                    lock (this)
                    {
                        // Replies are applied only if the request was not cancelled and this
                        // thread is still the current runner. The lock keeps this section and the
                        // error section from running in two threads at once.
                        if (!m_requestCancelled && m_runner == thisRunner)
                        {
                            if (Statics.USE_CUSTOM_DATA_INPUT_STREAM)
                            {
                                // Every reply starts with an int result code.
                                m_intVars[INT_VAR_SERVER_RETURN_CODE] = readCustomInt(iStream);
                            }
                            else
                            {
                                m_intVars[INT_VAR_SERVER_RETURN_CODE] = input.readInt();
                            }
                            // OK
                            if (m_intVars[INT_VAR_SERVER_RETURN_CODE] == NET_SUCCESS)
                            {
                                // What operation was done?
                                switch (m_intVars[INT_VAR_REQUEST_TYPE])
                                {

                                    // The account was created successfully.
                                    case COMM_CREATE_ACCOUNT:
                                        // Account creation returns no token. The state is saved,
                                        // the PIN text-message explanation is shown, and the chain
                                        // ends.
                                        writeRecordStore();

                                        // Show the PIN code explanation, then return to the main menu.
                                        m_intVars[INT_VAR_AFTER_EXPLANATION_SCREEN] = ML_SCREEN_MAIN_MENU;
                                        m_intVars[INT_VAR_CURRENT_SCREEN] = ML_SCREEN_REGISTER_EXPLAIN_PIN_SMS;
                                        m_intVars[INT_VAR_REQUEST_TYPE] = COMM_NO_OPERATION;
                                        break;

                                    // The account was validated successfully.
                                    case COMM_LOGIN:
                                    case COMM_CREATE_VALIDATED_ACCOUNT:
                                    case COMM_AUTO_LOGIN:
                                        // A successful login gives a fresh session, so the upload
                                        // count restarts at 1. The token is read and saved, and
                                        // the loop continues with a score submit.
                                        m_intVars[INT_VAR_UPLOAD_COUNT] = 1;

                                        if (Statics.USE_CUSTOM_DATA_INPUT_STREAM)
                                        {
                                            m_stringVars[STRING_VAR_TOKEN] = readCustomUTF(iStream);
                                        }
                                        else
                                        {
                                            m_stringVars[STRING_VAR_TOKEN] = input.readUTF();
                                        }
                                        writeRecordStore();
                                        // Go on to submit high scores to the server.
                                        m_stringVars[STRING_VAR_SCREEN_TEXT] +=
                                          " " + Toolkit.getText(Toolkit.HIGHSCORE_ML_UPLOADING_HIGHSCORES);
                                        m_intVars[INT_VAR_REQUEST_TYPE] = COMM_SCORES_SUBMIT;
                                        break;

                                    // High score submit succeeded.
                                    case COMM_SCORES_SUBMIT:
                                        // Uploaded games and chips are cleared and the upload
                                        // count advances before the state is saved. The loop then
                                        // refreshes the leaderboard.
                                        m_intVars[INT_VAR_GAMES_PLAYED] = 0;
                                        m_intVars[INT_VAR_UNSENT_CHIPS] = 0;
                                        m_intVars[INT_VAR_UPLOAD_COUNT]++;
                                        writeRecordStore();
                                        m_stringVars[STRING_VAR_SCREEN_TEXT] +=
                                          " " + Toolkit.getText(Toolkit.HIGHSCORE_ML_REFRESHING_HIGHSCORES);
                                        m_intVars[INT_VAR_REQUEST_TYPE] = COMM_LEADERBOARD_REQUEST;
                                        break;

                                    // Refresh high scores request succeeded.
                                    case COMM_LEADERBOARD_REQUEST:

                                        // The leaderboard reply starts with the free text, this
                                        // game's chip score, the overall chip total and the chip
                                        // numerator and denominator.
                                        if (Statics.USE_CUSTOM_DATA_INPUT_STREAM)
                                        {
                                            m_stringVars[STRING_VAR_HOT_CHOCOLATE] = readCustomUTF(iStream);
                                            m_intVars[INT_VAR_GAME_GLOBAL_CHIPS] = readCustomInt(iStream);
                                            m_intVars[INT_VAR_TOTAL_GLOBAL_CHIPS] = readCustomInt(iStream);
                                            m_intVars[INT_VAR_CHIP_NUMERATOR] = readCustomInt(iStream);
                                            m_intVars[INT_VAR_CHIP_DENOMINATOR] = readCustomInt(iStream);

                                            if (Debugger.DEBUG_TOOLKIT)
                                            {
                                                Debugger.verbose("[" +
                                                                  m_intVars[INT_VAR_GAME_GLOBAL_CHIPS] + "][" +
                                                                  m_intVars[INT_VAR_TOTAL_GLOBAL_CHIPS] + "][" +
                                                                  m_intVars[INT_VAR_CHIP_NUMERATOR] + "]");
                                            }
                                        }
                                        else
                                        {
                                            m_stringVars[STRING_VAR_HOT_CHOCOLATE] = input.readUTF();
                                            m_intVars[INT_VAR_GAME_GLOBAL_CHIPS] = input.readInt();
                                            m_intVars[INT_VAR_TOTAL_GLOBAL_CHIPS] = input.readInt();
                                            m_intVars[INT_VAR_CHIP_NUMERATOR] = input.readInt();
                                            m_intVars[INT_VAR_CHIP_DENOMINATOR] = input.readInt();
                                        }

                                        // Counts tables in reply order. A table is stored at the
                                        // index equal to its position in the reply.
                                        int readTableCount = 0;

                                        {
                                            // Fresh arrays for every reply: one per game table
                                            // plus "All", each with 8 rows of columns + 2 strings.
                                            // With one column, a row holds rank, name and score.
                                            m_globalScores = new String[m_intVars[INT_VAR_NUMBER_OF_TABLES] + 1][][]; //+1 for chip score.
                                            for (int table = 0; table < m_globalScores.Length; table++)
                                            {
                                                m_globalScores[table] = new String[8][];
                                                for (int entry = 0; entry < 8; entry++)
                                                {
                                                    m_globalScores[table][entry] = new String[m_intVars[INT_VAR_NUMBER_OF_COLUMNS] + 2];
                                                }
                                            }

                                            // Read tables while the server reports more of them.
                                            while
                                              (Statics.USE_CUSTOM_DATA_INPUT_STREAM ? readCustomBoolean(iStream) : input.readBoolean())
                                            {

                                                // Each announced table sends rows, columns, user
                                                // count and user rank, in that order.
                                                int tableRows;
                                                int tableColumns;
                                                int tableUsers;
                                                int tableUserRank;
                                                if (Statics.USE_CUSTOM_DATA_INPUT_STREAM)
                                                {
                                                    tableRows = readCustomInt(iStream);
                                                    tableColumns = readCustomInt(iStream);
                                                    tableUsers = readCustomInt(iStream);
                                                    tableUserRank = readCustomInt(iStream);
                                                }
                                                else
                                                {
                                                    tableRows = input.readInt();
                                                    tableColumns = input.readInt();
                                                    tableUsers = input.readInt();
                                                    tableUserRank = input.readInt();
                                                }

                                                // The table data must fit into the allocated score arrays.
                                                if (readTableCount >= m_globalScores.Length ||
                                                    readTableCount >= m_scoreTableInfo.Length ||
                                                    tableRows < 0 ||
                                                    tableRows > m_globalScores[readTableCount].Length ||
                                                    tableColumns < 0 ||
                                                    tableColumns > m_globalScores[readTableCount][0].Length)
                                                {
                                                    // A reply with more tables than allocated, or rows
                                                    // or columns outside the arrays, aborts the request.
                                                    // Example: with one game table, 9 rows exceed the 8
                                                    // allocated, and the error handling below shows the
                                                    // error screen.
                                                    throw new IOException("" + readTableCount);
                                                }

                                                // Metadata is stored before the rows, so
                                                // ml_getScoreScreenText later knows how many rows
                                                // and columns are valid.
                                                m_scoreTableInfo[readTableCount][ST_INFO_ROWS] = tableRows;
                                                m_scoreTableInfo[readTableCount][ST_INFO_COLUMNS] = tableColumns;
                                                m_scoreTableInfo[readTableCount][ST_INFO_USERS] = tableUsers;
                                                m_scoreTableInfo[readTableCount][ST_INFO_USERRANK] = tableUserRank;

                                                // Cells are read row by row as UTF strings. Rows
                                                // beyond the reported count keep null values from
                                                // the allocation.
                                                for (int row = 0;
                                                      row < m_scoreTableInfo[readTableCount][ST_INFO_ROWS];
                                                      row++)
                                                {

                                                    for (int col = 0;
                                                          col < m_scoreTableInfo[readTableCount][ST_INFO_COLUMNS];
                                                          col++)
                                                    {

                                                        if (Statics.USE_CUSTOM_DATA_INPUT_STREAM)
                                                        {
                                                            m_globalScores[readTableCount][row][col] = readCustomUTF(iStream);
                                                        }
                                                        else
                                                        {
                                                            m_globalScores[readTableCount][row][col] = input.readUTF();
                                                        }
                                                    }
                                                }
                                                // Moves on to the next table slot. Tables not
                                                // included in the reply keep empty arrays and a
                                                // stale metadata row.
                                                ++readTableCount;
                                            }
                                        }

                                        // Saves the counters and the token. Downloaded leaderboard
                                        // data is not part of the record and exists only in
                                        // memory.
                                        writeRecordStore();

                                        // Update was a success, change screen to
                                        // the table selection of the online scores.
                                        // Leave the refreshing message visible on top.
                                        m_stringVars[STRING_VAR_SCREEN_TEXT] +=
                                          " " + Toolkit.getText(Toolkit.HIGHSCORE_ML_UPDATE_COMPLETED);
                                        // The chain ends on the online table list, and the redraw
                                        // at the end of the pass updates the display.
                                        m_intVars[INT_VAR_CURRENT_SCREEN] =
                                          ML_SCREEN_ONLINE_SCORES;
                                        m_intVars[INT_VAR_REQUEST_TYPE] = COMM_NO_OPERATION;
                                        break;
                                }
                            }
                            else
                            {
                                // With auto-login enabled, an unknown member name turns the
                                // request into a validated account creation. The loop then sends
                                // it on the next pass.
                                if (ML_USE_AUTO_LOGIN &&
                                    m_intVars[INT_VAR_REQUEST_TYPE] == COMM_AUTO_LOGIN &&
                                   (m_intVars[INT_VAR_SERVER_RETURN_CODE] == NET_INVALID_MEMBERNAME))
                                {
                                    m_intVars[INT_VAR_REQUEST_TYPE] = COMM_CREATE_VALIDATED_ACCOUNT;
                                }
                                else
                                {
                                    // Error occured.
                                    if (Statics.USE_CUSTOM_DATA_INPUT_STREAM)
                                    {
                                        // Other error replies carry a message string. The error
                                        // screen shows it, or the generic error text when none was
                                        // read, and the chain stops.
                                        m_stringVars[STRING_VAR_SERVER_MESSAGE] = readCustomUTF(iStream);
                                    }
                                    else
                                    {
                                        m_stringVars[STRING_VAR_SERVER_MESSAGE] = input.readUTF();
                                    }
                                    m_intVars[INT_VAR_CURRENT_SCREEN] = ML_SCREEN_ERROR;
                                    m_stringVars[STRING_VAR_SCREEN_TEXT] = m_stringVars[STRING_VAR_SERVER_MESSAGE];
                                    if (m_stringVars[STRING_VAR_SCREEN_TEXT] == null)
                                    {
                                        m_stringVars[STRING_VAR_SCREEN_TEXT] =
                                          Toolkit.getText(Toolkit.HIGHSCORE_ML_GENERIC_ERROR);
                                    }
                                    m_intVars[INT_VAR_REQUEST_TYPE] = COMM_NO_OPERATION;
                                }
                            }
                        }
                        else if (m_runner == thisRunner)
                        {
                            // A cancelled reply ends the chain without changing the screen.
                            m_intVars[INT_VAR_REQUEST_TYPE] = COMM_NO_OPERATION;
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception in a pass, whether network, protocol or the bounds check,
                    // lands here. The canvas is shown again first, because it may have been hidden
                    // for the connection.
                    if (Statics.REMOVE_DISPLAYABLE_IN_NETWORK_COMMUNICATIONS &&
                        !Statics.REMOVE_DISPLAYABLE_FULLY)
                    {
                        Toolkit.setVisible(true);
                    }
                    if (Statics.HIDE_CANVAS_IN_MOBILE_LEAGUE)
                    {
                        Toolkit.setVisible(true);
                    }
                    lock (this)
                    {
                        // If the last stored result code was an invalid PIN or an existing
                        // username, the token and PIN are cleared and saved. That stored code may
                        // come from this reply or from an earlier one.
                        if (!m_requestCancelled && m_runner == thisRunner)
                        {
                            // For security reasons, clear certain fields if wrong account/pin code.
                            if (m_intVars[INT_VAR_SERVER_RETURN_CODE] == NET_INVALID_USERNAME_OR_PIN ||
                                m_intVars[INT_VAR_SERVER_RETURN_CODE] == NET_USERNAME_EXISTS)
                            {
                                m_stringVars[STRING_VAR_TOKEN] = "";
                                m_stringVars[STRING_VAR_PIN] = "";
                                writeRecordStore();
                            }
                        }
                        // The error screen is set even for a cancelled request. It shows the
                        // server message if one was read, otherwise the generic error text.
                        m_intVars[INT_VAR_CURRENT_SCREEN] = ML_SCREEN_ERROR;
                        m_stringVars[STRING_VAR_SCREEN_TEXT] = m_stringVars[STRING_VAR_SERVER_MESSAGE];
                        if (m_stringVars[STRING_VAR_SCREEN_TEXT] == null)
                        {
                            m_stringVars[STRING_VAR_SCREEN_TEXT] =
                              Toolkit.getText(Toolkit.HIGHSCORE_ML_GENERIC_ERROR);
                        }
                    }
                    // Only the current runner ends the chain. A superseded thread leaves the
                    // request type of the newer thread unchanged.
                    if (m_runner == thisRunner)
                    {
                        m_intVars[INT_VAR_REQUEST_TYPE] = COMM_NO_OPERATION;
                    }
                }
                // Ensure that data is flushed.
                if (Statics.USE_CUSTOM_DATA_INPUT_STREAM)
                {
                    try
                    {
                        iStream.close();
                    }
                    catch (Exception)
                    {
                        // Ignore.
                    }
                    iStream = null;
                }
                else
                {
                    try
                    {
                        input.close();
                    }
                    catch (Exception)
                    {
                        // Ignore.
                    }
                    input = null;
                }
                try
                {
                    // Closing also covers a connection that never opened, since that exception is
                    // ignored too.
                    conn.close();
                }
                catch (Exception)
                {
                    // Ignore
                }
                // Each pass requests a redraw so the next logicUpdate shows the new screen or wait
                // text.
                m_redrawScreen = true;
            }

            // Restores the display hidden at the start of run when full removal is enabled.
            if (Statics.REMOVE_DISPLAYABLE_IN_NETWORK_COMMUNICATIONS &&
                Statics.REMOVE_DISPLAYABLE_FULLY)
            {
                Toolkit.setVisible(true);
            }

            // No requests pending, end the thread.
            ConnectionTimer.done = true;
            // Only the thread that is still current clears m_runner. A restarted replacement keeps
            // its own reference.
            if (m_runner == thisRunner)
            {
                m_runner = null;
            }
            // Asks the platform to collect the connection and stream objects released by the loop.
            java.lang.System.gc();
        }
    }

    /// <summary>
    ///     Adds the available tables into a string for insert to the score submit request.
    /// </summary>
    /// <returns>The string holding the tables to send to the server</returns>
    private String addTables()
    {
        // Builds a JSON-like object of the best score in each table. Example, highest-is-best,
        // table 0 at 1200 and table 1 at 0:
        // {"T-0":{"key":"T-0-C-0","order":"d","table":[{"T-0-C-0":[1200]}]}}.
        bool needComma = false;
        StringBuffer tableString = new StringBuffer("{");

        for (int table = 0; table < m_intVars[INT_VAR_NUMBER_OF_TABLES]; table++)
        {
            // In highest-is-best mode a zero score is left out. In lowest-is-best mode zeros are
            // sent and only the MaxValue empty marker is skipped.
            if (LOWEST_SCORE_IS_BEST || (m_ownScores[table][0][0] != 0))
            {

                if (!LOWEST_SCORE_IS_BEST || m_ownScores[table][0][0] != System.Int32.MaxValue)
                {
                    // A comma separates entries after the first table that is included.
                    if (needComma == true)
                    {
                        tableString.append(",");
                    }
                    // The order field tells how to rank the values: "d" for highest-is-best and
                    // "a" for lowest-is-best.
                    if (!LOWEST_SCORE_IS_BEST)
                    {
                        tableString.append("\"T-" +
                                            table + "\":{" +
                                            "\"key\":\"T-" + table + "-C-0\"," +
                                            "\"order\":\"d\"," +
                                            "\"table\":[");
                    }
                    else
                    {
                        tableString.append("\"T-" +
                                            table + "\":{" +
                                            "\"key\":\"T-" + table + "-C-0\"," +
                                            "\"order\":\"a\"," +
                                            "\"table\":[");
                    }

                    // Only row 0, the best entry, is sent. Each column becomes an object keyed
                    // "T-table-C-column" holding a one-element array.
                    for (int column = 0; column < m_intVars[INT_VAR_NUMBER_OF_COLUMNS]; column++)
                    {
                        if (column > 0)
                        {
                            tableString.append(",");
                        }

                        tableString.append("{\"T-" + table + "-C-" + column + "\":[" +
                                            m_ownScores[table][0][column] + "]}");
                    }

                    tableString.append("]}");

                    needComma = true;
                }
            }
        }

        tableString.append("}");

        return tableString.toString();
    }


    /// <summary>
    /// Reads a length-prefixed modified UTF-8 string by hand: a two-byte big-endian byte count,
    /// then characters of one, two or three bytes. The count tracks bytes, not characters.
    /// </summary>
    private String readCustomUTF(InputStream input)
    {
        int count = 0, utflen = 0;
        sbyte utflen1 = (sbyte)input.read();
        sbyte utflen2 = (sbyte)input.read();
        // The two length bytes are masked to unsigned and combined big-endian. Bytes 0x01 0x02
        // give 258 bytes.
        utflen = ((utflen1 & 0xFF) << 8) | (utflen2 & 0xFF);

        sbyte c1 = 0;
        sbyte c2 = 0;
        sbyte c3 = 0;

        char charToAppend = '\0';

        StringBuffer returnValue = new StringBuffer("");

        while (count < utflen)
        {
            c1 = (sbyte)input.read();

            // A lead byte 1110xxxx starts three bytes. Both following bytes must have the form
            // 10xxxxxx, otherwise the offset so far is reported in the exception.
            if ((c1 & 0xF0) == 0xE0)
            {
                c2 = (sbyte)input.read();
                c3 = (sbyte)input.read();

                if (((c2 & 0xC0) != 0x80) || ((c3 & 0xC0) != 0x80))
                {
                    throw new java.io.UTFDataFormatException("" + count);
                }

                // Takes 4 bits from the lead byte and 6 from each continuation byte. The bytes E2
                // 82 AC give ((0x2) << 12) | ((0x02) << 6) | 0x2C = 0x20AC.
                charToAppend = (char)(((c1 & 0x0F) << 12) | ((c2 & 0x3F) << 6) | (c3 & 0x3F));
                count += 3;
            }
            else if ((c1 & 0xE0) == 0xC0)
            {
                // A lead byte 110xxxxx takes 5 bits, plus 6 bits from one continuation byte. The
                // bytes C3 A9 give (0x03 << 6) | 0x29 = 0xE9.
                c2 = (sbyte)input.read();
                if ((c2 & 0xC0) != 0x80) throw new java.io.UTFDataFormatException("" + count);
                charToAppend = (char)(((c1 & 0x1F) << 6) | (c2 & 0x3F));
                count += 2;
            }
            else if ((c1 & 0x80) == 0)
            {
                charToAppend = (char)c1;
                count++;
            }
            else
            {
                // Other lead bytes are rejected. This includes the −1 returned by read at end of
                // stream, so a truncated string throws instead of looping.
                throw new java.io.UTFDataFormatException("" + count);
            }

            returnValue.append(charToAppend);
        }

        // Converts the built text to bytes with the platform default encoding and decodes those
        // bytes again as UTF-8 to produce the returned string.
        return new String(returnValue.toString().getBytes(), "UTF-8");
    }

    private int readCustomInt(InputStream input)
    {
        sbyte int_read_1 = 0;
        sbyte int_read_2 = 0;
        sbyte int_read_3 = 0;
        sbyte int_read_4 = 0;

        int_read_1 = (sbyte)input.read();
        int_read_2 = (sbyte)input.read();
        int_read_3 = (sbyte)input.read();
        int_read_4 = (sbyte)input.read();

        // Combines four bytes big-endian. The bytes 00 00 01 2C give 300. At end of stream each
        // read gives 0xFF after masking, so four missing bytes produce −1.
        return ((int_read_1 & 0xFF) << 24) |
                ((int_read_2 & 0xFF) << 16) |
                ((int_read_3 & 0xFF) << 8) |
                 (int_read_4 & 0xFF);
    }

    private sbyte readCustomByte(InputStream input)
    {
        sbyte c1 = 0;
        sbyte c2 = 0;
        sbyte utfchar = 0;

        c1 = (sbyte)input.read();

        if ((c1 & 0xE0) == 0xC0)
        {
            c2 = (sbyte)input.read();
            if ((c2 & 0xC0) != 0x80)
                throw new java.io.UTFDataFormatException("");
            utfchar = (sbyte)((((c1 & 0x1F) << 6) | (c2 & 0x3F)) & 0xFF);
        }
        else
        {
            utfchar = c1;
        }

        return utfchar;
    }

    private bool readCustomBoolean(InputStream input)
    {
        int c;

        // Any non-zero byte counts as true. At end of stream, read returns −1, which also counts
        // as true.
        c = input.read();
        if (c != 0)
        {
            return true;
        }

        return false;
    }

    public static IHighScore getHighScoreManager()
    {
        // Factory returning a new instance. The constructor reloads the shared static state.
        return new WelbeTixHighScore();
    }

    /// <summary>
    /// Starts up highscore operations if connection keepalives are enabled.
    /// </summary>
    public void restartComm(int a_reqType)
    {
        // Used by the keep-alive timer. The running thread is marked cancelled and dropped, so it
        // stops applying replies. Then a new thread repeats the given request type.
        if (Statics.CONNECTION_KEEPALIVE)
        {
            if (m_runner != null)
            {
                m_requestCancelled = true;
                m_runner = null;
            }

            m_intVars[INT_VAR_REQUEST_TYPE] = a_reqType;

            m_runner = new Thread(this);
            m_runner.start();
        }
    }

    /// <summary>
    /// Watchdog for a connection. The done flag and the connection are static, shared by all
    /// timers, and set by run.
    /// </summary>
    public class ConnectionTimer : Runnable
    {
        public static bool done;
        private WelbeTixHighScore m_managerHandle;
        private static HttpConnection m_hConn;
        private int m_reqType;

        /// <summary>
        /// Keeps the manager and the request type to repeat. That type is fixed at creation, even
        /// if the running chain has moved on to a later step.
        /// </summary>
        public ConnectionTimer(WelbeTixHighScore m, int rt)
        {
            m_managerHandle = m;
            m_reqType = rt;
        }

        public static void setConn(HttpConnection c)
        {
            m_hConn = c;
        }
        public virtual void run()
        {
            try
            {
                // Waits six seconds, and an interrupted sleep is ignored. Afterwards only the done
                // flag decides whether to act.
                Thread.sleep(6000);
            }
            catch (Exception)
            {
                //ignore
            }

            // If run has not finished, the registered connection is closed, errors ignored, and
            // the request is started again on a fresh thread.
            if (!done)
            {
                try
                {
                    m_hConn.close();
                }
                catch (Exception)
                {
                    //ignore
                }

                m_hConn = null;
                m_managerHandle.restartComm(m_reqType);
            }
        }
    }
    /// <summary>
    /// Clears the locally stored scores
    /// </summary>
    public void clearScores()
    {
        // Resets every visible row. Lowest-is-best mode restores the MaxValue empty marker in
        // column 0, and all other values become 0. The cleared tables are saved right away.
        for (int table = 0; table < m_intVars[INT_VAR_NUMBER_OF_TABLES]; table++)
        {
            for (int score = 0; score < MAX_NUMBER_OF_SCORES; score++)
            {
                for (int column = 0; column < m_intVars[INT_VAR_NUMBER_OF_COLUMNS]; column++)
                {
                    // Scores are reset to 0, and the score column to MaxValue in lowest-is-best
                    // mode, as the constructor fills empty slots.
                    m_ownScores[table][score][column] = (LOWEST_SCORE_IS_BEST && column == 0) ? System.Int32.MaxValue : 0;
                }
            }
        }
        writeRecordStore();
    }
    /// <summary>
    /// Initializes the menus If the state is not set the screen is not correct atm!!!!
    /// </summary>
    public void initMenus() {
       
        // Rebuilds the menus for the current mode and forces a redraw.
        m_redrawScreen = true;
        
        if (ENABLE_MOBILE_LEAGUE == false || (ENABLE_HYBRID_HIGHSCORES && m_useReference))
        {
            localInitMenus();
        }
        else
        {
            mlInitMenus();
        }

        // When a screen is active, m_currentMenu is pointed at the rebuilt menu, so logicUpdate
        // does not treat it as a screen change.
        if (m_intVars[INT_VAR_CURRENT_SCREEN] != SCREEN_EXIT) {
                            m_currentMenu= m_menus[ m_intVars[ INT_VAR_CURRENT_SCREEN ] ];
            }
               
    }
    
    public String getHighScoreMenuItemLabel() {
        String res;
        // The label for the game's menu entry: the local highscore title in local mode, the online
        // upload header otherwise.
        if (ENABLE_MOBILE_LEAGUE == false || (ENABLE_HYBRID_HIGHSCORES && m_useReference)) {
            res=Toolkit.getText(Toolkit.HIGHSCORE_SUBMENU_TITLE);
            } else {
            res=Toolkit.getText(Toolkit.HIGHSCORE_ML_UPLOAD_SCORES_HEADER);
            }

        return res;
    }
    /// <summary>
    /// Supports highscore players with GetPlayerName flag
    /// </summary>
    public String getPlayerName() {
        // Always returns null.
        return null;
    }
}
