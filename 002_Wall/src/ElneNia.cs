/*
 * Holds the MIDlet-wide constants and static state for the game: state, menu, event, icon,
 * tutorial, unlock, milestone and achievement indices, timing values, flags and per-mode progress,
 * along with a small text-box helper. Most values are plain ints, and tables such as
 * MENU_ICON_RIDS, TUTORIAL_TIDS and UNLOCK_TIDS are read by position using the matching index
 * constants. The constructor optionally initialises the engine, and getNewMenuObject supplies the
 * menu implementation. initTextBox must run before setTextBox or resizeTextBox, and smTutorialSeen
 * must be allocated before setTutorialTextBox, because each dereferences a static that is null
 * until assigned.
 */
using System;
using javax.microedition.midlet;
using java.util;
using java.io;
using javax.microedition.lcdui;
using javax.microedition.lcdui.game;

public partial class ElneNia : WelbeTixMIDlet
{
    //==========================================================
    // MAIN MIDlet CONTROL
    //==========================================================
    
    private const int DURATION_WELBETIX = 3000; // ms
    /// <summary>
    /// Durations are in milliseconds, like the line above; the game splash is held longest at 5000.
    /// </summary>
    private const int DURATION_SPLASH = 5000; // ms
    private const int DURATION_OPERATOR_SPLASH = 3000; // ms
    
    // game state indices
    private const int GS_NONE         = -1;
    /// <summary>
    /// Game state codes 0 to 11 are contiguous. GS_PLAY is the only public one, so it is the only
    /// state code other classes can compare smGameState against.
    /// </summary>
    private const int GS_LOADING      = 0;
    private const int GS_MENU         = 1;
    private const int GS_WELBETIX_SPLASH = 2;
    public const int GS_PLAY	= 3;
    private const int GS_TAF          = 4;
    private const int GS_ML           = 5;
    private const int GS_GMG          = 6;
    private const int GS_SAVE_SETTINGS = 7;
    private const int GS_LICENSE_MANAGER = 8;
    private const int GS_INTRO = 9;
    private const int GS_GAME_SPLASH = 10;
    private const int GS_OPERATOR_SPLASH = 11;
    
    // loading screens
    private const int LOADING_MENUS              = 0;
    /// <summary>
    /// No loading-screen code uses the value 1; the codes are only compared as distinct constants,
    /// not used as array positions here.
    /// </summary>
    private const int LOADING_GAME               = 2;
    private const int LOADING_MENU_RECREATE      = 3;
    private const int LOADING_INTRO              = 4;
    private const int LOADING_MENU_FROM_PAUSE    = 5;
    
    // menu indices
    private const int MENU_NONE                 = -1;
    /// <summary>
    /// Menu indices run 0 to 35 with no constant for 22, and MENU_NONE is −1 so it can never match
    /// a real menu.
    /// </summary>
    private const int MENU_LANG_QUERY           = 0;
    private const int MENU_SOUND_QUERY          = 1;
    private const int MENU_MAIN                 = 2;
    private const int MENU_EXIT                 = 3;
    private const int MENU_PAUSE                = 4;
    private const int MENU_SETTINGS             = 5;
    private const int MENU_LANG_SETTINGS        = 6; // NOT USED ON 240x320
    private const int MENU_RESTART              = 7;
    private const int MENU_INSTRUCTIONS         = 8;
    private const int MENU_HOWTOPLAY            = 9; // NOT USED ON 240x320
    private const int MENU_SCORING              = 10; // NOT USED ON 240x320
    private const int MENU_POWERUPS             = 11;
    private const int MENU_TIPS                 = 12; // NOT USED ON 240x320
    private const int MENU_ABOUT                = 13; // NOT USED ON 240x320
    private const int MENU_PROFILE              = 14; // NOT USED ON 240x320
    private const int MENU_STATISTICS           = 15;
    private const int MENU_ACHIEVEMENTS         = 16;
    private const int MENU_MILESTONE            = 17;
    private const int MENU_RESET_GAME_CONFIRMATION= 18;
    private const int MENU_TUTORIAL_QUERY       = 19;
    private const int MENU_DIFFICULTY_SELECTION         = 20;
    private const int MENU_DIFFICULTY_SELECTION_CONFIRMATION = 21;
    /// <summary>
    /// 22 is skipped, so MENU_AFTER_SEGMENT_SCORE is 23 rather than following
    /// MENU_DIFFICULTY_SELECTION_CONFIRMATION directly.
    /// </summary>
    private const int MENU_AFTER_SEGMENT_SCORE          = 23;
    /// <summary>
    /// Public, unlike its neighbours, so code outside this class can refer to the brick-pile menu.
    /// </summary>
    public const int MENU_AFTER_SEGMENT_BRICKPILE      = 24;
    private const int MENU_AFTER_SEGMENT_CONTINUE       = 25;
    private const int MENU_CLASSIC_MODE_GAME_OVER       = 26;
    private const int MENU_CLASSIC_MODE_COMPLETE        = 27;
    private const int MENU_CLASSIC_MODE_CONTINUE        = 28;
    private const int MENU_AFTER_SEGMENT_ACHIEVEMENTS       = 29;
    private const int MENU_ACHIEVEMENTS_TITLEBAR    = 30;
    private const int MENU_ACHIEVEMENTS_HEADER      = 31;
    private const int MENU_AFTER_SEGMENT_UNLOCK    = 32;
    private const int MENU_GAME_MODES    = 33;
    private const int MENU_SPLASH = 34;
	private const int MENU_WARNING = 35;
    
    /// <summary>
    /// One past MENU_WARNING (35), so an array of this length has a slot for every MENU_ value 0 to
    /// 35, including the unused 22.
    /// </summary>
    private const int NUM_MENUS                 = 36;
    
