/*
 * Holds the game's build settings as public fields of a single class, which other code reads
 * directly instead of receiving them as parameters. Fixed numbers are declared const, so the
 * compiler copies their values into every place that reads them. Toggles, key codes, text settings
 * and two tuning numbers are plain static fields instead: they are read at run time and any code
 * can overwrite them. Within this class, only init writes to them, and it does so only when
 * Platform reports one quirk, so code that reads those two fields must run after init to see the
 * adjusted values.
 */
using com.welbetix.win32;

/// <summary>
/// Statics contains all the build setting variables.
/// </summary>
public class Statics
{
    /// <summary>
    /// A static bool with no initializer starts as false, so this field and every other bare bool
    /// in the class is off until some code assigns it. The fields written with "= true" are the
    /// settings this build switches on.
    /// </summary>
    public static bool USE_ALTERNATIVE_TAF_MESSAGE; // BOOLEAN_TYPE
    public static bool SKIP_MANUAL_PAUSE_ON_LOADING; // BOOLEAN_TYPE
    /// <summary>
    /// A public const like this one is fixed at compile time and copied into each piece of code
    /// that reads it. A new value therefore takes effect only after every reader is rebuilt, and,
    /// unlike the static fields, it cannot be reassigned while the program runs. As a factor, 1
    /// leaves a value unchanged whether it multiplies or divides.
    /// </summary>
    public const int HIGH_SCORE_ZOOM_REDUCE_FACTOR = 1; // INT_TYPE
    public static bool EMPTY_STRING_DISPLAY; // BOOLEAN_TYPE
    public static bool LANDSCAPE_FULL_SCREEN; // BOOLEAN_TYPE
    public static bool BUG_FIX_STOP_SOUND_ON_PAUSE; // BOOLEAN_TYPE
    /// <summary>
    /// The offsets, positions and gaps set to 0 from here through the pointer and arrow areas add
    /// nothing to a coordinate. In this run of layout values, LOWER_PADDLE_Y_OFFSET at -20 is the
    /// only negative one and POINTER_ERROR_MARGIN at 12 is the only positive one.
    /// </summary>
    public const int PADDLE_Y_OFFSET = 0; // INT_TYPE
    public const int TOTAL_ACHIEVEMENT_POINTS_Y_POS = 0; // INT_TYPE
    public const int LEVEL_FONT_CURSOR_Y_POS = 0; // INT_TYPE
    public const int BRICKS_BROKEN_TEXT_Y_POS = 0; // INT_TYPE
    public const int ML_INPUT_TEXT_Y_POS = 0; // INT_TYPE
    public const int ACHIEVEMENTS_ARROW_Y = 0; // INT_TYPE
    public const int MENU_TEXT_Y_OFFSET = 0; // INT_TYPE
    public const int POWER_UP_INDICATOR_X_POS = 0; // INT_TYPE
    public const int GAP_BETWEEN_POWERUP_INDICATOR = 0; // INT_TYPE
    /// <summary>
    /// Both sleep amounts are 0, as is DELAY_TIME_ON_DRAW_LOOP below, and the DELAY_ON_DRAW_LOOP
    /// switch further down is false.
    /// </summary>
    public const int SLEEP_IN_LOGIC_UPDATE = 0; // INT_TYPE
    public const int SLEEP_IN_DO_DRAW = 0; // INT_TYPE
    public const int LOWER_PADDLE_Y_OFFSET = -20; // INT_TYPE
    public static bool PLAY_ONLY_TITLE_MUSIC; // BOOLEAN_TYPE
    public static bool NOT_SAVING_SCORE_IN_PAUSE; // BOOLEAN_TYPE
    public static bool RESET_KEYS_ON_KEY_EVENT; // BOOLEAN_TYPE
    public const int ADJUST_ACHIEVEMENTS_TITLEBAR_HEIGHT = 0; // INT_TYPE
    public const int DELAY_TIME_ON_DRAW_LOOP = 0; // INT_TYPE
    public const int REVOLUTION_MODE_OFFSET = 0; // INT_TYPE
    /// <summary>
    /// Holds 0 even though its name reads like a switch; it is an int, not a bool, so it cannot be
    /// tested as a flag.
    /// </summary>
    public const int LOWER_PADDLE_ONLY_IN_REVOLUTION_MODE = 0; // INT_TYPE
    public static bool USE_HEAP_MONITORING; // BOOLEAN_TYPE
    public static bool RESTART_LOADING_ON_RESUME; // BOOLEAN_TYPE
    public const int ACHIEVEMENT_LEFT_ARROW_X_OFFSET = 0; // INT_TYPE
    public static bool SMOOTHER_VISUAL_ENGINE_LOADING; // BOOLEAN_TYPE
    public const int MILESTONE_LEFT_ARROW_X_OFFSET = 0; // INT_TYPE
    public static bool FREE_SPLASH_SCREEN_IN_MENU; // BOOLEAN_TYPE
    /// <summary>
    /// Not const, because init lowers it from 115 to 100 when the platform reports the
    /// NO_MMAPI_YIELD quirk. Code that reads it before init runs, or on a platform without that
    /// quirk, sees 115.
    /// </summary>
    public static int BALL_SPEED_PERCENTAGE = 115; // INT_TYPE
    public const int PADDLE_ACCELERATION_MODIFIER = 0; // INT_TYPE
    /// <summary>
    /// True here, and USE_CHANGING_SCREEN_SIZE further down is also true. The two are separate
    /// fields, so setting one does not change the other.
    /// </summary>
    public static bool SCREEN_SIZE_CHANGES = true; // BOOLEAN_TYPE
    public const int MILESTONE_IMAGE_Y_OFFSET = 0; // INT_TYPE
    public const int SCORE_TOP_HUDY = 0; // INT_TYPE
    public const int POINTER_UP_ARROW_AREA = 0; // INT_TYPE
    public const int POINTER_DOWN_ARROW_AREA = 0; // INT_TYPE
    public const int UP_ARROW_YOFFSET = 0; // INT_TYPE
    public const int MENU_ARROW_TOUCH_AREA_PADDING = 0; // INT_TYPE
    /// <summary>
    /// Holds 12, while the pointer arrow areas and the menu arrow touch padding just above it are
    /// all 0.
    /// </summary>
    public const int POINTER_ERROR_MARGIN = 12; // INT_TYPE
    public static bool PAUSE_ON_TEXTBOX = true; // BOOLEAN_TYPE
    public static bool FORCE_MAIN_MENU_MUSIC_AT_STARTUP; // BOOLEAN_TYPE
    public static bool MOVE_INIT_TO_CONSTRUCTOR; // BOOLEAN_TYPE
    public static bool ONE_KEYEVENT_EACH_LOGICUPDATE; // BOOLEAN_TYPE
    public static bool REMOVE_EXPERT_DIFFICULTY; // BOOLEAN_TYPE
    /// <summary>
    /// One of the few true switches in this opening group, along with SCREEN_SIZE_CHANGES and
    /// PAUSE_ON_TEXTBOX. Every other bool in the group keeps the false default.
    /// </summary>
    public static bool RESUME_MUSIC_IN_MENU = true; // BOOLEAN_TYPE
    public static bool ENABLE_OPERATOR_SPLASH; // BOOLEAN_TYPE
    public static bool DELAY_ON_DRAW_LOOP; // BOOLEAN_TYPE
    public static bool FORCE_STOP_SOUND_ON_PLATFORM_REQUEST; // BOOLEAN_TYPE
    public static bool CHANGE_ONLY_REVOLUTION_MODE_FIELD_AND_PADDLE; // BOOLEAN_TYPE
    public static bool SHOW_SOUND_QUERY_ONCE; // BOOLEAN_TYPE
    public static bool USE_RSK_AS_EXIT; // BOOLEAN_TYPE
    public static bool NO_ABOUT_SCREEN; // BOOLEAN_TYPE
    public static bool USE_ORANGE_SPECIFIC_DEMO; // BOOLEAN_TYPE
    public static bool USE_TIM_BRAZIL_GMG_LOGO; // BOOLEAN_TYPE
    public static bool USE_EXIT_AS_MENU_ITEM; // BOOLEAN_TYPE
    public static bool USE_TAP_MOVEMENT; // BOOLEAN_TYPE
    public static bool USE_GHOST_PADDLE; // BOOLEAN_TYPE
    public static bool REMOVE_SELECT_SOFTKEY; // BOOLEAN_TYPE
    public static bool ALTERNATE_TOUCH_POWERUP_USAGE; // BOOLEAN_TYPE
    public static bool ALTERNATE_TOUCH_MENU_SELECTION; // BOOLEAN_TYPE
    public static bool STOP_VIBRATION_AFTER_KILLED; // BOOLEAN_TYPE
    public static bool TIME_ATTACK_SCORE_FIX; // BOOLEAN_TYPE
    public static bool ENSURE_KEY_ACTION_PRESSED; // BOOLEAN_TYPE
    public static bool DISABLE_GRAPHICAL_FONT_FROM_SPECIFIC_LANGS; // BOOLEAN_TYPE
    /// <summary>
    /// Set from the quoted text "null" through an explicit conversion to java.lang.String, not from
    /// C#'s null literal. The same pattern recurs in every string field below that is written this
    /// way. The matching bool DISABLE_GRAPHICAL_FONT_FROM_SPECIFIC_LANGS just above is false.
    /// </summary>
    public static java.lang.String DISABLE_GRAPHICAL_FONT_FROM_LANGS = (java.lang.String)"null"; // STRING_TYPE
    public static bool SAVE_GAME_ON_EXIT; // BOOLEAN_TYPE
    public static bool RELEASE_DIRECTIONS_ON_ACTION; // BOOLEAN_TYPE
    public static bool RESUME_MAIN_MENU_MUSIC_ON_KEYPRESS; // BOOLEAN_TYPE
    public const int MENU_ITEM_XOFFSET = 0; // INT_TYPE
    public static bool ENABLE_DAVINCI_ICONS = true; // BOOLEAN_TYPE
    public static bool USE_VELMEVAN_LOGO = true; // BOOLEAN_TYPE
    public static bool ENABLE_DAVINCI_SCROLL_ARROWS; // BOOLEAN_TYPE
    /// <summary>
    /// From ENABLE_TITLE_BARS to ENABLE_EXTENDED_ITEM_PARAMETERS, the menu toggles are on except
    /// four, which take the false default: the ticker tape, the custom title-bar background, the
    /// title-bar gradient and the extended item parameters.
    /// </summary>
    public static bool ENABLE_TITLE_BARS = true; // BOOLEAN_TYPE
    /// <summary>
    /// False in this build. The two TICKER_TAPE_ colour constants further down exist anyway,
    /// because a const is defined whatever any bool says.
    /// </summary>
    public static bool ENABLE_TICKER_TAPE; // BOOLEAN_TYPE
    public static bool ENABLE_ICONS = true; // BOOLEAN_TYPE
    public static bool ENABLE_ITEM_SCROLLING = true; // BOOLEAN_TYPE
    public static bool ENABLE_SMOOTH_TEXT_SCROLLING = true; // BOOLEAN_TYPE
    public static bool ENABLE_CUSTOM_TITLE_BAR_BACKGROUND; // BOOLEAN_TYPE
    public static bool ENABLE_CUSTOM_BACKGROUND = true; // BOOLEAN_TYPE
    public static bool ENABLE_TITLE_BAR_GRADIENT; // BOOLEAN_TYPE
    public static bool ENABLE_BACKGROUND_GRADIENT = true; // BOOLEAN_TYPE
    public static bool ENABLE_INPUT_ITEMS = true; // BOOLEAN_TYPE
    public static bool ENABLE_SLIDER_ITEMS = true; // BOOLEAN_TYPE
    public static bool ENABLE_TABLE_ITEMS = true; // BOOLEAN_TYPE
    public static bool ENABLE_EXTENDED_ITEM_PARAMETERS; // BOOLEAN_TYPE
    public static bool PREVIEW; // BOOLEAN_TYPE
    /// <summary>
    /// True, while FULL_SCREEN_TEXT_BOX just below is false; both are plain fields that can be
    /// changed independently.
    /// </summary>
    public static bool PREVENT_PARTIALLY_VISIBLE_LINES = true; // BOOLEAN_TYPE
    public static bool FULL_SCREEN_TEXT_BOX; // BOOLEAN_TYPE
    /// <summary>
    /// The margins and borders here are small positive counts: 2 for text lines and table cell
    /// borders, 4 for items on each axis, 6 for the screen edges and the slider section, and 5 for
    /// the selected-item rectangle.
    /// </summary>
    public const int TEXT_LINE_Y_MARGIN = 2; // INT_TYPE
    public const int ITEM_X_MARGIN = 4; // INT_TYPE
    public const int ITEM_Y_MARGIN = 4; // INT_TYPE
    public const int SCREEN_X_MARGIN = 6; // INT_TYPE
    public const int SCREEN_Y_MARGIN = 6; // INT_TYPE
    public const int SLIDER_SECTION_WIDTH = 6; // INT_TYPE
    public const int TABLE_CELL_X_BORDER = 2; // INT_TYPE
    public const int TABLE_CELL_Y_BORDER = 2; // INT_TYPE
    public const int SELECTED_ITEM_RECTANGLE_BORDER = 5; // INT_TYPE
    /// <summary>
    /// The colour constants tagged HEX_TYPE are written as decimal int literals, so code compares
    /// and reuses colours as single ints. SLIDER_ACTIVE_COLOR holds 16777215, the same number as
    /// COLOR_WHITE further down, and SLIDER_INACTIVE_COLOR holds 0, the same as COLOR_BLACK.
    /// </summary>
    public const int SLIDER_ACTIVE_COLOR = 16777215; // HEX_TYPE
    public const int SLIDER_INACTIVE_COLOR = 0; // HEX_TYPE
    /// <summary>
    /// The active and inactive input box each take four colours: border, inner border, background
    /// and text. The active background and the inactive border share 16777215.
    /// </summary>
    public const int INPUT_BOX_ACTIVE_BORDER_COLOR = 10748416; // HEX_TYPE
    public const int INPUT_BOX_ACTIVE_INNER_BORDER_COLOR = 16747008; // HEX_TYPE
    public const int INPUT_BOX_ACTIVE_BACKGROUND_COLOR = 16777215; // HEX_TYPE
    public const int INPUT_BOX_ACTIVE_TEXT_COLOR = 9372160; // HEX_TYPE
    public const int INPUT_BOX_INACTIVE_BORDER_COLOR = 16777215; // HEX_TYPE
    public const int INPUT_BOX_INACTIVE_INNER_BORDER_COLOR = 3355443; // HEX_TYPE
    public const int INPUT_BOX_INACTIVE_BACKGROUND_COLOR = 11711154; // HEX_TYPE
    public const int INPUT_BOX_INACTIVE_TEXT_COLOR = 4325632; // HEX_TYPE
    /// <summary>
    /// TICKER_TAPE_TEXT_COLOR holds 16711680, the same number as LOADING_BAR_FILL_COLOR and
    /// ROCKET_AIM_COLOR_1. These are separate constants, so changing one leaves the others as they
    /// are.
    /// </summary>
    public const int TICKER_TAPE_BACKGROUND_COLOR = 16776960; // HEX_TYPE
    public const int TICKER_TAPE_TEXT_COLOR = 16711680; // HEX_TYPE
    /// <summary>
    /// BACKGROUND_COLOR holds 47851, as does LOADING_BACKGROUND_COLOR further down. Keep the two in
    /// step by hand if they should stay equal.
    /// </summary>
    public const int BACKGROUND_COLOR = 47851; // HEX_TYPE
    public const int BACKGROUND_LEFT_EDGE1_COLOR = 29074; // HEX_TYPE
    public const int BACKGROUND_LEFT_EDGE2_COLOR = 35765; // HEX_TYPE
    public const int BACKGROUND_RIGHT_EDGE1_COLOR = 7003647; // HEX_TYPE
    public const int BACKGROUND_RIGHT_EDGE2_COLOR = 1821439; // HEX_TYPE
    public const int BACKGROUND_RIGHT_EDGE3_COLOR = 16380647; // HEX_TYPE
    /// <summary>
    /// BACKGROUND_GRADIENT_COLOR and TITLE_BAR_GRADIENT_COLOR both hold 1052704.
    /// ENABLE_BACKGROUND_GRADIENT is true and ENABLE_TITLE_BAR_GRADIENT is false.
    /// </summary>
    public const int BACKGROUND_GRADIENT_COLOR = 1052704; // HEX_TYPE
    public const int TITLE_BAR_COLOR = 11579584; // HEX_TYPE
    public const int TITLE_BAR_GRADIENT_COLOR = 1052704; // HEX_TYPE
    /// <summary>
    /// A colour of 0 here is a real colour value, the same as COLOR_BLACK, and not a marker for
    /// "unset". TITLE_BAR_TEXT_COLOR, DEFAULT_TEXT_COLOR, SELECTED_TEXT_COLOR,
    /// LOADING_BAR_BACKGROUND_COLOR and TEXTBOX_TEXT_COLOR all use it.
    /// </summary>
    public const int TITLE_BAR_TEXT_COLOR = 0; // HEX_TYPE
    public const int SELECTED_BACKGROUND_COLOR = 8975103; // HEX_TYPE
    public const int DEFAULT_TEXT_COLOR = 0; // HEX_TYPE
    public const int SELECTED_TEXT_COLOR = 0; // HEX_TYPE
    /// <summary>
    /// ITEM_LOCKED_TEXT_COLOR and LOADING_BAR_BORDER_COLOR share 8355711.
    /// </summary>
    public const int ITEM_LOCKED_TEXT_COLOR = 8355711; // HEX_TYPE
    public const int LOADING_BAR_BORDER_COLOR = 8355711; // HEX_TYPE
    public const int LOADING_BAR_BACKGROUND_COLOR = 0; // HEX_TYPE
    public const int LOADING_BAR_FILL_COLOR = 16711680; // HEX_TYPE
    public const int LOADING_BAR_TEXT_COLOR = 16777215; // HEX_TYPE
    public const int TEXTBOX_TEXT_COLOR = 0; // HEX_TYPE
    /// <summary>
    /// The tile sizes are related by whole factors. The large tile, 24 by 30, is twice the small
    /// tile, 12 by 15, on both axes. The medium tile, 24 by 15, doubles only the width.
    /// </summary>
    public const int LARGE_TILE_WIDTH = 24; // INT_TYPE
    public const int LARGE_TILE_HEIGHT = 30; // INT_TYPE
    public const int MEDIUM_TILE_WIDTH = 24; // INT_TYPE
    public const int MEDIUM_TILE_HEIGHT = 15; // INT_TYPE
    public const int SMALL_TILE_WIDTH = 12; // INT_TYPE
    public const int SMALL_TILE_HEIGHT = 15; // INT_TYPE
    /// <summary>
    /// Two vibration lengths, with a brick break at 100 being twice a paddle hit at 50. USE_VIBRA
    /// further down is false and USED_VIBRA_IMPLEMENTATION is the text "none".
    /// </summary>
    public const int VIBRA_DURATION_BALL_BREAKS_BRICK = 100; // INT_TYPE
    public const int VIBRA_DURATION_BALL_HITS_PADDLE = 50; // INT_TYPE
    /// <summary>
    /// The unit is 12 by 18. Its width matches SMALL_TILE_WIDTH, and its height matches neither
    /// tile height (15 or 30).
    /// </summary>
    public const int UNIT_WIDTH_IN_PXL = 12; // INT_TYPE
    public const int UNIT_HEIGHT_IN_PXL = 18; // INT_TYPE
    /// <summary>
    /// There are three paddle widths in ascending order: small 25, normal 53 and large 66.
    /// PADDLE_WIDTH_EXTENSION_IN_PXL is a separate figure of 28.
    /// </summary>
    public const int PADDLE_WIDTH_IN_PXL = 53; // INT_TYPE
    public const int PADDLE_WIDTH_EXTENSION_IN_PXL = 28; // INT_TYPE
    public const int PADDLE_SMALL_WIDTH_IN_PXL = 25; // INT_TYPE
    public const int PADDLE_LARGE_WIDTH_IN_PXL = 66; // INT_TYPE
    /// <summary>
    /// PADDLE_HEIGHT_IN_PXL and BALL_DIAMETER_IN_PXL are both 13.
    /// </summary>
    public const int PADDLE_HEIGHT_IN_PXL = 13; // INT_TYPE
    public const int BALL_DIAMETER_IN_PXL = 13; // INT_TYPE
    /// <summary>
    /// The power-up box is 30 by 15. Its height of 15 equals the small and medium tile heights.
    /// </summary>
    public const int POWER_UP_BOX_WIDTH_IN_PXL = 30; // INT_TYPE
    public const int POWER_UP_BOX_HEIGHT_IN_PXL = 15; // INT_TYPE
    /// <summary>
    /// The milestone image blocks are 9 by 4, and the margins on each axis are 1.
    /// </summary>
    public const int MILESTONE_IMAGE_BLOCK_WIDTH = 9; // INT_TYPE
    public const int MILESTONE_IMAGE_BLOCK_HEIGHT = 4; // INT_TYPE
    public const int MILESTONE_IMAGE_MARGIN_X = 1; // INT_TYPE
    public const int MILESTONE_IMAGE_MARGIN_Y = 1; // INT_TYPE
    public const int PHYSICS_GRAPHICS_UNIT_RATIO = 30; // INT_TYPE
    /// <summary>
    /// PADDLE_SPEED_PERCENTAGE (110) and POWERUP_BOX_SPEED_PERCENTAGE (100) are const, while
    /// BALL_SPEED_PERCENTAGE is static. When init lowers the ball figure from 115 to 100, these two
    /// stay as they are.
    /// </summary>
    public const int PADDLE_SPEED_PERCENTAGE = 110; // INT_TYPE
    public const int POWERUP_BOX_SPEED_PERCENTAGE = 100; // INT_TYPE
    public const int PLAYFIELD_Y_OFFSET = 0; // INT_TYPE
    /// <summary>
    /// The lower bound is const at 25, and the upper bound on the next line is static at 50. With
    /// the NO_MMAPI_YIELD quirk, init widens the range from 25..50 to 25..200. INITIAL_DELTA_TIME,
    /// at 40, lies inside both ranges.
    /// </summary>
    public const int DELTA_TIME_LOWER_LIMIT = 25; // INT_TYPE
    /// <summary>
    /// Static so that init can raise it to 200. Any reader that caches it before init runs keeps
    /// 50.
    /// </summary>
    public static int DELTA_TIME_UPPER_LIMIT = 50; // INT_TYPE
    /// <summary>
    /// The explicit false matches what an uninitialised bool would hold anyway. TEST_MODE_SPEED
    /// below is 25, the same number as DELTA_TIME_LOWER_LIMIT.
    /// </summary>
    public static bool TEST_MODE = false; // BOOLEAN_TYPE
    public const int TEST_MODE_SPEED = 25; // INT_TYPE
    /// <summary>
    /// All eight TEST_MODE_..._LIMIT constants hold -1.
    /// </summary>
    public const int TEST_MODE_BASIC_BRICK_DESTROYED_LIMIT = -1; // INT_TYPE
    public const int TEST_MODE_ROCK_BRICK_DESTROYED_LIMIT = -1; // INT_TYPE
    public const int TEST_MODE_METAL_BRICK_DESTROYED_LIMIT = -1; // INT_TYPE
    public const int TEST_MODE_BOSSES_DESTROYED_LIMIT = -1; // INT_TYPE
    public const int TEST_MODE_BONUS_LEVELS_COMPLETED_LIMIT = -1; // INT_TYPE
    public const int TEST_MODE_CLASSIC_LEVELS_PLAYED_LIMIT = -1; // INT_TYPE
    public const int TEST_MODE_ULTIMATE_LEVELS_PLAYED_LIMIT = -1; // INT_TYPE
    public const int TEST_MODE_POWER_UPS_ACQUIRED_LIMIT = -1; // INT_TYPE
    /// <summary>
    /// Set by the FONT_ constants further down, this font uses face 0 (FONT_FACE_SYSTEM), style 0
    /// (FONT_STYLE_PLAIN) and size 8 (FONT_SIZE_SMALL).
    /// </summary>
    public const int POWERUP_SYSTEM_FONT_FACE = 0; // INT_TYPE
    public const int POWERUP_SYSTEM_FONT_STYLE = 0; // INT_TYPE
    public const int POWERUP_SYSTEM_FONT_SIZE = 8; // INT_TYPE
    /// <summary>
    /// Every bool from USE_ENHANCED_IMPLEMENTATIONS to SEPARATE_FREE_TRIAL_BUILD is left at the
    /// false default.
    /// </summary>
    public static bool USE_ENHANCED_IMPLEMENTATIONS; // BOOLEAN_TYPE
    public static bool USE_IPHONE_IMPLEMENTATIONS; // BOOLEAN_TYPE
    public static bool USE_MENU_ITEM_SELECTION_IMAGES; // BOOLEAN_TYPE
    public static bool USE_CENTRALLY_ALIGNED_MENU_ITEMS; // BOOLEAN_TYPE
    public static bool USE_SINGLE_GRAPHICAL_FONT_IMPLEMENTATION; // BOOLEAN_TYPE
    public static bool USE_IPHONE_MENU_CONFIGURATION; // BOOLEAN_TYPE
    public static bool USE_MENU_BACKGROUND_EFFECTS; // BOOLEAN_TYPE
    public static bool USE_GRAPHICAL_LOADING_BAR; // BOOLEAN_TYPE
    public static bool MANUAL_ALPHA_IMAGE_MIRRORING; // BOOLEAN_TYPE
    public static bool SEPARATE_FREE_TRIAL_BUILD; // BOOLEAN_TYPE
    /// <summary>
    /// Only one score is kept by this setting's count.
    /// </summary>
    public const int MAX_NUMBER_OF_SCORES = 1; // INT_TYPE
    /// <summary>
    /// PLAY_INGAME_MUSIC is true and PLAY_SOUND_EFFECTS is false. USE_SOUND_EFFECTS further down is
    /// a different field and is true, so one cannot be read as the other.
    /// </summary>
    public static bool PLAY_INGAME_MUSIC = true; // BOOLEAN_TYPE
    public static bool PLAY_SOUND_EFFECTS; // BOOLEAN_TYPE
    public static bool USE_SOUND_ICON = true; // BOOLEAN_TYPE
    public static bool USE_MENU_ICONS = true; // BOOLEAN_TYPE
    public static bool USE_MENU_LOGO = true; // BOOLEAN_TYPE
    public static bool USE_ITEM_SHADOWS = true; // BOOLEAN_TYPE
    /// <summary>
    /// COLOR_WHITE and COLOR_BLACK name two values used across the class: 16777215 and 0. Other
    /// constants repeat the same numbers as literals rather than referring to these names, so
    /// changing them here does not change the others.
    /// </summary>
    public const int COLOR_WHITE = 16777215; // HEX_TYPE
    public const int COLOR_BLACK = 0; // HEX_TYPE
    public static bool DRAW_BALL_TRAIL = true; // BOOLEAN_TYPE
    public static bool USE_ALPHA_BALL_TRAIL; // BOOLEAN_TYPE
    /// <summary>
    /// LOADING_BACKGROUND_COLOR holds BACKGROUND_COLOR's 47851, and LOADING_BAR_COLOR holds
    /// COLOR_WHITE's 16777215.
    /// </summary>
    public const int LOADING_BACKGROUND_COLOR = 47851; // HEX_TYPE
    public const int LOADING_BAR_COLOR = 16777215; // HEX_TYPE
    /// <summary>
    /// The four intro background colours hold exactly the values of COLOR4_SHADOW, COLOR4_MIDDLE,
    /// COLOR4_HIGHLIGHT and COLOR4_HIGHLIGHT2, in that order: 31904, 39110, 572917 and 9233663.
    /// </summary>
    public const int COLOR_INTRO_BG_1 = 31904; // HEX_TYPE
    public const int COLOR_INTRO_BG_2 = 39110; // HEX_TYPE
    public const int COLOR_INTRO_BG_3 = 572917; // HEX_TYPE
    public const int COLOR_INTRO_BG_4 = 9233663; // HEX_TYPE
    public static java.lang.String DAVINCI_REDUCED_COLORS_FOLDER = (java.lang.String)"null"; // STRING_TYPE
    public static bool INCLUDE_ULTIMATE_MODE = true; // BOOLEAN_TYPE
    public static bool DRAW_MENU_CORNERS = true; // BOOLEAN_TYPE
    /// <summary>
    /// MILESTONE_SCREEN_COLOR is 0 and MILESTONE_BORDERCOLOR is 16777215, the same as COLOR_BLACK
    /// and COLOR_WHITE. The gradient start and end are separate values.
    /// </summary>
    public const int MILESTONE_SCREEN_COLOR = 0; // HEX_TYPE
    public const int MILESTONE_BORDERCOLOR = 16777215; // HEX_TYPE
    public const int MILESTONE_GRADIENTSTART = 16735245; // HEX_TYPE
    public const int MILESTONE_GRADIENTEND = 16634626; // HEX_TYPE
    public const int MILESTONE_NOTFILLED = 13816530; // HEX_TYPE
    /// <summary>
    /// From here to USE_INGAME_INTRO, the effect and mode switches are on except seven, which take
    /// the false default: freeing menus during classic mode, the startup sequence, freeing
    /// resources before loading a level, colour flashes, colour flash polygons, the arcade build
    /// and USE_INTRO. USE_INTRO and USE_INGAME_INTRO are distinct fields with opposite values.
    /// </summary>
    public static bool USE_RECT_FONT_FOR_POWERUP_NAMES = true; // BOOLEAN_TYPE
    public static bool USE_DEATH_INDICATOR = true; // BOOLEAN_TYPE
    public static bool FREE_MENUS_DURING_CLASSIC_MODE; // BOOLEAN_TYPE
    public static bool USE_STARTUP_SEQUENCE; // BOOLEAN_TYPE
    public static bool USE_TILE_EXPLOSIONS = true; // BOOLEAN_TYPE
    public static bool USE_SCORE_MULTIPLIER_ZOOMERS = true; // BOOLEAN_TYPE
    public static bool USE_PARTICLE_ENGINE = true; // BOOLEAN_TYPE
    public static bool USE_ANIMATED_ITEMS = true; // BOOLEAN_TYPE
    public static bool USE_BALL_APPEAR_EFFECT = true; // BOOLEAN_TYPE
    public static bool USE_PADDLE_EFFECTS = true; // BOOLEAN_TYPE
    public static bool USE_POWERUP_EFFECTS = true; // BOOLEAN_TYPE
    public static bool USE_BALL_BOUNCING_ANIMATION = true; // BOOLEAN_TYPE
    public static bool USE_ALL_BRICK_COLORS = true; // BOOLEAN_TYPE
    public static bool FREE_RESOURCES_BEFORE_LOADING_LEVEL; // BOOLEAN_TYPE
    public static bool DRAW_POWERUP_ICONS = true; // BOOLEAN_TYPE
    public static bool USE_SCREEN_SHAKING = true; // BOOLEAN_TYPE
    public static bool USE_COLOR_FLASHES; // BOOLEAN_TYPE
    public static bool USE_COLOR_FLASH_POLYGONS; // BOOLEAN_TYPE
    public static bool USE_LEVEL_CLEAR_ANIMATION = true; // BOOLEAN_TYPE
    public static bool USE_SPARKLES = true; // BOOLEAN_TYPE
    public static bool ARCADE_BUILD; // BOOLEAN_TYPE
    public static bool USE_TUTORIAL = true; // BOOLEAN_TYPE
    public static bool USE_INTRO; // BOOLEAN_TYPE
    public static bool USE_SNAKE = true; // BOOLEAN_TYPE
    public static bool USE_INGAME_INTRO = true; // BOOLEAN_TYPE
    /// <summary>
    /// ROCKET_AIM_COLOR_1 shares 16711680 with the ticker tape text and the loading bar fill, and
    /// ROCKET_AIM_COLOR_2 holds 16755200.
    /// </summary>
    public const int LASER_EDGE = 2924501; // HEX_TYPE
    public const int ROCKET_AIM_COLOR_1 = 16711680; // HEX_TYPE
    public const int ROCKET_AIM_COLOR_2 = 16755200; // HEX_TYPE
    public static bool DRAW_HUD_ON_TOP; // BOOLEAN_TYPE
    public static bool DRAW_ADDITIONAL_LOADING_BARS; // BOOLEAN_TYPE
    /// <summary>
    /// BUFFERED_HUD_IMAGE is true, while DRAW_HUD_ON_TOP and DRAW_ADDITIONAL_LOADING_BARS just
    /// above are false.
    /// </summary>
    public static bool BUFFERED_HUD_IMAGE = true; // BOOLEAN_TYPE
    public static bool SHOW_APPSTART_TRIAL_NOTIFICATION_SCREEN; // BOOLEAN_TYPE
    public static bool USE_GRAPHICAL_SPLASH_SCREEN = true; // BOOLEAN_TYPE
    /// <summary>
    /// False, while USE_TILE_EXPLOSIONS above is true; the two switches are separate fields.
    /// </summary>
    public static bool USE_DOWNSCALED_TILE_EXPLOSIONS; // BOOLEAN_TYPE
    /// <summary>
    /// Pause behaviour for sound is spread over separate fields. FORCE_STOP_MUSIC_ON_PAUSE here and
    /// STOP_SOUND_ON_PAUSE further down are true, while BUG_FIX_STOP_SOUND_ON_PAUSE near the top
    /// and STOP_SOUND_INSTEAD_OF_PAUSE_SOUND are false.
    /// </summary>
    public static bool FORCE_STOP_MUSIC_ON_PAUSE = true; // BOOLEAN_TYPE
    public static bool DRAW_UPPER_PLAYFIELD_BORDER; // BOOLEAN_TYPE
    public static java.lang.String ADDITIONAL_SOURCE_FILE_FOLDER = (java.lang.String)"null"; // STRING_TYPE
    public static bool UPDATE_MENUSTATE_IN_SOUND_QUERY; // BOOLEAN_TYPE
    /// <summary>
    /// There are eighteen colour palettes, BONUS and COLOR1 to COLOR17. Each has the same eight
    /// roles: SHADOW, MIDDLE, HIGHLIGHT, HIGHLIGHT2, HUD, PADDLEAREA, HUDREFLECTION and HUDITEMS.
    /// They are separate constants, not an array, so adding a palette means declaring all eight
    /// names.
    /// </summary>
    public const int BONUS_COLOR_SHADOW = 16349448; // HEX_TYPE
    public const int BONUS_COLOR_MIDDLE = 16353546; // HEX_TYPE
    public const int BONUS_COLOR_HIGHLIGHT = 16556551; // HEX_TYPE
    public const int BONUS_COLOR_HIGHLIGHT2 = 16772907; // HEX_TYPE
    public const int BONUS_COLOR_HUD = 16764961; // HEX_TYPE
    /// <summary>
    /// In the BONUS palette, PADDLEAREA and HUDREFLECTION both hold 15242496.
    /// </summary>
    public const int BONUS_COLOR_PADDLEAREA = 15242496; // HEX_TYPE
    public const int BONUS_COLOR_HUDREFLECTION = 15242496; // HEX_TYPE
    public const int BONUS_COLOR_HUDITEMS = 16383908; // HEX_TYPE
    public const int COLOR1_SHADOW = 12451948; // HEX_TYPE
    public const int COLOR1_MIDDLE = 14680192; // HEX_TYPE
    public const int COLOR1_HIGHLIGHT = 16720288; // HEX_TYPE
    public const int COLOR1_HIGHLIGHT2 = 16750289; // HEX_TYPE
    /// <summary>
    /// HUD repeats HIGHLIGHT in palettes 1, 2, 4, 5, 6, 8, 9, 10 and 11. Here both are 16720288,
    /// and changing one of the pair leaves the other as it was.
    /// </summary>
    public const int COLOR1_HUD = 16720288; // HEX_TYPE
    public const int COLOR1_PADDLEAREA = 14221435; // HEX_TYPE
    public const int COLOR1_HUDREFLECTION = 14641582; // HEX_TYPE
    public const int COLOR1_HUDITEMS = 16749008; // HEX_TYPE
    public const int COLOR2_SHADOW = 8978593; // HEX_TYPE
    public const int COLOR2_MIDDLE = 12779697; // HEX_TYPE
    public const int COLOR2_HIGHLIGHT = 16712391; // HEX_TYPE
    public const int COLOR2_HIGHLIGHT2 = 16748519; // HEX_TYPE
    public const int COLOR2_HUD = 16712391; // HEX_TYPE
    public const int COLOR2_PADDLEAREA = 11927724; // HEX_TYPE
    public const int COLOR2_HUDREFLECTION = 13791190; // HEX_TYPE
    public const int COLOR2_HUDITEMS = 16753131; // HEX_TYPE
    public const int COLOR3_SHADOW = 9502931; // HEX_TYPE
    public const int COLOR3_MIDDLE = 7209101; // HEX_TYPE
    public const int COLOR3_HIGHLIGHT = 5898351; // HEX_TYPE
    public const int COLOR3_HIGHLIGHT2 = 13959399; // HEX_TYPE
    /// <summary>
    /// In palette 3, HUD matches HUDREFLECTION (7209097) rather than HIGHLIGHT.
    /// </summary>
    public const int COLOR3_HUD = 7209097; // HEX_TYPE
    public const int COLOR3_PADDLEAREA = 8847528; // HEX_TYPE
    public const int COLOR3_HUDREFLECTION = 7209097; // HEX_TYPE
    public const int COLOR3_HUDITEMS = 458791; // HEX_TYPE
    /// <summary>
    /// Palette 4's first four roles are the same numbers as COLOR_INTRO_BG_1 to COLOR_INTRO_BG_4.
    /// </summary>
    public const int COLOR4_SHADOW = 31904; // HEX_TYPE
    public const int COLOR4_MIDDLE = 39110; // HEX_TYPE
    public const int COLOR4_HIGHLIGHT = 572917; // HEX_TYPE
    public const int COLOR4_HIGHLIGHT2 = 9233663; // HEX_TYPE
    public const int COLOR4_HUD = 572917; // HEX_TYPE
    public const int COLOR4_PADDLEAREA = 45543; // HEX_TYPE
    public const int COLOR4_HUDREFLECTION = 3984632; // HEX_TYPE
    public const int COLOR4_HUDITEMS = 10545663; // HEX_TYPE
    public const int COLOR5_SHADOW = 88193; // HEX_TYPE
    public const int COLOR5_MIDDLE = 95146; // HEX_TYPE
    public const int COLOR5_HIGHLIGHT = 1676238; // HEX_TYPE
    public const int COLOR5_HIGHLIGHT2 = 8574719; // HEX_TYPE
    public const int COLOR5_HUD = 1676238; // HEX_TYPE
    public const int COLOR5_PADDLEAREA = 886722; // HEX_TYPE
    public const int COLOR5_HUDREFLECTION = 3450072; // HEX_TYPE
    public const int COLOR5_HUDITEMS = 8902911; // HEX_TYPE
    public const int COLOR6_SHADOW = 82049; // HEX_TYPE
    public const int COLOR6_MIDDLE = 87210; // HEX_TYPE
    public const int COLOR6_HIGHLIGHT = 1667534; // HEX_TYPE
    public const int COLOR6_HIGHLIGHT2 = 8568831; // HEX_TYPE
    public const int COLOR6_HUD = 1667534; // HEX_TYPE
    public const int COLOR6_PADDLEAREA = 878018; // HEX_TYPE
    public const int COLOR6_HUDREFLECTION = 2654171; // HEX_TYPE
    public const int COLOR6_HUDITEMS = 5482495; // HEX_TYPE
    public const int COLOR7_SHADOW = 17291; // HEX_TYPE
    public const int COLOR7_MIDDLE = 14459; // HEX_TYPE
    public const int COLOR7_HIGHLIGHT = 12143; // HEX_TYPE
    public const int COLOR7_HIGHLIGHT2 = 34559; // HEX_TYPE
    public const int COLOR7_HUD = 17293; // HEX_TYPE
    public const int COLOR7_PADDLEAREA = 22716; // HEX_TYPE
    public const int COLOR7_HUDREFLECTION = 17813; // HEX_TYPE
    public const int COLOR7_HUDITEMS = 7234; // HEX_TYPE
    public const int COLOR8_SHADOW = 34561; // HEX_TYPE
    public const int COLOR8_MIDDLE = 45569; // HEX_TYPE
    public const int COLOR8_HIGHLIGHT = 327426; // HEX_TYPE
    public const int COLOR8_HIGHLIGHT2 = 13434759; // HEX_TYPE
    public const int COLOR8_HUD = 327426; // HEX_TYPE
    public const int COLOR8_PADDLEAREA = 44033; // HEX_TYPE
    public const int COLOR8_HUDREFLECTION = 1689088; // HEX_TYPE
    public const int COLOR8_HUDITEMS = 15859654; // HEX_TYPE
    public const int COLOR9_SHADOW = 31242; // HEX_TYPE
    public const int COLOR9_MIDDLE = 39426; // HEX_TYPE
    public const int COLOR9_HIGHLIGHT = 774912; // HEX_TYPE
    public const int COLOR9_HIGHLIGHT2 = 13696913; // HEX_TYPE
    public const int COLOR9_HUD = 774912; // HEX_TYPE
    public const int COLOR9_PADDLEAREA = 37636; // HEX_TYPE
    public const int COLOR9_HUDREFLECTION = 1616898; // HEX_TYPE
    public const int COLOR9_HUDITEMS = 15794117; // HEX_TYPE
    public const int COLOR10_SHADOW = 3705088; // HEX_TYPE
    public const int COLOR10_MIDDLE = 4696832; // HEX_TYPE
    public const int COLOR10_HIGHLIGHT = 6940672; // HEX_TYPE
    /// <summary>
    /// HIGHLIGHT2 is 15728573 in both palettes 10 and 11. Palettes 10, 11 and 13 set HUDITEMS to
    /// 16777215, the COLOR_WHITE value.
    /// </summary>
    public const int COLOR10_HIGHLIGHT2 = 15728573; // HEX_TYPE
    public const int COLOR10_HUD = 6940672; // HEX_TYPE
    public const int COLOR10_PADDLEAREA = 4563968; // HEX_TYPE
    public const int COLOR10_HUDREFLECTION = 6077440; // HEX_TYPE
    public const int COLOR10_HUDITEMS = 16777215; // HEX_TYPE
    public const int COLOR11_SHADOW = 5213184; // HEX_TYPE
    public const int COLOR11_MIDDLE = 6794752; // HEX_TYPE
    public const int COLOR11_HIGHLIGHT = 9366272; // HEX_TYPE
    public const int COLOR11_HIGHLIGHT2 = 15728573; // HEX_TYPE
    public const int COLOR11_HUD = 9366272; // HEX_TYPE
    public const int COLOR11_PADDLEAREA = 6530816; // HEX_TYPE
    public const int COLOR11_HUDREFLECTION = 7846912; // HEX_TYPE
    public const int COLOR11_HUDITEMS = 16777215; // HEX_TYPE
    public const int COLOR12_SHADOW = 4746496; // HEX_TYPE
    public const int COLOR12_MIDDLE = 3691520; // HEX_TYPE
    public const int COLOR12_HIGHLIGHT = 3164160; // HEX_TYPE
    public const int COLOR12_HIGHLIGHT2 = 8628736; // HEX_TYPE
    /// <summary>
    /// In palette 12, HUD repeats SHADOW (4746496) instead of HIGHLIGHT.
    /// </summary>
    public const int COLOR12_HUD = 4746496; // HEX_TYPE
    public const int COLOR12_PADDLEAREA = 5998336; // HEX_TYPE
    public const int COLOR12_HUDREFLECTION = 4811776; // HEX_TYPE
    public const int COLOR12_HUDITEMS = 2043904; // HEX_TYPE
    public const int COLOR13_SHADOW = 16756992; // HEX_TYPE
    public const int COLOR13_MIDDLE = 16770048; // HEX_TYPE
    public const int COLOR13_HIGHLIGHT = 16763648; // HEX_TYPE
    public const int COLOR13_HIGHLIGHT2 = 16777120; // HEX_TYPE
    public const int COLOR13_HUD = 16758528; // HEX_TYPE
    public const int COLOR13_PADDLEAREA = 16748544; // HEX_TYPE
    public const int COLOR13_HUDREFLECTION = 16753152; // HEX_TYPE
    public const int COLOR13_HUDITEMS = 16777215; // HEX_TYPE
    public const int COLOR14_SHADOW = 16745984; // HEX_TYPE
    public const int COLOR14_MIDDLE = 16759040; // HEX_TYPE
    public const int COLOR14_HIGHLIGHT = 16752640; // HEX_TYPE
    public const int COLOR14_HIGHLIGHT2 = 16773024; // HEX_TYPE
    public const int COLOR14_HUD = 16747520; // HEX_TYPE
    public const int COLOR14_PADDLEAREA = 16739072; // HEX_TYPE
    public const int COLOR14_HUDREFLECTION = 16742400; // HEX_TYPE
    public const int COLOR14_HUDITEMS = 16775353; // HEX_TYPE
    public const int COLOR15_SHADOW = 16735232; // HEX_TYPE
    public const int COLOR15_MIDDLE = 16748032; // HEX_TYPE
    public const int COLOR15_HIGHLIGHT = 16741888; // HEX_TYPE
    public const int COLOR15_HIGHLIGHT2 = 16768928; // HEX_TYPE
    public const int COLOR15_HUD = 16736768; // HEX_TYPE
    public const int COLOR15_PADDLEAREA = 16723200; // HEX_TYPE
    public const int COLOR15_HUDREFLECTION = 16728832; // HEX_TYPE
    public const int COLOR15_HUDITEMS = 16774822; // HEX_TYPE
    public const int COLOR16_SHADOW = 16724480; // HEX_TYPE
    public const int COLOR16_MIDDLE = 16737280; // HEX_TYPE
    public const int COLOR16_HIGHLIGHT = 16731136; // HEX_TYPE
    public const int COLOR16_HIGHLIGHT2 = 16764832; // HEX_TYPE
    public const int COLOR16_HUD = 16726016; // HEX_TYPE
    public const int COLOR16_PADDLEAREA = 14163969; // HEX_TYPE
    public const int COLOR16_HUDREFLECTION = 14496000; // HEX_TYPE
    public const int COLOR16_HUDITEMS = 16775095; // HEX_TYPE
    public const int COLOR17_SHADOW = 12255268; // HEX_TYPE
    public const int COLOR17_MIDDLE = 11075616; // HEX_TYPE
    public const int COLOR17_HIGHLIGHT = 9830427; // HEX_TYPE
    public const int COLOR17_HIGHLIGHT2 = 16729374; // HEX_TYPE
    public const int COLOR17_HUD = 12320803; // HEX_TYPE
    public const int COLOR17_PADDLEAREA = 15269930; // HEX_TYPE
    public const int COLOR17_HUDREFLECTION = 12451874; // HEX_TYPE
    public const int COLOR17_HUDITEMS = 7077907; // HEX_TYPE
    /// <summary>
    /// There are twenty-one power-up switches from here to USE_POWERUP_MIRROR. USE_POWERUP_GUNS is
    /// false by default, USE_POWERUP_MIRROR is written false explicitly, and the other nineteen are
    /// true.
    /// </summary>
    public static bool USE_POWERUP_LASER = true; // BOOLEAN_TYPE
    public static bool USE_POWERUP_MINE = true; // BOOLEAN_TYPE
    public static bool USE_POWERUP_ROCKET = true; // BOOLEAN_TYPE
    public static bool USE_POWERUP_UNSTOPPABLE = true; // BOOLEAN_TYPE
    public static bool USE_POWERUP_SLOWDOWN = true; // BOOLEAN_TYPE
    public static bool USE_POWERUP_SPEEDUP = true; // BOOLEAN_TYPE
    public static bool USE_POWERUP_SMART_BOMB = true; // BOOLEAN_TYPE
    public static bool USE_POWERUP_NUKE = true; // BOOLEAN_TYPE
    public static bool USE_POWERUP_MAGNET = true; // BOOLEAN_TYPE
    public static bool USE_POWERUP_FREEZE_SHOT = true; // BOOLEAN_TYPE
    public static bool USE_POWERUP_BALL_CONTROL = true; // BOOLEAN_TYPE
    public static bool USE_POWERUP_GRENADE = true; // BOOLEAN_TYPE
    public static bool USE_POWERUP_GUNS; // BOOLEAN_TYPE
    public static bool USE_POWERUP_MIX = true; // BOOLEAN_TYPE
    public static bool USE_POWERUP_2X = true; // BOOLEAN_TYPE
    public static bool USE_POWERUP_4X = true; // BOOLEAN_TYPE
    public static bool USE_POWERUP_BIG_PADDLE = true; // BOOLEAN_TYPE
    public static bool USE_POWERUP_SMALL_PADDLE = true; // BOOLEAN_TYPE
    public static bool USE_POWERUP_EXTRA_LIFE = true; // BOOLEAN_TYPE
    public static bool USE_POWERUP_RANDOM = true; // BOOLEAN_TYPE
    public static bool USE_POWERUP_MIRROR = false; // BOOLEAN_TYPE
    /// <summary>
    /// The debug switches are independent fields. DEBUG is false while DEBUG_VERBOSE and
    /// DEBUG_EXCEPTIONS are true, so DEBUG being off does not turn the other two off by itself.
    /// </summary>
    public static bool PP_DEBUG_VERBOSE; // BOOLEAN_TYPE
    public static bool DEBUG; // BOOLEAN_TYPE
    public static bool DEBUG_VERBOSE = true; // BOOLEAN_TYPE
    public static bool DEBUG_EXCEPTIONS = true; // BOOLEAN_TYPE
    public static bool DEBUG_ASSERTIONS; // BOOLEAN_TYPE
    public static bool DEBUG_USE_RECORD_STORE; // BOOLEAN_TYPE
    public static bool DEBUG_PROFILER; // BOOLEAN_TYPE
    /// <summary>
    /// High scores are on, and LOWEST_SCORE_IS_THE_BEST keeps the false default.
    /// </summary>
    public static bool USE_HIGHSCORES = true; // BOOLEAN_TYPE
    public static bool LOWEST_SCORE_IS_THE_BEST; // BOOLEAN_TYPE
    public static java.lang.String APPLICATION_ID = (java.lang.String)"YOUR_APPLICATION_ID"; // STRING_TYPE
    public static bool HTC_KEY_RELEASE_ISSUE; // BOOLEAN_TYPE
    /// <summary>
    /// Decoded with the FONT_ constants further down, the menu title uses face 32 (monospace), size
    /// 0 (medium) and style 1 (bold). The menu text uses face 32, size 8 (small) and style 0
    /// (plain).
    /// </summary>
    public const int MENU_TITLE_FONT_FACE = 32; // INT_TYPE
    public const int MENU_TITLE_FONT_SIZE = 0; // INT_TYPE
    public const int MENU_TITLE_FONT_STYLE = 1; // INT_TYPE
    public const int MENU_TEXT_FONT_FACE = 32; // INT_TYPE
    public const int MENU_TEXT_FONT_SIZE = 8; // INT_TYPE
    public const int MENU_TEXT_FONT_STYLE = 0; // INT_TYPE
    /// <summary>
    /// True. USE_TOUCH_SCREEN further down is a separate field and is also true.
    /// </summary>
    public static bool USE_GAME_TOUCH_SCREEN_IMPLEMENTATION = true; // BOOLEAN_TYPE
    public static bool FIX_LANGUAGE_MENU_GRAPHICAL_BUG; // BOOLEAN_TYPE
    public static bool SAMSUNG_EMBED; // BOOLEAN_TYPE
    public const int CURRENT_YEAR = 2009; // INT_TYPE
    public const int DEVICE_ID = 0; // INT_TYPE
    /// <summary>
    /// 1 is the value of VIRTUAL_KEYPAD_FULL, while the USE_VIRTUAL_KEYPAD switch further down is
    /// false.
    /// </summary>
    public const int USED_DEVICE_VIRTUAL_KEY_PAD = 1; // INT_TYPE
    /// <summary>
    /// These are three 3D choices numbered 0 to 2. USED_3D_API further down is 0, the NO_3D value.
    /// </summary>
    public const int NO_3D = 0; // INT_TYPE
    public const int MASCOT = 1; // INT_TYPE
    public const int M3G = 2; // INT_TYPE
    /// <summary>
    /// The key codes are static, not const, so code can remap them while the program runs. The
    /// digit keys 49 to 57 and 48 are the character codes of '1' to '9' and '0', and 42 and 35 are
    /// the codes of '*' and '#'.
    /// </summary>
    public static int KEYCODE_KEY_1 = 49; // INT_TYPE
    public static int KEYCODE_KEY_2 = 50; // INT_TYPE
    public static int KEYCODE_KEY_3 = 51; // INT_TYPE
    public static int KEYCODE_KEY_4 = 52; // INT_TYPE
    public static int KEYCODE_KEY_5 = 53; // INT_TYPE
    public static int KEYCODE_KEY_6 = 54; // INT_TYPE
    public static int KEYCODE_KEY_7 = 55; // INT_TYPE
    public static int KEYCODE_KEY_8 = 56; // INT_TYPE
    public static int KEYCODE_KEY_9 = 57; // INT_TYPE
    public static int KEYCODE_KEY_0 = 48; // INT_TYPE
    public static int KEYCODE_KEY_STAR = 42; // INT_TYPE
    public static int KEYCODE_KEY_POUND = 35; // INT_TYPE
    /// <summary>
    /// These are small numbers, unlike the character codes above: action 8, up 1, down 6, left 2
    /// and right 5.
    /// </summary>
    public static int KEYCODE_ACTION_KEY = 8; // INT_TYPE
    public static int KEYCODE_KEY_UP = 1; // INT_TYPE
    public static int KEYCODE_KEY_DOWN = 6; // INT_TYPE
    public static int KEYCODE_KEY_LEFT = 2; // INT_TYPE
    public static int KEYCODE_KEY_RIGHT = 5; // INT_TYPE
    /// <summary>
    /// The lettered keys reuse the digit codes: ABC to WXYZ equal KEY_2 to KEY_9 (50 to 57),
    /// WHITESPACE equals KEY_0 (48), SYMBOL equals STAR (42) and UPPER_CASE equals POUND (35). They
    /// are separate fields, so remapping a digit at run time does not move its letter alias.
    /// </summary>
    public static int KEYCODE_KEY_ABC = 50; // INT_TYPE
    public static int KEYCODE_KEY_DEF = 51; // INT_TYPE
    public static int KEYCODE_KEY_GHI = 52; // INT_TYPE
    public static int KEYCODE_KEY_JKL = 53; // INT_TYPE
    public static int KEYCODE_KEY_MNO = 54; // INT_TYPE
    public static int KEYCODE_KEY_PQRS = 55; // INT_TYPE
    public static int KEYCODE_KEY_TUV = 56; // INT_TYPE
    public static int KEYCODE_KEY_WXYZ = 57; // INT_TYPE
    public static int KEYCODE_KEY_WHITESPACE = 48; // INT_TYPE
    public static int KEYCODE_KEY_SYMBOL = 42; // INT_TYPE
    public static int KEYCODE_KEY_UPPER_CASE = 35; // INT_TYPE
    /// <summary>
    /// The softkey codes are negative: -6 for left and -7 for right. KEY_CODE_LEFT_SOFTKEY and
    /// KEY_CODE_RIGHT_SOFTKEY further down are different constants, holding 112 and 113.
    /// </summary>
    public const int KEYCODE_LEFT_SOFTKEY = -6; // INT_TYPE
    public const int KEYCODE_RIGHT_SOFTKEY = -7; // INT_TYPE
    /// <summary>
    /// Clear, back, red dial and green dial all share -11111, so a comparison against any one of
    /// them also matches the others. A switch statement cannot use two of them as case labels,
    /// because C# rejects duplicate case values.
    /// </summary>
    public const int KEYCODE_KEY_CLEAR = -11111; // INT_TYPE
    public const int KEYCODE_KEY_BACK = -11111; // INT_TYPE
    public const int KEYCODE_RED_DIAL_KEY = -11111; // INT_TYPE
    public const int KEYCODE_GREEN_DIAL_KEY = -11111; // INT_TYPE
    /// <summary>
    /// The touch screen type is 0, the value of TOUCH_SCREEN_TYPE_THUMB, out of the three types
    /// numbered 0 to 2.
    /// </summary>
    public const int TOUCH_SCREEN_TYPE = 0; // INT_TYPE
    public const int TOUCH_SCREEN_TYPE_THUMB = 0; // INT_TYPE
    public const int TOUCH_SCREEN_TYPE_STYLUS = 1; // INT_TYPE
    public const int TOUCH_SCREEN_TYPE_THUMB_WITH_KEYS = 2; // INT_TYPE
    /// <summary>
    /// 65535 is the largest value an unsigned 16-bit number can hold.
    /// </summary>
    public const int SK_ID_EMPTY = 65535; // INT_TYPE
    public const int WELBETIX_PERFORMANCE = 1000; // INT_TYPE
    public static java.lang.String MASTER_PROFILE = (java.lang.String)"null"; // STRING_TYPE
    public const int USED_3D_API = 0; // INT_TYPE
    /// <summary>
    /// 6 is SOUND_WAV among the sound format ids below.
    /// </summary>
    public const int SOUND_FORMAT = 6; // INT_TYPE
    public const int PERFORMANCE_3D = 0; // INT_TYPE
    public const int M3G_DEPTH_OFFSET_3D = 3; // INT_TYPE
    public const int PERFORMANCE_FLOAT = 0; // INT_TYPE
    /// <summary>
    /// Among the 3D switches, only USE_GROUPING_3D is true. USE_AFFINE_TEXTURE_3D is written false
    /// explicitly, and the rest keep the false default.
    /// </summary>
    public static bool USE_AFFINE_TEXTURE_3D = false; // BOOLEAN_TYPE
    public static bool USE_GROUPING_3D = true; // BOOLEAN_TYPE
    public static bool USE_LINEAR_FILTERING_3D; // BOOLEAN_TYPE
    public static bool HAS_SPRITE_BUG_3D; // BOOLEAN_TYPE
    public static bool USE_MULTI_TEXTURE_3D; // BOOLEAN_TYPE
    public static bool FIX_MBX_CHIP_3D_HEAP_BUG; // BOOLEAN_TYPE
    public static bool USE_TRUE_3D_BACKGROUND; // BOOLEAN_TYPE
    public static bool FIX_FREE_3D_WORLD; // BOOLEAN_TYPE
    public static bool USE_16BIT_M3G_RESOURCES; // BOOLEAN_TYPE
    public static bool USE_MIDP2; // BOOLEAN_TYPE
    public static bool USE_NOKIA_UI_API; // BOOLEAN_TYPE
    public static bool USE_SPRINT_API; // BOOLEAN_TYPE
    public static bool USE_DOJA_API; // BOOLEAN_TYPE
    /// <summary>
    /// The implementation settings are text, not type references. Three of them, vibra, graphics
    /// and font, hold "none".
    /// </summary>
    public static java.lang.String USED_SOUND_IMPLEMENTATION = (java.lang.String)"MMAPISound"; // STRING_TYPE
    public static java.lang.String USED_CANVAS_IMPLEMENTATION = (java.lang.String)"MIDP2TouchScreenCanvas"; // STRING_TYPE
    public static java.lang.String USED_VIBRA_IMPLEMENTATION = (java.lang.String)"none"; // STRING_TYPE
    public static java.lang.String USED_BACKLIGHT_IMPLEMENTATION = (java.lang.String)"NokiaBacklight"; // STRING_TYPE
    public static java.lang.String USED_RESOURCE_IMPLEMENTATION = (java.lang.String)"Resource"; // STRING_TYPE
    public static java.lang.String USED_RECORDSTORE_IMPLEMENTATION = (java.lang.String)"FileSystem"; // STRING_TYPE
    public static java.lang.String USED_GRAPHICS_IMPLEMENTATION = (java.lang.String)"none"; // STRING_TYPE
    public static java.lang.String USED_KEY_IMPLEMENTATION = (java.lang.String)"StandardKeypad"; // STRING_TYPE
    public static java.lang.String USED_FONT_IMPLEMENTATION = (java.lang.String)"none"; // STRING_TYPE
    /// <summary>
    /// The twelve sound format ids are distinct and cover 1 to 12, though they are not declared in
    /// numeric order; SOUND_MIDI_1 is 10 and SOUND_MP3 is 11.
    /// </summary>
    public const int SOUND_MIDI = 1; // INT_TYPE
    public const int SOUND_MIDI_4 = 2; // INT_TYPE
    public const int SOUND_MIDI_1 = 10; // INT_TYPE
    public const int SOUND_OTT = 3; // INT_TYPE
    public const int SOUND_MMF = 4; // INT_TYPE
    public const int SOUND_SPF = 5; // INT_TYPE
    public const int SOUND_WAV = 6; // INT_TYPE
    public const int SOUND_MP3 = 11; // INT_TYPE
    public const int SOUND_MIDI_WAV = 7; // INT_TYPE
    public const int SOUND_MIDI_AMR = 8; // INT_TYPE
    public const int SOUND_MIDI_OTT = 9; // INT_TYPE
    public const int SOUND_MIDI_MP3 = 12; // INT_TYPE
    /// <summary>
    /// There are seven keypad ids, 1 to 7. KEYPAD_TYPE further down is 1, KEYPAD_STANDARD, which
    /// fits the "StandardKeypad" text above.
    /// </summary>
    public const int KEYPAD_STANDARD = 1; // INT_TYPE
    public const int KEYPAD_3650 = 2; // INT_TYPE
    public const int KEYPAD_7600 = 3; // INT_TYPE
    public const int KEYPAD_NO_NUMBERS = 4; // INT_TYPE
    public const int KEYPAD_BLACKBERRY = 5; // INT_TYPE
    public const int KEYPAD_NO_NAVIGATION = 6; // INT_TYPE
    public const int KEYPAD_QWERTY = 7; // INT_TYPE
    /// <summary>
    /// The five placement values run from 1 to 5 with no 0. The DEFAULT_..._ALIGNMENT constants
    /// further down are 0, and SOFTKEY_POSITION is 1, the value of BOTTOM.
    /// </summary>
    public const int BOTTOM = 1; // INT_TYPE
    public const int TOP = 2; // INT_TYPE
    public const int RIGHT = 3; // INT_TYPE
    public const int LEFT = 4; // INT_TYPE
    public const int CENTER = 5; // INT_TYPE
    /// <summary>
    /// There are five screen shape ids, 1 to 5. SCREEN_RATIO further down holds 2, the same number
    /// as PORTRAIT.
    /// </summary>
    public const int HIGH_PORTRAIT = 1; // INT_TYPE
    public const int PORTRAIT = 2; // INT_TYPE
    public const int SQUARE = 3; // INT_TYPE
    public const int LANDSCAPE = 4; // INT_TYPE
    public const int WIDE_LANDSCAPE = 5; // INT_TYPE
    /// <summary>
    /// The font sizes are not ordered by value: small is 8, medium is 0 and large is 16, so a size
    /// of 0 means medium, not "none". The faces are 0, 32 and 64, and the styles are plain 0 and
    /// bold 1.
    /// </summary>
    public const int FONT_STYLE_PLAIN = 0; // INT_TYPE
    public const int FONT_STYLE_BOLD = 1; // INT_TYPE
    public const int FONT_SIZE_SMALL = 8; // INT_TYPE
    public const int FONT_SIZE_MEDIUM = 0; // INT_TYPE
    public const int FONT_SIZE_LARGE = 16; // INT_TYPE
    public const int FONT_FACE_SYSTEM = 0; // INT_TYPE
    public const int FONT_FACE_MONOSPACE = 32; // INT_TYPE
    public const int FONT_FACE_PROPORTIONAL = 64; // INT_TYPE
    /// <summary>
    /// These are const copies of the numbers in KEYCODE_KEY_0, KEYCODE_KEY_1, KEYCODE_KEY_STAR and
    /// KEYCODE_KEY_POUND. They do not follow those static fields if the fields are remapped at run
    /// time.
    /// </summary>
    public const int MIDP_KEY_CODE_NUM0 = 48; // INT_TYPE
    public const int MIDP_KEY_CODE_NUM1 = 49; // INT_TYPE
    public const int MIDP_KEY_CODE_STAR = 42; // INT_TYPE
    public const int MIDP_KEY_CODE_POUND = 35; // INT_TYPE
    public const int VIRTUAL_KEYPAD_NONE = 0; // INT_TYPE
    public const int VIRTUAL_KEYPAD_FULL = 1; // INT_TYPE
    public const int VIRTUAL_KEYPAD_NAVIGATIONKEY = 2; // INT_TYPE
    public const int ACCELEROMETER_CONTROL_SCHEME_ANALOG_DIRECTIONS = 0; // INT_TYPE
    public const int ACCELEROMETER_CONTROL_SCHEME_RAW_DATA = 1; // INT_TYPE
    public const int JAR_SIZE_LIMIT = 10000; // INT_TYPE
    /// <summary>
    /// Both manager switches are true. The chosen managers are recorded as the ids 6 and 100 on the
    /// lines below.
    /// </summary>
    public static bool USE_HIGH_SCORE_MANAGER = true; // BOOLEAN_TYPE
    public static bool USE_LICENSE_MANAGER = true; // BOOLEAN_TYPE
    public const int USED_HIGH_SCORE_MANAGER = 6; // INT_TYPE
    public const int USED_LICENSE_MANAGER = 100; // INT_TYPE
    /// <summary>
    /// The three default alignments are 0, a value outside the BOTTOM to CENTER range of 1 to 5.
    /// </summary>
    public const int DEFAULT_TITLE_BAR_ALIGNMENT = 0; // INT_TYPE
    public const int DEFAULT_MENU_SCREEN_ALIGNMENT = 0; // INT_TYPE
    public const int DEFAULT_TEXT_SCREEN_ALIGNMENT = 0; // INT_TYPE
    /// <summary>
    /// Every messaging and link switch from here to USE_GMG_MULTI_LINK_FLOW keeps the false
    /// default. USE_LINK_IMAGES_IN_GMG, just after them, is true.
    /// </summary>
    public static bool USE_TELL_A_FRIEND; // BOOLEAN_TYPE
    public static bool USE_SAMSUNG_SMS; // BOOLEAN_TYPE
    public static bool USE_SIEMENS_SMS; // BOOLEAN_TYPE
    public static bool USE_SHORT_SMS_MESSAGE; // BOOLEAN_TYPE
    public static bool USE_THREAD_FOR_SMS; // BOOLEAN_TYPE
    public static bool SUPPORTS_MMS_MESSAGES; // BOOLEAN_TYPE
    public static bool USE_MMS_MESSAGES; // BOOLEAN_TYPE
    public static bool USE_THREAD_FOR_MMS; // BOOLEAN_TYPE
    public static bool USE_GET_MORE_GAMES; // BOOLEAN_TYPE
    public static bool USE_GMG_MULTI_LINK_FLOW; // BOOLEAN_TYPE
    public static bool USE_LINK_IMAGES_IN_GMG = true; // BOOLEAN_TYPE
    public static bool USE_MOBILE_LEAGUE; // BOOLEAN_TYPE
    public static bool USE_HYBRID_HIGHSCORES = true; // BOOLEAN_TYPE
    public static bool USE_SPRINT_HIGHSCORES; // BOOLEAN_TYPE
    public static bool USE_3UK_HIGHSCORES_WRAPPER; // BOOLEAN_TYPE
    public static bool USE_VODAFONE_TRIAL; // BOOLEAN_TYPE
    public static bool HIDE_CANVAS_IN_MOBILE_LEAGUE; // BOOLEAN_TYPE
    public static bool HIDE_CANVAS_ON_PLATFORM_REQUEST; // BOOLEAN_TYPE
    public static bool REMOVE_DISPLAYABLE_IN_NETWORK_COMMUNICATIONS; // BOOLEAN_TYPE
    public static bool REMOVE_DISPLAYABLE_FULLY; // BOOLEAN_TYPE
    public static bool MINIMIZE_ON_SYS_NOTIFICATION; // BOOLEAN_TYPE
    public static bool USE_CUSTOM_DATA_INPUT_STREAM; // BOOLEAN_TYPE
    /// <summary>
    /// Platform requests are on, but the exit, pause, thread and sleep switches tied to them by
    /// name are all false.
    /// </summary>
    public static bool USE_PLATFORM_REQUEST = true; // BOOLEAN_TYPE
    public static bool EXIT_ON_PLATFORM_REQUEST; // BOOLEAN_TYPE
    public static bool PAUSE_ON_PLATFORM_REQUEST; // BOOLEAN_TYPE
    public static bool USE_THREAD_FOR_PLATFORM_REQUEST; // BOOLEAN_TYPE
    public static bool CONNECTION_KEEPALIVE; // BOOLEAN_TYPE
    public static bool SLEEP_IN_ML_LOGIC_UPDATE; // BOOLEAN_TYPE
    public static bool FREE_MENUS_IN_NETWORK_COMPONENTS = true; // BOOLEAN_TYPE
    public static bool DYNAMIC_APP_NAME_AND_ID = false; // BOOLEAN_TYPE
    /// <summary>
    /// The free trial and hybrid free trial are on. DEMO_TIME_LIMIT is 60 and DEMO_PLAY_COUNT_LIMIT
    /// is 5, a separate count.
    /// </summary>
    public static bool USE_FREE_TRIAL = true; // BOOLEAN_TYPE
    public static bool USE_HYBRID_FREE_TRIAL = true; // BOOLEAN_TYPE
    public static bool USE_GALROTRO_TRIAL; // BOOLEAN_TYPE
    public static bool USE_MENU_ITEM_FOR_HIGH_SCORE_MANAGER = true; // BOOLEAN_TYPE
    public static bool USE_MENU_ITEM_FOR_LICENSE_MANAGER = true; // BOOLEAN_TYPE
    public static bool LICENSE_MANAGER_MENU_ITEM_ON_TOP = true; // BOOLEAN_TYPE
    public static bool USE_TIMER_FOR_LICENSE_MANAGER = true; // BOOLEAN_TYPE
    public const int DEMO_TIME_LIMIT = 60; // INT_TYPE
    public const int DEMO_PLAY_COUNT_LIMIT = 5; // INT_TYPE
    public static bool ENABLE_SETTING_RECORD_STORE_READ_ONLY = true; // BOOLEAN_TYPE
    public static bool USE_UNLOCKABLE_TRIAL; // BOOLEAN_TYPE
    public static bool USE_GAME_SERVER; // BOOLEAN_TYPE
    public static bool USE_NETWORK = true; // BOOLEAN_TYPE
    public static bool USE_GAME_COMMUNITY_BLOCKING_CALLS = true; // BOOLEAN_TYPE
    public static bool USE_INGAME_ADVERTISING; // BOOLEAN_TYPE
    public static bool SLEEP_AFTER_PLATFORM_REQUEST; // BOOLEAN_TYPE
    public static bool USE_NETWORK_USAGE_TERMS; // BOOLEAN_TYPE
    public static bool USE_GMG_LINK_ASSETS; // BOOLEAN_TYPE
    public static bool USE_SONYERICSSON_EMBED; // BOOLEAN_TYPE
    public static bool USE_CHOCOLATE_CLUB; // BOOLEAN_TYPE
    public static bool USE_PACKAGER_DROPPABLE_CONTENT; // BOOLEAN_TYPE
    /// <summary>
    /// USE_CALL_SERIALLY and SYNCHRONIZED_CALL_SERIALLY are both true.
    /// </summary>
    public static bool USE_CALL_SERIALLY = true; // BOOLEAN_TYPE
    public static bool CLOSE_MAIN_LOOP_ON_PAUSE; // BOOLEAN_TYPE
    public static bool DISABLE_MAIN_LOOP_PAUSING; // BOOLEAN_TYPE
    public static bool DISABLE_HIDE_NOTIFY_PAUSE; // BOOLEAN_TYPE
    public static bool SKIP_FIRST_HIDE_NOTIFY_PAUSE; // BOOLEAN_TYPE
    public static bool FORCE_RESUMING_ON_SHOW_NOTIFY; // BOOLEAN_TYPE
    public static bool PAUSE_ON_SHOW_NOTIFY; // BOOLEAN_TYPE
    /// <summary>
    /// Among the main-loop and pause switches around it, only USE_YIELD_TO_INTERRUPT and
    /// SYNCHRONIZED_CALL_SERIALLY are true; the rest take the false default.
    /// </summary>
    public static bool USE_YIELD_TO_INTERRUPT = true; // BOOLEAN_TYPE
    public static bool IGNORE_END_OF_MEDIA_EVENTS; // BOOLEAN_TYPE
    public static bool USE_MANUAL_PAUSE; // BOOLEAN_TYPE
    public static bool FIX_BROKEN_CLOCK_ON_MANUAL_PAUSE; // BOOLEAN_TYPE
    public static bool SKIP_LOOP_AFTER_KEY_EVENT; // BOOLEAN_TYPE
    public static bool SYNCHRONIZED_CALL_SERIALLY = true; // BOOLEAN_TYPE
    public static bool BUFFER_KEY_AND_APP_EVENTS; // BOOLEAN_TYPE
    public static bool USE_BLACKBERRY_PHONE_LISTENER; // BOOLEAN_TYPE
    /// <summary>
    /// The timing constants are 0, 1 and 2000. MANUAL_PAUSE_TIME is large next to the other two,
    /// and USE_MANUAL_PAUSE above is false.
    /// </summary>
    public const int SYSTEM_COMPONENT_SLEEP_TIME = 0; // INT_TYPE
    public const int INTERRUPTION_SLEEP_TIME = 1; // INT_TYPE
    public const int MANUAL_PAUSE_TIME = 2000; // INT_TYPE
    /// <summary>
    /// The starting delta time of 40 falls between DELTA_TIME_LOWER_LIMIT (25) and
    /// DELTA_TIME_UPPER_LIMIT (50, or 200 after init on a quirky platform).
    /// </summary>
    public const int INITIAL_DELTA_TIME = 40; // INT_TYPE
    public static bool USE_SOUND = true; // BOOLEAN_TYPE
    public static bool USE_SOUND_EFFECTS = true; // BOOLEAN_TYPE
    public static bool PLAY_MUSIC_AND_EFFECTS_SIMULTANEOUSLY = true; // BOOLEAN_TYPE
    public static bool SOUND_LOOPING_BUG; // BOOLEAN_TYPE
    public static bool USE_SOUND_DURATION_FOR_LOOPING; // BOOLEAN_TYPE
    public static bool PLAY_EMPTY_SOUND_TO_STOP; // BOOLEAN_TYPE
    public static bool PLAY_EMPTY_MIDI_AT_PAUSE; // BOOLEAN_TYPE
    public static bool VOLUME_CONTROL_PROBLEMS; // BOOLEAN_TYPE
    public static bool STOP_SOUND_ON_PAUSE = true; // BOOLEAN_TYPE
    public static bool STOP_SOUND_INSTEAD_OF_PAUSE_SOUND; // BOOLEAN_TYPE
    public static bool STOP_SOUND_ON_RESUME; // BOOLEAN_TYPE
    public static bool PRELOAD_SOUNDS; // BOOLEAN_TYPE
    public static bool PREFETCH_SOUNDS_ON_LOADING; // BOOLEAN_TYPE
    public static bool USE_INGAME_VOLUME_CONTROL = true; // BOOLEAN_TYPE
    public static bool TRIVIAL_RECORDSTORE_ACT; // BOOLEAN_TYPE
    public static bool STOP_ON_EVENT; // BOOLEAN_TYPE
    public static bool WAIT_ON_UPDATE; // BOOLEAN_TYPE
    public static bool DELAY_SOUNDS_ON_RESUME; // BOOLEAN_TYPE
    /// <summary>
    /// SKIP_SIMULTANEOUS_SOUND_EFFECTS is true and PLAY_SIMULTANEOUS_SOUND_EFFECTS below is false.
    /// PLAY_MUSIC_AND_EFFECTS_SIMULTANEOUSLY, a third field, is true.
    /// </summary>
    public static bool SKIP_SIMULTANEOUS_SOUND_EFFECTS = true; // BOOLEAN_TYPE
    public static bool SKIP_SOUNDS_AFTER_PAUSE_UNTIL_KEY_PRESS; // BOOLEAN_TYPE
    public static bool CALL_GET_DURATION_WHILE_PLAYING_MUSIC; // BOOLEAN_TYPE
    public static bool PLAY_SIMULTANEOUS_SOUND_EFFECTS; // BOOLEAN_TYPE
    public static bool USE_SOUND_MUTED_NOTIFICATION_SCREEN; // BOOLEAN_TYPE
    public static bool SUPPORTS_SOUND_RATE_CONTROL; // BOOLEAN_TYPE
    public static bool SUPPORTS_SOUND_MASTER_VOLUME_CONTROL; // BOOLEAN_TYPE
    /// <summary>
    /// The SUPPORTS_ and USE_ volume and rate switches come in separate pairs. Channel volume
    /// support is true, but USE_SOUND_CHANNEL_VOLUME_CONTROL is false, and none of the three USE_
    /// fields is set.
    /// </summary>
    public static bool SUPPORTS_SOUND_CHANNEL_VOLUME_CONTROL = true; // BOOLEAN_TYPE
    public static bool USE_SOUND_RATE_CONTROL; // BOOLEAN_TYPE
    public static bool USE_SOUND_MASTER_VOLUME_CONTROL; // BOOLEAN_TYPE
    public static bool USE_SOUND_CHANNEL_VOLUME_CONTROL; // BOOLEAN_TYPE
    public static bool SET_SOUND_CONTROLS_ON_EVERY_LOOP; // BOOLEAN_TYPE
    /// <summary>
    /// The default sound volume is 100.
    /// </summary>
    public const int DEFAULT_SOUND_VOLUME = 100; // INT_TYPE
    public static bool USE_BACKLIGHT = true; // BOOLEAN_TYPE
    public static bool USE_VIBRA; // BOOLEAN_TYPE
    public static bool USE_MOUSE_POINTER_IMAGE; // BOOLEAN_TYPE
    public static bool USE_J2SE; // BOOLEAN_TYPE
    public static bool USE_CONTROLLER; // BOOLEAN_TYPE
    public static bool USE_MAIN_MENU_ITEM_FOR_CONTROLLER; // BOOLEAN_TYPE
    public static bool USE_SETTINGS_MENU_SWITCH_ITEM_FOR_CONTROLLER; // BOOLEAN_TYPE
    /// <summary>
    /// Bluetooth and accelerometer support and use are all false, though the accelerometer
    /// constants below still hold values.
    /// </summary>
    public static bool SUPPORTS_BLUETOOTH; // BOOLEAN_TYPE
    public static bool SUPPORTS_ACCELEROMETER; // BOOLEAN_TYPE
    public static bool USE_ACCELEROMETER; // BOOLEAN_TYPE
    /// <summary>
    /// The on and off thresholds share the value 200.
    /// </summary>
    public const int USED_CONTROLLER = 0; // INT_TYPE
    public const int CONTROLLER_THRESHOLD_ON = 200; // INT_TYPE
    public const int CONTROLLER_THRESHOLD_OFF = 200; // INT_TYPE
    /// <summary>
    /// The accelerometer scheme is 0, ACCELEROMETER_CONTROL_SCHEME_ANALOG_DIRECTIONS. The range
    /// angle is 45 and the device maximum angle value is -1.
    /// </summary>
    public const int USED_ACCELEROMETER_CONTROL_SCHEME = 0; // INT_TYPE
    public const int ACCELEROMETER_ZERO_Y_ANGLE = 0; // INT_TYPE
    public const int ACCELEROMETER_ANALOG_RANGE_ANGLE = 45; // INT_TYPE
    public const int ACCELEROMETER_DEVICE_MAX_ANGLE_VALUE = -1; // INT_TYPE
    /// <summary>
    /// The icon size text has three numbers separated by "x", and the file name is held separately
    /// in MIDLET_ICON_FILE_NAME.
    /// </summary>
    public static java.lang.String MIDLET_ICON = (java.lang.String)"16x16x12"; // STRING_TYPE
    public static java.lang.String MIDLET_ICON_FILE_NAME = (java.lang.String)"icon.png"; // STRING_TYPE
    public static bool USE_DYNAMIC_LANGUAGE_CHANGE = true; // BOOLEAN_TYPE
    /// <summary>
    /// The resource pack and text pack limits are both 1024.
    /// </summary>
    public const int MAX_RESOURCE_PACK_SIZE = 1024; // INT_TYPE
    public const int MAX_TEXT_PACK_SIZE = 1024; // INT_TYPE
    public const int PRELOAD_HEAP_SIZE = 0; // INT_TYPE
    public static bool RESOURCE_STREAM_MEMORY_LEAK; // BOOLEAN_TYPE
    public static bool DISABLE_FREE_IMAGE_RESOURCES; // BOOLEAN_TYPE
    /// <summary>
    /// The resource, image and text caching switches are all off.
    /// </summary>
    public static bool RESOURCE_CACHING; // BOOLEAN_TYPE
    public static bool IMAGE_CACHING; // BOOLEAN_TYPE
    public static bool TEXT_CACHING; // BOOLEAN_TYPE
    public static bool KEEP_SOUND_FILE_EXTENSIONS; // BOOLEAN_TYPE
    public static bool KEEP_IMAGE_FILE_EXTENSIONS; // BOOLEAN_TYPE
    public static bool USE_DAVINCI_PNG_FORMAT; // BOOLEAN_TYPE
    public static bool DAVINCI_HEAP_LOADING = true; // BOOLEAN_TYPE
    public static java.lang.String DAVINCI_COLOR_CORRECTION = (java.lang.String)"null"; // STRING_TYPE
    public static java.lang.String USE_DAVINCI_IMAGE_FORMAT = (java.lang.String)"null"; // STRING_TYPE
    public static bool DAVINCI_PACK_IMAGES = true; // BOOLEAN_TYPE
    public static bool USE_ALPHA_IMAGES; // BOOLEAN_TYPE
    public static bool DO_GC_IN_EVERY_LOOP; // BOOLEAN_TYPE
    public static bool SLOW_RECORD_STORE_HANDLING; // BOOLEAN_TYPE
    public static bool USE_OPTIMIZED_TEXT_PACKING; // BOOLEAN_TYPE
    /// <summary>
    /// The image scale factor is 1.
    /// </summary>
    public const int IMAGE_SCALE_FACTOR = 1; // INT_TYPE
    /// <summary>
    /// The screen is 240 by 320. The letter-box size below is the same, RESOLUTION holds the text
    /// "240,320", and PIXEL_COUNT holds 76800, which is 240 × 320. These are separate literals, so
    /// changing the resolution means updating all of them by hand.
    /// </summary>
    public const int REAL_SCREEN_WIDTH = 240; // INT_TYPE
    public const int REAL_SCREEN_HEIGHT = 320; // INT_TYPE
    public const int LETTER_BOX_SCREEN_WIDTH = 240; // INT_TYPE
    public const int LETTER_BOX_SCREEN_HEIGHT = 320; // INT_TYPE
    /// <summary>
    /// The letter-box position is 5 on both axes. USE_LETTER_BOX below is false.
    /// </summary>
    public const int LETTERBOX_SCREEN_HORIZONTAL_POSITION = 5; // INT_TYPE
    public const int LETTERBOX_SCREEN_VERTICAL_POSITION = 5; // INT_TYPE
    public const int SCREEN_RATIO = 2; // INT_TYPE
    /// <summary>
    /// The maximum image width and height are both -1.
    /// </summary>
    public const int MAX_IMAGE_WIDTH = -1; // INT_TYPE
    public const int MAX_IMAGE_HEIGHT = -1; // INT_TYPE
    public const int USED_RENDERING_PLATFORM = 0; // INT_TYPE
    public static bool USE_REAL_SCREEN_SIZE; // BOOLEAN_TYPE
    public static bool USE_LETTER_BOX; // BOOLEAN_TYPE
    public static bool USE_CHANGING_SCREEN_SIZE = true; // BOOLEAN_TYPE
    public static java.lang.String RESOLUTION = (java.lang.String)"240,320"; // STRING_TYPE
    /// <summary>
    /// USE_ROTATING_SCREEN and LANDSCAPE_MODE_NOT_SUPPORTED are both true, while
    /// PORTRAIT_MODE_NOT_SUPPORTED is false.
    /// </summary>
    public static bool USE_ROTATING_SCREEN = true; // BOOLEAN_TYPE
    public static bool LANDSCAPE_MODE_NOT_SUPPORTED = true; // BOOLEAN_TYPE
    public static bool REAL_WIDTH_HEIGHT_AT_PORTRAITSCREEN; // BOOLEAN_TYPE
    public static bool PORTRAIT_MODE_NOT_SUPPORTED; // BOOLEAN_TYPE
    public static bool USE_DOUBLE_BUFFERING; // BOOLEAN_TYPE
    public static bool USE_GRAPHICAL_FONT = true; // BOOLEAN_TYPE
    public static bool FORCE_REDRAW; // BOOLEAN_TYPE
    public static bool DISABLE_DRAWING_OUTSIDE_VIEWPORT; // BOOLEAN_TYPE
    public static bool KEYPRESS_STARVATION_FIX; // BOOLEAN_TYPE
    public static bool SET_FULL_SCREEN_CLIP; // BOOLEAN_TYPE
    public static bool USE_SET_CLIP = true; // BOOLEAN_TYPE
    public static bool USE_DRAW_TO_IMAGE = true; // BOOLEAN_TYPE
    public static bool PASSIVE_MATRIX_DISPLAY; // BOOLEAN_TYPE
    public static bool FORCE_GRAPHICAL_FONT; // BOOLEAN_TYPE
    public static bool USE_REALTIME_TRANSFORMATIONS_FOR_ALPHA_IMAGES; // BOOLEAN_TYPE
    public static bool USE_GRADIENT = true; // BOOLEAN_TYPE
    public const int PIXEL_COUNT = 76800; // INT_TYPE
    /// <summary>
    /// HEAP_LIMIT is 30000. ABSOLUTE_JAR_SIZE_LIMIT is 10000 times JAR_SIZE_LIMIT: 100000000
    /// against 10000.
    /// </summary>
    public const int HEAP_LIMIT = 30000; // INT_TYPE
    public const int ABSOLUTE_JAR_SIZE_LIMIT = 100000000; // INT_TYPE
    /// <summary>
    /// The three Arabic reversal switches, for digits, parentheses and brackets, keep the false
    /// default.
    /// </summary>
    public static bool REVERSE_DIGITS_IN_ARABIC_STRINGS; // BOOLEAN_TYPE
    public static bool REVERSE_PARENTHESES_IN_ARABIC_STRINGS; // BOOLEAN_TYPE
    public static bool REVERSE_BRACKETS_IN_ARABIC_STRINGS; // BOOLEAN_TYPE
    public static bool USE_SYSTEM_INPUT; // BOOLEAN_TYPE
    public static bool USE_TOUCH_SCREEN = true; // BOOLEAN_TYPE
    public static bool USE_VOLUME_CONTROL_KEYS; // BOOLEAN_TYPE
    public static bool USE_EXIT_CONFIRMATION = true; // BOOLEAN_TYPE
    /// <summary>
    /// All five text and number input switches are off, while USE_CHEAT_CODE just below them is
    /// true.
    /// </summary>
    public static bool ENABLE_USER_NAME_INPUT; // BOOLEAN_TYPE
    public static bool ENABLE_NUMERIC_INPUT; // BOOLEAN_TYPE
    public static bool ENABLE_PHONENUMBER_INPUT; // BOOLEAN_TYPE
    public static bool ENABLE_TEXT_INPUT; // BOOLEAN_TYPE
    public static bool ENABLE_LOCALIZED_TEXT_INPUT; // BOOLEAN_TYPE
    public static bool USE_CHEAT_CODE = true; // BOOLEAN_TYPE
    public static bool USE_ZEEMOTE; // BOOLEAN_TYPE
    public static bool SUPPORTS_FULL_TOUCH; // BOOLEAN_TYPE
    public static bool USE_VIRTUAL_KEYPAD; // BOOLEAN_TYPE
    public static bool USE_SHORT_SOFTKEY_LABELS; // BOOLEAN_TYPE
    public static bool USE_SHORT_SK_GREEK_AS_ENGLISH; // BOOLEAN_TYPE
    public static bool NEGATIVE_SOFTKEY_NOT_VISIBLE; // BOOLEAN_TYPE
    /// <summary>
    /// DELAY_ON_SETTING_SOFTKEYS, USE_GRAPHICAL_FONT_FOR_SOFTKEYS and USE_LEFT_SK_AS_DEFAULT are
    /// the softkey switches set to true; the others in this group take the false default.
    /// </summary>
    public static bool DELAY_ON_SETTING_SOFTKEYS = true; // BOOLEAN_TYPE
    public static bool SOFTKEY_REMOVAL_FIX; // BOOLEAN_TYPE
    public static bool SOFTKEY_EVENT_ON_KEY_RELEASED; // BOOLEAN_TYPE
    public static bool USE_GRAPHICAL_FONT_FOR_SOFTKEYS = true; // BOOLEAN_TYPE
    public static bool USE_LEFT_SK_AS_DEFAULT = true; // BOOLEAN_TYPE
    public static bool DRAW_SOFTKEY_ICON; // BOOLEAN_TYPE
    public static bool FIX_SK_PLACEMENT_USING_EMPTY_SK; // BOOLEAN_TYPE
    public static bool PAD_SOFTKEY_WITH_BLANK; // BOOLEAN_TYPE
    public static bool USE_BACK_KEY_FUNCTIONALITY; // BOOLEAN_TYPE
    public static bool USE_CLEAR_KEY_FUNCTIONALITY; // BOOLEAN_TYPE
    public static bool USE_MIDDLE_SOFTKEY; // BOOLEAN_TYPE
    public static bool USE_SE_RETURN_KEY; // BOOLEAN_TYPE
    public static bool REVERSE_SOFTKEYS_IN_SYSTEM_COMPONENTS; // BOOLEAN_TYPE
    public const int KEYPAD_TYPE = 1; // INT_TYPE
    /// <summary>
    /// The erase key is -8.
    /// </summary>
    public const int KEY_CODE_ERASE_KEY = -8; // INT_TYPE
    /// <summary>
    /// KEY_CODE_SYMBOL (49) and KEY_CODE_WHITESPACE (48) are const. They do not share values with
    /// KEYCODE_KEY_SYMBOL (42) and KEYCODE_KEY_WHITESPACE (48) only by name: whitespace matches
    /// (48) but symbol does not (49 against 42).
    /// </summary>
    public const int KEY_CODE_SYMBOL = 49; // INT_TYPE
    public const int KEY_CODE_WHITESPACE = 48; // INT_TYPE
    /// <summary>
    /// The volume up and down codes, like the virtual key icon sizes, are 0, so the two volume keys
    /// hold the same number.
    /// </summary>
    public const int KEY_CODE_VOLUME_UP = 0; // INT_TYPE
    public const int KEY_CODE_VOLUME_DOWN = 0; // INT_TYPE
    public const int VIRTUAL_KEY_ICON_WIDTH = 0; // INT_TYPE
    public const int VIRTUAL_KEY_ICON_HEIGHT = 0; // INT_TYPE
    /// <summary>
    /// The primary and alternative softkey codes are identical, 112 for left and 113 for right.
    /// </summary>
    public const int KEY_CODE_LEFT_SOFTKEY = 112; // INT_TYPE
    public const int KEY_CODE_RIGHT_SOFTKEY = 113; // INT_TYPE
    public const int ALTERNATIVE_KEY_CODE_LEFT_SOFTKEY = 112; // INT_TYPE
    public const int ALTERNATIVE_KEY_CODE_RIGHT_SOFTKEY = 113; // INT_TYPE
    /// <summary>
    /// The softkey outline is 0, the COLOR_BLACK value, while the softkey colour and the area
    /// background are 16777215, the COLOR_WHITE value.
    /// </summary>
    public const int SOFTKEY_OUTLINE_COLOR = 0; // HEX_TYPE
    public const int SOFTKEY_COLOR = 16777215; // HEX_TYPE
    public const int SOFTKEY_AREA_BACKGROUND_COLOR = 16777215; // HEX_TYPE
    /// <summary>
    /// Read against the FONT_ constants, the softkey font is bold (1), monospace (32) and small
    /// (8).
    /// </summary>
    public const int SOFT_KEY_FONT_STYLE = 1; // INT_TYPE
    public const int SOFT_KEY_FONT_FACE = 32; // INT_TYPE
    public const int SOFT_KEY_FONT_SIZE = 8; // INT_TYPE
    public const int SOFT_KEY_MARGIN = 2; // INT_TYPE
    public const int SOFTKEY_POSITION = 1; // INT_TYPE
    /// <summary>
    /// The back key is -11 and the middle softkey is -5. Both are negative like the left and right
    /// softkey codes above.
    /// </summary>
    public const int KEY_CODE_BACK_KEY = -11; // INT_TYPE
    public const int KEY_CODE_MIDDLE_SOFTKEY = -5; // INT_TYPE
    public const int CUSTOM_SOFTKEY_AREA_HEIGHT = 0; // INT_TYPE
    public static java.lang.String MIDP_PROFILE = (java.lang.String)"MIDP-2.0"; // STRING_TYPE
    public static java.lang.String CLDC_PROFILE = (java.lang.String)"CLDC-1.0"; // STRING_TYPE
    public static java.lang.String OBFUSCATOR = (java.lang.String)"proguard"; // STRING_TYPE
    public static java.lang.String OBFUSCATOR_OPTIONS = (java.lang.String)"-keepclasseswithmembers public class * extends WelbeTixMIDlet; -overloadaggressively; -dontusemixedcaseclassnames; -allowaccessmodification; -defaultpackage"; // STRING_TYPE
    public static java.lang.String COMPRESSOR = (java.lang.String)"none"; // STRING_TYPE
    public static java.lang.String CLASSPATH = (java.lang.String)"cldcapi10.jar;midpapi20.jar;mmapi.jar"; // STRING_TYPE
    public static java.lang.String PACKAGER_PROFILE = (java.lang.String)"null"; // STRING_TYPE
    public static java.lang.String BUILD_TARGET = (java.lang.String)"1.4"; // STRING_TYPE
    /// <summary>
    /// Five language codes are joined by hyphens in one string.
    /// </summary>
    public static java.lang.String BUILD_LANGUAGES = (java.lang.String)"en-fr-it-de-es"; // STRING_TYPE
    public static bool PACK_MIDLET_SUITE; // BOOLEAN_TYPE
    public static java.lang.String BUILD_OPTIONS = (java.lang.String)"null"; // STRING_TYPE
    public static bool DEBUG_TOOLKIT; // BOOLEAN_TYPE
    public static bool USE_ALTERNATE_MIDLET_NAME_IN_PACKAGER; // BOOLEAN_TYPE
    public static bool SKIP_OBFUSCATION; // BOOLEAN_TYPE
    public static bool USE_LOADING_BAR_FOR_RECORD_STORE; // BOOLEAN_TYPE
    /// <summary>
    /// True, while DRAW_FPS_METER on the next line keeps the false default.
    /// </summary>
    public static bool DRAW_BOSSES_EVERY_250_MS_TICK = true; // BOOLEAN_TYPE
    public static bool DRAW_FPS_METER; // BOOLEAN_TYPE
    /// <summary>
    /// Lives of a new game, as every literal 5 in ElneNia; high score tables 3 and 4 as
    /// ElneNia.updateProfileMenus reads them.
    /// </summary>
    public const int DEFAULT_LIVES = 5; // INT_TYPE
    public const int HIGHSCORE_TABLE_TIMEATTACK = 3; // INT_TYPE
    public const int HIGHSCORE_TABLE_INFINITETOWER = 4; // INT_TYPE

    /// <summary>
    /// Init the variables in the Statics
    /// </summary>
    public static void init()
    {
        // Only this quirk changes any field in init. Without it, the method leaves every field as
        // it was, and setting fixed values means calling it more than once gives the same result.
        if (Platform.hasQuirk(Platform.Quirk.NO_MMAPI_YIELD))
        {
            // Widens the allowed delta-time range from 25..50 to 25..200.
            DELTA_TIME_UPPER_LIMIT = 200;
            // Brings the ball from 115 to 100 percent. The paddle (110) and power-up box (100)
            // percentages are const and stay as they are.
            BALL_SPEED_PERCENTAGE = 100;
        }
    }
}
