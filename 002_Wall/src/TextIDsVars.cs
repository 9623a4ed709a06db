/// <summary>
/// Text IDs. An ID is file (ID >> 16) and entry (ID & 0xFFFF) of the language's text file
/// LANGUAGE_BINARY_FILE + language index + "_" + file. IDs below 368 are those the code also uses
/// as plain numbers for the same text.
/// </summary>
public class TextIDsVars
{
    /// <summary>
    /// With language index 2, an ID below 65536 has file part 0, so its text comes from the file
    /// named by this prefix followed by "2_0".
    /// </summary>
    public const string LANGUAGE_BINARY_FILE = "l";
    /// <summary>
    /// Because this is static readonly rather than const, its value is read at run time instead of
    /// being copied into each place that uses it, as a constant would be.
    /// </summary>
    public static readonly bool MULTI_LANGUAGE_BUILD = true;
    /// <summary>
    /// No text: getText gives null. Equal to ResourceIDsVars.RID_INVALID.
    /// </summary>
    public const int UNDEFINED_INT = -1;
    /// <summary>
    /// Each ID from 368 to 408 belongs to exactly one constant below, with no gaps, and all of them
    /// are in file 0, since 408 &gt;&gt; 16 is 0.
    /// </summary>
    public const int LANGUAGE_NAME = 368;
    public const int LANGUAGE_CODE = 369;
    public const int LANGUAGE_REAL_NAME = 370;
    public const int EMPTY_TID = 371;
    public const int ENCODING_MAP = 372;
    public const int SCREEN_RATIO_NOT_SUPPORTED = 373;
    public const int FLIP_YOUR_DEVICE = 374;
    public const int TID_CHEAT_ENABLED = 375;
    // After a game (ElneNia.Events updateAfterGame, ElneNia.Intro reupdateAfterGame)
    public const int TID_HIGHSCORE_NOW_HIGHEST = 376;
    public const int TID_HIGHSCORE_BEATEN_BY_X = 377;
    public const int TID_TIMEATTACK_COMPLETE = 378;
    public const int TID_TIMEATTACK_TIME = 379;
    public const int TID_INFINITETOWER_COMPLETE = 380;
    public const int TID_INFINITETOWER_ROUNDSCOMPLETED = 381;
    public const int TID_TIMEATTACK = 382;
    public const int TID_INFINITETOWER = 383;
    public const int TID_TIMEATTACK_BACK = 384;
    public const int TID_CLASSICMODE_COMPLETE = 385;
    /// <summary>
    /// This ID drops back to 210; it and the next three, as well as TEXT_UNLOCKED, are below 368,
    /// among the texts the code also reaches by plain number.
    /// </summary>
    public const int TID_CLASSICMODE_CONTINUE = 210;
    public const int TID_CUSTOM_GET_LICENCE = 212;
    public const int TID_CLASSICMODE_NEW_GAME = 213;
    public const int TID_CLASSICMODE_CONTINUE_TRIAL = 214;
    public const int TEXT_UNLOCKED = 280;
    // High score table names, in table order
    public const int TID_FIRST_TO_DROP = 207;
    /// <summary>
    /// Table order is not numeric order: 207, 192, 191, 193, 194, so the teams table's ID is lower
    /// than the singles table's even though it comes after it.
    /// </summary>
    public const int TID_CLASSIC_SINGLES = 192;
    public const int TID_CLASSIC_TEAMS = 191;
    public const int TID_TIME_ATTACK = 193;
    public const int TID_INFINITE_TOWER = 194;
    public const int TID_GEN_POWERUP_GUNS = 386;
    public const int TID_GEN_POWERUP_MIRROR = 387;
    /// <summary>
    /// 367 is one below LANGUAGE_NAME, just under the 368 boundary.
    /// </summary>
    public const int TID_DEMO_FREE_TRIAL = 367;
    public const int TID_GEN_SK_START = 388;
    public const int TID_TRIAL_START_TRIAL = 389;
    public const int TID_GL_GAME_LOBBY = 390;
    public const int TID_TAF_TELL_A_FRIEND = 391;
    public const int TID_TAF_SMS_MESSAGE = 392;
    public const int TID_GMG_GAME1_TITLE = 393;
    public const int TID_GMG_GAME2_TITLE = 394;
    public const int TID_GMG_GAME3_TITLE = 395;
    public const int TID_GMG_GAME1_TEXT = 396;
    public const int TID_GMG_GAME2_TEXT = 397;
    public const int TID_GMG_GAME3_TEXT = 398;
    public const int TID_GMG_MULTI_LINK_CONFIRMATION = 399;
    /// <summary>
    /// Each network term comes in wording variants chosen by the name's suffix: three for the short
    /// connection query, two for the long one and three for the more-games query.
    /// </summary>
    public const int TID_NETWORK_TERM_FREE_CHARGE = 400;
    public const int TID_NETWORK_TERM_CONNECTION_QUERY_SHORT_STANDARD_CHARGE = 401;
    public const int TID_NETWORK_TERM_CONNECTION_QUERY_SHORT_THREE_UK_IT = 402;
    public const int TID_NETWORK_TERM_CONNECTION_QUERY_SHORT_O2_UK = 403;
    public const int TID_NETWORK_TERM_CONNECTION_QUERY_LONG_STANDARD_CHARGE = 404;
    public const int TID_NETWORK_TERM_CONNECTION_QUERY_LONG_THREE_UK_IT = 405;
    public const int TID_NETWORK_TERM_GET_MORE_GAMES_QUERY_STANDARD_CHARGE = 406;
    public const int TID_NETWORK_TERM_GET_MORE_GAMES_QUERY_THREE_UK_IT = 407;
    public const int TID_NETWORK_TERM_GET_MORE_GAMES_QUERY_O2_UK = 408;
}