    // menu icon indices
    public const int ICON_INDEX_ABOUT = 0;
    /// <summary>
    /// Icon indices 0 to 28 line up position by position with the 29 entries of MENU_ICON_RIDS, so
    /// ICON_INDEX_PLAY (11) selects ResourceIDsVars.SPR_ICON_PLAY.
    /// </summary>
    public const int ICON_INDEX_CONTINUE = 1;
    public const int ICON_INDEX_GETMOREGAMES = 2;
    public const int ICON_INDEX_INSTRUCTIONS = 3;
    public const int ICON_INDEX_LANGUAGE = 4;
    public const int ICON_INDEX_LOCK = 5;
    public const int ICON_INDEX_MAINMENU = 6;
    public const int ICON_INDEX_MOBILELEAGUE = 7;
    public const int ICON_INDEX_MULTIPLAYER = 8;
    public const int ICON_INDEX_MUSIC = 9;
    public const int ICON_INDEX_MUSIC_OFF = 10;
    public const int ICON_INDEX_PLAY = 11;
    public const int ICON_INDEX_RESET = 12;
    public const int ICON_INDEX_RESTART = 13;
    public const int ICON_INDEX_SETTINGS = 14;
    public const int ICON_INDEX_SOUNDEFFECTS = 15;
    public const int ICON_INDEX_SOUNDEFFECTS_OFF = 16;
    public const int ICON_INDEX_TELLAFRIEND = 17;
    /// <summary>
    /// MENU_ICON_RIDS holds SPR_ICON_MUSIC and SPR_ICON_MUSIC_OFF at positions 18 and 19, so the
    /// vibration icons show the music sprites.
    /// </summary>
    public const int ICON_INDEX_VIBRATION = 18;
    public const int ICON_INDEX_VIBRATION_OFF = 19;
    public const int ICON_INDEX_PROFILE = 20;
    /// <summary>
    /// Position 21 in MENU_ICON_RIDS is SPR_ICON_PROFILE, the same sprite as ICON_INDEX_PROFILE at
    /// 20.
    /// </summary>
    public const int ICON_INDEX_STATISTICS = 21;
    public const int ICON_INDEX_CLASSICMODE = 22;
    public const int ICON_INDEX_TIMEATTACK = 23;
    public const int ICON_INDEX_INFINITEMODE = 24;
    public const int ICON_INDEX_ACHIEVEMENTS = 25;
    public const int ICON_INDEX_MILESTONES = 26;
    /// <summary>
    /// Position 27 in MENU_ICON_RIDS is SPR_ICON_INSTRUCTIONS, the same sprite as
    /// ICON_INDEX_INSTRUCTIONS at 3.
    /// </summary>
    public const int ICON_INDEX_HINTS = 27;
    public const int ICON_INDEX_EXIT = 28;
    
    // event indices
    private const int EVENT_NONE            = -1;
    /// <summary>
    /// Event codes start at 100 and the play and difficulty ones at 200, so no event code equals a
    /// MENU_ index (−1 to 35); 102 and 109's neighbours are not contiguous, since 102 is
    /// unassigned.
    /// </summary>
    private const int EVENT_LANG_QUERY      = 100;
    private const int EVENT_LANG_CHANGED    = 101;
    private const int EVENT_ML              = 103;
    private const int EVENT_GMG             = 104;
    private const int EVENT_TAF             = 105;
    private const int EVENT_SOUNDS_MUSIC_CHANGED	= 106;
    private const int EVENT_SOUNDS_FX_CHANGED		= 107;
    private const int EVENT_RESUME			= 108;
    private const int EVENT_LOGO			= 109;
    private const int EVENT_VIBRA_CHANGED			= 110;
    private const int EVENT_TUTORIAL_CHANGED 		= 111;
    
    /// <summary>
    /// Play events 200 to 203 follow the same order as GAME_MODE_ULTIMATE to GAME_MODE_INFINITE,
    /// one above each mode value minus 1: 201 − 200 + 1 = 2, CLASSIC.
    /// </summary>
    private const int EVENT_PLAY_ULTIMATE       = 200;
    private const int EVENT_PLAY_CLASSIC        = 201;
    private const int EVENT_PLAY_TIME_ATTACK        = 202;
    private const int EVENT_PLAY_INFINITE        = 203;
    
    private const int EVENT_START_DIFFICULTY_START = 204;
    /// <summary>
    /// Subtracting EVENT_START_DIFFICULTY_START gives the matching GAME_DIFFICULTY_ value: 207 −
    /// 204 = 3, which is GAME_DIFFICULTY_HARD.
    /// </summary>
    private const int EVENT_START_DIFFICULTY_DIFFICULTY1 = 205;
    private const int EVENT_START_DIFFICULTY_DIFFICULTY2 = 206;
    private const int EVENT_START_DIFFICULTY_DIFFICULTY3 = 207;
    private const int EVENT_START_DIFFICULTY_DIFFICULTY4 = 208;

    /// <summary>
    /// 209 is unassigned between the difficulty events and the save/continue events.
    /// </summary>
    private const int EVENT_QUIT_AND_SAVE  = 210;
    private const int EVENT_CONTINUE    = 211;
    private const int EVENT_LICENSE_MANAGER = 212;
    
    /// <summary>
    /// Classic-mode new and continue events take 213 and 214, after the licence-manager event.
    /// </summary>
    private const int EVENT_NEW_CLASSIC_MODE_GAME            = 213;
    private const int EVENT_CONTINUE_CLASSIC_MODE_GAME       = 214;
    
    
    // menu item indices
    private const int ITEM_INDEX_MUSIC		= 4;
    /// <summary>
    /// Settings item slots run 4 to 8; ITEM_SETTING_SIZE further down is 9, one past
    /// ITEM_INDEX_RESET.
    /// </summary>
    private const int ITEM_INDEX_FX			= 5;
    private const int ITEM_INDEX_VIBRA			= 6;
    private const int ITEM_INDEX_TUTORIAL		= 7;
    private const int ITEM_INDEX_RESET		= 8;
    
    // loading image indices
    private const int IMAGE_WELBETIX_SPLASH = 0;
    /// <summary>
    /// Image indices 0 to 2 fit the NUM_IMAGES value of 3 declared for smImage.
    /// </summary>
    private const int IMAGE_GAME_SPLASH = 1;
    private const int IMAGE_OPERATOR_SPLASH = 2;
    
    // music state indices
    private const int MUSIC_OFF       = 0;
    /// <summary>
    /// MUSIC_TURN_ON lies between MUSIC_OFF and MUSIC_ON, giving a third state between off and on.
    /// </summary>
    private const int MUSIC_TURN_ON   = 1;
    private const int MUSIC_ON        = 2;
    
    // var indices
    private const int VAR_MUSIC_STATE    = 0;
    /// <summary>
    /// VAR_ values index smVars, which is allocated with NUM_VARS = 8 slots, so each index 0 to 7
    /// has a slot.
    /// </summary>
    private const int VAR_LOADING_PERCENT = 1;
    private const int VAR_LANG_SET       = 2;
    private const int VAR_SETTINGS_CHANGED = 3;
    
