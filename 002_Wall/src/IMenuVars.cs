using javax.microedition.lcdui;

public class IMenuVars
{
    // No Paging
    public const int NO_PAGING               =  -1;
    // Input type
    public const int INPUT_TYPE_USERNAME     =   0; // Don't use this for texts which will be localized
    public const int INPUT_TYPE_TEXT         =   1;
    public const int INPUT_TYPE_PHONE_NUMBER =   2;
    public const int INPUT_TYPE_NUMBER       =   3;
    public const int INPUT_TYPE_LOCALIZED_TEXT = 4; // Use this for texts that should only show a dynamic text box when tapped/selected
    /// <summary>
    /// Input-type values overlap: SHORT_TEXT equals USERNAME (0), LONG_TEXT equals TEXT (1) and
    /// EMAIL equals LOCALIZED_TEXT (4), so a switch cannot tell these pairs apart.
    /// </summary>
    public const int INPUT_TYPE_SHORT_TEXT    = 0;
    public const int INPUT_TYPE_LONG_TEXT     = 1;
    public const int INPUT_TYPE_EMAIL     = 4;
    // Event types
    public const int EVENT_SOFTKEY                      = 0;
    public const int EVENT_ITEM                         = 1;
    // Screen types
    public const int SCREEN_TYPE_MENU_SCREEN            = 0;
    public const int SCREEN_TYPE_TEXT_SCREEN            = 1;
    public const int SCREEN_TYPE_TEXT_BOX               = 2;
    // Item types
    public const int ITEM_TYPE_EMPTY                    = -1;
    public const int ITEM_TYPE_SELECTION                = 0;
    /// <summary>
    /// Static, not const, so it can be set at run time. Until then it equals ITEM_TYPE_TEXT (1).
    /// </summary>
    public static int ITEM_TYPE_IMAGE                   = 1;   // no constant because it is dependent on screen height, it is a variable instead
    public const int ITEM_TYPE_TEXT                     = 1;
    // Alignment
    public const int ALIGNMENT_LEFT                     = 0;     // Don't add left alignment for items that are always the width of the menu width, as
                                                                // they will look narrower
    public const int ALIGNMENT_HCENTER                  = 1;
    /// <summary>
    /// TOP and LEFT are both 0 and VCENTER is 2, so one horizontal and one vertical alignment can
    /// be combined with bitwise OR. For example, HCENTER | VCENTER gives 3.
    /// </summary>
    public const int ALIGNMENT_TOP                      = 0;
    public const int ALIGNMENT_VCENTER                  = 2;
    // Softkeys
    public const int NO_SOFTKEY                         = -1;
    public const int SOFTKEY_POSITIVE                   =  0;
    public const int SOFTKEY_NEGATIVE                   =  1;
    public const int SOFTKEY_MIDDLE                     =  2;
};
