/*
 * Gathers the game's tuning numbers in a static partial class: idle timing, score tables, power-up
 * weights, flash and animation timings, ball and snake speeds, space-invader rules, time-attack
 * clock rules, and power-up counts and durations. It holds no logic; other code reads these
 * members. Members declared const are fixed at compile time. The static int and bool fields, such
 * as the snake and space-invader scores, the forced power-up switches and the colors, can be
 * reassigned while the game runs. Many blocks repeat one value across all four difficulties.
 */
using javax.microedition.lcdui;

public partial class Tuner
{
    // Tuner related
    // Specifies the time to wait before forcing GS_POWER_UP (in GS_IDLE), in milliseconds
    public const int IDLE_POWERUP_TIME = 1000 * 8;

    //Score tuning
    // Basic (storage & bonus) score for Easy level
    public const int SCORE_KEY_EASY                         = 10;
    public const int SCORE_BONUS_EASY                       = 10;
    /// <summary>
    /// Across the four difficulty blocks, basic rises by 50 (50, 100, 150, 200), and rock and metal
    /// stay at 2× and 4× basic, e.g. Hard 150, 300, 600. Key and bonus stay 10 and unbreakable
    /// stays 1000 at every difficulty.
    /// </summary>
    public const int SCORE_BASIC_EASY                       = 50;
    public const int SCORE_ROCK_EASY                        = 100;
    public const int SCORE_METAL_EASY                       = 200;
    public const int SCORE_UNBREAKABLE_EASY                 = 1000;
    // Basic (storage & bonus) score for Medium level
    public const int SCORE_KEY_MEDIUM                       = 10;
    public const int SCORE_BONUS_MEDIUM                     = 10;
    public const int SCORE_BASIC_MEDIUM                     = 100;
    public const int SCORE_ROCK_MEDIUM                      = 200;
    public const int SCORE_METAL_MEDIUM                     = 400;
    public const int SCORE_UNBREAKABLE_MEDIUM               = 1000;
    // Basic (storage & bonus) score for Hard level
    public const int SCORE_KEY_HARD                         = 10;
    public const int SCORE_BONUS_HARD                       = 10;
    public const int SCORE_BASIC_HARD                       = 150;
    public const int SCORE_ROCK_HARD                        = 300;
    public const int SCORE_METAL_HARD                       = 600;
    public const int SCORE_UNBREAKABLE_HARD                 = 1000;
    // Basic (storage & bonus) score for Expert level
    public const int SCORE_KEY_EXPERT                       = 10;
    public const int SCORE_BONUS_EXPERT                     = 10;
    public const int SCORE_BASIC_EXPERT                     = 200;
    public const int SCORE_ROCK_EXPERT                      = 400;
    public const int SCORE_METAL_EXPERT                     = 800;
    public const int SCORE_UNBREAKABLE_EXPERT               = 1000;
    // Basic score for Classic
    public const int SCORE_BASIC_CLASSIC                    = 100;
    /// <summary>
    /// Classic breaks the doubling of the difficulty tables: rock is 2× basic but metal is 3× (100,
    /// 200, 300).
    /// </summary>
    public const int SCORE_ROCK_CLASSIC                     = 200;
    public const int SCORE_METAL_CLASSIC                    = 300;
    public const int SCORE_UNBREAKABLE_CLASSIC              = 1000;
    // Other scores
    public const int SCORE_UNBREAKABLE                      = 1000;
    public const int SCORE_LEVEL_CLEAR                      = 5000;
    /// <summary>
    /// Classic level clear is 1000, a fifth of the general 5000.
    /// </summary>
    public const int SCORE_CLASSIC_MODE_LEVEL_CLEAR         = 1000;
    public const int SCORE_BONUS_LEVEL                      = 7500;
    public const int SCORE_BOSS_LEVEL                       = 10000;
    /// <summary>
    /// Head and body scores match at each difficulty (50, 300, 1050, 2400). Unlike the scores above
    /// they are static fields, so code can change them at run time.
    /// </summary>
    public static int SCORE_SNAKE_HEAD_EASY                 = 50;
    public static int SCORE_SNAKE_HEAD_MEDIUM               = 300;
    public static int SCORE_SNAKE_HEAD_HARD                 = 1050;
    public static int SCORE_SNAKE_HEAD_EXPERT               = 2400;
    public static int SCORE_SNAKE_BODY_EASY                 = 50;
    public static int SCORE_SNAKE_BODY_MEDIUM               = 300;
    public static int SCORE_SNAKE_BODY_HARD                 = 1050;
    public static int SCORE_SNAKE_BODY_EXPERT               = 2400;
    /// <summary>
    /// Reuses the easy, medium and hard snake values 50, 300 and 1050 for basic, rock and metal
    /// invaders.
    /// </summary>
    public static int SCORE_SPACE_INVADERS_BASIC            = 50;
    public static int SCORE_SPACE_INVADERS_ROCK             = 300;
    public static int SCORE_SPACE_INVADERS_METAL            = 1050;