    /// <summary>
    /// Slots 4 to 7 come in state/menu pairs: 4 and 5 for saving, 6 and 7 for the licence manager.
    /// </summary>
    private const int VAR_STATE_AFTER_SAVE = 4;
    private const int VAR_MENUSTATE_AFTER_SAVE = 5;
    private const int VAR_STATE_AFTER_LICENSE_MANAGER = 6;
    private const int VAR_MENUSTATE_AFTER_LICENSE_MANAGER = 7;
    /// <summary>
    /// Must stay one past the highest VAR_ index; adding a VAR_ constant at 8 without raising this
    /// would index past the end of smVars.
    /// </summary>
    private const int NUM_VARS           = 8;
    
    // values
    private const int VALUE_FALSE =		0;
    /// <summary>
    /// Lets booleans sit in int storage such as smVars, which can only hold ints.
    /// </summary>
    private const int VALUE_TRUE  =		1;

    // game modes
    public const int GAME_MODE_NONE = -1;
    /// <summary>
    /// Mode values start at 1, so 0 is never a valid mode, and GAME_MODE_NONE is −1.
    /// </summary>
    public const int GAME_MODE_ULTIMATE = 1;
    public const int GAME_MODE_CLASSIC = 2;
    public const int GAME_MODE_TIME_ATTACK = 3;
    public const int GAME_MODE_INFINITE = 4;

    // difficulty indices
    public const int GAME_DIFFICULTY_NONE = -1;
    /// <summary>
    /// Difficulties run 1 to 4, matching the four EVENT_START_DIFFICULTY_DIFFICULTYn events.
    /// </summary>
    public const int GAME_DIFFICULTY_EASY = 1;
    public const int GAME_DIFFICULTY_MEDIUM = 2;
    public const int GAME_DIFFICULTY_HARD = 3;
    public const int GAME_DIFFICULTY_EXPERT = 4;

    // Menu pause time
    private const int MENU_PAUSE_TIME = 3000;
    
    // tutorial ids
    public const int TUTORIAL_ID_CONTROLS = 0;
    /// <summary>
    /// Tutorial IDs 0 to 33 index both TUTORIAL_TIDS and smTutorialSeen in setTutorialTextBox, so
    /// each ID needs an entry at the same position in both.
    /// </summary>
    public const int TUTORIAL_ID_OBJECTIVES_CLASSIC = 1;
    public const int TUTORIAL_ID_OBJECTIVES_ULTIMATE = 2;
    public const int TUTORIAL_ID_POWERUP_LASER = 3;
    public const int TUTORIAL_ID_POWERUP_NUKE = 4;
    public const int TUTORIAL_ID_POWERUP_UNSTOPPABLE = 5;
    public const int TUTORIAL_ID_POWERUP_SMARTBOMB = 6;
    public const int TUTORIAL_ID_POWERUP_MINE = 7;
    public const int TUTORIAL_ID_POWERUP_BALL_SLOW = 8;
    public const int TUTORIAL_ID_POWERUP_BALL_FAST = 9;
    public const int TUTORIAL_ID_POWERUP_FREEZE_SHOT = 10;
    public const int TUTORIAL_ID_POWERUP_ROCKET = 11;
    public const int TUTORIAL_ID_BOSS = 12;
    public const int TUTORIAL_ID_KEY = 13;
    public const int TUTORIAL_ID_POWERUP_MAGNET = 14;
    public const int TUTORIAL_ID_MAP_SCREEN = 15;
    public const int TUTORIAL_ID_BRICK_PILE = 16;
    public const int TUTORIAL_ID_POWERUP_BALLCONTROL = 17;
    public const int TUTORIAL_ID_POWERUP_GRENADE = 18;
    public const int TUTORIAL_ID_POWERUP_GUNS = 19;
    public const int TUTORIAL_ID_POWERUP_MIX = 20;
    public const int TUTORIAL_ID_POWERUP_2X = 21;
    public const int TUTORIAL_ID_POWERUP_4X = 22;
    public const int TUTORIAL_ID_POWERUP_BIG_PADDLE = 23;
    public const int TUTORIAL_ID_POWERUP_SMALL_PADDLE = 24;
    public const int TUTORIAL_ID_ACHIEVEMENT = 25;
    public const int TUTORIAL_ID_POWERUP_EXTRA_LIFE = 26;
    public const int TUTORIAL_ID_POWERUP_MIRROR = 27;
    public const int TUTORIAL_ID_POWERUP_RANDOM = 28;
    public const int TUTORIAL_ID_BONUS_BRICK = 29;
    public const int TUTORIAL_ID_BONUS_LEVEL = 30;
    public const int TUTORIAL_ID_INVADERS = 31;
    public const int TUTORIAL_ID_TIME_ATTACK = 32;
    public const int TUTORIAL_ID_INFINITE = 33;

    //Intro states
    private const int INTRO_STATE_BEGIN = 0;
    /// <summary>
    /// Intro states 0 to 3 are ints, not an enum, so any int can be stored where one of them is
    /// expected.
    /// </summary>
    private const int INTRO_STATE_COUNTDOWN = 1;
    private const int INTRO_STATE_LOGO = 2;
    private const int INTRO_STATE_FADE = 3;

    //Blocks
    private const int INTRO_BLOCK_SPACING = 2;
    private const int INTRO_BRICK_INDEX = 0;

    //Intro time line
    private const int INTRO_TIME_BLOCK_TIME_DIFFERENCE = 400;
    /// <summary>
    /// Intro timeline values are in milliseconds: background at 1000, blocks at 1500 with 400
    /// between successive blocks, countdown from 7000 in 1000 steps, logo at 10000, fade at 16000
    /// for 1000.
    /// </summary>
    private const int INTRO_TIME_BACKGROUND_APPEARING = 1 * 1000;
    private const int INTRO_TIME_BLOCK_APPEARING = 1500;
    private const int INTRO_TIME_COUNTDOWN_BEGIN = 7 * 1000;
    private const int INTRO_TIME_COUNTDOWN_TICK = 1 * 1000;
    private const int INTRO_TIME_LOGO = 10 * 1000;
    private const int INTRO_TIME_FADE = 16 * 1000;
    private const int INTRO_TIME_FADE_DURATION = 1 * 1000;

    //Intro tutorial arrows
    private const int INTRO_MAP_WIDTH = 9;
    /// <summary>
    /// A 9 by 3 grid gives 27 intro map cells.
    /// </summary>
    private const int INTRO_MAP_HEIGHT = 3;
    private const int NUM_INTRO_ARROWS = 5;

