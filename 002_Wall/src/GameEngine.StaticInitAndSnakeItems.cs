/*
 * Sets up all static state of the game engine once and provides bit-packing helpers for snake
 * segments and waypoints. The static constructor derives physics sizes and speeds from a
 * pixel-to-physics ratio of 30, fills the score and power-up tables, and sizes the object arrays.
 * It also defines shift-and-mask layouts that pack several small fields of a laser, mine, nuke,
 * smart bomb, grenade, rocket, tile, list entry or snake segment into one int. Several arrays stay
 * null unless the matching Statics feature flag is on, so code touching them must test the same
 * flag. The accessors at the end read and write the snake and waypoint layouts without disturbing
 * other bits.
 */
using java.lang;
using java.util;

public partial class GameEngine
{
    /// <summary>
    /// Runs once, before any static member of GameEngine is first used. Assignments are ordered so
    /// each derived value reads fields already set above it; moving a line above the fields it
    /// reads would leave it computed from values this constructor has not yet set.
    /// </summary>
    static GameEngine()
    {
        smRand = new java.util.Random();
        RANDOM_COEFF = -1644122275;

        // Physics coordinates are 30 times finer than pixels, so every pixel size below is
        // multiplied by 30 to get physics units.
        PHYSICS_GRAPHICS_UNIT_RATIO = 30;

        UNIT_WIDTH_IN_PXL = 12;
        UNIT_HEIGHT_IN_PXL = 18;
        // The unit length follows the unit width, so PHYSICS_UNIT_LENGTH is 12 * 30 = 360, and a
        // block is 12 * 30 = 360 wide and 18 * 30 = 540 high in physics units.
        PXL_IN_UNIT_LENGTH = UNIT_WIDTH_IN_PXL;
        PHYSICS_UNIT_LENGTH = PXL_IN_UNIT_LENGTH * PHYSICS_GRAPHICS_UNIT_RATIO;
        PHYSICS_BLOCK_WIDTH = UNIT_WIDTH_IN_PXL * PHYSICS_GRAPHICS_UNIT_RATIO;
        PHYSICS_BLOCK_HEIGHT = UNIT_HEIGHT_IN_PXL * PHYSICS_GRAPHICS_UNIT_RATIO;

        NUM_OF_COLOR_SCHEMES = 3;

        sm250msTickCounter = 0;
        smIsGameOver = false;
        smIsTowerSegmentAccomplished = false;

        // All key and pointer input flags start released.
        KEY_LEFT = false;
        KEY_RIGHT = false;
        KEY_ACTION = false;
        KEY_ACTION_PRESSED = false;
        KEY_ACTION_RELEASED = false;

        INGAME_MUSIC_RIDS = new int[] { 131072, 196608, 262144 };

        USE_SPACE_INVADERS = Statics.INCLUDE_ULTIMATE_MODE;
        // Adds one extra level only when the snake feature is compiled in.
        NUM_OF_CLASSIC_MODE_LEVELS = EVENT_STATE_CHANGE_POWER_UP_ACTIVATED + (Statics.USE_SNAKE ? 1 : 0);

        smShowDifficulty = false;
        pressedTime = -1L;
        pointerHold = false;

        // The event queue has a fixed capacity of MAX_NUM_OF_EVENTS, and its count starts at 0, so
        // it begins empty.
        smEventQueue = new int[MAX_NUM_OF_EVENTS];
        smNumOfEvents = 0;

        smCameraX = 0;
        smCameraY = 0;
        smCameraTargetX = 0;
        smCameraTargetY = 0;
        smCameraMode = 0;
        smCameraMoveDuration = 0;
        smCameraMoveTime = 0;

        // Evaluates to max(1, 2) = 2, which sizes smBoxes below.
        MAX_NUM_OF_POWER_UP_BOXES = Math.max(Math.max(1, 1), 
        	Math.max(2, 2));

        PADDLE_OFFSET_Y = 1;
        // The 110 / 100 scale is applied after multiplying so integer division comes last: default
        // speed 20 * 360 * 110 / 100 = 7920, minimum speed 2 * 360 * 110 / 100 = 792, acceleration
        // 128 * 360 * 110 / 100 = 50688.
        PADDLE_DEFAULT_SPEED = 20 * PHYSICS_UNIT_LENGTH * 110 / 100;
        PADDLE_MIN_SPEED = 2 * PHYSICS_UNIT_LENGTH * 110 / 100;
        PADDLE_DEFAULT_ACCELERATION = 128 * PHYSICS_UNIT_LENGTH * 110 / 100;
        POWER_UP_BOX_LIFETIME_IN_MS = 12000;
        
		// Looked up as smScores[eventType][difficulty]. Row 0 is a placeholder so event type
		// values index rows directly, and each row holds four columns, from EASY at index 0 to
		// EXPERT at index 3.
		smScores = new int[][] 
        {
			// EASY  MEDIUM HARD EXPERT
			new int[] {   0,     0,   0,     0}, // Guard, not used
			new int[] {  10,    10,  10,    10}, // EVENT_TYPE_BREAK
			new int[] {1000,  1000,1000,  1000}, // EVENT_TYPE_KILL
			new int[] {  50,   100, MAX_NUM_OF_EVENTS, 200}, // EVENT_TYPE_MINE_KILL
			new int[] { 100,   200, 300,  400}, // EVENT_TYPE_NUKE_KILL
			new int[] { 200,   400, 600,  800}, // EVENT_TYPE_BOMB_KILL
			new int[] {  10,    10,  10,   10}, // EVENT_TYPE_TOWER_BONUS
			new int[] { Tuner.SCORE_SNAKE_HEAD_EASY, Tuner.SCORE_SNAKE_HEAD_MEDIUM, Tuner.SCORE_SNAKE_HEAD_HARD, Tuner.SCORE_SNAKE_HEAD_EXPERT}, // EVENT_TYPE_ROCKET_KILL_1
			new int[] { Tuner.SCORE_SNAKE_HEAD_EASY, Tuner.SCORE_SNAKE_HEAD_MEDIUM, Tuner.SCORE_SNAKE_HEAD_HARD, Tuner.SCORE_SNAKE_HEAD_EXPERT}, // EVENT_TYPE_ROCKET_KILL_2
			new int[] { Tuner.SCORE_SNAKE_HEAD_EASY, Tuner.SCORE_SNAKE_HEAD_MEDIUM, Tuner.SCORE_SNAKE_HEAD_HARD, Tuner.SCORE_SNAKE_HEAD_EXPERT}, // EVENT_TYPE_GRENADE_KILL_1
			new int[] { Tuner.SCORE_SNAKE_HEAD_EASY, Tuner.SCORE_SNAKE_HEAD_MEDIUM, Tuner.SCORE_SNAKE_HEAD_HARD, Tuner.SCORE_SNAKE_HEAD_EXPERT}, // EVENT_TYPE_SNAKE_KILL
			new int[] { Tuner.SCORE_SNAKE_BODY_EASY, Tuner.SCORE_SNAKE_BODY_MEDIUM, Tuner.SCORE_SNAKE_BODY_HARD, Tuner.SCORE_SNAKE_BODY_EXPERT}, // EVENT_TYPE_SNAKE_BONUS
			new int[] { Tuner.SCORE_SPACE_INVADERS_BASIC, Tuner.SCORE_SPACE_INVADERS_BASIC, Tuner.SCORE_SPACE_INVADERS_BASIC, Tuner.SCORE_SPACE_INVADERS_BASIC}, // EVENT_TYPE_SPACE_INVADERS_KILL
			new int[] { Tuner.SCORE_SPACE_INVADERS_ROCK, Tuner.SCORE_SPACE_INVADERS_ROCK, Tuner.SCORE_SPACE_INVADERS_ROCK, Tuner.SCORE_SPACE_INVADERS_ROCK},  // EVENT_TYPE_SPACE_INVADERS_ROCK_KILL
			new int[] { Tuner.SCORE_SPACE_INVADERS_METAL, Tuner.SCORE_SPACE_INVADERS_METAL, Tuner.SCORE_SPACE_INVADERS_METAL, Tuner.SCORE_SPACE_INVADERS_METAL},  // EVENT_TYPE_SPACE_INVADERS_METAL_KILL           
        };

        // Object tables are arrays of rows, each row OBJ_STRUCTURE_SIZE ints: two paddle rows, one
        // ball, MAX_NUM_OF_POWER_UP_BOXES (2) boxes and one enemy.
        smPaddle = (int[][])TransXUtils.allocateArray(typeof(int), new int[] { 2, OBJ_STRUCTURE_SIZE });
        smBalls = (int[][])TransXUtils.allocateArray(typeof(int), new int[] { 1, OBJ_STRUCTURE_SIZE });
        smBoxes = (int[][])TransXUtils.allocateArray(typeof(int), new int[] { MAX_NUM_OF_POWER_UP_BOXES, OBJ_STRUCTURE_SIZE });
        smEnemies = (int[][])TransXUtils.allocateArray(typeof(int), new int[] { 1, OBJ_STRUCTURE_SIZE });

        smStateTimeZero = true;
        smMinigameType = 1;
        smMinigameState = 1;
        smMinigameStateOld = 0;
        smStateDuration = 0;
        smStateTime = 0;
    
        // State transition variables (Deferred)
        smMinigameStateDeferred = 4;
        smStateDurationDeferred = 0;
    
        smPaddleSpeed = PADDLE_DEFAULT_SPEED;
        smPaddleAcceleration = PADDLE_DEFAULT_ACCELERATION;

        smBallSpeedScaleFactor = 6;
        // Ball speed is 12 units of 360 scaled by BALL_SPEED_PERCENTAGE, with the division last;
        // at 100 percent that is 4320.
        smBallSpeed = 12 * PHYSICS_UNIT_LENGTH * Statics.BALL_SPEED_PERCENTAGE / 100;

        smBossLevel = true;
    
        smUnstoppableUsed = true;
        smNumOfPowerUpBoxes = 1;
        smIdlePowerUpTimer = 0;

        smLives = 5;
        smPoints = 0;
        smStartPoints = 0;
        smDisplayedPoints = 0;
        smPointTimer = 0;
    
        // Safe to use only when used within its given playfield type
        smCurrentMultiplier = 1;
        smCurrentMultiplierColor = -1;
        smPlayfieldReachedInTimeAttack = 0;
        smTime = 0;
        smTimeDelta = 0;
        smTimeInitial = 0;
        smTimeExtensionForCombos = 0;
        smTimeExtensionComboThreshold = 0;
        smTimeExtensionForClearingLevel = 0;
        smTimeExtensionForAccomplishingTower = 0;
        smTimeExtensionForGoingUp = 0;
        smTimePenaltyForLoosingPaddle = 0;
    
        smMinigameIntroTriggerIndex = 0;
        smMinigameIntro = Statics.USE_INGAME_INTRO;
        smMinigameIntroSkip = false;

        TEST_MODE_ON = Statics.TEST_MODE;
        smTestModeChangingToManualOverride = false;
        smTestModeManualOverride = false;
        smTestModeLevelCounter = 0;

        // Two groups of power-up type indices; by the slot mapping in POWERUP_AVAILABLE below, the
        // first holds smart bomb, freeze shot and unstoppable, the second laser, mine, rocket and
        // grenade.
        UNIQUE_POWERUPS = new int[][]
        {
            new int[] { 7, 8, 10 },
            new int[] { 4, 5, 11, 12 }
        };

        // Indexed by power-up type. Slots 2 and 13 are never assigned and keep the default false.
        bool[] available = new bool[NUMBER_OF_POWERUP_TYPES];
        available[0] = Statics.USE_POWERUP_SLOWDOWN;
        available[1] = Statics.USE_POWERUP_SPEEDUP;
        available[3] = Statics.USE_POWERUP_MAGNET;
        available[4] = Statics.USE_POWERUP_LASER;
        available[5] = Statics.USE_POWERUP_MINE;
        available[6] = Statics.USE_POWERUP_NUKE;
        available[7] = Statics.USE_POWERUP_SMART_BOMB;
        available[8] = Statics.USE_POWERUP_FREEZE_SHOT;
        available[9] = Statics.USE_POWERUP_BALL_CONTROL;
        available[10] = Statics.USE_POWERUP_UNSTOPPABLE;
        available[11] = Statics.USE_POWERUP_ROCKET;
        available[12] = Statics.USE_POWERUP_GRENADE;
        available[14] = Statics.USE_POWERUP_MIX;
        available[15] = Statics.USE_POWERUP_2X;
        available[16] = Statics.USE_POWERUP_4X;
        available[17] = Statics.USE_POWERUP_BIG_PADDLE;
        available[18] = Statics.USE_POWERUP_SMALL_PADDLE;
        // OBJ_EXTRA_LIFE and OBJ_RANDOM are used directly as indices, so each must be below
        // NUMBER_OF_POWERUP_TYPES, or type initialization fails with an out-of-range index.
        available[OBJ_EXTRA_LIFE] = Statics.USE_POWERUP_EXTRA_LIFE;
        available[20] = Statics.USE_POWERUP_MIRROR;
        available[OBJ_RANDOM] = Statics.USE_POWERUP_RANDOM;
        POWERUP_AVAILABLE = available;

        // Sizes are in physics units: the 1590 paddle is 53 pixels wide and the 390 ball 13 pixels
        // across, with BALL_RADIUS half of BALL_WIDTH.
        PADDLE_WIDTH = 1590;
        PADDLE_HEIGHT = 390;
        BALL_RADIUS = 195;
        BALL_WIDTH = 390;
        BALL_HEIGHT = 390;
        POWER_UP_BOX_WIDTH = 675;
        POWER_UP_BOX_HEIGHT = 450;
        // Combines the default paddle speed, the ball radius and a margin of 30: 7920 + 195 + 30 =
        // 8145.
        RESTRICTION_AREA_TRIGGER_WIDTH = PADDLE_DEFAULT_SPEED + BALL_RADIUS + 30;
        RESTRICTION_AREA_TRIGGER_HEIGHT = PADDLE_HEIGHT;

        // Allocated once here: three rows of eight ints for collision points and six ints for
        // circle points.
        smPhysicsColPoints = (int[][])TransXUtils.allocateArray(typeof(int), new int[] { 3, 8 });
        smPhysicsCirclePoints = new int[6];

        smTransposeX = 0;
        // All four collision point slots start at -1.
        smCollisionPoints = new int[] { -1, -1, -1, -1 };
        
        // Power-Ups
        smPowerUpsActivated = false;

        // Laser Power UP (Gun Power Up), Play 3 secs (*)
        LASER_ACTV_MASK = 0x1; // 1 bit
        LASER_CHNG_MASK = 0x1; // 1 bit
        LASER_STAT_MASK = 0xF; // 4 bits
        LASER_CNTR_MASK = 0xF; // 4 bits
        LASER_TIME_MASK = 0xF; // 4 bits
        LASER_TREF_MASK = 0xFFFF; // 16 bits
        // Packed laser word: bit 31 active, bit 30 change, bits 24-27 state, 20-23 counter, 16-19
        // time, 0-15 time reference. Each NEG mask is the complement of its field at that shift,
        // so value & NEG_MASK clears just that field before a new value is ORed in.
        LASER_ACTV_NEG_MASK = ~(LASER_ACTV_MASK << 31);
        LASER_CHNG_NEG_MASK = ~(LASER_CHNG_MASK << 30);
        LASER_STAT_NEG_MASK = ~(LASER_STAT_MASK << 24);
        LASER_CNTR_NEG_MASK = ~(LASER_CNTR_MASK << 20);
        LASER_TIME_NEG_MASK = ~(LASER_TIME_MASK << 16);
        // ~0xFFFF keeps the upper 16 bits and clears only the low 16 time-reference bits.
        LASER_TREF_NEG_MASK = ~LASER_TREF_MASK;

        POWER_UP_NUM_OF_LASERS = 3;
        POWER_UP_LASER_DURATION_IN_mS = 3000;
        
        LASER_BURNING_TIME_DEFAULT = 1;
        LASER_BURNING_TIME_FOR_UNBREAKABLE_TILES = 4;

        smLasers = null;
        // Lasers, mines, grenades and rockets are allocated only when their power-up flag is on
        // and stay null otherwise.
        if (Statics.USE_POWERUP_LASER) {
            // Each of the three lasers gets a row of four ints.
            smLasers = (int[][])TransXUtils.allocateArray(typeof(int), new int[] { POWER_UP_NUM_OF_LASERS, 4 });
        }

        smLaserPowerUpTime = 0;
    
        // Mines (Landminne)
        MINE_ACTV_MASK = 0x1; // 1 bit
        MINE_STAT_MASK = 0xFF; // 8 bits
        MINE_TREF_MASK = 0xFFFF; // 16 bits
        // Packed mine word: bit 31 active, bits 16-23 state, bits 0-15 time reference; bits 24-30
        // belong to no mine field.
        MINE_ACTV_NEG_MASK = ~(MINE_ACTV_MASK << 31);
        MINE_STAT_NEG_MASK = ~(MINE_STAT_MASK << 16);
        MINE_TREF_NEG_MASK = ~MINE_TREF_MASK;

        POWER_UP_NUM_OF_MINES = 3;
        // Six block heights, negative: -6 * 540 = -3240 physics units.
        MINE_SPEED_UP = -6 * PHYSICS_BLOCK_HEIGHT;
        MINE_K = 256;

        smMines = null;
        if (Statics.USE_POWERUP_MINE) {
            // Three mines of five ints each.
            smMines = (int[][])TransXUtils.allocateArray(typeof(int), new int[] { POWER_UP_NUM_OF_MINES, 5 });
        }
    
        smNumOfMines = 0;
        // The killed count starts at the capacity of 3 while the active count is 0.
        smNumOfKilledMines = POWER_UP_NUM_OF_MINES;

        // Nukes
        NUKE_ACTV_MASK = 0x1; // 1 bit
        NUKE_STAT_MASK = 0xFF; // 8 bits
        NUKE_TIME_MASK = 0xFFFF; // 16 bits
        // Packed nuke word: bit 31 active, bits 16-23 state, bits 0-15 time.
        NUKE_ACTV_NEG_MASK = ~(NUKE_ACTV_MASK << 31);
        NUKE_STAT_NEG_MASK = ~(NUKE_STAT_MASK << 16);
        NUKE_TIME_NEG_MASK = ~NUKE_TIME_MASK;
    
        POWER_UP_NUKE_WARNING_TIME_IN_mS = 300;
        POWER_UP_MAX_NUM_OF_NUKES = 1;

        // A single nuke slot of one int, allocated whatever the nuke flag, holding just the packed
        // word.
        smNukes = (int[][])TransXUtils.allocateArray(typeof(int), new int[] { POWER_UP_MAX_NUM_OF_NUKES, 1 });
    
        smNumOfNukes = 0;

        // Smart bombs
        SMART_BOMB_ACTV_MASK = 0x1; // 1 bit
        SMART_BOMB_STAT_MASK = 0x7F; // 7 bits
        SMART_BOMB_COUN_MASK = 0x7F; // 7 bits
        SMART_BOMB_TREF_MASK = 0xFFFF; // 16 bits
        // Packed smart bomb word: bit 31 active, bits 24-30 state, bits 16-22 counter, bits 0-15
        // time reference, with bit 23 unused, so the two 7-bit fields never overlap.
        SMART_BOMB_ACTV_NEG_MASK = ~(SMART_BOMB_ACTV_MASK << 31);
        SMART_BOMB_STAT_NEG_MASK = ~(SMART_BOMB_STAT_MASK << 24);
        SMART_BOMB_COUN_NEG_MASK = ~(SMART_BOMB_COUN_MASK << 16);
        SMART_BOMB_TREF_NEG_MASK = ~SMART_BOMB_TREF_MASK;

        MAX_NUM_OF_DESTROYED_TILES_OF_SMART_BOMB = 20;
        MAX_NUM_OF_SMART_BOMBS = 1;
        SMART_BOMBS_COUNTER = 1;

        // A single smart bomb slot of one packed int, always allocated.
        smSmartBombs = (int[][])TransXUtils.allocateArray(typeof(int), new int[] { 1, 1 });

        smNumOfSmartBombs = 0;
        smNumOfInactiveSmartBombs = 0;
    
        FREEZE_SHOT_COUNTER = 3;

        // Grenades
        GRENADE_ACTV_MASK = 0x1; // 1 bit
        GRENADE_STAT_MASK = 0xFF; // 8 bits
        // Packed grenade word: bit 31 active and bits 16-23 state are the only grenade fields
        // defined.
        GRENADE_ACTV_NEG_MASK = ~(GRENADE_ACTV_MASK << 31);
        GRENADE_STAT_NEG_MASK = ~(GRENADE_STAT_MASK << 16);

        POWER_UP_GRENADE_DURATION = 2000;
        // Radius is 1.5 block widths, 360 * 3 / 2 = 540; gravitation is 20 block widths, 360 * 20
        // = 7200.
        POWER_UP_GRENADE_MOVING_RADIUS = PHYSICS_BLOCK_WIDTH * 3 / 2;
        POWER_UP_GRENADE_ANGLE_VELOCITY = 384;
        POWER_UP_GRENADE_GRAVITATION = PHYSICS_BLOCK_WIDTH * 20;

        smGrenades = null;
        if (Statics.USE_POWERUP_GRENADE) {
            // One grenade row of six ints.
            smGrenades = (int[][])TransXUtils.allocateArray(typeof(int), new int[] { 1, 6 });
        }

        // Rockets
        ROCKET_ACTV_MASK = 0x1; // 1 bit
        ROCKET_STAT_MASK = 0xFF; // 8 bits
        ROCKET_TREF_MASK = 0xFFFF; // 16 bits
        // Rocket words use the same layout as mines: bit 31 active, bits 16-23 state, bits 0-15
        // time reference.
        ROCKET_ACTV_NEG_MASK = ~(ROCKET_ACTV_MASK << 31);
        ROCKET_STAT_NEG_MASK = ~(ROCKET_STAT_MASK << 16);
        ROCKET_TREF_NEG_MASK = ~ROCKET_TREF_MASK;

		POWER_UP_NUM_OF_ROCKETS = 1;
		// Five block heights, negative: -5 * 540 = -2700.
		ROCKET_SPEED_UP = -5 * PHYSICS_BLOCK_HEIGHT;
		POWER_UP_ROCKET_ACCELERATION_OFFSET = -5000;
		POWER_UP_ROCKET_DURATION = 2200;

        smRockets = null;
        if (Statics.USE_POWERUP_ROCKET) {
            // One rocket row of six ints.
            smRockets = (int[][])TransXUtils.allocateArray(typeof(int), new int[] { POWER_UP_NUM_OF_ROCKETS, 6 });
        }

        // Ball control
        POWER_UP_BALL_CONTROL_DURATION = 10000;
        POWER_UP_BALL_CONTROL_K = 32;
        smBallControlTime = 0;

        // Unstoppable ball
        POWER_UP_UNSTOPPABLE_DURATION = 5000;
        smUnstoppableTime = 0;

        // Magnet
        smMagnetOn = false;
        
        // Mix power up
        POWER_UP_MIX_DURATION = 6000;
        POWER_UP_MIX_STEP_TIME = 300;
        smMixStep = false;
        smMixTime = 0;

        POWER_UP_Nx_DURATION = 10000;
        smNxTime = 0;
        smNxMultiplier = 1;
    
        // Big and small widths bracket the normal 1590: 66 and 25 pixels at the ratio of 30.
        POWER_UP_BIG_PADDLE_WIDTH = 1980;
        POWER_UP_SMALL_PADDLE_WIDTH = 750;
        smPaddleSizeChangeTime = 0;
    
        // Mirror / reverse controls
        POWER_UP_MIRROR_DURATION = 10000;
        smReverseTime = 0;

        // Playfield dimensions
        PLAYFIELD_W = 1;
        PLAYFIELD_H = 1;
        LOWER_PADDLE_Y_OFFSET = -1000;
        // Twice PADDLE_OFFSET_Y, so 2.
        PLAYFIELD_OVERLAPPING_HEIGHT = 2 * PADDLE_OFFSET_Y;

        // Ultimate mode allows 12 playfields and 710 tiles; otherwise there is one playfield, and
        // the tile vector is sized by MAX_NUM_OF_EVENTS.
        MAX_NUM_OF_PLAYFIELDS = Statics.INCLUDE_ULTIMATE_MODE ? 12 : 1;
        MAX_NUM_OF_TILES = Statics.INCLUDE_ULTIMATE_MODE ? 710 : MAX_NUM_OF_EVENTS;
    
        // One metadata row of eight ints per playfield; collision maps start null, and the tile
        // vector holds one packed int per tile.
        smLayersMetadata = (int[][])TransXUtils.allocateArray(typeof(int), new int[] { MAX_NUM_OF_PLAYFIELDS, 8 });
        smCollisionMaps = null;
        smTileVector = new int[MAX_NUM_OF_TILES];

        // Playfield
        smPlayfieldScrollingState = 0;
        smPlayfieldState = 1;

        smPlayfieldType = 0;
        
        SNAKE_TYPE_MASK = 0x3; // 2 bits
        SNAKE_CTRL_MASK = 0x7; // 3 bits
        SNAKE_YPOS_MASK = 0x1F; // 5 bits
        SNAKE_XPOS_MASK = 0x1F; // 5 bits
        // Snake segment layout, 15 bits in all: bits 13-14 type, 10-12 control, 5-9 y, 0-4 x, so x
        // and y each range from 0 to 31.
        SNAKE_TYPE_NEG_MASK = ~(SNAKE_TYPE_MASK << 13);
        SNAKE_CTRL_NEG_MASK = ~(SNAKE_CTRL_MASK << 10);
        SNAKE_YPOS_NEG_MASK = ~(SNAKE_YPOS_MASK << 5);
        SNAKE_XPOS_NEG_MASK = ~SNAKE_XPOS_MASK;

        // Waypoints keep x in the high 16 bits and y in the low 16.
        WAYPOINT_MASK = 0xFFFF; // 16 bits

        // Both snake arrays hold 20 entries and are null when the snake is off, so code indexing
        // them must check Statics.USE_SNAKE first.
        smSnakeList = Statics.USE_SNAKE ? new int[20] : null;
        smSnakeWayPoints = Statics.USE_SNAKE ? new int[20] : null;
    
        smSpaceInvadersSpeed = 0;
        smSpaceInvadersTimer = 0;
        smSpaceInvadersState = 0;
        smNumOfSpaceInvadersTiles = 0;
        smSpaceInvadersAngryTimeLimit = 0;
        smSpaceInvadersX = 0;
        smSpaceInvadersY = 0;
        smSpaceInvadersBorderX = 0;
        smSpaceInvadersTopBorderY = 0;
        smSpaceInvadersBottomBorderY = 4;
        smSpaceInvadersRectWidth = 0;
        smSpaceInvadersRectHeight = 0;
        smSpaceInvadersMoveCount = 0;
    
        // Key mask constants
        // ------------------
        
        TILE_KILL_MASK = 0x1; // 1
        TILE_SIZE_MASK = 0x3; // 0011, 2 bits
        TILE_TYPE_MASK = 0xF; // 1111, 4 bits
        TILE_COLR_MASK = 0x7; // 0111, 3 bits
        TILE_TIME_MASK = 0x1F; // 11111, 5 bits
        TILE_STATE_MASK = 0x7; // 0111, 3 bits
        TILE_CNTR_MASK = 0x3; // 0011, 2 bits
        TILE_XPOS_MASK = 0x1F; // 11111, 5 bits
        TILE_YPOS_MASK = 0x1F; // 11111, 5 bits

        // Packed tile word: bit 31 kill, size field at TILE_SIZE_BIT, type 23-26, color 20-22,
        // time 15-19, state 12-14, counter 10-11, x 5-9, y 0-4; as in the other layouts, each NEG
        // mask clears one field.
        TILE_KILL_NEG_MASK = ~(TILE_KILL_MASK << 31);
        TILE_SIZE_NEG_MASK = ~(TILE_SIZE_MASK << TILE_SIZE_BIT);
        TILE_TYPE_NEG_MASK = ~(TILE_TYPE_MASK << 23);
        TILE_COLR_NEG_MASK = ~(TILE_COLR_MASK << 20);
        TILE_TIME_NEG_MASK = ~(TILE_TIME_MASK << 15);
        TILE_STATE_NEG_MASK = ~(TILE_STATE_MASK << 12);
        TILE_CNTR_NEG_MASK = ~(TILE_CNTR_MASK << 10);
        TILE_XPOS_NEG_MASK = ~(TILE_XPOS_MASK << 5);
        TILE_YPOS_NEG_MASK = ~TILE_YPOS_MASK;

        LIST_COLR_MASK = 0x1; // 1 bit
        LIST_ITEM_MASK = 0xFF; // 8 bits
        LIST_NEXT_MASK = 0xFF; // 8 bits
        LIST_ARG0_MASK = 0x7FFF; // 15 bits

        // List entry layout: bit 31 color, bits 23-30 item, bits 15-22 next, bits 0-14 argument;
        // an 8-bit next field can address at most 256 distinct indices.
        LIST_COLR_NEG_MASK = ~(LIST_COLR_MASK << 31);
        LIST_ITEM_NEG_MASK = ~(LIST_ITEM_MASK << 23);
        LIST_NEXT_NEG_MASK = ~(LIST_NEXT_MASK << 15);
        LIST_ARG0_NEG_MASK = ~LIST_ARG0_MASK;

        // One slot per power-up type.
        sm_possiblePowerUps = new int[NUMBER_OF_POWERUP_TYPES];
        
        POINTER_LEFT = false;
        POINTER_RIGHT = false;
        POINTER_ACTION = false;
        POINTER_ACTION_USED = false;

        sm_pointerVars = new int[9];
        
        POINTER_ERROR_MARGIN = 12;

        // Three predefined move sequences of differing lengths, kept only when the snake is on.
        SNAKE_PREDEFINED_MOVES = Statics.USE_SNAKE ? 
            new int[][]{
        	new int[]{65537, 786434, 0,
                196608, 393216, 393218, 196610, 196612,
                393220, 393222, 196614, 196616, 393224},
            new int[]{65537, 458755, 0,
                196608, 720896, 720902, 327686, 327682,
                589826, 589828, 458756, 458754},
            new int[]{65537, 327683, 3,
                196611, 196608, 327680, 327686, 458758, 458752,
                589824, 589830, 720902, 720899, 917507}
            } : null;

        // Exists only in ultimate mode and is null otherwise. Each entry is nonzero only if its
        // power-up flag is on; slots 2, 13, 15 and 16 are never assigned and stay 0.
        if (Statics.INCLUDE_ULTIMATE_MODE) {
            int[] probabilities = new int[NUMBER_OF_POWERUP_TYPES];
            probabilities[0] = Statics.USE_POWERUP_SLOWDOWN ? 100 : 0;
            probabilities[1] = Statics.USE_POWERUP_SPEEDUP ? 100 : 0;
            probabilities[3] = Statics.USE_POWERUP_MAGNET ? 250 : 0;
            probabilities[4] = Statics.USE_POWERUP_LASER ? 300 : 0;
            probabilities[5] = Statics.USE_POWERUP_MINE ? 300 : 0;
            probabilities[6] = Statics.USE_POWERUP_NUKE ? 180 : 0;
            probabilities[7] = Statics.USE_POWERUP_SMART_BOMB ? MAX_NUM_OF_EVENTS : 0;
            probabilities[8] = Statics.USE_POWERUP_FREEZE_SHOT ? MAX_NUM_OF_EVENTS : 0;
            probabilities[9] = Statics.USE_POWERUP_BALL_CONTROL ? MAX_NUM_OF_EVENTS : 0;
            probabilities[10] = Statics.USE_POWERUP_UNSTOPPABLE ? 300 : 0;
            probabilities[11] = Statics.USE_POWERUP_ROCKET ? 300 : 0;
            probabilities[12] = Statics.USE_POWERUP_GRENADE ? 300 : 0;
            probabilities[14] = Statics.USE_POWERUP_MIX ? 100 : 0;
            probabilities[17] = Statics.USE_POWERUP_BIG_PADDLE ? 200 : 0;
            probabilities[18] = Statics.USE_POWERUP_SMALL_PADDLE ? 100 : 0;
            probabilities[OBJ_EXTRA_LIFE] = Statics.USE_POWERUP_EXTRA_LIFE ? 130 : 0;
            probabilities[20] = Statics.USE_POWERUP_MIRROR ? 100 : 0;
            probabilities[OBJ_RANDOM] = Statics.USE_POWERUP_RANDOM ? 220 : 0;
            POWERUP_PROBABILITIES = probabilities;
        } else {
            POWERUP_PROBABILITIES = null;
        }
    }

    
    // ========== Accessor methods ==========
    private static bool isSnakeHead(int a_value) { return ((a_value >> 13) & SNAKE_TYPE_MASK) == 0; }
    /// <summary>
    /// Type 0 is a head and type 1 a tail; types 2 and 3 satisfy neither test.
    /// </summary>
    private static bool isSnakeTail(int a_value) { return ((a_value >> 13) & SNAKE_TYPE_MASK) == 1; }
    private static int getSnakeElementType(int a_value) { return ((a_value >> 13) & SNAKE_TYPE_MASK); }
    private static int getSnakeElementCtrl(int a_value) { return ((a_value >> 10) & SNAKE_CTRL_MASK); }
    private static int getSnakeElementXPos(int a_value) { return (a_value & SNAKE_XPOS_MASK); }
    private static int getSnakeElementYPos(int a_value) { return ((a_value >> 5) & SNAKE_YPOS_MASK); }
    /// <summary>
    /// Setters clear the field with its NEG mask and mask the new value, so out-of-range input
    /// wraps instead of spilling into neighbouring fields: setSnakeElementXPos(v, 33) stores 1.
    /// </summary>
    private static int setSnakeElementType(int a_value, int a_type) { return ((a_value & SNAKE_TYPE_NEG_MASK) | ((a_type & SNAKE_TYPE_MASK) << 13)); }
    private static int setSnakeElementCtrl(int a_value, int a_ctrl) { return ((a_value & SNAKE_CTRL_NEG_MASK) | ((a_ctrl & SNAKE_CTRL_MASK) << 10)); }
    private static int setSnakeElementXPos(int a_value, int a_xpos) { return ((a_value & SNAKE_XPOS_NEG_MASK) | (a_xpos & SNAKE_XPOS_MASK)); }
    private static int setSnakeElementYPos(int a_value, int a_ypos) { return ((a_value & SNAKE_YPOS_NEG_MASK) | ((a_ypos & SNAKE_YPOS_MASK) << 5)); }
    /// <summary>
    /// Builds a whole segment from zero: setSnakeItem(1, 2, 3, 4) = 8192 + 2048 + 128 + 3 = 10371,
    /// and getSnakeElementYPos(10371) reads (10371 &gt;&gt; 5) &amp; 31 = 324 &amp; 31 = 4.
    /// </summary>
    private static int setSnakeItem(int a_type, int a_ctrl, int a_xpos, int a_ypos) { 
        return (((a_type & SNAKE_TYPE_MASK) << 13) | ((a_ctrl & SNAKE_CTRL_MASK) << 10) | 
            ((a_ypos & SNAKE_YPOS_MASK) << 5) | (a_xpos & SNAKE_XPOS_MASK)); }
    /// <summary>
    /// Masking after the shift keeps X in 0 to 65535 even when bit 31 is set, since &gt;&gt; on an
    /// int is arithmetic and would otherwise carry the sign in.
    /// </summary>
    private static int getWayPointX(int a_value) { return ((a_value >> 16) & WAYPOINT_MASK); }
    private static int getWayPointY(int a_value) { return (a_value & WAYPOINT_MASK); }
    /// <summary>
    /// setWayPoint(2, 5) = (2 &lt;&lt; 16) | 5 = 131077. Both coordinates are stored as 16-bit
    /// unsigned, so a negative y such as -1 reads back as 65535.
    /// </summary>
    private static int setWayPoint(int a_x, int a_y) { return (((a_x & WAYPOINT_MASK) << 16) | ((a_y & WAYPOINT_MASK))); }
}
