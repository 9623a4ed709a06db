/*
 * A stub of the tell-a-friend feature: every setter and drawing or input method does nothing.
 * logicUpdate reports the feature as cancelled.
 */
using java.lang;
using javax.microedition.lcdui;

public class TellAFriend
{
    public const int STATE_NOT_FINISHED = 0;
    public const int STATE_DONE = 1;
    public const int STATE_CANCELLED = 2;

    public static void setConfirmationMessage(String a_message)
    {
    }

    public static void setSMSMessage(String a_message)
    {
    }


    /// <summary>
    /// Always returns STATE_CANCELLED, so a caller that waits for a non-zero state stops on the
    /// first update.
    /// </summary>
    public static int logicUpdate(int a_deltaTime)
    {
        return STATE_CANCELLED;
    }

    public static void initMenus()
    {
    }

    public static void doDraw(Graphics a_graphics)
    {
    }

    public static void keyEventOccurred(int a_keyCode, int a_keyEvent)
    {
    }

    public static void pointerEventOccurred(int a_x, int a_y, int a_eventType)
    {
    }

    public static void setMMSMessage(String a_messageSubject, sbyte[] a_imageData, String a_message, int a_imageWidth, int a_imageHeight)
    {
    }

}