    // unlock indices
    private const int UNLOCK_INDEX_MEDIUM = 0;
    /// <summary>
    /// Unlock indices 0 to 3 index UNLOCK_LIMITS and UNLOCK_TIDS, each of which has four entries.
    /// </summary>
    private const int UNLOCK_INDEX_HARD = 1;
    private const int UNLOCK_INDEX_TIME_ATTACK = 2;
    private const int UNLOCK_INDEX_EXPERT = 3;

    //brick pile screen states
    private const int BRICK_PILE_STATE_START = 0;
    /// <summary>
    /// Brick-pile screen states run 0 to 6; only BRICK_PILE_STATE_DONE is public.
    /// </summary>
    private const int BRICK_PILE_STATE_ZOOM = 1;
    private const int BRICK_PILE_STATE_COUNTDOWN = 2;
    private const int BRICK_PILE_STATE_MILESTONE_HIT = 3;
    private const int BRICK_PILE_STATE_MILESTONE_SCORE_ZOOM = 4;
    private const int BRICK_PILE_STATE_MILESTONE_SCROLL_BUILDING = 5;
    public const int BRICK_PILE_STATE_DONE = 6;

    //milestone screens
    public const int BRICK_PILE_ZOOM_TIME = 500;
    /// <summary>
    /// Durations in milliseconds for the brick-pile stages: 500 zoom, 3000 countdown, 1000 done,
    /// 2000 milestone hit, 500 score zoom, 1000 building scroll.
    /// </summary>
    public const int BRICK_PILE_COUNTDOWN_TIME = 3000;
    public const int BRICK_PILE_DONE_TIME = 1 * 1000;
    public const int BRICK_PILE_MILESTONE_HIT_TIME = 2 * 1000;
    public const int BRICK_PILE_MILESTONE_SCORE_ZOOM_TIME = 500;
    public const int BRICK_PILE_MILESTONE_SCROLL_BUILDING_TIME = 1 * 1000;

    // achievement types
    public const int ACHIEVEMENT_TYPE_ANY_TYPE = -1;

    /// <summary>
    /// Types run 0 to 19, twenty in all; ACHIEVEMENT_TYPE_ANY_TYPE is −1 so it equals none of them.
    /// </summary>
    public const int ACHIEVENT_TYPE_LEVELS_EASY = 0;
    public const int ACHIEVENT_TYPE_LEVELS_IN_ROW_MEDIUM = 1;
    public const int ACHIEVENT_TYPE_LEVELS_IN_ROW_HARD = 2;
    public const int ACHIEVENT_TYPE_LEVELS_IN_ROW_EXPERT = 3;
    public const int ACHIEVENT_TYPE_CLASSIC_LEVELS = 4;
    public const int ACHIEVENT_TYPE_CLASSIC_POINTS = 5;
    public const int ACHIEVENT_TYPE_BONUS_LEVELS = 6;
    public const int ACHIEVENT_TYPE_EXTRA_PADDLES = 7;
    public const int ACHIEVENT_TYPE_BOSS_SNAKES = 8;
    public const int ACHIEVENT_TYPE_REVOLUTION_LEVELS = 9;
    public const int ACHIEVENT_TYPE_NUKES = 10;
    public const int ACHIEVENT_TYPE_REVOLUTION_POINTS= 11;
    public const int ACHIEVENT_TYPE_MILESTONES = 12;
    public const int ACHIEVENT_TYPE_ROCK_BRICKS = 13;
    public const int ACHIEVENT_TYPE_BASIC_BRICKS = 14;
    public const int ACHIEVENT_TYPE_GAME_TIME = 15;
    public const int ACHIEVENT_TYPE_LOST_PADDLES = 16;
    public const int ACHIEVENT_TYPE_METAL_BRICKS = 17;
    public const int ACHIEVENT_TYPE_UNBREAKABLE_BRICKS = 18;
    public const int ACHIEVENT_TYPE_CLASSIC_MODE_TIMES = 19;
    /// <summary>
    /// These five field positions run 0 to 4, giving the order type, target, name, info, points.
    /// </summary>
    private const int ACHIEVEMENT_TYPE_INDEX = 0;
    private const int ACHIEVEMENT_TARGET_INDEX = 1;
    private const int ACHIEVEMENT_NAME_INDEX = 2;
    private const int ACHIEVEMENT_INFO_INDEX = 3;
    private const int ACHIEVEMENT_POINTS_INDEX = 4;
 
    // achievement score
    private const int POINTS_PER_ACHIEVEMENT = 20;
    
    // achievement state
    private const int ACHIEVEMENT_STATE_INCOMPLETE = 0;
    /// <summary>
    /// ACHIEVEMENT_STATE_ values are ints 0 to 2; TOTAL_ACHIEVEMENT_POINTS of 1000 at
    /// POINTS_PER_ACHIEVEMENT 20 equals 50 awards.
    /// </summary>
    private const int ACHIEVEMENT_STATE_UNAWARDED = 1;
    private const int ACHIEVEMENT_STATE_AWARDED = 2;
    
    // total achievement score
    private const int TOTAL_ACHIEVEMENT_POINTS = 1000;

    /// <summary>
    /// Static but not const, so unlike the constants above this flag can be changed at run time.
    /// </summary>
    public static bool USE_ACHIEVEMENTS = true;
    private static bool USE_INGAME_VOLUME_CONTROL = false;

    // RS
    private static java.lang.String RS_NAME_SETTINGS;
    /// <summary>
    /// Not initialised here, so both record store names stay null until assigned.
    /// </summary>
    private static java.lang.String RS_NAME_GAME;
    
    // game states
    private static bool clearLangScreen = false;
    /// <summary>
    /// smNextGameState and smGameState are separate fields, so a requested state can be held apart
    /// from the one currently running.
    /// </summary>
    private static int smNextGameState;
	public static int smGameState;
    private static int smLoadingScreen;
    /// <summary>
    /// Defaults to false as a static bool.
    /// </summary>
    private static bool bAvoidSaveSettings;
    
    // menus
    private static MenuObject[] smMenu;
    /// <summary>
    /// Not allocated here; null until assigned.
    /// </summary>
    private static int[] smPreviousMenu;
    private static MenuObject sm_brickPileHeader;
    private static MenuObject sm_milestoneText;
    
