/*
 * Declares the shared constants and process-wide static state of the GameEngine partial class:
 * event ids, minigame states and durations, record layouts for objects, collisions and layers, bit
 * positions for packed power-up, tile, snake and list words, fixed-point scale values, a 256-step
 * sine table, scoring and power-up tables, and input flags. Every member is static or const, so
 * all parts of the class read and write the same single copy. The only method, HIP_INT_PRECISION,
 * is a shift into 8-bit fixed point that several initializers call. Static initializers run top to
 * bottom, so fields derived from other static fields (paddle speed, borders, paddle area, the
 * space-invaders time limit) depend on their sources being declared above them.
 */
using System;



public partial class GameEngine
{
    public const int NUM_OF_COLLISION_POINTS = 3;
    public const int PHYSICS_TIME_UNIT_PRECISION = 10;
    /// <summary>
    /// One whole fixed-point unit is 1 &lt;&lt; PHYSICS_UNIT_PRECISION = 256 steps, the same number
    /// as PXL_IN_UNIT_LENGTH below, so HIP_INT_PRECISION(1) and PXL_IN_UNIT_LENGTH are equal.
    /// </summary>
    public const int PHYSICS_UNIT_PRECISION = 8;
    /// <summary>
    /// A left shift by 8 multiplies by 256: 48 becomes 12288, 3 becomes 768, 10 becomes 2560.
    /// Shifts never throw in C#, so inputs above 8388607 (2^23 - 1) wrap past the int range;
    /// negative inputs keep their sign, e.g. -1 becomes -256. Only a const is read, so the static
    /// initializers below can call it safely.
    /// </summary>
    public static int HIP_INT_PRECISION(int a_value) { return a_value << PHYSICS_UNIT_PRECISION; }
    // -----------------<EVENT_LIST>-----------------
    public const int EVENT_NONE 								= 0;
    // SYSTEM
    public const int EVENT_MINIGAME 							= 1;
    /// <summary>
    /// Event ids fall into ranges with gaps: system 0 to 3, collisions 10 to 16, creation,
    /// destruction and other events 30 to 37, then the state-change and effect ids from 40 to 88
    /// further down. Events are stored as plain ints in smEventQueue, so only the number tells two
    /// events apart, and a new id must not reuse any existing value.
    /// </summary>
    public const int EVENT_GRAPHICS 							= 2;
    public const int EVENT_NORMAL_UPDATE                        = 3; 
    // COLLISION
    public const int EVENT_COLLISION_PADDLE_POWERUP_BOX 	    = 10; 
    public const int EVENT_COLLISION_PADDLE_ENEMY 			    = 11; 
    public const int EVENT_COLLISION_BALL_PADDLE 				= 12; 
    public const int EVENT_COLLISION_BALL_ENEMY 				= 13; 
    public const int EVENT_COLLISION_BALL_TILE 				    = 14; 
    public const int EVENT_COLLISION_OBJ_TILE 				    = 15; 
    public const int EVENT_COLLISION_BALL_BORDER               	= 16;
    // CREATION
    public const int EVENT_CREATION_TOWER  					    = 30;
    public const int EVENT_CREATION_PADDLE  					= 31;
    public const int EVENT_CREATION_TILE 						= 32;
    // DESTRUCTION
    public const int EVENT_DESTRUCTION_PADDLE 				    = 33;
    public const int EVENT_DESTRUCTION_TILE 					= 34;
    // OTHER
    public const int EVENT_MULTIPLIER_INCREASE 				    = 35;
    public const int EVENT_CREATION_POWERUP_BOX 				= 36;              
    public const int EVENT_TILE_HIT 							= 37;              
    // REASONS
    public const int TILE_DESTROYED_BY_BALL					    = 0;
    /// <summary>
    /// The reasons 0 to 5 share numbers with EVENT_NONE through EVENT_NORMAL_UPDATE and with
    /// PADDLE_MOVE_*, so a value is only meaningful as a reason where the reader already expects a
    /// reason.
    /// </summary>
    public const int TILE_DESTROYED_BY_EXPLOSION				= 1;
    public const int TILE_DESTROYED_BY_LASER					= 2;
    public const int TILE_DESTROYED_BY_NUKE					    = 3;
    public const int TILE_DESTROYED_BY_SMART_BOMB				= 4;
    public const int TILE_DESTROYED_BY_SYSTEM					= 5;
    // CAMERA
    public const int CAMERA_STILL                               = 0;
    public const int CAMERA_MOVE_LINEAR                         = 1;
    public const int CAMERA_HARD_CUT                            = 2;

    // SCREEN
    public static int smScreenWidth = 0;
    /// <summary>
    /// Both sizes start at 0, so anything computed from them before they are assigned comes out as
    /// zero.
    /// </summary>
    public static int smScreenHeight = 0;
    /// <summary>
    /// A 256-entry sine table with 32767 as its peak: index 0 and 128 hold 0, index 64 holds 32767
    /// and index 192 holds -32767. One full turn is therefore 256 steps, which is why ANGLE_90 is
    /// 64. An angle must be wrapped into 0..255, for example with &amp; 255, before lookup; 256 or
    /// any negative index is outside the array and throws.
    /// </summary>
    private static int[] smSinTable = new int[]
		{
			   0,  804, 1608, 2410, 3212, 4011, 4808, 5602, 
			6393, 7179, 7962, 8739, 9512, 10278, 11039, 11793, 
			12539, 13279, 14010, 14732, 15446, 16151, 16846, 17530, 
			18204, 18868, 19519, 20159, 20787, 21403, 22005, 22594, 
			23170, 23731, 24279, 24811, 25329, 25832, 26319, 26790, 
			27245, 27683, 28105, 28510, 28898, 29268, 29621, 29956, 
			30273, 30571, 30852, 31113, 31356, 31580, 31785, 31971, 
			32137, 32285, 32412, 32521, 32609, 32678, 32728, 32757, 
			32767, 32757, 32728, 32678, 32609, 32521, 32412, 32285, 
			32137, 31971, 31785, 31580, 31356, 31113, 30852, 30571, 
			30273, 29956, 29621, 29268, 28898, 28510, 28105, 27683, 
			27245, 26790, 26319, 25832, 25329, 24811, 24279, 23731, 
			23170, 22594, 22005, 21403, 20787, 20159, 19519, 18868, 
			18204, 17530, 16846, 16151, 15446, 14732, 14010, 13279, 
			12539, 11793, 11039, 10278,  9512,  8739,  7962,  7179, 
			 6393,  5602, 4808,  4011,  3212,  2410,  1608,   804, 
			    0,  -804, -1608, -2410, -3212, -4011, -4808, -5602, 
			-6393, -7179, -7962, -8739, -9512, -10278, -11039, -11793, 
			 -12539, -13279, -14010, -14732, -15446, -16151, -16846, -17530, 
			 -18204, -18868, -19519, -20159, -20787, -21403, -22005, -22594, 
			 -23170, -23731, -24279, -24811, -25329, -25832, -26319, -26790, 
			 -27245, -27683, -28105, -28510, -28898, -29268, -29621, -29956, 
			 -30273, -30571, -30852, -31113, -31356, -31580, -31785, -31971, 
			 -32137, -32285, -32412, -32521, -32609, -32678, -32728, -32757, 
			 -32767, -32757, -32728, -32678, -32609, -32521, -32412, -32285, 
			 -32137, -31971, -31785, -31580, -31356, -31113, -30852, -30571, 
			 -30273, -29956, -29621, -29268, -28898, -28510, -28105, -27683, 
			 -27245, -26790, -26319, -25832, -25329, -24811, -24279, -23731, 
			 -23170, -22594, -22005, -21403, -20787, -20159, -19519, -18868, 
			 -18204, -17530, -16846, -16151, -15446, -14732, -14010, -13279, 
			 -12539, -11793, -11039, -10278,  -9512,  -8739,  -7962,  -7179, 
			 -6393,  -5602, -4808,  -4011,  -3212,  -2410,  -1608,  -804
		};
    // RANDOM GENERATOR
    public static java.util.Random smRand = new java.util.Random();
    private static int RANDOM_COEFF = 32767;
    public static int m_rnd = 0;
    // PHYSICS
    public static int PHYSICS_GRAPHICS_UNIT_RATIO = 4;
    // Screen size is 240 pxl wide and 320 pxl high
    public static int UNIT_WIDTH_IN_PXL = 60;
    public static int UNIT_HEIGHT_IN_PXL = 40;


