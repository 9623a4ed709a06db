/// <summary>
/// Holds integer codes shared with controller code: button and directional indices 0 to 5, events
/// -1000 to -1007, accelerometer sweeps 2000 to 2002, update results 0 and 1, and state-entry
/// values 2 to 5.
/// </summary>
public class IControllerVars
{
    // Controller Buttons
    public const int CONTROLLER_BUTTON_1 = 0;
    public const int CONTROLLER_BUTTON_2 = 1;
    public const int CONTROLLER_BUTTON_3 = 2;
    public const int CONTROLLER_BUTTON_4 = 3;

    // Controller Directionals
    public const int CONTROLLER_DIRECTIONAL_1 = 4;
    public const int CONTROLLER_DIRECTIONAL_2 = 5;

    // Controller events
    public const int CONTROLLER_EVENT_UP        = -1000;
    /// <summary>
    /// Event codes count down from -1000, so they never equal a non-negative button index or an
    /// accelerometer code.
    /// </summary>
    public const int CONTROLLER_EVENT_DOWN      = -1001;
    public const int CONTROLLER_EVENT_LEFT      = -1002;
    public const int CONTROLLER_EVENT_RIGHT     = -1003;
    public const int CONTROLLER_EVENT_ACTION_1  = -1004;
    public const int CONTROLLER_EVENT_ACTION_2  = -1005;
    public const int CONTROLLER_EVENT_ACTION_3  = -1006;
    public const int CONTROLLER_EVENT_ACTION_4  = -1007;

    // Accelerometer events
    public const int ACCELEROMETER_EVENT_SWEEP_X = 2000;
    public const int ACCELEROMETER_EVENT_SWEEP_Y = 2001;
    public const int ACCELEROMETER_EVENT_SWEEP_Z = 2002;

    // Values returned when updating
    public const int STATE_RETURN_NOT_FINISHED      = 0;
    public const int STATE_RETURN_FINISHED          = 1;

    // Values returned when entering state
    public const int STATE_ENTER_APP_START   = 2;
    /// <summary>
    /// Entry values start at 2, right after the two update results, so no two return values in this
    /// class share a number.
    /// </summary>
    public const int STATE_ENTER_ACTIVATE_FROM_MENU   = 3;
    public const int STATE_ENTER_ENABLE_CONTROLLER   = 4;
    public const int STATE_ENTER_DISABLE_CONTROLLER  =  5;
}