    private static int smNextMenu;
    public static int smCurrentMenu;
    /// <summary>
    /// Created by initTextBox; setTextBox, resizeTextBox and setTutorialTextBox all use it, so it
    /// must exist first.
    /// </summary>
    private static MenuObject sm_textBox;
    /// <summary>
    /// Set true by setTextBox; setTutorialTextBox refuses to open a tutorial while it is true, so
    /// only one tutorial box is opened at a time.
    /// </summary>
    private static bool sm_showTextBox;
    /// <summary>
    /// Written by resizeTextBox: 0,0 for a full-screen box, otherwise the offsets that centre the
    /// box.
    /// </summary>
    private static int sm_textBoxX, sm_textBoxY;

    // text box event handling
    private static int sm_lastTextBoxEvent = EVENT_NONE;

    // fonts
    public static ImageFont smHeavyFont;
    public static ImageFont smLightFont;
    public static Font sm_defaultFont;
    /// <summary>
    /// MENU_ICON_RIDS below lists 29 resource IDs, one per ICON_INDEX_ value 0 to 28.
    /// </summary>
    private static SpriteObject[] sm_menuIcons;

    // menu icon component RIDs
    private static int[] MENU_ICON_RIDS = 
    {
		ResourceIDsVars.SPR_ICON_ABOUT,
		ResourceIDsVars.SPR_ICON_CONTINUE,
		ResourceIDsVars.SPR_ICON_GETMOREGAMES,
		ResourceIDsVars.SPR_ICON_INSTRUCTIONS,
		ResourceIDsVars.SPR_ICON_LANGUAGE,
		ResourceIDsVars.SPR_ICON_LOCK,
		ResourceIDsVars.SPR_ICON_MAINMENU,
		ResourceIDsVars.SPR_ICON_MOBILELEAGUE,
		ResourceIDsVars.SPR_ICON_MULTIPLAYER,
		ResourceIDsVars.SPR_ICON_MUSIC,
		ResourceIDsVars.SPR_ICON_MUSIC_OFF,
		ResourceIDsVars.SPR_ICON_PLAY,
		ResourceIDsVars.SPR_ICON_RESET,
		ResourceIDsVars.SPR_ICON_RESTART,
		ResourceIDsVars.SPR_ICON_SETTINGS,
		ResourceIDsVars.SPR_ICON_SOUNDEFFECTS,
		ResourceIDsVars.SPR_ICON_SOUNDEFFECTS_OFF,
		ResourceIDsVars.SPR_ICON_TELLAFRIEND,
		ResourceIDsVars.SPR_ICON_MUSIC,
		ResourceIDsVars.SPR_ICON_MUSIC_OFF,
		ResourceIDsVars.SPR_ICON_PROFILE,
		ResourceIDsVars.SPR_ICON_PROFILE,
		ResourceIDsVars.SPR_ICON_CLASSICMODE,
		ResourceIDsVars.SPR_ICON_TIMEATTACK,
		ResourceIDsVars.SPR_ICON_INFINITEMODE,
		ResourceIDsVars.SPR_ICON_ACHIEVEMENTS,
		ResourceIDsVars.SPR_ICON_MILESTONES,
		ResourceIDsVars.SPR_ICON_INSTRUCTIONS,
		ResourceIDsVars.SPR_ICON_EXIT
    };
    
    /// <summary>
    /// Holds 205, equal to EVENT_START_DIFFICULTY_DIFFICULTY1; unlike the other event codes it is a
    /// static field rather than a const.
    /// </summary>
    private static int EVENT_START_DIFFICULTY_END = 205;

    /// <summary>
    /// 9 is one more than ITEM_INDEX_RESET (8), the highest settings item index.
    /// </summary>
    private static int ITEM_SETTING_SIZE = 9;
    
    // image components loaded when starting the application
    private static int NUM_IMAGES = 3;
    /// <summary>
    /// Not allocated here; NUM_IMAGES = 3 covers IMAGE_WELBETIX_SPLASH to IMAGE_OPERATOR_SPLASH.
    /// </summary>
    private static Image[] smImage;
    
    // image used previewing logos before saving
    private static Image smImagePreview;
    
    // key masks
    public static int KEY_LEFT_MASK = 1;
    /// <summary>
    /// Each mask is a single bit (1, 2, 4, 8, 16), so several keys combine with bitwise OR into one
    /// int such as smKeys; left plus action gives 1 | 16 = 17.
    /// </summary>
    public static int KEY_RIGHT_MASK = 2;
    public static int KEY_UP_MASK = 4;
    public static int KEY_DOWN_MASK = 8;
    public static int KEY_ACTION_MASK = 16;
    /// <summary>
    /// Starts at 0, meaning no mask bit is set.
    /// </summary>
    private static int smKeys;

    // high score manager
    private static IHighScore smHighScoreManager;
    
    // license manager
    private static ILicenseManager smLicenseManager;
    /// <summary>
    /// Defaults to false as a static bool.
    /// </summary>
    private static bool smLMActivatedDuringStartup;

    // More Games button
    public static bool M7_ENABLED = false;

    private static bool smFirstTimeRun;
    private static bool smSendingScores;
    private static int m_highScoreState;
    private static int smReturnState;
    private static bool smChangeToGL;
    
    private static bool freeSplashScreen;
    private static int smTimer;
    /// <summary>
    /// Bounds of 10 and 150 paired with the frame delta; values between them are left as they are.
    /// </summary>
    private static int DELTA_TIME_LOWER_LIMIT = 10;
    private static int DELTA_TIME_UPPER_LIMIT = 150;
    private static int smCumulativeTimer;
    private static bool smLogicUpdate;
    /// <summary>
    /// Allocated when the class loads with every slot zero, so the music slot reads MUSIC_OFF and
    /// flag slots read VALUE_FALSE until written.
    /// </summary>
    private static int [] smVars = new int[NUM_VARS];


    //Free Trial
    private static bool sm_freeTrialMode;

    // Game mode variables
    public static int sm_currentGameMode;
    /// <summary>
    /// Defaults to 0 as a static int.
    /// </summary>
    private static int sm_timeAttackTimer;
    public static int sm_infiniteTowerBase;
    private static bool sm_firstTime;
    private static bool sm_firstTimeRevolution;
    private static bool sm_useTutorial;
    private static bool sm_segmentCompleted;
    /// <summary>
    /// Defaults to false as a static bool.
    /// </summary>
    private static bool sm_resourcesLoaded;