    /// <summary>
    /// PXL_IN_UNIT_LENGTH (256) equals 1 &lt;&lt; PHYSICS_UNIT_PRECISION, and PHYSICS_UNIT_LENGTH
    /// (1024) is four of those. The same factor PHYSICS_GRAPHICS_UNIT_RATIO = 4 links
    /// UNIT_WIDTH_IN_PXL 60 to PHYSICS_BLOCK_WIDTH 15 and UNIT_HEIGHT_IN_PXL 40 to
    /// PHYSICS_BLOCK_HEIGHT 10.
    /// </summary>
    public static int PXL_IN_UNIT_LENGTH = 256;
    public static int PHYSICS_UNIT_LENGTH = 1024;
    public static int PHYSICS_BLOCK_WIDTH = 15;
    public static int PHYSICS_BLOCK_HEIGHT = 10;
    // COLOR MODES
    public static int NUM_OF_COLOR_SCHEMES = 5;
    // TIMER
    public static int sm250msTickCounter = 0;
    public static bool sm250msTick = false;
    // MINIGAME
    public static bool smIsGameOver = false;
    public static bool smIsTowerSegmentAccomplished = false;
    // KEY
    public static bool KEY_LEFT = false;
    public static bool KEY_RIGHT = false;
    public static bool KEY_ACTION = false;
    public static bool KEY_ACTION_PRESSED = false;
    public static bool KEY_ACTION_RELEASED = false;
    // LEADERBOARD
    public static int sm_powerUpsAcquired = 0;
    /// <summary>
    /// The counters are zero when the class is initialized, and nothing in these declarations
    /// resets them between runs.
    /// </summary>
    public static int sm_basicBricksDestroyed = 0;
    public static int sm_rockBricksDestroyed = 0;
    public static int sm_metalBricksDestroyed = 0;
    public static int sm_unbreakableBricksDestroyed = 0;
    public static int sm_paddlesLost = 0;
    public static int sm_bossesDestroyed = 0;
    public static int sm_timesNuked = 0;
    public static int sm_bonusLevelsPlayed = 0;
    public static int sm_bossLevelsPlayed = 0;
    public static int sm_bonusLevelsCompleted = 0;
    public static int sm_classicModeLevelsPlayed = 0;
    public static int sm_classicModeTimesPlayed = 0;
    public static int sm_extraPaddles = 0;
    // MUSIC
    public static int[] INGAME_MUSIC_RIDS = new int[] { 
			ResourceIDsVars.RID_SND_INGAMEMUSIC1, 
			ResourceIDsVars.RID_SND_INGAMEMUSIC2, 
			ResourceIDsVars.RID_SND_INGAMEMUSIC3 
		};
    /// <summary>
    /// Both music indices start at 0, the first of the three INGAME_MUSIC_RIDS entries; valid
    /// indices are 0 to 2.
    /// </summary>
    private static int smSelectedIngameMusic = 0;
    public static int smCurrentIngameMusic = 0;
    // LEVEL CLEAR CHEAT
    private static bool USE_SPACE_INVADERS = true;
    /// <summary>
    /// The smSpaceInvadersAngryTimeLimit initializer further down reads this value. Because it is
    /// declared above that line, it already holds 25 when that initializer runs.
    /// </summary>
    public static int NUM_OF_CLASSIC_MODE_LEVELS = 25;
    private static bool smBonusCheat = false;
    public static bool smShowDifficulty = false;
    
    
    // EVENTS
    private static long pressedTime = 0;
    private static bool pointerHold = false;
    /// <summary>
    /// The array length comes from the const MAX_NUM_OF_EVENTS. A const can be used before its
    /// declaration because it is a compile-time value, so the buffer always gets 150 slots.
    /// </summary>
    private static int[] smEventQueue = new int[GameEngine.MAX_NUM_OF_EVENTS];
    private static int smNumOfEvents = 0;
    public const int EVENT_STATE_CHANGE_MINIGAME = 40;
    public const int EVENT_STATE_CHANGE_PLAYFIELD = 41;
    public const int EVENT_STATE_CHANGE_PADDLE = 42;
    public const int EVENT_STATE_CHANGE_BALL = 43;
    public const int EVENT_STATE_CHANGE_ENEMY = 44;
    public const int EVENT_STATE_CHANGE_TILE = 45;
    public const int EVENT_STATE_CHANGE_POWER_UP_ACTIVATED = 60;
    public const int EVENT_STATE_CHANGE_POWER_UP_INACTIVATED = 61;
    public const int EVENT_STATE_CHANGE_POWER_UP_NOT_COLLIDING = 62;
    public const int EVENT_STATE_CHANGE_POWER_UP_COLLIDING = 63;
    public const int EVENT_STATE_CHANGE_NUKE_EXPLODES = 64;
    public const int EVENT_STATE_CHANGE_EXTRA_LIFE = 65;
    public const int EVENT_STATE_CHANGE_OBJECT_DESTROYED = 66;
    public const int EVENT_PADDLE_MOVE = 70;
    public const int EVENT_ACHIEVEMENT_DONE = 71;
    public const int EVENT_SCROLLING_INDICATORS_ON = 74;
    public const int EVENT_SCROLLING_INDICATORS_OFF = 75;
    public const int EVENT_DO_COLOR_FADE_DOWN = 76;
    public const int EVENT_DO_COLOR_FADE_UP = 77;
    public const int EVENT_SCROLL_DOWN = 78;
    public const int EVENT_SCROLL_UP = 79;
    public const int EVENT_SCREEN_SHAKE = 80;
    public const int EVENT_DO_RESET = 81;
    public const int EVENT_UPDATE_HUD = 82;
    public const int EVENT_TIME_EXTENDED_FOREGROUND = 83;
    public const int EVENT_TIME_EXTENDED_BACKGROUND = 84;
    public const int EVENT_TIME_PENALTY = 85;
    public const int EVENT_REQUEST_REPAINT = 86;
    public const int EVENT_DO_COLOR_FADE_TIME_INDICATOR = 87;
    public const int EVENT_VIBRATE = 88;
    public const int PADDLE_MOVE_NONE = 0; 
    public const int PADDLE_MOVE_LEFT = 1; 
    public const int PADDLE_MOVE_RIGHT = 2; 
    /// <summary>
    /// smEventQueue's length is taken from this const when the class is initialized and stays fixed
    /// after that, so changing the number changes the buffer size.
    /// </summary>
    public const int MAX_NUM_OF_EVENTS = 150;
    // CAMERA

    public static int smCameraX = 0;
    public static int smCameraY = 0;
    public static int smCameraTargetX = 0;
    public static int smCameraTargetY = 0;
    public static int smCameraMode = CAMERA_STILL;
    public static int smCameraMoveDuration = 0;
    public static int smCameraMoveTime = 0;
    /// <summary>
    /// The two paddle slots match OBJ_PRIMARY_PADDLE_INDEX 0 and OBJ_SECONDARY_PADDLE_INDEX 1,
    /// which are declared with the object offsets.
    /// </summary>
    public const int MAX_NUM_OF_PADDLES = 2;

    public const int MAX_NUM_OF_BALLS = 1;

    /// <summary>
    /// Unlike the const limits around it, this is a static field and can be changed at run time.
    /// Any array already sized from it keeps its old length.
    /// </summary>
    public static int MAX_NUM_OF_POWER_UP_BOXES = 255;
    public const int MAX_NUM_OF_POWER_UP = 32;

    public const int MAX_NUM_OF_ENEMIES = 1;
    private const int POINT_SCROLL_TIME = 500;

