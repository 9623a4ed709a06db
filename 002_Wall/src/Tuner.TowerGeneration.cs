using javax.microedition.lcdui;

public partial class Tuner
{
    // Max. number of continues in Ultimate mode
    public const int NUM_OF_CONTINUES                           = 3;

    // Number of classic mode levels without snake, which is set to 60 according to game design.
    public const int NUM_OF_CLASSIC_MODE_LEVELS_WITHOUT_SNAKE   = 60;
    public const int NUM_OF_SPACE_INVADERS_LEVELS = 3;

    // Defines the depth of {EASY, MEDIUM, HARD, EXPERT} towers. Generation algorithm will place rectangular areas using this height.
    public const int TOWER_HEIGHT_EASY = 5;
    public const int TOWER_HEIGHT_MEDIUM = 5;
    public const int TOWER_HEIGHT_HARD = 5;
    public const int TOWER_HEIGHT_EXPERT = 5;
    /// <summary>
    /// Static fields copied from the tower-height consts at type initialisation. Changing a
    /// TOWER_HEIGHT later does not update them.
    /// </summary>
    public static int EASY_SEGMENT_HEIGHT_IN_ULTIMATE = TOWER_HEIGHT_EASY;
    public static int EASY_SEGMENT_HEIGHT_IN_TIME_ATTACK = TOWER_HEIGHT_EASY;
    public static int EASY_SEGMENT_HEIGHT_IN_INFINITE_TOWER = TOWER_HEIGHT_EASY;
    public static int MEDIUM_SEGMENT_HEIGHT_IN_ULTIMATE = TOWER_HEIGHT_MEDIUM;
    public static int MEDIUM_SEGMENT_HEIGHT_IN_TIME_ATTACK = TOWER_HEIGHT_MEDIUM;
    public static int MEDIUM_SEGMENT_HEIGHT_IN_INFINITE_TOWER = TOWER_HEIGHT_MEDIUM;
    public static int HARD_SEGMENT_HEIGHT_IN_ULTIMATE = TOWER_HEIGHT_HARD;
    public static int HARD_SEGMENT_HEIGHT_IN_TIME_ATTACK = TOWER_HEIGHT_HARD;
    public static int HARD_SEGMENT_HEIGHT_IN_INFINITE_TOWER = TOWER_HEIGHT_HARD;
    public static int EXPERT_SEGMENT_HEIGHT_IN_ULTIMATE = TOWER_HEIGHT_EXPERT;
    public static int EXPERT_SEGMENT_HEIGHT_IN_TIME_ATTACK = TOWER_HEIGHT_EXPERT;
    public static int EXPERT_SEGMENT_HEIGHT_IN_INFINITE_TOWER = TOWER_HEIGHT_EXPERT;

    // Probability of every-row crossword opening in percentage (1st cell in every row would be filled with filler button)
    public static int PROBABILITY_OF_AREA_DIVISION = 50;

    // Probability of using template (instead of full random) for tile placement
    public static int PROBABILITY_OF_USING_TEMPLATES = 40;

    // These probabilities should be set so that more bricks are basic, and less are rocks and metals
    // Probabilities of color patterns
    public static int PROBABILITY_COLOR_PATTERN_NORMAL   = 50;
    public static int PROBABILITY_COLOR_PATTERN_FLIPFLOP = 75;
    public static int PROBABILITY_COLOR_PATTERN_RANDOM   = 100;

    // Probabilities of event occurence
    public static int PROBABILITY_FOR_COLOR_FLIP    = 15;
    /// <summary>
    /// Derived at initialisation, so it must stay declared after PROBABILITY_FOR_COLOR_FLIP.
    /// Changing that field later at run time does not update this one.
    /// </summary>
    public static int PROBABILITY_FOR_UNICOLOR      = Tuner.PROBABILITY_FOR_COLOR_FLIP + 10;
    public static int PROBABILITY_FOR_UNICOLOR_AREA = Tuner.PROBABILITY_FOR_UNICOLOR + 20;

    /// <summary>
    /// These differ from the debug *_LEVEL_* ranges. For example, EASY_MAX_VALUE is 60000 here and
    /// EASY_LEVEL_MAX_VALUE is 45000.
    /// </summary>
    public static int EASY_MIN_VALUE = 30000;
    public static int EASY_MAX_VALUE = 60000;
    public static int MEDIUM_MIN_VALUE = 40000;
    public static int MEDIUM_MAX_VALUE = 80000;
    public static int HARD_MIN_VALUE = 50000;
    public static int HARD_MAX_VALUE = 100000;
    public static int EXPERT_LEVEL_MAX_VALUE = 3000000;
    public static int EXPERT_MIN_VALUE = 80000;
    public static int EXPERT_MAX_VALUE = 320000;

    public static int EASY_THRESHOLD_MIN_VALUE = 50;
    public static int EASY_THRESHOLD_MAX_VALUE = 150;
}