    // tower segment variables
    public static int sm_currentTowerSegment;
    public static int sm_currentSegmentHeight;
    public static int sm_currentLevel;
    /// <summary>
    /// Defaults to 0 as a static int.
    /// </summary>
    private static int sm_numOfContinues;

    // Difficulty
    public static int sm_difficulty;
    public static int sm_difficultyUltimate;
    /// <summary>
    /// A third difficulty field alongside sm_difficulty and sm_difficultyUltimate.
    /// </summary>
    public static int sm_difficultyBackup;

    // Game pausing
    private static int sm_menuPauseTimer = 0;

    // USE_FULU_PLAYER_PROFILE
    public static bool USE_FULL_PLAYER_PROFILE = false;

    // DRAW_MILESTONE_IMAGES
    public static bool DRAW_MILESTONE_IMAGES = true;

    /// <summary>
    /// Starts at 0; POWERUP_MENU_TIDS below holds 21 text IDs followed by
    /// TextIDsVars.UNDEFINED_INT, 22 entries in all.
    /// </summary>
    private static int sm_powerupMenuIndex = 0;

    // Music mode fetching
    private static bool smSoundSettingFetched = false;

    // Powerup effect textbox TIDs
    public static int[] POWERUP_MENU_TIDS = new int[]
    {
		TextData.TID_TUTORIALS_POWERUP_LASER,
		TextData.TID_TUTORIALS_POWERUP_NUKE,
		TextData.TID_TUTORIALS_POWERUP_UNSTOPPABLE,
		TextData.TID_TUTORIALS_POWERUP_SMARTBOMB,
		TextData.TID_TUTORIALS_POWERUP_MINE,
		TextData.TID_TUTORIALS_POWERUP_BALL_SLOW,
		TextData.TID_TUTORIALS_POWERUP_BALL_FAST,
		TextData.TID_TUTORIALS_POWERUP_FREEZE_SHOT,
		TextData.TID_TUTORIALS_POWERUP_ROCKET,
		TextData.TID_TUTORIALS_POWERUP_MAGNET,
		TextData.TID_TUTORIALS_POWERUP_BALLCONTROL,
		TextData.TID_TUTORIALS_POWERUP_GRENADE,
		TextIDsVars.TID_GEN_POWERUP_GUNS,
		TextData.TID_TUTORIALS_POWERUP_MIX,
		TextData.TID_TUTORIALS_POWERUP_2X,
		TextData.TID_TUTORIALS_POWERUP_4X,
		TextData.TID_TUTORIALS_POWERUP_BIG_PADDLE,
		TextData.TID_TUTORIALS_POWERUP_SMALL_PADDLE,
		TextData.TID_TUTORIALS_POWERUP_EXTRA_LIFE,
		TextIDsVars.TID_GEN_POWERUP_MIRROR,
		TextData.TID_TUTORIALS_POWERUP_RANDOM,

		TextIDsVars.UNDEFINED_INT
    };

    // menu icons
    private static SpriteObject sm_menuTitle;
    /// <summary>
    /// Image rather than SpriteObject, unlike the neighbouring menu graphics.
    /// </summary>
    private static Image sm_menuSoundIcon;
    private static SpriteObject smLeftArrow;
    private static SpriteObject smRightArrow;
    private static SpriteObject smLeftArrowSmall;
    private static SpriteObject smRightArrowSmall;
    private static SpriteObject smAchievementEmpty;
    private static SpriteObject smAchievement;
    
    private static Image[] smImageGMG;
    /// <summary>
    /// Starts false and is a separate flag from smPauseOnNextCycle.
    /// </summary>
    private static bool smResumingFromPauseMenu = false;

    // debug flags
    private static bool DEBUG_MONITOR_HEAP = false;

    // Tutorial
    public static bool USE_TUTORIAL = true;

    /// <summary>
    /// 34 is the number of entries in TUTORIAL_TIDS and one past TUTORIAL_ID_INFINITE (33).
    /// </summary>
    private static int TUTORIAL_COUNT = 34;
    /// <summary>
    /// Read by tutorial ID position: TUTORIAL_ID_BOSS (12) selects TID_TUTORIALS_BOSS; the guns and
    /// mirror entries come from TextIDsVars rather than TextData.
    /// </summary>
    private static int[] TUTORIAL_TIDS = new int[]
    {
	TextData.TID_TUTORIALS_CONTROLS,
	TextData.TID_TUTORIALS_OBJECTIVES_CLASSIC,
	TextData.TID_TUTORIALS_OBJECTIVES_ULTIMATE,
	TextData.TID_TUTORIALS_POWERUP_LASER, 
	TextData.TID_TUTORIALS_POWERUP_NUKE,
	TextData.TID_TUTORIALS_POWERUP_UNSTOPPABLE,                                       
	TextData.TID_TUTORIALS_POWERUP_SMARTBOMB,       
	TextData.TID_TUTORIALS_POWERUP_MINE,
	TextData.TID_TUTORIALS_POWERUP_BALL_SLOW,
	TextData.TID_TUTORIALS_POWERUP_BALL_FAST,
	TextData.TID_TUTORIALS_POWERUP_FREEZE_SHOT,                                        
	TextData.TID_TUTORIALS_POWERUP_ROCKET,                                  
	TextData.TID_TUTORIALS_BOSS,          
	TextData.TID_TUTORIALS_KEY,                                           
	TextData.TID_TUTORIALS_POWERUP_MAGNET,
	TextData.TID_TUTORIALS_MAP_SCREEN,
	TextData.TID_TUTORIALS_BRICK_PILE,    
	TextData.TID_TUTORIALS_POWERUP_BALLCONTROL,
	TextData.TID_TUTORIALS_POWERUP_GRENADE,
	TextIDsVars.TID_GEN_POWERUP_GUNS,  
	TextData.TID_TUTORIALS_POWERUP_MIX,
	TextData.TID_TUTORIALS_POWERUP_2X,
	TextData.TID_TUTORIALS_POWERUP_4X,
	TextData.TID_TUTORIALS_POWERUP_BIG_PADDLE,    
	TextData.TID_TUTORIALS_POWERUP_SMALL_PADDLE,
	TextData.TID_TUTORIALS_ACHIEVEMENT,
	TextData.TID_TUTORIALS_POWERUP_EXTRA_LIFE,
	TextIDsVars.TID_GEN_POWERUP_MIRROR,
	TextData.TID_TUTORIALS_POWERUP_RANDOM,
	TextData.TID_TUTORIALS_BONUS_BRICK,
	TextData.TID_TUTORIALS_BONUS_LEVEL,
	TextData.TID_TUTORIALS_INVADERS,
	TextData.TID_TUTORIALS_TIME_ATTACK,
	TextData.TID_TUTORIALS_INFINITE
    };

