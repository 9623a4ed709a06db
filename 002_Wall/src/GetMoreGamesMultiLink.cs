/*
 * Gives a static menu-screen interface for update, drawing, key and pointer input, menu setup and
 * link or asset queries. None of its methods keeps state: logicUpdate reports STATE_CANCELLED at
 * once, and both queries return null.
 */
using System;
using javax.microedition.lcdui;

public class GetMoreGamesMultiLink {
    public const int STATE_NOT_FINISHED       = 0;
    public const int STATE_DONE               = 1;
    public const int STATE_CANCELLED          = 2;
    public const int STATE_EXIT_APPLICATION   = 3;
    /// <summary>
    /// All four asset ID constants are -1, so their values cannot tell them apart.
    /// </summary>
    public const int ASSET_ID_LINK_TEXT = -1;
    public const int ASSET_ID_TITLE_TEXT = -1;
    public const int ASSET_ID_LINK_IMAGE = -1;
    public const int ASSET_ID_TITLE_IMAGE = -1; 

    /// <summary>
    /// Ignores the elapsed time and returns STATE_CANCELLED on every call, so a caller that loops
    /// while the result is STATE_NOT_FINISHED stops after the first update.
    /// </summary>
    public static int logicUpdate(int a_deltaTime) {
        return STATE_CANCELLED;
    }
    
    public static void doDraw(Graphics a_graphics) {
    }  
    
    public static void keyEventOccurred(int a_keyCode, int a_keyEvent) {
    }
    
    public static void pointerEventOccurred(int a_x, int a_y, int a_eventType) {
    }
    
    public static void initMenus(java.lang.String[] titleTexts, Image[] titleImages, java.lang.String[] linkTexts, Image[] linkImages) {
    }
    
    public static void initMenus() { }

    public static void initMenus(String[] titleTexts, Image[] titleImages, String[] linkTexts, Image[] linkImages, String[] links, int positiveSkId, int negativeSkId) {
    }

    public static void initMenus(int[] titleTextIDs, int[] titleImageIDs, int[] linkTextIDs, int[] linkImageIDs, String[] links, int positiveSkId, int negativeSkId) {
    }
    
    /// <summary>
    /// Returns null, not an empty array, so callers must check before indexing.
    /// </summary>
    public static String[] getLinks() {
        return null;
    }
    
    public static int[] getAssetIDs(int type) {
        return null;
    }
}