    public static int PADDLE_OFFSET_Y = 20;
    /// <summary>
    /// PADDLE_DEFAULT_SPEED and PADDLE_DEFAULT_ACCELERATION supply the starting values of
    /// smPaddleSpeed and smPaddleAcceleration when the class initializes. Changing these defaults
    /// later does not update those copies.
    /// </summary>
    public static int PADDLE_DEFAULT_SPEED = 300;
    public static int PADDLE_MIN_SPEED = 300;
    public static int PADDLE_DEFAULT_ACCELERATION = 200;
    public static int POWER_UP_BOX_LIFETIME_IN_MS = 10000;
    // SCORES
    private static int[][] smScores = new int[][] { new int[] { 0, 1000, 2500, 8000, 20000, 40000, 60000, 80000, 100000, 120000, 140000, 160000, 180000, 200000, 220000 }, new int[] { 0, 5000, 1, 2, 10000, 3, 20000, 4, 30000, 5, 40000, 6, 6, 7, 30000 }, new int[] { 0, 2500, 1, 2, 5000, 2, 10000, 3, 15000, 3, 20000, 4, 4, 5, 20000 }, new int[] { 0, 2000, 1, 2, 6000, 2, 12000, 3, 18000, 4, 60000, 6, 8, 10, 30000 }, new int[] { 0, 1500, 1, 2, 5000, 2, 10000, 3, 15000, 4, 20000, 5, 5, 7, 15000 }, new int[] { 0, 6600, 1, 2, 6666, 2, 6666, 2, 6666, 2, 6666, 2, 2, 2, 10000 }, new int[] { 0, 20000, 1, 2, 20000, 2, 30000, 3, 30000, 4, 40000, 5, 5, 9, 60000 } };
    /// <summary>
    /// These tables have no initializer, so they are null until assigned. Indexing any of them
    /// before that throws NullReferenceException.
    /// </summary>
    public static int[][] smPaddle;
    public static int[][] smBalls;
    public static int[][] smBoxes;
    public static int[][] smEnemies;
    // STATE
    public static bool smStateTimeZero = false;
    /// <summary>
    /// The game starts as classic type in MINIGAME_STATE_BEGIN. smMinigameStateOld starts at the
    /// same value, so old and current state compare equal until the state is first changed.
    /// </summary>
    public static int smMinigameType = MINIGAME_TYPE_CLASSIC;
    public static int smMinigameState = MINIGAME_STATE_BEGIN;
    public static int smMinigameStateOld = MINIGAME_STATE_BEGIN;
    public static int smStateDuration = 0;
    public static int smStateTime = 0;
    /// <summary>
    /// -1 lies outside the state ids 0 to 13 and below every duration constant, so it cannot be
    /// mistaken for a real deferred state or duration.
    /// </summary>
    public static int smMinigameStateDeferred = -1;
    public static int smStateDurationDeferred = -1;
    public const int MINIGAME_TYPE_CLASSIC = 0;
    public const int MINIGAME_TYPE_ULTIMATE = 1;
    public const int MINIGAME_TYPE_TIME_ATTACK = 2;
    public const int MINIGAME_TYPE_INFINITE_TOWER = 3;
    /// <summary>
    /// A const can only take another compile-time constant, so the ElneNia members must themselves
    /// be consts. Their values are built into GameEngine when it compiles.
    /// </summary>
    public const int GAME_MODE_3DIFF = ElneNia.GAME_MODE_ULTIMATE;
    public const int GAME_MODE_CLASSIC = ElneNia.GAME_MODE_CLASSIC;
    public const int GAME_MODE_TIME_ATTACK_HUMONGO = ElneNia.GAME_MODE_TIME_ATTACK;
    public const int GAME_MODE_INFINITE_TOWER = ElneNia.GAME_MODE_INFINITE;
    public const int MINIGAME_STATE_BEGIN = 0;
    public const int MINIGAME_STATE_START = 1;
    public const int MINIGAME_STATE_START_NEW_TOWER_SEGMENT = 2;
    public const int MINIGAME_STATE_READY_TO_PLAY = 3;
    public const int MINIGAME_STATE_PLAY = 4;
    public const int MINIGAME_STATE_CHANGE_PLAYFIELD = 5;
    public const int MINIGAME_STATE_NUKE_EXPLODES = 6;
    public const int MINIGAME_STATE_PADDLE_LOST = 7;
    public const int MINIGAME_STATE_TOWER_SEGMENT_ACCOMPLISHED = 8;
    public const int MINIGAME_STATE_GAME_OVER = 9;
    public const int MINIGAME_STATE_STOP = 10;
    public const int MINIGAME_STATE_PLAYFIELD_CLEARED = 11;
    public const int MINIGAME_STATE_INTRO_MODE = 12;
    public const int MINIGAME_STATE_TEST_MODE = 13;
    public const int MINIGAME_READY_TO_PLAY_DURATION = 1000;
    public const int MINIGAME_CHANGE_PLAYFIELD_DURATION = 1000;
    public const int MINIGAME_TOWER_SEGMENT_ACCOMPLISHED_DURATION = 1000;
    public const int MINIGAME_TOWER_SEGMENT_ACCOMPLISHED_DURATION_AFTER_BOSS = 0;
    // BONUS HLD
    public const int MINIGAME_TO_BONUS_LEVEL_DURATION = 250;
    public const int MINIGAME_FROM_BONUS_LEVEL_DURATION = 250;
    public const int MINIGAME_PADDLE_LOST_DURATION = 1000;
    public const int MINIGAME_GAME_OVER_DURATION = 550;
    public const int MINIGAME_NUKE_EXPLOTION_DURATION = 300;
    // Level Clear
    public const int MINIGAME_LEVEL_CLEARED_DURATION = 300;
    // Intro
    public const int MINIGAME_INTRO_START_DURATION = 500;
    public const int MINIGAME_INTRO_SHAKE_DURATION = 1000;
    public const int MINIGAME_INTRO_SCROLL_DOWN_DURATION = 750;
    // POWERUPS
    private const int MINIGAME_SHAKE_MINE_DURATION = 1250;
    private const int MINIGAME_SHAKE_ROCKET_DURATION = 750;
    private const int MINIGAME_SHAKE_GRENADE_DURATION = 750;
    public const int POWERUP_SHAKE_DURATION = 500;
    public const int POWERUP_SHAKE_STRENGTH = 4;
    private static bool smBossLevel = false;
    public static bool smUnstoppableUsed = false;
    private const int SPEED_SCALE_PRECISION = 3; // (1 << 3) = 0.125
    /// <summary>
    /// Against the unit 1 &lt;&lt; SPEED_SCALE_PRECISION = 8, the factors from SPEED_SCALE_012 = 1
    /// up to SPEED_SCALE_150 = 12 are 1/8, 2/8, 4/8, 6/8, 8/8, 10/8 and 12/8 of that unit.
    /// SPEED_SCALE_100 = 8 is exactly one unit.
    /// </summary>
    private const int SPEED_SCALE_012 = 1;  // 0.125 / 8 = 0.015625,   6+6+4 = 16
    private const int SPEED_SCALE_025 = 2;  // 0.125 / 4 = 0.03125    7+6+4 = 17
    private const int SPEED_SCALE_050 = 4;  // 0.125 / 2 = 0.0625     8+6+4 = 18
    private const int SPEED_SCALE_075 = 6;  // 0.125 * 6 / 8 = 0.09375
    private const int SPEED_SCALE_100 = 8;  // 0.125                  7+7+2 = 16
    private const int SPEED_SCALE_125 = 10; // 0.125 * 5 / 4 = 0.14325
    private const int SPEED_SCALE_150 = 12; // 0.125 * 3 / 2 = 0.1875
    private const int SPEED_SCALE_200 = 14; // 0.125 * 7 / 4 = 0.21835

    /// <summary>
    /// Angles use 256 steps per turn, as the sine table does. BALL_MIN_ANGLE 14 and BALL_MAX_ANGLE
    /// 114 sit 50 steps on either side of ANGLE_90 = 64, which is about 19.7 and 160.3 degrees.
    /// </summary>
    public const int BALL_MAX_ANGLE = 114;
    public const int BALL_MIN_ANGLE = 14;
    public const int ANGLE_90 = 64;
    public const int BALL_INSIDE_TILE_SHAKE_DURATION = 500;

    private static int[][] smScaleFactorPairs = null;

    public static int smPaddleSpeed = PADDLE_DEFAULT_SPEED;
    public static int smPaddleAcceleration = PADDLE_DEFAULT_ACCELERATION;
    /// <summary>
    /// The scale factor starts at SPEED_SCALE_100, one full unit of 8. smBallSpeedScaleFactorOld
    /// starts at 0, which matches no SPEED_SCALE value, so the old and current factors differ from
    /// the start. smBallSpeed starts at PHYSICS_UNIT_LENGTH, 1024.
    /// </summary>
    public static int smBallSpeedScaleFactor = SPEED_SCALE_100;
    public static int smBallSpeed = PHYSICS_UNIT_LENGTH;
    public static int smBallSpeedScaleFactorOld = 0;
    private static int smNumOfPowerUpBoxes = 0;
    public static int smIdlePowerUpTimer = 0;
    public static int smLives = 3;
    public static int smPoints = 0;
    public static int smStartPoints = 0;
    public static int smDisplayedPoints = 0;
    public static int smPointTimer = 0;
    /// <summary>
    /// The multipliers start at 1, the neutral value for multiplication, so multiplying points by
    /// them changes nothing until one is raised; smNxMultiplier below also starts at 1.
    /// </summary>
    public static int smCurrentMultiplier = 1;
    public static int smCurrentMultiplierColor = 0;
    public static int smPlayfieldReachedInTimeAttack = 0;
    public static int smTime = 0;
    public static int smTimeDelta = 0;
    public static int smTimeInitial = 0;
    public static int smTimeExtensionForCombos = 0;
    public static int smTimeExtensionComboThreshold = 20;
    public static int smTimeExtensionForClearingLevel = 0;
    public static int smTimeExtensionForAccomplishingTower = 0;
    public static int smTimeExtensionForGoingUp = 0;
    public static int smTimePenaltyForLoosingPaddle = 0;
    // MINIGAME INTRO
    public static int smMinigameIntroTriggerIndex = -1;
    public static bool smMinigameIntro = false;
    public static bool smMinigameIntroSkip = false;
    // TEST MODE
    public static bool TEST_MODE_ON = false;
    public static bool smTestModeChangingToManualOverride = false;
    public static bool smTestModeManualOverride = false;
    public static int smTestModeLevelCounter = 0;
    // POWERUPS
    public static int[][] UNIQUE_POWERUPS = new int[][] { new int[] { 1, OBJ_SLOW_DOWN }, new int[] { 1, OBJ_SPEED_UP }, new int[] { 2, OBJ_MULTI_BALL }, new int[] { 3, OBJ_MAGNET }, new int[] { 4, OBJ_LASER }, new int[] { 5, OBJ_MINE }, new int[] { 6, OBJ_NUKE }, new int[] { 7, OBJ_SMART_BOMB }, new int[] { 8, OBJ_FREEZE_SHOT }, new int[] { 9, OBJ_BALL_CONTROL }, new int[] { 10, OBJ_UNSTOPPABLE }, new int[] { 11, OBJ_ROCKET }, new int[] { 12, OBJ_GRENADE }, new int[] { 13, OBJ_GUNS }, new int[] { 14, OBJ_MIX }, new int[] { 15, OBJ_2X }, new int[] { 16, OBJ_4X }, new int[] { 17, OBJ_BIG_PADDLE }, new int[] { 18, OBJ_SMALL_PADDLE }, new int[] { 19, OBJ_EXTRA_LIFE }, new int[] { 20, OBJ_MIRROR }, new int[] { 21, OBJ_RANDOM } };
    /// <summary>
    /// Indexed like the OBJ_* power-up ids 0 to 21, one entry per NUMBER_OF_POWERUP_TYPES. Only
    /// index 0, OBJ_SLOW_DOWN, starts as true.
    /// </summary>
    public static bool[] POWERUP_AVAILABLE = new bool[] { true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false };
    /// <summary>
    /// Weights follow the same OBJ_* order. Index 0 holds -1 instead of a weight, and the weights
    /// at indices 1 to 21 add up to 2375. smTotalPowerupProbability starts at 0, and no initializer
    /// here computes it from this array.
    /// </summary>
    public static int[] POWERUP_PROBABILITIES = new int[] { -1, 100, 100, 25, 200, 100, 50, 150, 200, 100, 50, 150, 100, 50, 150, 150, 100, 150, 100, 150, 50, 150 };
    public static int smTotalPowerupProbability = 0;