    public static bool FORCE_POWERUP = false;   // produce only FORCED_POWERUP_TYPE power-ups always
    public static int FORCED_POWERUP_TYPE = 5; // the power-up type produced while FORCE_POWERUP is set
    public static int IDLE_POWERUP_TYPE = 4;    // the power-up type produced when IDLE time is expired

    public const int MAX_MULTIPLIER = 20;       // DO NOT CHANGE! It must be 20 althought default multiplier is 2; Bricks give always 2 points while multiplier is 0. Should this be lowered, 3 points would be given.
    /// <summary>
    /// 999999999 is the largest 9-digit number and lies below int's 2147483647, so the cap itself
    /// fits in an int.
    /// </summary>
    public const int MAX_POINTS = 999999999;    // for 9-digits HUD

    public const int BRICKS_FOR_ROCK_BRICK = 1;
    public const int BRICKS_FOR_METAL_BRICK = 1;
    public const int BRICKS_FOR_UNBREAKABLE_BRICK = 1;
    public const int START_PADDLES = 5;
    public const int POWERUP_SPAWN_CHANCE  = 65;

    // Yellow text will be shown only if level achieved score exceeds level min value and percentage score as follows
    // [  POINTS_TO_UNLOCK_MEDIUM * 500 ,  POINTS_TO_UNLOCK_HARD * 500    [   - Medium
    // [  POINTS_TO_UNLOCK_HARD * 500   ,  POINTS_TO_UNLOCK_EXPERT * 500  [   - Hard
    // [  POINTS_TO_UNLOCK_EXPERT * 500 ,  EXPERT_LEVEL_MAX_VALUE        [   - Expert
    public const int POINTS_TO_UNLOCK_MEDIUM = 20;
    /// <summary>
    /// With the ×500 factor the yellow-text bands are Medium [10000, 30000), Hard [30000, 70000)
    /// and Expert [70000, 3000000). The unlock thresholds step by 40 (20, 60, 100, 140, 180), and
    /// the time-attack and infinite values are not band edges.
    /// </summary>
    public const int POINTS_TO_UNLOCK_HARD = 60;
    public const int POINTS_TO_UNLOCK_TIME_ATTACK = 100;
    public const int POINTS_TO_UNLOCK_EXPERT = 140;
    public const int POINTS_TO_UNLOCK_INFINITE = 180;

    // Effect time and speed
    public const int EFFECT_MIN_TIME                    = 700;
    /// <summary>
    /// The bounds pair as 700 to 1400 for time and 4 to 14 for speed, each MIN below its MAX.
    /// </summary>
    public const int EFFECT_MAX_TIME                    = 1400;
    public const int EFFECT_MIN_SPEED                   = 4;
    public const int EFFECT_MAX_SPEED                   = 14;

    // Flash lengths
    public const int POWERUP_FLASH_TIME                 = 500;
    /// <summary>
    /// The nuke flash runs 1700 against 500 for a power-up, 3.4 times as long, at power 200 against
    /// 128. Both colors are white, 0x00FFFFFF, with the top byte zero.
    /// </summary>
    public const int POWERUP_FLASH_POWER                = 128;
    public static int POWERUP_POSITIVE_FLASH_COLOR      = 0x00FFFFFF;
    public const int NUKE_FLASH_TIME                    = 1700;
    public const int NUKE_FLASH_POWER                   = 200;
    public static int NUKE_FLASH_COLOR                  = 0x00FFFFFF;

