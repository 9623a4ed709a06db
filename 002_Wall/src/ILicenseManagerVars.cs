using java.lang;
using java.util;


/// <summary>
/// Constant values are shared with the license manager, so changing one changes how event and state
/// codes are read.
/// </summary>
public class ILicenseManagerVars
{
    //THIS CLASS IS A TABLE FORMALIZING ALL THE KEYS USED BY THE JAVATOOLKIT
    public const int APP_START = 2;
    public const int GAME_START = 3;
    public const int ENTER_FROM_MENU = 4;
    public const int GAME_END = 5;
    public const int GAME_PAUSE = 6;
    public const int GAME_RESUME = 7;

    public const int STATE_NOT_FINISHED = 0;
    public const int STATE_LICENSE_VALID = 2;
    public const int STATE_LICENSE_INVALID = 3;
    public const int STATE_FREE_TRIAL_MODE = 4;

    public const int ITEM_POSITION_TOP = 0;
    public const int ITEM_POSITION_BOTTOM = 1;

}