    // COLLISIONS
    public static int PADDLE_WIDTH = 0;
    public static int PADDLE_HEIGHT = 0;
    public static int BALL_RADIUS = 0;
    public static int BALL_WIDTH = 0;
    public static int BALL_HEIGHT = 0;
    public static int POWER_UP_BOX_WIDTH = 0;
    public static int POWER_UP_BOX_HEIGHT = 0;
    private static int RESTRICTION_AREA_TRIGGER_WIDTH = 0;
    private static int RESTRICTION_AREA_TRIGGER_HEIGHT = 0;
    private static int[][] smPhysicsColPoints;
    private static int[] smPhysicsCirclePoints;
    /// <summary>
    /// A collision record is COL_STRUCTURE_SIZE = 8 ints: the COL_DISTANCE_2 value, point x and y,
    /// normal x and y, lift x and y, and an id. When records sit end to end in one int array,
    /// record k's normal x is at k * 8 + 3; for record 2 that is index 19.
    /// </summary>
    public const int COL_DISTANCE_2_OFFSET = 0;
    public const int COL_POINT_X_OFFSET = 1;
    public const int COL_POINT_Y_OFFSET = 2;
    public const int COL_NORMAL_X_OFFSET = 3;
    public const int COL_NORMAL_Y_OFFSET = 4;
    public const int COL_LIFT_X_OFFSET = 5;
    public const int COL_LIFT_Y_OFFSET = 6;
    public const int COL_ID_OFFSET = 7;
    public const int COL_STRUCTURE_SIZE = 8;
    public static int smBlockedPowerups = 0;
    /// <summary>
    /// The borders are in fixed point: 256 * 0 = 0 on the left and 256 * 60 = 15360 on the right,
    /// which is UNIT_WIDTH_IN_PXL scaled by PXL_IN_UNIT_LENGTH. Both sources are declared above, so
    /// they are already set when these initializers run.
    /// </summary>
    public static int smLeftBorder = (GameEngine.PXL_IN_UNIT_LENGTH * 0);
    public static int smRightBorder = (GameEngine.PXL_IN_UNIT_LENGTH * GameEngine.UNIT_WIDTH_IN_PXL);
    private static int smTransposeX = 0;
    // COLLISION
    private static int[] smCollisionPoints = null;

    // OBJCTS
    public const int OBJ_TYPE_OFFSET = 0;
    /// <summary>
    /// The named offsets run from 0 to 16, while OBJ_STRUCTURE_SIZE reserves 25 ints per object. A
    /// new field can therefore take an offset from 17 to 24 without changing the record length.
    /// </summary>
    public const int OBJ_STATE_OFFSET = 1;
    public const int OBJ_SUBSTATE_OFFSET = 2;
    public const int OBJ_TIMER_OFFSET = 3;
    public const int OBJ_X_OFFSET = 4;
    public const int OBJ_Y_OFFSET = 5;
    public const int OBJ_VX_OFFSET = 6;
    public const int OBJ_VY_OFFSET = 7;
    public const int OBJ_ANGLE_OFFSET = 8;
    public const int OBJ_TEMP_OFFSET = 9;
    public const int OBJ_IMPULSE_OFFSET = 10;
    public const int OBJ_IMPULSE_PARM_OFFSET = 11;
    public const int OBJ_IMPULSE_TIME_OFFSET = 12;
    public const int OBJ_RADIUS_OFFSET = 13;
    public const int OBJ_COL_RECT_WIDTH_OFFSET = 14;
    public const int OBJ_COL_RECT_HEIGHT_OFFSET = 15;
    public const int OBJ_COL_OBJ_OFFSET = 16;
    public const int OBJ_STRUCTURE_SIZE = 25;
    // Since we are going to build compound objects, top-left circle bitmask can 
    // tell object type. It lets using 3 types of 2^12 (4096) objects.
    public const int OBJ_TYPE_PADDLE = (1 << 12); // Primary or Secondary = OBJ_TYPE_PADDLE + 0 or 1
    /// <summary>
    /// The type ids work out to 4096 for the paddle, 4097 for the ball and 4098 for the power-up
    /// box.
    /// </summary>
    public const int OBJ_TYPE_BALL = (1 << 12) + 1;
    public const int OBJ_TYPE_POWER_UP_BOX = (1 << 12) + 2;
    public const int OBJ_PRIMARY_PADDLE_INDEX = 0;
    public const int OBJ_SECONDARY_PADDLE_INDEX = 1;
    /// <summary>
    /// The power-up ids 0 to 21 are array indices into POWERUP_AVAILABLE and POWERUP_PROBABILITIES
    /// and are also shift counts for the PADDLE_STATE_POWER_UP_*_MASK values. Renumbering an id
    /// moves its table entry and its bit together.
    /// </summary>
    public const int OBJ_SLOW_DOWN = 0;
    public const int OBJ_SPEED_UP = 1;
    public const int OBJ_MULTI_BALL = 2;
    public const int OBJ_MAGNET = 3;
    public const int OBJ_LASER = 4;
    public const int OBJ_MINE = 5;
    public const int OBJ_NUKE = 6;
    public const int OBJ_SMART_BOMB = 7;
    public const int OBJ_FREEZE_SHOT = 8;
    public const int OBJ_BALL_CONTROL = 9;
    public const int OBJ_UNSTOPPABLE = 10;
    public const int OBJ_ROCKET = 11;
    public const int OBJ_GRENADE = 12;
    public const int OBJ_GUNS = 13;
    public const int OBJ_MIX = 14;
    public const int OBJ_2X = 15;
    public const int OBJ_4X = 16;
    public const int OBJ_BIG_PADDLE = 17;
    public const int OBJ_SMALL_PADDLE = 18;
    public const int OBJ_EXTRA_LIFE = 19;
    public const int OBJ_MIRROR = 20;
    public const int OBJ_RANDOM = 21;
    /// <summary>
    /// This is one more than the last id, OBJ_RANDOM = 21. Because the ids are also shift counts
    /// for an int mask, they must stay below 32; in C#, 1 &lt;&lt; 32 wraps back to 1.
    /// </summary>
    public const int NUMBER_OF_POWERUP_TYPES = 22;
    // Bits of a paddle's power-up word (OBJ_SUBSTATE_OFFSET), one per OBJ_* type.
    public const int PADDLE_STATE_POWER_UP_MAGNET_MASK = 1 << OBJ_MAGNET;
    /// <summary>
    /// The mask values are 8 for magnet, 16 for laser, 32 for mine, 128 for smart bomb, 256 for
    /// freeze shot, 131072 for big paddle and 262144 for small paddle. Each is a distinct bit, so
    /// several can be set in one word and each can be tested with &amp;.
    /// </summary>
    public const int PADDLE_STATE_POWER_UP_LASER_MASK = 1 << OBJ_LASER;
    public const int PADDLE_STATE_POWER_UP_MINE_MASK = 1 << OBJ_MINE;
    public const int PADDLE_STATE_POWER_UP_SMART_BOMB_MASK = 1 << OBJ_SMART_BOMB;
    public const int PADDLE_STATE_POWER_UP_FREEZE_SHOT_MASK = 1 << OBJ_FREEZE_SHOT;
    public const int PADDLE_STATE_POWER_UP_BIG_MASK = 1 << OBJ_BIG_PADDLE;
    public const int PADDLE_STATE_POWER_UP_SMALL_MASK = 1 << OBJ_SMALL_PADDLE;
    /// <summary>
    /// General states use 0 to 2 and ball states use 16 to 18. The ranges don't overlap, so one
    /// state field can hold either kind without ambiguity.
    /// </summary>
    public const int OBJ_STATE_INACTIVE = 0;
    public const int OBJ_STATE_ACTIVE = 1;
    public const int OBJ_STATE_PADDLE_HIT_ON_THE_SIDE = 2;
    public const int OBJ_STATE_BALL_MOVE_FREELY = 16;
    public const int OBJ_STATE_BALL_MAGNET_ACTIVATED = 17;
    public const int OBJ_STATE_BALL_FOLLOWS_PADDLE = 18;
    public const int OBJ_SUBSTATE_BALL_NONE = 0;
    public const int OBJ_SUBSTATE_BALL_RELEASE = 1;
    private const int IMPULSE_SIMPLE = 1;