    /// <summary>
    /// One flag per tutorial ID; null until allocated, and setTutorialTextBox reads and writes it
    /// at tutorialID.
    /// </summary>
    private static bool[] smTutorialSeen;

    // Milestones
    private static int[] MILESTONE_LIMITS = new int[]
    { 
	0,
	100, 
	500, 
	1000, 
	3000,
	5000000
    };

    /// <summary>
    /// Six names, one per entry of MILESTONE_LIMITS, whose thresholds rise 0, 100, 500, 1000, 3000,
    /// 5000000; index 3 pairs TID_MILESTONE_4 with 1000.
    /// </summary>
    private static int[] MILESTONE_NAME_TIDS = new int[]
    {
	TextData.TID_MILESTONE_1,
	TextData.TID_MILESTONE_2,
	TextData.TID_MILESTONE_3,
	TextData.TID_MILESTONE_4,
	TextData.TID_MILESTONE_5,
	TextData.TID_MILESTONE_6
    };

    // brick pile screen variables
    private static int sm_milestoneScreenIndex = -1;
    /// <summary>
    /// Milestone values start at 0, while sm_milestoneScreenIndex starts at −1.
    /// </summary>
    private static int sm_currentMilestone = 0;
    private static int sm_nextMilestone = 0;
    private static int sm_milestoneScore = 0;
    private static int sm_brickPileScreenLowerLimit = 0;
    private static int sm_brickPileScreenUpperLimit = 0;
    private static int sm_brickPileIncrease = 0;
    private static int sm_currentBrickPile = 0;
    /// <summary>
    /// Defaults to 0, the first image index.
    /// </summary>
    private static int sm_brickPileImageIndex = 0;

    private static int  sm_menuEffectTimer = 0;

    private static int smChipCounter;

    // Play time
    private static int sm_playTime;

    // revolution highest released brick pile height
    public static int sm_revolutionTowerBaseHeight;

    // revolution highest released brick pile height
    public static int sm_revolutionTowerBaseHeightStoreInUltimate;

    // highest tower level
    public static int sm_highestTowerLevel;

    // classic mode highest score
    public static int sm_classicHighScore;

    // classic mode highscore achieved
    private static bool sm_highscoreAchieved;

    // classic mode lives left
    public static int sm_classicModeLives;

    // Classic mode sscore
    public static int sm_classicModeScore;

    // revolution mode lives left
    public static int sm_ultimateModeLives;

    // revolution mode score
    public static int sm_ultimateModeScore;

    // index of the last failed level in Classic mode
    private static int sm_lastFailedLevel;

    // cheat
    public static bool sm_cheatEnabled = false;
    private static int sm_cheatCodeBuffer = 0;
    private static int CHEAT_CODE = 61245;

    //Intro
    private static int INTRO_PARTICLE_MAX_SPEED;
    /// <summary>
    /// Not initialised here, so all three intro limits read 0 until assigned.
    /// </summary>
    private static int INTRO_PARTICLE_GRAVITY;
    private static int INTRO_ARROW_MAX_ALPHA;

    //Intro particles
    private static int[] smParticleX;
    /// <summary>
    /// The particle arrays are null until allocated.
    /// </summary>
    private static int[] smParticleY;
    private static int[] smParticleSpeedX;
    private static int[] smParticleSpeedY;

    //Intro block colors
    private static int[] INTRO_COLORS = new int[]{
	0x000000, 0x666666
    };

    //Y coordinates
    private static int[] INTRO_BG_Y;


    /// <summary>
    /// Null until allocated.
    /// </summary>
    private static int[] smIntroBGY;

    private static int smIntroMaxAlpha;

    private static int smIntroTimer;

    private static int smIntroState;

    private static SpriteObject smIntroLogo;

    //Intro tutorial arrows
    private static int[] smIntroArrowX; 
    /// <summary>
    /// The intro arrow arrays are null until allocated.
    /// </summary>
    private static int[] smIntroArrowY; 
    private static int[] smIntroArrowThickness; 
    private static int[] smIntroArrowLength; 
    private static int[] smIntroArrowAngle;
    private static int[] smIntroArrowLife;

    // Unlocks
    private static int NUMBER_OF_UNLOCKABLES = 4;
    /// <summary>
    /// Index by UNLOCK_INDEX_: medium needs 1, hard 2, time attack 3, expert 4.
    /// </summary>
    private static int[] UNLOCK_LIMITS = new int[]
    { 
	1,
	2,
	3,
	4	
    };

    /// <summary>
    /// Same order as UNLOCK_LIMITS, so UNLOCK_INDEX_HARD (1) pairs limit 2 with TID_UNLOCK_HARD.
    /// </summary>
    private static int[] UNLOCK_TIDS = new int[]
    {
	TextData.TID_UNLOCK_MEDIUM,
	TextData.TID_UNLOCK_HARD,
	TextData.TID_UNLOCK_TIME_ATTACK,
	TextData.TID_UNLOCK_EXPERT
    };

    /// <summary>
    /// Null until allocated.
    /// </summary>
    private static bool[] sm_unlocked;
    /// <summary>
    /// Holds 4, which has no entry in UNLOCK_LIMITS or UNLOCK_TIDS, whose indices run 0 to 3.
    /// </summary>
    private static int UNLOCK_INDEX_INFINITE = 4;

    // Language
    public static java.lang.String selectedLanguage;

    // State save state load
    private static bool[] sm_ssc_unlocked;
    /// <summary>
    /// Starts false.
    /// </summary>
    private static bool resumeMusic = false;

    // Time attack
    public static bool addTimeAttackTime;

    // *** PROFILING ***
    // Draw time
    
    
    public static long drawTime1;
    /// <summary>
    /// The profiling times are longs, as time values read in milliseconds would need.
    /// </summary>
    public static long drawTime2;
    public static long lastDrawTime;
    public static long drawDifference;
        
    /// <summary>
    /// keyIsPressed and prevKeycode are the only instance fields here; every other field is static
    /// and shared.
    /// </summary>
    public bool keyIsPressed = false;
    public int prevKeycode = 0;

    // pausing and screen changes
    private static bool smPauseOnNextCycle;
    /// <summary>
    /// Defaults to false as a static bool.
    /// </summary>
    private static bool smScreenSizeChanged;