    // Text box colors
    public static int TEXTBOX_IN_MENU_COLOR               = 0x00CCCCCC;
    /// <summary>
    /// Menu colors are 0x00RRGGBB literals, the shadow 0x888888 darker than the box 0xCCCCCC. The
    /// in-game pair is named as indices and holds small numbers (3 and 0), not RGB values.
    /// </summary>
    public static int TEXTBOX_IN_MENU_SHADOW_COLOR        = 0x00888888;
    public static int TEXTBOX_IN_GAME_COLOR_INDEX         = 3;
    public static int TEXTBOX_IN_GAME_SHADOW_COLOR_INDEX  = 0;
    public static int TEXTBOX_BORDER_COLOR                = 0x00FFFFFF;

    // Freeze effects related stuff
    public const int FREEZE_TILE_FADE_TIME             = 300;
    public const int FREEZE_SNOWFLAKE_BASE_TIME        = 500;
    public const int FREEZE_SNOWFLAKE_VARIATION_TIME   = 250;

    public const int FREEZE_BALL_SNOWFLAKE_BASE_TIME   = 300;
    public const int FREEZE_BALL_SNOWFLAKE_VARIATION   = 30;

    // Powerup animation time
    public const int POWERUP_ANIMATION_TIME             = 500;
    public const int POWERUP_APPEAR_ANIMATION_TIME      = 150;
    public const int BALL_HIT_ANIMATION_TIME            = 50;

    // Tile animation time
    public const int TILE_ANIMATION_FRAME_COUNT         = 12;
    /// <summary>
    /// One full tile animation cycle is 12 frames × 50 = 600.
    /// </summary>
    public const int TILE_ANIMATION_FRAME_TIME          = 50;

    // PowerUp probabilities in percentages
    public const int PROBABILITY_SLOW_DOWN              = 100;
    /// <summary>
    /// Several values exceed 100 (laser 300), so these act as relative weights, not shares of 100.
    /// The 22 entries sum to 3430, and multi-ball, guns, 2X and 4X are the entries set to 0.
    /// </summary>
    public const int PROBABILITY_SPEED_UP               = 100;
    public const int PROBABILITY_MULTI_BALL             = 0;
    public const int PROBABILITY_MAGNET                 = 250;
    public const int PROBABILITY_LASER                  = 300;
    public const int PROBABILITY_MINE                   = 300;
    public const int PROBABILITY_NUKE                   = 180;
    public const int PROBABILITY_SMART_BOMB             = 150;
    public const int PROBABILITY_FREEZE_SHOT            = 150;
    public const int PROBABILITY_BALL_CONTROL           = 150;
    public const int PROBABILITY_UNSTOPPABLE            = 300;
    public const int PROBABILITY_ROCKET                 = 300;
    public const int PROBABILITY_GRENADE                = 300;
    public const int PROBABILITY_GUNS                   = 0;
    public const int PROBABILITY_MIX                    = 100;
    public const int PROBABILITY_2X                     = 0;
    public const int PROBABILITY_4X                     = 0;
    public const int PROBABILITY_BIG_PADDLE             = 200;
    public const int PROBABILITY_SMALL_PADDLE           = 100;
    public const int PROBABILITY_EXTRA_LIFE             = 130;
    public const int PROBABILITY_MIRROR                 = 100;
    public const int PROBABILITY_RANDOM                 = 220;