    // POWERUPS
    public static bool smPowerUpsActivated = false;
    // POWERUPS - LASER
    public const int POWER_UP_LASER_STATUS_OFFSET = 0;
    /// <summary>
    /// A laser entry is POWER_UP_LASER_STRUCT_SIZE = 4 ints. Slot 0 is a status word split into
    /// fields by the LASER_*_BIT positions below; the other three slots hold coordinates.
    /// </summary>
    public const int POWER_UP_LASER_START_X_OFFSET = 1;
    public const int POWER_UP_LASER_START_Y_OFFSET = 2;
    public const int POWER_UP_LASER_END_Y_OFFSET = 3;
    public const int POWER_UP_LASER_STRUCT_SIZE = 4;
    /// <summary>
    /// The bit positions split the status word into ACTV at bit 31, CHNG at bit 30, STAT in bits
    /// 24-29, CNTR in bits 20-23, TIME in bits 16-19 and TREF in bits 0-15. Bit 31 is the int sign
    /// bit, so an active word is negative and a plain &gt;&gt; 31 yields -1, not 1; the result must
    /// be masked after shifting.
    /// </summary>
    public const int LASER_ACTV_BIT = 31;
    public const int LASER_CHNG_BIT = 30;
    public const int LASER_STAT_BIT = 24;
    public const int LASER_CNTR_BIT = 20;
    public const int LASER_TIME_BIT = 16;
    public const int LASER_TREF_BIT = 0;
    public const int LASER_STATE_NO_COLLISION = 0;
    public const int LASER_STATE_COLLIDES = 1;
    public const int LASER_STATE_CHANGE_TO_NO_COLLISION = 2;
    /// <summary>
    /// All LASER_* masks start at 0, and so do the MINE, NUKE, SMART_BOMB, GRENADE, ROCKET, SNAKE,
    /// WAYPOINT, TILE and LIST masks. Until they hold nonzero values, ANDing with a mask clears
    /// everything and ORing adds nothing.
    /// </summary>
    public static int LASER_ACTV_MASK = 0;
    public static int LASER_CHNG_MASK = 0;
    public static int LASER_STAT_MASK = 0;
    public static int LASER_CNTR_MASK = 0;
    public static int LASER_TIME_MASK = 0;
    public static int LASER_TREF_MASK = 0;
    public static int LASER_ACTV_NEG_MASK = 0;
    public static int LASER_CHNG_NEG_MASK = 0;
    public static int LASER_STAT_NEG_MASK = 0;
    public static int LASER_CNTR_NEG_MASK = 0;
    public static int LASER_TIME_NEG_MASK = 0;
    public static int LASER_TREF_NEG_MASK = 0;
    public static int POWER_UP_NUM_OF_LASERS = 3;
    public static int POWER_UP_LASER_DURATION_IN_mS = 3600;
    public const int POWER_UP_NUM_OF_LASERS_PER_PADDLE = 3;
    /// <summary>
    /// Unbreakable tiles use 4000, five times the default 800.
    /// </summary>
    public static int LASER_BURNING_TIME_DEFAULT = 800;
    public static int LASER_BURNING_TIME_FOR_UNBREAKABLE_TILES = 4000;
    public static int[][] smLasers;
    public static int smLaserPowerUpTime = 0;
    // POWERUPS - MINE
    public const int POWER_UP_MINE_STATUS_OFFSET = 0;
    public const int POWER_UP_MINE_X0_OFFSET = 1;
    public const int POWER_UP_MINE_X1_OFFSET = 2;
    public const int POWER_UP_MINE_Y0_OFFSET = 3;
    public const int POWER_UP_MINE_VX_OFFSET = 4;
    public const int POWER_UP_MINE_STRUCT_SIZE = 5;
    /// <summary>
    /// The mine status word has ACTV at bit 31, STAT in bits 16-30 and TREF in bits 0-15. The three
    /// states 0 to 2 fit easily in STAT.
    /// </summary>
    public const int MINE_ACTV_BIT = 31;
    public const int MINE_STAT_BIT = 16;
    public const int MINE_TREF_BIT = 0;
    public const int MINE_STATE_NO_COLLISION = 0;
    public const int MINE_STATE_COLLIDES = 1;
    public const int MINE_STATE_KILLED = 2;
    public static int MINE_ACTV_MASK = 0;
    public static int MINE_STAT_MASK = 0;
    public static int MINE_TREF_MASK = 0;
    public static int MINE_ACTV_NEG_MASK = 0;
    public static int MINE_STAT_NEG_MASK = 0;
    public static int MINE_TREF_NEG_MASK = 0;
    public static int POWER_UP_NUM_OF_MINES = 3;
    public static int MINE_SPEED_UP = 3;
    // K adjusts the curvature of the mine trajectory.
    // if k = 0, then trajectory is linear.
    // if k > 0, then trajectory gets more round.
    // if k < 0, then try it and check what happens
    // default = 12
    public static int MINE_K = 12;
    public static int[][] smMines;
    public static int smNumOfMines = 0;
    public static int smNumOfKilledMines = 0;
    // POWERUPS - NUKE
    public const int POWER_UP_NUKE_STATUS_OFFSET = 0;
    /// <summary>
    /// A nuke is a single packed word with ACTV at bit 31, STAT in bits 16-30 and TIME in bits
    /// 0-15. The 16-bit TIME field holds up to 65535, well above POWER_UP_NUKE_WARNING_TIME_IN_mS =
    /// 2000.
    /// </summary>
    public const int POWER_UP_NUKE_STRUCT_SIZE = 1;
    public const int NUKE_ACTV_BIT = 31;
    public const int NUKE_STAT_BIT = 16;
    public const int NUKE_TIME_BIT = 0;
    public const int NUKE_STATE_NOT_ACTIVATED = 0;
    public const int NUKE_STATE_ACTIVATED = 1;
    public static int NUKE_ACTV_MASK = 0;
    public static int NUKE_STAT_MASK = 0;
    public static int NUKE_TIME_MASK = 0;
    public static int NUKE_ACTV_NEG_MASK = 0;
    public static int NUKE_STAT_NEG_MASK = 0;
    public static int NUKE_TIME_NEG_MASK = 0;
    public static int POWER_UP_NUKE_WARNING_TIME_IN_mS = 2000;
    public static int POWER_UP_MAX_NUM_OF_NUKES = 3;
    public static int[][] smNukes;
    public static int smNumOfNukes = 0;
    // POWERUP - SMART BOMB
    public const int POWER_UP_SMART_BOMB_STATUS_OFFSET = 0;
    public const int POWER_UP_SMART_BOMB_STRUCT_SIZE = 1;
    /// <summary>
    /// The smart bomb word has ACTV at bit 31, STAT in bits 24-30, COUN in bits 16-23 and TREF in
    /// bits 0-15. The 8-bit COUN field holds up to 255, enough for SMART_BOMBS_COUNTER = 2 and
    /// FREEZE_SHOT_COUNTER = 10.
    /// </summary>
    public const int SMART_BOMB_ACTV_BIT = 31;
    public const int SMART_BOMB_STAT_BIT = 24;
    public const int SMART_BOMB_COUN_BIT = 16;
    public const int SMART_BOMB_TREF_BIT = 0;
    public const int SMART_BOMB_STATE_NOT_ACTIVATED = 0;
    public const int SMART_BOMB_STATE_ACTIVATED = 1;
    public const int SMART_BOMB_STATE_COLLIDING = 2;
    public const int SMART_BOMB_STATE_CONSUMED = 3;
    public const int NUM_OF_SMART_BOMBS = 1;
    public static int SMART_BOMB_ACTV_MASK = 0;
    public static int SMART_BOMB_STAT_MASK = 0;
    public static int SMART_BOMB_COUN_MASK = 0;
    public static int SMART_BOMB_TREF_MASK = 0;
    public static int SMART_BOMB_ACTV_NEG_MASK = 0;
    public static int SMART_BOMB_STAT_NEG_MASK = 0;
    public static int SMART_BOMB_COUN_NEG_MASK = 0;
    public static int SMART_BOMB_TREF_NEG_MASK = 0;
    public static int MAX_NUM_OF_DESTROYED_TILES_OF_SMART_BOMB = 5; // 5 or whatever
    public static int MAX_NUM_OF_SMART_BOMBS = 7; // DEFAULT IS 7
    public static int SMART_BOMBS_COUNTER = 2; // DEFAULT IS 2
    public static int[][] smSmartBombs;
    public static int smNumOfSmartBombs = 0;
    public static int smNumOfInactiveSmartBombs = 0;
    // POWERUPS - FREEZE
    public const int POWER_UP_FREEZE_SHOT_TIME_IN_5_SEC = 2;
    public static int FREEZE_SHOT_COUNTER = 10; // DEFAULT IS 10
    // POWERUPS - GRENADE
    public const int POWER_UP_GRENADE_STATUS_OFFSET = 0;
    public const int POWER_UP_GRENADE_X_OFFSET = 1;
    public const int POWER_UP_GRENADE_Y_OFFSET = 2;
    public const int POWER_UP_GRENADE_CX_OFFSET = 3;
    public const int POWER_UP_GRENADE_CY_OFFSET = 4;
    public const int POWER_UP_GRENADE_ANGLE_OFFSET = 5;
    public const int POWER_UP_GRENADE_STRUCT_SIZE = 6;
    /// <summary>
    /// The grenade status word has ACTV at bit 31 and STAT from bit 16 up. The states run from 0 to
    /// 3.
    /// </summary>
    public const int GRENADE_ACTV_BIT = 31;
    public const int GRENADE_STAT_BIT = 16;
    public const int GRENADE_STATE_MOVING = 0;
    public const int GRENADE_STATE_ACTIVATED = 1;
    public const int GRENADE_STATE_EXPLODED = 2;
    public const int GRENADE_STATE_CONSUMED = 3;
    public static int GRENADE_ACTV_MASK = 0;
    public static int GRENADE_STAT_MASK = 0;
    public static int GRENADE_ACTV_NEG_MASK = 0;
    public static int GRENADE_STAT_NEG_MASK = 0;
    public static int POWER_UP_GRENADE_DURATION = 4000;
    /// <summary>
    /// These values are in 8-bit fixed point: the moving radius is 48 &lt;&lt; 8 = 12288, the angle
    /// velocity is 768, and the gravitation is 256 / 2 = 128. The integer division is exact here.
    /// </summary>
    public static int POWER_UP_GRENADE_MOVING_RADIUS = HIP_INT_PRECISION(48);
    public static int POWER_UP_GRENADE_ANGLE_VELOCITY = HIP_INT_PRECISION(3);
    public static int POWER_UP_GRENADE_GRAVITATION = HIP_INT_PRECISION(1) / 2;
    public static int[][] smGrenades;
    public static int smGrenadeTimer = 0;

