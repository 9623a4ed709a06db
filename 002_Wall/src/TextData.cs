/// <summary>
/// Tutorial, milestone and unlock text IDs, the numbers ElneNia's static constructor puts in
/// TUTORIAL_TIDS, POWERUP_MENU_TIDS, MILESTONE_NAME_TIDS and UNLOCK_TIDS.
/// </summary>
public class TextData
{
    /// <summary>
    /// All these IDs are below 65536, so under the file and entry split TextIDsVars describes, each
    /// is entry N of text file 0: 52 &gt;&gt; 16 is 0 and 52 &amp; 0xFFFF is 52.
    /// </summary>
    public const int TID_TUTORIALS_CONTROLS = 2;
    public const int TID_TUTORIALS_OBJECTIVES_CLASSIC = 3;
    public const int TID_TUTORIALS_OBJECTIVES_ULTIMATE = 4;
    public const int TID_TUTORIALS_KEY = 5;
    public const int TID_TUTORIALS_BONUS_BRICK = 6;
    public const int TID_TUTORIALS_BONUS_LEVEL = 7;
    /// <summary>
    /// The tutorial IDs run one apart only from 2 to 7; after that they skip numbers, so a later
    /// tutorial's ID does not follow from the one before it.
    /// </summary>
    public const int TID_TUTORIALS_INVADERS = 10;
    public const int TID_TUTORIALS_BOSS = 12;
    public const int TID_TUTORIALS_TIME_ATTACK = 13;
    public const int TID_TUTORIALS_INFINITE = 14;
    /// <summary>
    /// The power-up tutorials are mostly two apart, but 18 to 19 is one apart and 47 to 50 is three
    /// apart.
    /// </summary>
    public const int TID_TUTORIALS_POWERUP_LASER = 16;
    public const int TID_TUTORIALS_POWERUP_NUKE = 18;
    public const int TID_TUTORIALS_POWERUP_BALL_SLOW = 19;
    public const int TID_TUTORIALS_POWERUP_BALL_FAST = 21;
    public const int TID_TUTORIALS_POWERUP_MINE = 23;
    public const int TID_TUTORIALS_POWERUP_GRENADE = 25;
    public const int TID_TUTORIALS_POWERUP_SMARTBOMB = 27;
    public const int TID_TUTORIALS_POWERUP_BALLCONTROL = 29;
    public const int TID_TUTORIALS_POWERUP_FREEZE_SHOT = 31;
    public const int TID_TUTORIALS_POWERUP_ROCKET = 33;
    public const int TID_TUTORIALS_POWERUP_MIX = 35;
    public const int TID_TUTORIALS_POWERUP_UNSTOPPABLE = 37;
    public const int TID_TUTORIALS_POWERUP_RANDOM = 39;
    public const int TID_TUTORIALS_POWERUP_2X = 41;
    public const int TID_TUTORIALS_POWERUP_4X = 43;
    public const int TID_TUTORIALS_POWERUP_BIG_PADDLE = 45;
    public const int TID_TUTORIALS_POWERUP_SMALL_PADDLE = 47;
    public const int TID_TUTORIALS_POWERUP_MAGNET = 50;
    public const int TID_TUTORIALS_POWERUP_EXTRA_LIFE = 52;
    public const int TID_TUTORIALS_MAP_SCREEN = 86;
    public const int TID_TUTORIALS_BRICK_PILE = 87;
    public const int TID_TUTORIALS_ACHIEVEMENT = 88;
    /// <summary>
    /// The six milestone names are consecutive, so TID_MILESTONE_1 + i gives milestone i + 1 for i
    /// from 0 to 5.
    /// </summary>
    public const int TID_MILESTONE_1 = 70;
    public const int TID_MILESTONE_2 = 71;
    public const int TID_MILESTONE_3 = 72;
    public const int TID_MILESTONE_4 = 73;
    public const int TID_MILESTONE_5 = 74;
    public const int TID_MILESTONE_6 = 75;
    /// <summary>
    /// The four unlock texts are consecutive too, from 281 to 284, just above
    /// TextIDsVars.TEXT_UNLOCKED at 280.
    /// </summary>
    public const int TID_UNLOCK_MEDIUM = 281;
    public const int TID_UNLOCK_HARD = 282;
    public const int TID_UNLOCK_EXPERT = 283;
    public const int TID_UNLOCK_TIME_ATTACK = 284;
}