    // frame timing
    public static long smCurrentTime;
    /// <summary>
    /// smCurrentTime and smPrevTime are longs while smRealDeltaTime is an int, so a stored
    /// difference is narrowed to int.
    /// </summary>
    public static long smPrevTime;
    public static int smRealDeltaTime;

    public static bool smLandscapeWarning;
    /// <summary>
    /// Public static flag, false by default.
    /// </summary>
    public static bool GMG_stop;

    // brick pile animation
    public static int sm_brickPileAnimationState;
    /// <summary>
    /// Brick-pile animation fields all default to 0 as static ints.
    /// </summary>
    private static int sm_brickIncrease;
    public static int sm_brickPileTimer;
    private static int sm_brickPileTimer2;
    private static int sm_upperNumber;
    private static int sm_lowerNumber;
    private static int sm_brickPileScale1;
    private static int sm_brickPileScale2;

    // loading bar
    private static int sm_loadingBarWidth;
    /// <summary>
    /// Loading bar geometry fields default to 0 until set.
    /// </summary>
    private static int sm_loadingBarHeight;
    private static int sm_loadingBarLeft;
    private static int sm_loadingBarTop;
    /// <summary>
    /// Defaults to false as a static bool.
    /// </summary>
    private static bool smLoadingBarActive;

    // Constructor.
    public ElneNia()
    {
        // When Statics.MOVE_INIT_TO_CONSTRUCTOR is false the constructor does nothing beyond the
        // implicit WelbeTixMIDlet base construction.
        if (Statics.MOVE_INIT_TO_CONSTRUCTOR)
        {
            // initMathematics is called before init; the two calls run in this order whenever the
            // flag is set.
            GameEngine.initMathematics();                
            GameEngine.init();
        }
    }
    /// <summary>
    /// Returns a new MenuObject on each call, so no two callers share an instance through this
    /// method.
    /// </summary>
    public override IMenu getNewMenuObject()
    {
	// use J2ME-style menus
	return new MenuObject();
    }

    // Text box handling
    private static void initTextBox()
    {
		// Replaces any existing text box object with a fresh one.
		sm_textBox = new MenuObject();
		// Uses the text-box screen type with the arguments 1 and 1.
		sm_textBox.setScreen(Display.TEXTBOX_SCREEN, 1, 1);
		// Text colour comes from Statics.TEXTBOX_TEXT_COLOR.
		sm_textBox.setTextColor(Statics.TEXTBOX_TEXT_COLOR);
    }

    /// <summary>
    /// Sets the shown flag, clears soft keys, fills the text item, resizes, makes the box visible
    /// and then adds the OK soft key; sm_textBox must already exist.
    /// </summary>
    private static void setTextBox(java.lang.String text)
    {
		// Set first, so setTutorialTextBox sees a box as showing from this point on.
		sm_showTextBox = true;
	
		// All soft keys are cleared so that only soft key 1, added below, is offered while the box is
		// up.
		Toolkit.removeAllSoftKeys();
		// The text goes into Menu.ITEM_INDEX_TEXT_1 with a null fourth argument and EVENT_NONE
		// (−1) as its event code.
		sm_textBox.setItem(Menu.ITEM_INDEX_TEXT_1, IMenuVars.ITEM_TYPE_TEXT, text, null, EVENT_NONE);
		// Resizing on each show recomputes the layout from the current screen width and height.
		resizeTextBox();
		sm_textBox.setVisible();
		// Added after removeAllSoftKeys, so OK is the soft key this method leaves in place.
		Toolkit.setSoftKey(Toolkit.SK_ID_OK, Toolkit.SK_POSITION_BY_TYPE);
    }

    /// <summary>
    /// Sizes sm_textBox from the current screen and stores its top-left in sm_textBoxX and
    /// sm_textBoxY.
    /// </summary>
    private static void resizeTextBox()
    {
        int screenWidth = Toolkit.getScreenWidth();
        int screenHeight = Toolkit.getScreenHeight();
        // When the flag is set the box fills the screen from 0,0 and no centring is done.
        if (Statics.FULL_SCREEN_TEXT_BOX)
        {
            sm_textBoxX = 0;
            sm_textBoxY = 0;
            sm_textBox.setSize(screenWidth, screenHeight);
        }
        else
        {
            // Multiplying before dividing keeps integer precision: 240 * 5 / 6 = 200, while 176 *
            // 5 / 6 truncates 880 / 6 to 146.
            int width = screenWidth * 5 / 6;
            // On a 320-pixel-high screen this gives 320 * 3 / 5 = 192.
            int height = screenHeight * 3 / 5;
            // Centres by halving the leftover space with a shift; with a shift of 1 on 240×320, x
            // = (240 − 200) >> 1 = 20.
            sm_textBoxX = (screenWidth - width) >> Mathematics.BIT_HALF;
            // With a shift of 1 on 240×320, y = (320 − 192) >> 1 = 64.
            sm_textBoxY = (screenHeight - height) >> Mathematics.BIT_HALF;
            sm_textBox.setSize(width, height);
        }
    }

    // notice tutorial text box
    public static void setTutorialTextBox(int tutorialID)
    {
		// A call made while another box is showing, or while tutorials are off, leaves the flag
		// unset, so that tutorial can still appear on a later call; tutorialID must be 0 to 33.
		if (USE_TUTORIAL && !smTutorialSeen[tutorialID] && !sm_showTextBox && sm_useTutorial)
		{
			// Engine key state is cleared before the box appears.
			GameEngine.resetKeys();
			// Pointer state is cleared only when both touch-screen flags are set.
			if (Statics.USE_TOUCH_SCREEN && Statics.USE_GAME_TOUCH_SCREEN_IMPLEMENTATION)
			{
				GameEngine.resetPointer();
			}
			// Looks up the text ID at tutorialID in TUTORIAL_TIDS.
			setTextBox(Toolkit.getText(TUTORIAL_TIDS[tutorialID]));
			// Marked seen only after the box is set up, so each tutorial opens at most once while
			// smTutorialSeen keeps its values.
			smTutorialSeen[tutorialID] = true;
		}
    }

    //Achievements
    private static int[][] smAchievements;
    /// <summary>
    /// Null until allocated, like smAchievements.
    /// </summary>
    private static int[] smAchievementState;
    private static int smAchievementMenuPage;
    /// <summary>
    /// A page index separate from smAchievementMenuPage.
    /// </summary>
    private static int smAfterSegmentAchievementMenuPage;

}