    // POWERUPS - ROCKET
    public const int POWER_UP_ROCKET_STATUS_OFFSET = 0;
    public const int POWER_UP_ROCKET_X0_OFFSET = 1;
    public const int POWER_UP_ROCKET_Y0_OFFSET = 2;
    public const int POWER_UP_ROCKET_Y1_OFFSET = 3;
    public const int POWER_UP_ROCKET_VY_OFFSET = 4;
    public const int POWER_UP_ROCKET_TIME_OFFSET = 5;
    public const int POWER_UP_ROCKET_STRUCT_SIZE = 6;
    /// <summary>
    /// The rocket status word has ACTV at bit 31, STAT in bits 16-30 and TREF in bits 0-15. The
    /// four states 0 to 3 fit STAT.
    /// </summary>
    public const int ROCKET_ACTV_BIT = 31;
    public const int ROCKET_STAT_BIT = 16;
    public const int ROCKET_TREF_BIT = 0;
    public const int ROCKET_STATE_AIM = 0;
    public const int ROCKET_STATE_LAUNCHED = 1;
    public const int ROCKET_STATE_COLLIDES = 2;
    public const int ROCKET_STATE_EXPLODED = 3;
    public static int ROCKET_ACTV_MASK = 0;
    public static int ROCKET_STAT_MASK = 0;
    public static int ROCKET_TREF_MASK = 0;
    public static int ROCKET_ACTV_NEG_MASK = 0;
    public static int ROCKET_STAT_NEG_MASK = 0;
    public static int ROCKET_TREF_NEG_MASK = 0;
    public static int POWER_UP_NUM_OF_ROCKETS = 3;
    /// <summary>
    /// ROCKET_SPEED_UP is 10 &lt;&lt; 8 = 2560 and the acceleration offset is 256 / 2 = 128, both
    /// in the same fixed point.
    /// </summary>
    public static int ROCKET_SPEED_UP = HIP_INT_PRECISION(10);
    public static int POWER_UP_ROCKET_ACCELERATION_OFFSET = HIP_INT_PRECISION(1) / 2;
    public static int POWER_UP_ROCKET_DURATION = 3000;
    public static int[][] smRockets;
    public static int smNumOfRockets = 0;

    // POWERUPS - BALL_CONTROL
    public static int POWER_UP_BALL_CONTROL_DURATION = 4000;
    // K adjusts the curvature of the ball trajectory.
    // if k = 0, then trajectory is linear.
    // if k > 0, then trajectory gets more round.
    // if k < 0, then try it and check what happens
    // default = 12
    public static int POWER_UP_BALL_CONTROL_K = 8;
    public static int smBallControlTime = 0;

    // POWER_UP - UNSTOPPABLE
    public static int POWER_UP_UNSTOPPABLE_DURATION = 4000;
    public static int smUnstoppableTime = 0;
    // POWER_UP - MAGNET - counterpart is object state that has the same name.
    public static bool smMagnetOn = false;
    // POWER_UP - MIX
    public static int POWER_UP_MIX_DURATION = 4000;
    /// <summary>
    /// A 4000-long mix split into steps of 500 gives eight steps per activation.
    /// </summary>
    public static int POWER_UP_MIX_STEP_TIME = 500;
    public static bool smMixStep = false;
    public static int smMixTime = 0;
    // POWER_UP - Nx
    public static int POWER_UP_Nx_DURATION = 5000;
    public static int smNxTime = 0;
    public static int smNxMultiplier = 1;
    // POWER_UP - BIG/SMALL PADDLE
    public static int POWER_UP_BIG_PADDLE_WIDTH = 29;
    public static int POWER_UP_SMALL_PADDLE_WIDTH = 11;
    public const int POWER_UP_BIG_PADDLE_DURATION = 10000;
    public const int POWER_UP_SMALL_PADDLE_DURATION = 10000;
    public static int smPaddleSizeChangeTime = 0;
    // POWER_UP - MISC
    public static int POWER_UP_MIRROR_DURATION = 6000;
    public static int smReverseTime = 0;
    // TILEMAPS,	2 level width, 4 level + 1 generator height
    public const int BONUS_PLAYFIELD_OFFSET = 0;
    public const int GENERATOR_PLAYFIELD_OFFSET = 1;


    // PLAYFIELD
    public static int PLAYFIELD_W = 0;
    public static int PLAYFIELD_H = 0;
    private static int LOWER_PADDLE_Y_OFFSET = 6;
    public static int PLAYFIELD_OVERLAPPING_HEIGHT = 8;
    // Simple structure is defined by:
    // height
    // number of pixels to walk-through per frame
    // angle-specific border conditions:
    // allowed angles: 0, 45, 90 degree where 
    // first number specifies top and first two bottom 
    // for 0 degree from left to right 
    // for 90 degree from left to right
    // Two remaining limits are a function of degrees.
    // As an input one must present:
    // angle, two loop conditions,
    public static int MAX_NUM_OF_PLAYFIELDS = 8;
    public static int MAX_NUM_OF_TILES = 1178;
    private const int MAX_NUM_OF_LAYERES = 1;
    private const int MAX_NUM_OF_TILES_IN_SNAKE = 20;
    // LAYER DATA
    public static int[][] smLayersMetadata = null;
    public static int[][] smCollisionMaps = null;
    public static int[] smTileVector = null;