    // Chip (currency) multiplier in percentage when Snake's head is killed but Snake is still alive;
    public const int CHIPS_MULTIPLIER                   = 100;
    // Percentage value. These values are given in percentage.
    public const int PERCENTAGE_150                     = 150;
    /// <summary>
    /// Each name's digits match its value, so PERCENTAGE_075 is 75. As a percentage, 120 of 50 is
    /// 60.
    /// </summary>
    public const int PERCENTAGE_120                     = 120;
    public const int PERCENTAGE_100                     = 100;
    public const int PERCENTAGE_090                     = 90;
    public const int PERCENTAGE_080                     = 80;
    public const int PERCENTAGE_075                     = 75;
    public const int PERCENTAGE_070                     = 70;
    public const int PERCENTAGE_060                     = 60;
    public const int PERCENTAGE_050                     = 50;
    public const int PERCENTAGE_040                     = 40;
    public const int PERCENTAGE_030                     = 30;
    public const int PERCENTAGE_025                     = 25;
    public const int PERCENTAGE_020                     = 20;
    public const int PERCENTAGE_015                     = 15;
    public const int PERCENTAGE_010                     = 10;
    public const int PERCENTAGE_005                     = 5;
    public const int PERCENTAGE_000                     = 0;

    public const int BALL_SPEED_IN_CLASSIC = 13;
    
    /// <summary>
    /// Speed rises with difficulty. Time Attack and Infinite Tower share values one above Ultimate
    /// for easy, medium and hard (12/13/13, 13/14/14, 14/15/15), and all three modes meet at 15 for
    /// expert. Classic uses a single 13.
    /// </summary>
    public const int EASY_BALL_SPEED_IN_ULTIMATE = 12;
    public const int EASY_BALL_SPEED_IN_TIME_ATTACK = 13;
    public const int EASY_BALL_SPEED_IN_INFINITE_TOWER = 13;
    public const int MEDIUM_BALL_SPEED_IN_ULTIMATE = 13;
    public const int MEDIUM_BALL_SPEED_IN_TIME_ATTACK = 14;
    public const int MEDIUM_BALL_SPEED_IN_INFINITE_TOWER = 14;
    public const int HARD_BALL_SPEED_IN_ULTIMATE = 14;
    public const int HARD_BALL_SPEED_IN_TIME_ATTACK = 15;
    public const int HARD_BALL_SPEED_IN_INFINITE_TOWER = 15;
    public const int EXPERT_BALL_SPEED_IN_ULTIMATE = 15;
    public const int EXPERT_BALL_SPEED_IN_TIME_ATTACK = 15;
    public const int EXPERT_BALL_SPEED_IN_INFINITE_TOWER = 15;

    public const int POWER_UP_BOX_SPEED = 3;

    // Bonus and snake probabilities
    public const int EASY_PROBABILITY_SNAKE_BONUS   = 0;
    public const int MEDIUM_PROBABILITY_SNAKE_BONUS = 0;
    public const int HARD_PROBABILITY_SNAKE_BONUS   = 0;
    public const int EXPERT_PROBABILITY_SNAKE_BONUS = 0;
    /// <summary>
    /// Difficulty changes neither chance: the bonus chances above are 0 at all four difficulties,
    /// and the boss chances are 50 at all four.
    /// </summary>
    public const int EASY_PROBABILITY_SNAKE_BOSS   = 50;
    public const int MEDIUM_PROBABILITY_SNAKE_BOSS = 50;
    public const int HARD_PROBABILITY_SNAKE_BOSS   = 50;
    public const int EXPERT_PROBABILITY_SNAKE_BOSS = 50;

    // Snake speed settings
    public const int SNAKE_NORMAL_SPEED = 2;
    public const int SNAKE_ANGRY_SPEED = 1;
    public const int SNAKE_STOP_TIME = 2;

    // Snake tuning spec in CLASSIC mode
    // EASY
    public const int EASY_SNAKE_LENGTH = 10;
    /// <summary>
    /// Across difficulties snake length grows 10, 14, 18, 20 and attack chance grows 10, 20, 50,
    /// 70. The angry time limit shrinks 90, 60, 50, 40, and the vertical attack border stays 3.
    /// </summary>
    public const int EASY_SNAKE_PROBABILITY_PREDEFINED_MOVE = 30;
    public const int EASY_SNAKE_PROBABILITY_ATTACK = 10;
    public const int EASY_SNAKE_VERTICAL_ATTACK_DEPTH = 7;
    public const int EASY_SNAKE_VERTICAL_ATTACK_BORDER = 3;
    /// <summary>
    /// The top limit stays below the bottom limit at every difficulty (4 and 6, 5 and 7, 6 and 8, 6
    /// and 9), a gap of 2 that widens to 3 at expert.
    /// </summary>
    public const int EASY_SNAKE_HORIZONTAL_ATTACK_TOP_LIMIT = 4;
    public const int EASY_SNAKE_HORIZONTAL_ATTACK_BOTTOM_LIMIT = 6;
    public const int EASY_SNAKE_GETS_ANGRY_TIME_LIMIT = 90;

