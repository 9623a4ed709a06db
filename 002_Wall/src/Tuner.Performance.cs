/*
 * Holds bounds for a player performance value and per-difficulty ranges that overlap, e.g. 40000
 * to 45000 is in both easy and medium; moving from MIN to MAX at the per-game limit takes (3000000
 * - 30000) / 5000 = 594 games.
 */
using javax.microedition.lcdui;

public partial class Tuner
{
    /// <summary>
    /// Debug copies of the performance bounds. PLAYER_PERFORMANCE_MAX equals EXPERT_LEVEL_MAX_VALUE
    /// (3000000) in Tuner.TowerGeneration.cs.
    /// </summary>
    public const int PLAYER_PERFORMANCE_MIN = 30000;
    public const int PLAYER_PERFORMANCE_MAX = 3000000;
    public const int PLAYER_PERFORMANCE_MAX_CHANGE_PER_GAME = 5000;
    public const int EASY_LEVEL_MIN_VALUE = 30000;
    public const int EASY_LEVEL_MAX_VALUE = 45000;
    public const int MEDIUM_LEVEL_MIN_VALUE = 40000;
    public const int MEDIUM_LEVEL_MAX_VALUE = 60000;
    public const int HARD_LEVEL_MIN_VALUE = 50000;
    public const int HARD_LEVEL_MAX_VALUE = 100000;
    public const int EXPERT_LEVEL_MIN_VALUE = 80000;
}