    public static int smNumOfPlayfields = 0;
    public static int smNumOfLayersInSOI = 0;
    public static int smNumOfTilesInSOI = 0;
    public static int smSOI = 0;
    public static int smPlayfieldScrollingState = PLAYFIELD_SCROLL_NONE;
    public static int smPlayfieldState = PLAYFIELD_STATE_CLOSED;
    public static int smPlayfieldType = PLAYFIELD_TYPE_ARKANOID;
    public static bool smKeyTileExistsInCurrentPlayfield = false;
    public static bool smBonusTileExistsInCurrentPlayfield = false;
    public static int smKeyTileReference = 0;
    public static int smBonusTileReference = 0;
    private static int smCurrentPlayfield = 1;
    public const int LAYER_ID_OFFSET = 0;
    public const int LAYER_TOT_NUM_OF_TILES_OFFSET = 1;
    public const int LAYER_NUM_OF_TILES_OFFSET = 2;
    public const int LAYER_TILE_AREA_OFFSET = 3;
    public const int LAYER_Y_OFFSET = 4;
    public const int LAYER_MODEL_INDEX_OFFSET = 5;
    public const int LAYER_DIFFICULTY_OFFSET = 6;
    public const int LAYER_TILE_VEC_POS_OFFSET = 7;
    public const int LAYER_STRUCTURE_SIZE = 8;
    // GENERAL TYPES
    public const int PLAYFIELD_STATE_CLOSED = 1;
    /// <summary>
    /// Playfield states start at 1, so a 0 in a state variable matches neither CLOSED nor OPENED.
    /// </summary>
    public const int PLAYFIELD_STATE_OPENED = 2;

    public const int PLAYFIELD_TYPE_ARKANOID = 0;
    public const int PLAYFIELD_TYPE_SNAKE = 1;
    public const int PLAYFIELD_TYPE_SPACE_INVADERS = 2;
    public const int PLAYFIELD_TYPE_BONUS = 3;

    public const int PLAYFIELD_SCROLL_NONE= 0;
    public const int PLAYFIELD_SCROLL_UP = 1;
    public const int PLAYFIELD_SCROLL_DOWN = 2;
    public const int PLAYFIELD_SCROLL_RIGHT = 3;
    public const int PLAYFIELD_SCROLL_LEFT = 4;

    public const int TILE_REMOVED = 0;
    public const int TILE_CHANGED = 1;
    public const int TILE_UNCHANGED = 2;
    // SNAKE
    private static int SNAKE_TYPE_MASK = 0;
    private static int SNAKE_CTRL_MASK = 0;
    private static int SNAKE_YPOS_MASK = 0;
    private static int SNAKE_XPOS_MASK = 0;
    private static int SNAKE_TYPE_NEG_MASK = 0;
    private static int SNAKE_CTRL_NEG_MASK = 0;
    private static int SNAKE_YPOS_NEG_MASK = 0;
    private static int SNAKE_XPOS_NEG_MASK = 0;
    /// <summary>
    /// The snake word has TYPE from bit 13 up, CTRL in bits 10-12, YPOS in bits 5-9 and XPOS in
    /// bits 0-4. The five-bit position fields hold 0 to 31, and the four directions 0 to 3 fit in
    /// CTRL's three bits.
    /// </summary>
    private const int SNAKE_TYPE_BIT = 13;
    private const int SNAKE_CTRL_BIT = 10;
    private const int SNAKE_YPOS_BIT = 5;
    private const int SNAKE_XPOS_BIT = 0;
    private const int SNAKE_TYPE_HEAD = 0;
    private const int SNAKE_TYPE_TAIL = 1;
    private const int SNAKE_TYPE_BODY = 2;
    private const int SNAKE_CTRL_MOVING_UP = 0;
    private const int SNAKE_CTRL_MOVING_DOWN = 1;
    private const int SNAKE_CTRL_MOVING_LEFT = 2;
    private const int SNAKE_CTRL_MOVING_RIGHT = 3;
    private const int SNAKE_BEHAVIOUR_RANDOM = 0;
    private const int SNAKE_BEHAVIOUR_PREDEFINED = 1;
    private const int SNAKE_BEHAVIOUR_ATTACK = 2;
    private const int MAX_NUM_OF_WAYPOINTS = 20;
    private static int WAYPOINT_MASK = 0;
    /// <summary>
    /// A waypoint packs x from bit 16 up and y in bits 0-15 of one int. For example, x = 3 and y =
    /// 5 pack as (3 &lt;&lt; 16) | 5 = 196613.
    /// </summary>
    private const int WAYPOINT_X_BIT = 16;
    private const int WAYPOINT_Y_BIT = 0;
    /// <summary>
    /// Each row names all four directions once: row 0 is up, right, down, left (0, 3, 1, 2) and row
    /// 1 is up, left, down, right (0, 2, 1, 3). The two rows turn in opposite senses.
    /// </summary>
    private static int[][] SNAKE_PREDEFINED_MOVES = new int[][]{ 
			new int[]{SNAKE_CTRL_MOVING_UP, SNAKE_CTRL_MOVING_RIGHT, SNAKE_CTRL_MOVING_DOWN, SNAKE_CTRL_MOVING_LEFT},	// Arkanoid
			new int[]{SNAKE_CTRL_MOVING_UP, SNAKE_CTRL_MOVING_LEFT, SNAKE_CTRL_MOVING_DOWN, SNAKE_CTRL_MOVING_RIGHT}		// Space invaders
		};

    private static int[] smSnakeList = null;
    private static int[] smSnakeWayPoints = null;

    /// <summary>
    /// -1 is below every valid waypoint index, which runs from 0 to MAX_NUM_OF_WAYPOINTS - 1 = 19.
    /// </summary>
    private static int smCurrentWayPoint = -1;
    private static int smNumberOfWayPoints = 0;

    private static int smSnakeState = SNAKE_CTRL_MOVING_UP;
    private static int smSnakeTimer = 0;
    private static int smSnakeStopTimeLimit = 0;
    private static int smSnakeAngryTimeLimit = 0;
    private static int smSnakeSpeed = 5;
    private static int smNumOfSnakeTiles = 1;
    private static int smSnakeTailIndex = 0;
    private static int smSnakeTileSize = 4;
    private static int smSnakeBlockWidth = 0;
    /// <summary>
    /// The predefined and attack chances, 97 and 3, add up to 100.
    /// </summary>
    private static int smBehaviourProbabilityPredefined = 97;
    private static int smBehaviourProbabilityAttack = 3;
    private static int smSnakeVerticalAttackDepth = 3;
    private static int smSnakeVerticalAttackBorder = 0;
    private static int smSnakeHorizontalAttackTopLimit = 0;
    private static int smSnakeHorizontalAttackBottomLimit = 0;

    // SPACE INVADERS
    private static int smSpaceInvadersSpeed = 24;
    private static int smSpaceInvadersTimer = 0;
    private static int smSpaceInvadersState = SPACE_INVADERS_MOVE_RIGHT;
    private static int smNumOfSpaceInvadersTiles = 0;
    /// <summary>
    /// This is evaluated once, at class initialization, with truncating integer division: 50000 / 2
    /// = 25000, minus 4250 gives 20750; 1100 / 25 = 44 and (1100 - 44) / 2 = 528, which leaves
    /// 20222; the last term is (24 - 24) * 2800 = 0. It works only because smSpaceInvadersSpeed and
    /// NUM_OF_CLASSIC_MODE_LEVELS are declared above. Moved below, they would read as 0, and 1100 /
    /// 0 would throw. Later changes to the speed don't update this limit.
    /// </summary>
    private static int smSpaceInvadersAngryTimeLimit = (50000 / 2 - 4250 - (1100 - 1100 / NUM_OF_CLASSIC_MODE_LEVELS) / 2 - (smSpaceInvadersSpeed - 24) * 2800);