    // MEDIUM
    public const int MEDIUM_SNAKE_LENGTH = 14;
    public const int MEDIUM_SNAKE_PROBABILITY_PREDEFINED_MOVE = 25;
    public const int MEDIUM_SNAKE_PROBABILITY_ATTACK = 20;
    public const int MEDIUM_SNAKE_VERTICAL_ATTACK_DEPTH = 8;
    public const int MEDIUM_SNAKE_VERTICAL_ATTACK_BORDER = 3;
    public const int MEDIUM_SNAKE_HORIZONTAL_ATTACK_TOP_LIMIT = 5;
    public const int MEDIUM_SNAKE_HORIZONTAL_ATTACK_BOTTOM_LIMIT = 7;
    public const int MEDIUM_SNAKE_GETS_ANGRY_TIME_LIMIT = 60;

    //HARD
    public const int HARD_SNAKE_LENGTH = 18;
    public const int HARD_SNAKE_PROBABILITY_PREDEFINED_MOVE = 25;
    public const int HARD_SNAKE_PROBABILITY_ATTACK = 50;
    public const int HARD_SNAKE_VERTICAL_ATTACK_DEPTH = 9;
    public const int HARD_SNAKE_VERTICAL_ATTACK_BORDER = 3;
    public const int HARD_SNAKE_HORIZONTAL_ATTACK_TOP_LIMIT = 6;
    public const int HARD_SNAKE_HORIZONTAL_ATTACK_BOTTOM_LIMIT = 8;
    public const int HARD_SNAKE_GETS_ANGRY_TIME_LIMIT = 50;

    //EXPERT
    public const int EXPERT_SNAKE_LENGTH = 20;
    public const int EXPERT_SNAKE_PROBABILITY_PREDEFINED_MOVE = 20;
    public const int EXPERT_SNAKE_PROBABILITY_ATTACK = 70;
    public const int EXPERT_SNAKE_VERTICAL_ATTACK_DEPTH = 10;
    public const int EXPERT_SNAKE_VERTICAL_ATTACK_BORDER = 3;
    public const int EXPERT_SNAKE_HORIZONTAL_ATTACK_TOP_LIMIT = 6;
    public const int EXPERT_SNAKE_HORIZONTAL_ATTACK_BOTTOM_LIMIT = 9;
    public const int EXPERT_SNAKE_GETS_ANGRY_TIME_LIMIT = 40;


    public const int SPACE_INVADERS_NORMAL_SPEED = 3;
    public const int SPACE_INVADERS_ANGRY_SPEED = 1;

    // EASY
    public const int EASY_SPACE_INVADERS_LOWEST_POSITION = 7;
    /// <summary>
    /// Per difficulty the lowest position falls 7, 6, 5, 4, and the angry time limit shrinks 90,
    /// 30, 15, 5. Rock and metal chances go 0/0, 50/0, 30/30, 50/50, so medium has more rock chance
    /// than hard but no metal.
    /// </summary>
    public const int EASY_SPACE_INVADERS_PROBABILITY_ROCK = 0;
    public const int EASY_SPACE_INVADERS_PROBABILITY_METAL = 0;
    public const int EASY_SPACE_INVADERS_GET_ANGRY_TIME_LIMIT = 90;

    // MEDIUM
    public const int MEDIUM_SPACE_INVADERS_LOWEST_POSITION = 6;
    public const int MEDIUM_SPACE_INVADERS_PROBABILITY_ROCK = 50;
    public const int MEDIUM_SPACE_INVADERS_PROBABILITY_METAL = 0;
    public const int MEDIUM_SPACE_INVADERS_GET_ANGRY_TIME_LIMIT = 30;

    //HARD
    public const int HARD_SPACE_INVADERS_LOWEST_POSITION = 5;
    public const int HARD_SPACE_INVADERS_PROBABILITY_ROCK = 30;
    public const int HARD_SPACE_INVADERS_PROBABILITY_METAL = 30;
    public const int HARD_SPACE_INVADERS_GET_ANGRY_TIME_LIMIT = 15;

    //EXPERT
    public const int EXPERT_SPACE_INVADERS_LOWEST_POSITION = 4;
    public const int EXPERT_SPACE_INVADERS_PROBABILITY_ROCK = 50;
    public const int EXPERT_SPACE_INVADERS_PROBABILITY_METAL = 50;
    public const int EXPERT_SPACE_INVADERS_GET_ANGRY_TIME_LIMIT = 5;

    /// <summary>
    /// 999 is the largest three-digit number.
    /// </summary>
    public const int TIME_ATTACK_MAX_TIME                       = 999;

    /// <summary>
    /// Starting time grows 90, 120, 140, 150 by difficulty. Combo, clear and going-up extensions
    /// are the same at all four, while the tower bonus (30 to 35) and paddle penalty (15 to 20)
    /// rise at hard and expert. E.g. Easy starts at 90, one level clear adds 15 and one lost paddle
    /// subtracts 15, back to 90.
    /// </summary>
    public const int EASY_INITIAL_TIME_IN_SEC                   = 90;
    public const int EASY_TIME_EXTENSION_FOR_COMBOS_TIME_IN_SEC = 1;
    public const int EASY_COMBO_THRESHOLD                       = 5;    // No time extension if ball bounces this many times without hitting a brick
    public const int EASY_TIME_EXTENSION_FOR_CLEARING_LEVEL_TIME_IN_SEC= 15;
    public const int EASY_TIME_EXTENSION_FOR_ACCOMPLISHING_TOWER_IN_SEC = 30;
    public const int EASY_TIME_EXTENSION_FOR_GOING_UP_IN_SEC    = 10;
    public const int EASY_TIME_PENALTY_FOR_LOOSING_PADDLE_TIME_IN_SEC = 15;

    public const int MEDIUM_INITIAL_TIME_IN_SEC                   = 120;
    public const int MEDIUM_TIME_EXTENSION_FOR_COMBOS_TIME_IN_SEC = 1;
    public const int MEDIUM_COMBO_THRESHOLD                       = 5;    // No time extension if ball bounces this many times without hitting a brick
    public const int MEDIUM_TIME_EXTENSION_FOR_CLEARING_LEVEL_TIME_IN_SEC= 15;
    public const int MEDIUM_TIME_EXTENSION_FOR_ACCOMPLISHING_TOWER_IN_SEC = 30;
    public const int MEDIUM_TIME_EXTENSION_FOR_GOING_UP_IN_SEC    = 10;
    public const int MEDIUM_TIME_PENALTY_FOR_LOOSING_PADDLE_TIME_IN_SEC = 15;

    public const int HARD_INITIAL_TIME_IN_SEC                   = 140;
    public const int HARD_TIME_EXTENSION_FOR_COMBOS_TIME_IN_SEC = 1;
    public const int HARD_COMBO_THRESHOLD                       = 5;    // No time extension if ball bounces this many times without hitting a brick
    public const int HARD_TIME_EXTENSION_FOR_CLEARING_LEVEL_TIME_IN_SEC= 15;
    public const int HARD_TIME_EXTENSION_FOR_ACCOMPLISHING_TOWER_IN_SEC = 35;
    public const int HARD_TIME_EXTENSION_FOR_GOING_UP_IN_SEC    = 10;
    public const int HARD_TIME_PENALTY_FOR_LOOSING_PADDLE_TIME_IN_SEC = 20;

    public const int EXPERT_INITIAL_TIME_IN_SEC                   = 150;
    public const int EXPERT_TIME_EXTENSION_FOR_COMBOS_TIME_IN_SEC = 1;
    public const int EXPERT_COMBO_THRESHOLD                       = 5;    // No time extension if ball bounces this many times without hitting a brick
    public const int EXPERT_TIME_EXTENSION_FOR_CLEARING_LEVEL_TIME_IN_SEC= 15;
    public const int EXPERT_TIME_EXTENSION_FOR_ACCOMPLISHING_TOWER_IN_SEC = 35;
    public const int EXPERT_TIME_EXTENSION_FOR_GOING_UP_IN_SEC    = 10;
    public const int EXPERT_TIME_PENALTY_FOR_LOOSING_PADDLE_TIME_IN_SEC = 20;