    private static int smSpaceInvadersX = 0;
    private static int smSpaceInvadersY = 0;
    private static int smSpaceInvadersBorderX = 0;
    private static int smSpaceInvadersTopBorderY = 0;
    private static int smSpaceInvadersBottomBorderY = 0;
    private static int smSpaceInvadersRectWidth = 0;
    private static int smSpaceInvadersRectHeight = 0;
    private const int SPACE_INVADERS_MOVE_RIGHT = 0;
    private const int SPACE_INVADERS_MOVE_LEFT = 1;
    private const int SPACE_INVADERS_MOVE_DOWN = 2;
    private const int SPACE_INVADERS_MOVE_UP = 3;
    public static int smSpaceInvadersMoveCount = 0;
    // TILE
    public static int TILE_KILL_MASK = 0;
    public static int TILE_SIZE_MASK = 0;
    public static int TILE_TYPE_MASK = 0;
    public static int TILE_COLR_MASK = 0;
    public static int TILE_TIME_MASK = 0;
    public static int TILE_STATE_MASK = 0;
    public static int TILE_CNTR_MASK = 0;
    public static int TILE_XPOS_MASK = 0;
    public static int TILE_YPOS_MASK = 0;
    public static int TILE_KILL_NEG_MASK = 0;
    public static int TILE_SIZE_NEG_MASK = 0;
    public static int TILE_TYPE_NEG_MASK = 0;
    public static int TILE_COLR_NEG_MASK = 0;
    public static int TILE_TIME_NEG_MASK = 0;
    public static int TILE_STATE_NEG_MASK = 0;
    public static int TILE_CNTR_NEG_MASK = 0;
    public static int TILE_XPOS_NEG_MASK = 0;
    public static int TILE_YPOS_NEG_MASK = 0;
    /// <summary>
    /// The tile word has KILL at bit 31, SIZE in bits 29-30, TYPE in bits 23-28, COLR in bits
    /// 20-22, TIME in bits 15-19, STATE in bits 12-14, CNTR in bits 10-11, XPOS in bits 5-9 and
    /// YPOS in bits 0-4. The values below fit their fields: TYPE 0 to 14 in six bits, STATE 0 to 5
    /// in three, and SIZE 1 to 3 in two. KILL is the sign bit, so a word with it set is negative.
    /// </summary>
    public const int TILE_KILL_BIT = 31;
    public const int TILE_SIZE_BIT = 29;
    public const int TILE_TYPE_BIT = 23;
    public const int TILE_COLR_BIT = 20;
    public const int TILE_TIME_BIT = 15;
    public const int TILE_STATE_BIT = 12;
    public const int TILE_CNTR_BIT = 10;
    public const int TILE_XPOS_BIT = 5;
    public const int TILE_YPOS_BIT = 0;
    public const int TILE_STATE_NORMAL = 0;
    public const int TILE_STATE_EXPLODING = 1;
    public const int TILE_STATE_EXPLODED = 2;
    public const int TILE_STATE_FREEZING = 3;
    public const int TILE_STATE_FREEZED = 4;
    public const int TILE_STATE_MOVED = 5;
    // TIMER
    public const int TILE_TIMER_0250_mS = 1;
    /// <summary>
    /// Timer values count quarter-second steps, one per 250 ms, so 1000 ms is 4, 2000 ms is 8 and
    /// 5000 ms is 20. TILE_FREEZE_TIME equals the 5000 ms count. The five-bit TIME field caps a
    /// count at 31.
    /// </summary>
    public const int TILE_TIMER_0500_mS = 2;
    public const int TILE_TIMER_0750_mS = 3;
    public const int TILE_TIMER_1000_mS = 4;
    public const int TILE_TIMER_2000_mS = 8;
    public const int TILE_TIMER_5000_mS = 20;
    public const int TILE_FREEZE_TIME = 20;
    public const int TILE_SPAWN_TIME = 4;
    // TILE TYPES
    public const int TILE_TYPE_VOID = 0;
    public const int TILE_TYPE_KEY = 1;
    public const int TILE_TYPE_UNBREAKABLE = 2;
    public const int TILE_TYPE_BLOCKER = 3;
    public const int TILE_TYPE_BLOCKER_2 = 4;
    public const int TILE_TYPE_BLOCKER_4 = 5;
    public const int TILE_TYPE_BONUS = 6;
    public const int TILE_TYPE_SNAKE_HEAD_UP = 7;
    public const int TILE_TYPE_SNAKE_HEAD_DOWN = 8;
    public const int TILE_TYPE_SNAKE_HEAD_LEFT = 9;
    public const int TILE_TYPE_SNAKE_HEAD_RIGHT = 10;
    public const int TILE_TYPE_SNAKE_BODY = 11;
    public const int TILE_TYPE_SPACE_INVADERS_BASIC = 12;
    public const int TILE_TYPE_SPACE_INVADERS_ROCK = 13;
    public const int TILE_TYPE_SPACE_INVADERS_METAL = 14;
    public const int TILE_SIZE_SMALL = 1;
    public const int TILE_SIZE_MEDIUM = 2;
    public const int TILE_SIZE_LARGE = 3;

    public const int TILE_COL_NONE = 0;
    public const int TILE_COL_LEFT_BORDER = 1;
    public const int TILE_COL_RIGHT_BORDER = 2;
    public const int TILE_COL_TOP_BORDER = 3;
    public const int TILE_COL_BOTTOM_BORDER = 4;
    public const int TILE_COL_BLOCKER_SMALL = 5;
    public const int TILE_COL_BLOCKER_MEDIUM_LEFT = 6;
    public const int TILE_COL_BLOCKER_MEDIUM_RIGHT = 7;
    public const int TILE_COL_BLOCKER_LARGE_TOP_LEFT = 8;
    public const int TILE_COL_BLOCKER_LARGE_TOP_RIGHT = 9;
    public const int TILE_COL_BLOCKER_LARGE_BOTTOM_LEFT = 10;
    public const int TILE_COL_BLOCKER_LARGE_BOTTOM_RIGHT = 11;
    private const int LIFT_SIZE = 2;
    // LISTS
    public static int LIST_COLR_MASK = 0;
    public static int LIST_ITEM_MASK = 0;
    public static int LIST_NEXT_MASK = 0;
    public static int LIST_ARG0_MASK = 0;
    public static int LIST_COLR_NEG_MASK = 0;
    public static int LIST_ITEM_NEG_MASK = 0;
    public static int LIST_NEXT_NEG_MASK = 0;
    public static int LIST_ARG0_NEG_MASK = 0;
    /// <summary>
    /// The list word has COLR at bit 31, ITEM in bits 23-30, NEXT in bits 15-22 and ARG0 in bits
    /// 0-14. The eight-bit ITEM and NEXT fields can address only entries 0 to 255, and ARG0 holds
    /// up to 32767.
    /// </summary>
    public const int LIST_COLR_BIT = 31;
    public const int LIST_ITEM_BIT = 23;
    public const int LIST_NEXT_BIT = 15;
    public const int LIST_ARG0_BIT = 0;
    public const int LIST_COLR_BLACK = 0;
    public const int LIST_COLR_WHITE = 1;

    // POW UP
    private static int[] sm_possiblePowerUps = null; // Size = NUM_OF_POWER_UP_TYPES
    private static int sm_numOfPowerUps = 0;
    


    // AREAS
    public static int sm_paddleLevelY0 = 0, sm_paddleLevelY1 = (PXL_IN_UNIT_LENGTH * 1);
    /// <summary>
    /// The paddle range is in fixed point: X0 = 256 + 128 = 384 and X1 = 256 * 59 - 128 = 14976.
    /// That is one and a half units in from each side of the 15360-wide field set by smLeftBorder
    /// and smRightBorder.
    /// </summary>
    public static int sm_paddleAreaX0 = PXL_IN_UNIT_LENGTH + (PXL_IN_UNIT_LENGTH >> 1), sm_paddleAreaX1 = PXL_IN_UNIT_LENGTH * (UNIT_WIDTH_IN_PXL - 1) - (PXL_IN_UNIT_LENGTH >> 1);

    // POINTER
    // 0 no action
    // 1 paddle movable/hold	
    // 2 screen pressed
    // 3 arrow/d-pad mode
    public static bool POINTER_LEFT = false;
    public static bool POINTER_RIGHT = false;
    public static bool POINTER_ACTION = false;
    public static bool POINTER_ACTION_USED = false;
    public const int VAR_POINTER_STATUS = 0;
    public const int VAR_POINTER_EVENT = 1;
    public const int VAR_POINTER_X = 2;
    public const int VAR_POINTER_Y = 3;
    public const int VAR_POINTER_PREVIOUS_X = 4;
    public const int VAR_POINTER_PREVIOUS_Y = 5;
    public const int VAR_POINTER_PADDLE_TOUCH_X_OFFSET = 6;
    public const int VAR_POINTER_PADDLE_TOUCH_Y_OFFSET = 7;
    public const int VAR_POINTER_PREVIOUS_EVENT = 8;
    public const int POINTER_VARIABLE_COUNT = 9;
    public static int[] sm_pointerVars =
		{
			0,	// pointer status
			0,	// pointer event
			0,	// pointer x
			0,	// pointer y
			0,	// pointer previous x
			0,	// pointer previous y
			0,	// paddle pointer touch x offset from paddle middle
			0	// paddle pointer touch y
		};

    // AUTOMATA
    public const int POINTER_STATUS_NO_INTERRACTION = 0;
    public const int POINTER_STATUS_PADDLE_CLICKED = 1;
    public const int POINTER_STATUS_PADDLE_DRAGGED = 2;
    public const int POINTER_STATUS_SCREEN_PRESSED = 3;

    /// <summary>
    /// The starting value is copied from Statics.USE_TOUCH_SCREEN once, when the class initializes;
    /// after that this flag changes only when assigned directly.
    /// </summary>
    public static bool smDrawPointer = Statics.USE_TOUCH_SCREEN;

    /// <summary>
    /// HIP_INT_PRECISION(1) evaluates to 1 &lt;&lt; 8 = 256 here, one whole fixed-point unit.
    /// </summary>
    public static int POINTER_ERROR_MARGIN = HIP_INT_PRECISION(1); // 1/4 --> 0.25*256 = 64 ==> Radius 32 improves playability.
}