    /// <summary>
    /// Classic and Ultimate allow 1 power-up box, Time Attack and Infinite 2.
    /// </summary>
    public const int MAX_NUM_OF_POWER_UP_BOXES_IN_CLASSIC = 1;
    public const int MAX_NUM_OF_POWER_UP_BOXES_IN_ULTIMATE = 1;
    public const int MAX_NUM_OF_POWER_UP_BOXES_IN_TIME_ATTACK = 2;
    public const int MAX_NUM_OF_POWER_UP_BOXES_IN_INFINITE = 2;

    public const int POWER_UP_NUM_OF_LASERS = 3;
    public const int POWER_UP_LASER_DURATION_IN_mS = 3000;  // 3 seconds
    public const int LASER_BURNING_TIME_DEFAULT = 1;  // delay from the time the rock brick is hit to the time it is replaced with a basic brick (for laser beam)
    public const int LASER_BURNING_TIME_FOR_UNBREAKABLE_TILES = 4; // delay from the time the rock brick is hit to the time it is replaced with a basic brick (for laser beam)

    public const int POWER_UP_NUM_OF_MINES = 3;
    // Mine speed if speed is changed to SHIP_HALT_SPEED
    public const int MINE_SPEED_UP = -6;
    /// <summary>
    /// 1.0 in fixed point with 8 fractional bits: 1 &lt;&lt; 8 is 256, so MINE_K is 256.
    /// </summary>
    public const int MINE_K = (int)(1.0f * (1 << 8));
    public const int POWER_UP_MINE_EXPLOSION = 2;

    public const int POWER_UP_NUKE_WARNING_TIME_IN_mS = 300;
    public const int POWER_UP_MAX_NUM_OF_NUKES = 1;

    public const int SMART_BOMBS_COUNTER = 1;

    public const int FREEZE_SHOT_COUNTER = 3;
    public const int POWER_UP_FREEZE_SHOT_AREA_SIZE = 2;    // in tiles (the whole diameter)

    public const int POWER_UP_GRENADE_DURATION           = 2000;
    public const int POWER_UP_GRENADE_MOVING_RADIUS      = 3;
    /// <summary>
    /// 1.5 × 256 = 384 in the same 8-bit fixed point. The int cast truncates, which loses nothing
    /// here because 384 is whole.
    /// </summary>
    public const int POWER_UP_GRENADE_ANGLE_VELOCITY     = (int)(1.5f * (1 << 8));
    public const int POWER_UP_GRENADE_EXPLOSION          = 4;

    public const int POWER_UP_NUM_OF_ROCKETS = 1;
    // Rocket speed if speed is changed to SHIP_HALT_SPEED
    public const int ROCKET_SPEED_UP = -5;
    public const int POWER_UP_ROCKET_ACCELERATION_OFFSET = -5000;
    public const int POWER_UP_ROCKET_DURATION            = 2200;
    public const int POWER_UP_ROCKET_EXPLOSION_SPEED     = 3;	// PowerUp will use used to set explosion speed

    public const int POWER_UP_BALL_CONTROL_DURATION      = 10000;
    public const int POWER_UP_BALL_CONTROL_K             = 32;
    public const int POWER_UP_BALL_CONTROL_MAX_SPEED     = 5;

    public const int POWER_UP_UNSTOPPABLE_DURATION       = 5000;

    public const int POWER_UP_MIX_DURATION               = 6000;
    /// <summary>
    /// A 6000 mix split into 300 steps gives 20 steps.
    /// </summary>
    public const int POWER_UP_MIX_STEP_TIME              = 300;

    public const int POWER_UP_Nx_DURATION                = 10000;

    /// <summary>
    /// Mirror, Nx and ball control all last 10000, twice the unstoppable 5000.
    /// </summary>
    public const int POWER_UP_MIRROR_DURATION            = 10000;
}
