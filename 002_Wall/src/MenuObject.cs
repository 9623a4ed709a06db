/*
 * Builds, lays out, animates and draws one on-screen menu or text screen, and turns key and
 * pointer input into menu events. A caller first calls setScreen to size the per-item arrays,
 * fills slots with the set*Item methods (plain, sprite, input, switch, slider, table), optionally
 * sets a title bar and extended parameters, then calls setSize. setSize wraps texts, measures each
 * slot into mItemBounds and works out the item area, scroll arrows and page breaks. After that,
 * logicUpdate advances timers, scrolling and sprite animations and returns at most one pending
 * event, and doDraw paints the background, title bar, visible items and arrows. keyEventOccurred
 * and pointerEventOccurred change the selection, setting values, input text and scroll state that
 * those two read. Fonts, border sprites, scroll arrows, the scroll event and the touch flags are
 * static, so all instances share them.
 */
using java.lang;
using java.util;
using javax.microedition.lcdui;

public class MenuObject : IMenu
{
    // How long a horizontal scrolling line is visible (milliseconds)
    private const int HORIZONTAL_SCROLLING_DELAY = 40;

    // How long text stays in place when it starts over (milliseconds)
    private const int HORIZONTAL_SCROLLING_TURNOVER_DELAY = 2000;

    // How many pixels the title bar gradient slides down at a time
    private const int TITLE_BAR_GRADIENT_SLIDE_HEIGHT = 2;

    // How many pixels the background gradient slides down at a time
    private const int BACKGROUND_GRADIENT_SLIDE_HEIGHT = 4;

    // Item image indices
    public const int ITEM_ICON_INDEX_NOT_SELECTED = 0;
    /// <summary>
    /// Indices into an item's three-element image array, or animation indices of its sprite;
    /// drawItemIcon picks one from the item's selection and state.
    /// </summary>
    public const int ITEM_ICON_INDEX_SELECTED = 1;
    public const int ITEM_ICON_INDEX_LOCKED = 2;

    // Item states
    public const int ITEM_STATE_NORMAL = 0;
    /// <summary>
    /// mItemStates holds one of these; locked items get the locked icon and a fixed text color, and
    /// their activation event is dropped in keyEventOccurred unless the cheat flag is set.
    /// </summary>
    public const int ITEM_STATE_LOCKED = 1;

    /// <summary>
    /// Item count of the continue / new game menu, as setScreen gives menus 25 and 28.
    /// </summary>
    public const int MENU_TYPE_PAUSE = 2;

    // Table column spacing with values that can be actually calculated (used e.g. as the column width divider)
    public const int TABLE_COLUMN_SPACING_COMPACT = -1;

    // Item types
    private const int ITEM_TYPE_NORMAL = 0;
    /// <summary>
    /// mItemTypes holds one of these, or INVALID_ITEM_INDEX for an empty slot; isItemSelectable
    /// admits normal, input box, slider and switch items, so the navigation keys skip text and
    /// table items.
    /// </summary>
    private const int ITEM_TYPE_TEXT = 1;
    private const int ITEM_TYPE_INPUT_BOX = 3;
    private const int ITEM_TYPE_SLIDER = 4;
    private const int ITEM_TYPE_SWITCH = 5;
    private const int ITEM_TYPE_TABLE = 6;

    // Variable constants
    private const int INVALID_ITEM_INDEX = -1;
    /// <summary>
    /// Direction of the horizontal text bounce in updateScrolling: RIGHT makes the offset grow,
    /// LEFT makes it shrink.
    /// </summary>
    private const int SCROLLING_DIRECTION_LEFT = 0;
    private const int SCROLLING_DIRECTION_RIGHT = 1;
    /// <summary>
    /// mScrollingEvent holds one of these; keys and arrow presses set UP or DOWN, key or pointer
    /// release clears it, and logicUpdate applies it each step.
    /// </summary>
    public const int SCROLLING_EVENT_NONE = 0;
    private const int SCROLLING_EVENT_DOWN = 1;
    private const int SCROLLING_EVENT_UP = 2;
    /// <summary>
    /// Milliseconds each line of a wrapped title or selected item stays shown when item scrolling
    /// is off; updateVisibleLine adds this to the timer on each advance.
    /// </summary>
    private const int LINE_VISIBLE_TIME = 2000;
    /// <summary>
    /// First index into mKeyMappings; setInputItem maps INPUT_TYPE_ANY, NUMERIC and INT to these,
    /// and the phone-number variant also makes drawInput put a '+' before the text.
    /// </summary>
    private const int INPUT_MAPPING_TYPE_COMPLETE = 0;
    private const int INPUT_MAPPING_TYPE_PHONE_NUMBER = 1;
    private const int INPUT_MAPPING_TYPE_NUMBER = 2;
    /// <summary>
    /// Offsets into a four-int bounds record; mTitleBarBounds is read through these names, while
    /// mItemBounds uses the same order as raw offsets 0 to 3 after index &lt;&lt; 2.
    /// </summary>
    private const int BOUNDS_X = 0;
    private const int BOUNDS_Y = 1;
    private const int BOUNDS_WIDTH = 2;
    private const int BOUNDS_HEIGHT = 3;
    /// <summary>
    /// Window in milliseconds after a digit press in which pressing the same digit again cycles the
    /// character before the cursor instead of inserting a new one.
    /// </summary>
    private const int KEY_INPUT_DELAY = 750;
    /// <summary>
    /// drawInput shows the cursor when mInputTimer modulo this is above 500, so the cursor is
    /// visible for the second half of each period.
    /// </summary>
    private const int INPUT_CURSOR_BLINK_DURATION = 1000;
    /// <summary>
    /// Passed as the item index to drawItemIcon and drawItemText so they draw the title bar's icon
    /// and text with the title font instead of an item's.
    /// </summary>
    private const int ITEM_INDEX_TITLE_BAR = -2;
    /// <summary>
    /// In mItemAlignments and mItemMargins this value means use the menu-wide alignment or
    /// ITEM_X_MARGIN; setTableItem also uses it as the table item's event value.
    /// </summary>
    public const int EXTENDED_PARAMETER_DEFAULT = -1;

    // Flag for enabling layout debugging
    private static bool DEBUG_LAYOUT = false;

    // Default fonts
    public static Font smTitleBarFont;
    /// <summary>
    /// Title fonts are static, so a change through the static setters applies to every menu laid
    /// out afterwards.
    /// </summary>
    private static ImageFont smTitleBarImageFont;
    private static Font smDefaultTextFont;
    private static ImageFont smDefaultTextImageFont;
    /// <summary>
    /// Tracks the height of whichever title font type is active; it sets the text part of the title
    /// bar height in calculateTitleBarLayout.
    /// </summary>
    private static int smTitleBarFontHeight;

    // Feature flags
    private static readonly bool ENABLE_TITLE_BARS = Statics.ENABLE_TITLE_BARS;
    /// <summary>
    /// Flags copied once from Statics; code paths for a disabled feature are skipped and most of
    /// that feature's arrays stay null.
    /// </summary>
    private static readonly bool ENABLE_ITEM_SCROLLING = Statics.ENABLE_ITEM_SCROLLING;
    private static readonly bool ENABLE_SMOOTH_TEXT_SCROLLING = Statics.ENABLE_SMOOTH_TEXT_SCROLLING;
    private static readonly bool ENABLE_DAVINCI_ICONS = Statics.ENABLE_DAVINCI_ICONS;
    private static readonly bool ENABLE_IMAGE_ICONS = Statics.ENABLE_ICONS;
    private static readonly bool ENABLE_CUSTOM_TITLE_BAR_BACKGROUND = Statics.ENABLE_CUSTOM_TITLE_BAR_BACKGROUND;
    private static readonly bool ENABLE_CUSTOM_BACKGROUND = Statics.ENABLE_CUSTOM_BACKGROUND;
    private static readonly bool ENABLE_DAVINCI_SCROLL_ARROWS = Statics.ENABLE_DAVINCI_SCROLL_ARROWS;
    private static readonly bool ENABLE_EXTENDED_ITEM_PARAMETERS = Statics.ENABLE_EXTENDED_ITEM_PARAMETERS;
    private static readonly bool USE_MENU_ICONS = Statics.USE_MENU_ICONS;
    private static readonly bool ENABLE_TITLE_BAR_GRADIENT = Statics.ENABLE_TITLE_BAR_GRADIENT;
    private static readonly bool ENABLE_BACKGROUND_GRADIENT = Statics.ENABLE_BACKGROUND_GRADIENT;
    private static readonly bool ENABLE_INPUT_ITEMS = Statics.ENABLE_INPUT_ITEMS;
    private static readonly bool ENABLE_SLIDER_ITEMS = Statics.ENABLE_SLIDER_ITEMS;
    private static readonly bool ENABLE_TABLE_ITEMS = Statics.ENABLE_TABLE_ITEMS;

    // XML values
    private const int TEXT_LINE_Y_MARGIN = 2;
    /// <summary>
    /// Item margins pad icon and text areas on both sides and above and below, screen margins inset
    /// the item area from the menu edges, and one wrapped text line takes mTextFontHeight +
    /// TEXT_LINE_Y_MARGIN pixels.
    /// </summary>
    private const int ITEM_X_MARGIN = 4;
    private const int ITEM_Y_MARGIN = 4;
    private const int SCREEN_X_MARGIN = 6;
    private const int SCREEN_Y_MARGIN = 6;
    /// <summary>
    /// Added on both sides of every table cell; the cell content width is the column width minus
    /// twice this.
    /// </summary>
    private const int TABLE_CELL_X_BORDER = 2;

    // Aligment flags
    public static int ALIGNMENT_RIGHT = 4;
    /// <summary>
    /// drawTable tests these bits for right and bottom placement of cell content, alongside
    /// Graphics.HCENTER and VCENTER for centering.
    /// </summary>
    public static int ALIGNMENT_BOTTOM = 8;

    // Width of section in slider items
    private static int SLIDER_SECTION_WIDTH = 6;

    // Menu corners
    public static SpriteObject sm_lowerLeftCorner;
    /// <summary>
    /// Border and corner sprites that drawCustomBackground draws when Statics.DRAW_MENU_CORNERS is
    /// set; nothing in this class assigns them, so they have to be set before such a draw.
    /// </summary>
    public static SpriteObject sm_upperLeftCorner;
    public static SpriteObject sm_lowerRightCorner;
    public static SpriteObject sm_upperRightCorner;
    public static SpriteObject sm_lowerBorder;
    public static SpriteObject sm_upperBorder;


    /// <summary>
    /// mBackgroundType takes one of these; setScreen resets it to BACKGROUND_CUSTOM, so
    /// setBackground only has an effect when called after setScreen.
    /// </summary>
    public static sbyte BACKGROUND_CUSTOM = 1;
    public static sbyte BACKGROUND_WHITE = 2;
    public static sbyte BACKGROUND_NONE = 3;

    /// <summary>
    /// doDraw reads this with ENABLE_CUSTOM_BACKGROUND: custom draws the screen or text box
    /// background, white fills a rectangle, none draws nothing behind the items.
    /// </summary>
    public sbyte mBackgroundType;

    //public flag for LandScapeType
    public static bool mLandScapeMode = false;

    // Vertical scrolling timer (needed only if smooth text scrolling is enabled)
    private int VERTICAL_SCROLLING_LINE_DELAY = 300;

    //
    // Variables
    //

    // Graphics variables
    private static Image smScrollImage;
    /// <summary>
    /// Arrow sprites from setScrollArrowsDvc; animation 1 is shown while scrolling in that
    /// direction and 0 otherwise, and calculateItemLayout measures all of their animations to size
    /// the arrow strips.
    /// </summary>
    private static SpriteObject smScrollUpAnimations;
    private static SpriteObject smScrollDownAnimations;
    /// <summary>
    /// Display.MENU_SCREEN gives selectable rows of equal height; any other type lays items out as
    /// flowing text lines with corner icons, paging or smooth scrolling, and TEXTBOX_SCREEN also
    /// gets a shadow and a box background.
    /// </summary>
    private int mScreenType;
    /// <summary>
    /// Background gradient endpoints used by drawGradientRect in doDraw and drawLoadingScreen;
    /// setScreen resets them and setBackgroundColor changes them.
    /// </summary>
    private int mBackGroundColor;
    private int mBackGroundGradientColor;
    /// <summary>
    /// Color for unselected, unlocked item text; setScreen resets it, so setTextColor must follow
    /// setScreen.
    /// </summary>
    private int mTextColor;

    // Size of the whole menu
    private int mWidth;
    /// <summary>
    /// Menu size from setSize; drawing is placed at the position passed to doDraw and spans mWidth
    /// by mHeight from there.
    /// </summary>
    private int mHeight;

    // Number of items in the menu
    private int mMaxItemCount;

    // Item area location and size
    private int mItemAreaX;
    /// <summary>
    /// The item area is relative to the menu's draw position; setSize sets X and width,
    /// calculateItemLayout sets Y and height.
    /// </summary>
    private int mItemAreaY;
    private int mItemAreaWidth;
    private int mItemAreaHeight;

    // How many selection items fit in the screen
    private int mSelectionItemsPerScreen;

    // Maximum height for a single selection item (at least the height of a text line).
    // Used for calculations.
    private int mSelectionItemHeight;

    // There is a new menu event to be processed
    private bool mNewMenuEventAvailable;

    // Last drawn screen position
    private static readonly int INVALID_DRAWING_COORDINATE = int.MaxValue;
    /// <summary>
    /// Position from the last doDraw; pointerEventOccurred subtracts it to turn screen coordinates
    /// into menu coordinates.
    /// </summary>
    private int mLastDrawX;
    private int mLastDrawY;

    // Event state
    public static int mScrollingEvent;
    /// <summary>
    /// Event handed out by logicUpdate: element 0 is 1 for an item activation, with element 1 the
    /// item's event value, or 0 for a key, with element 1 the key code. The same array object is
    /// returned each time and overwritten by the next event.
    /// </summary>
    private int[] mLastMenuEvent = new int[2];

    // Current vertical scrolling offset
    private int mVerticalScrollingOffset;

    // Current page in the paged text screen
    private int mCurrentPage;
    /// <summary>
    /// Scroll offsets where each page starts, built in setSize when smooth scrolling is off;
    /// mCurrentPage indexes it and logicUpdate copies the entry into mVerticalScrollingOffset.
    /// </summary>
    private int[] mPageBreaks;

    // Scrolling update timer
    private int mScrollingTimer;

    // Total height of the scrolling area (used only with smooth text scrolling enabled)
    private int mScrollingAreaHeight;

    // Scroll arrow positions
    private int mScrollArrowX;
    /// <summary>
    /// Arrow center points relative to the menu origin; calculateItemLayout sets them only on its
    /// arrow-reserving pass, and doDraw and the pointer hit tests read them.
    /// </summary>
    private int mScrollArrowUpY;
    private int mScrollArrowDownY;

    // Height of a page in paged menu
    private int mPageHeight;

    // Height of the input box
    private int mInputBoxHeight;

    // Mapping variant and contents of each input item
    private int[] mInputItemMappingTypes;
    /// <summary>
    /// Per-item edited text; each buffer is created with capacity maxLength, and key input inserts
    /// only while the length is below that capacity.
    /// </summary>
    private StringBuffer[] mInputItemTexts;

    // Characters in the current input item
    private char[] mInputChars;

    // Position of the input cursor
    private int mInputTextPosition;

    // Whether the currently selected input item is being edited
    private bool mInputEditing;

    // Input character time counter
    private int mInputCounter;

    // Character variation on key
    private int mKeyVariation;

    // Previous key that was pressed
    private int mPreviousKey;

    // Timer for input cursor blinking (also used to find out whether there was pressing activity)
    private int mInputTimer;

    // Key mappings for each input type
    private static char[][][] mKeyMappings = ENABLE_INPUT_ITEMS ? new char[][][] {
        // INPUT_MAPPING_TYPE_COMPLETE
        new char[][] {
            //0   //1 //2   //3   //4   //5   //6   //7    //8   //9
            new char[]{'0'}, new char[]{'1'}, new char[]{'A', 'B', 'C', '2'}, new char[]{'D', 'E', 'F', '3'}, new char[]{'G', 'H', 'I', '4'}, new char[]{'J', 'K', 'L', '5'}, new char[]{'M', 'N', 'O', '6'}, new char[]{'P', 'Q', 'R', 'S', '7'}, new char[]{'T', 'U', 'V', '8'}, new char[]{'W', 'X', 'Y', 'Z', '9'}
        }
        ,
        // INPUT_MAPPING_TYPE_PHONE_NUMBER
        new char[][] {
            //0   //1   //2    //3    //4    //5    //6    //7    //8    //9
            new char[]{'0'}, new char[]{'1'}, new char[]{'2'}, new char[]{'3'}, new char[]{'4'}, new char[]{'5'}, new char[]{'6'}, new char[]{'7'}, new char[]{'8'}, new char[]{'9'}
        }
        ,
        // INPUT_MAPPING_TYPE_NUMBER
        new char[][] {
            //0   //1   //2    //3    //4    //5    //6    //7    //8    //9
            new char[]{'0'}, new char[]{'1'}, new char[]{'2'}, new char[]{'3'}, new char[]{'4'}, new char[]{'5'}, new char[]{'6'}, new char[]{'7'}, new char[]{'8'}, new char[]{'9'}
        }
    } : null;

    // Parameters of menu variables
    // - 0, 1, 2 are directions
    // - 3 is "press any key"
    private int[] mSoftKeys;
    /// <summary>
    /// Menu-wide Graphics anchor bits from setScreen: HCENTER centers items and their text lines,
    /// VCENTER centers the item column when it is shorter than the item area.
    /// </summary>
    private int mItemAlignment;

    // Font for texts
    private Font mTextFont;
    /// <summary>
    /// Height of the active text font; nearly all vertical spacing derives from it, and setSize
    /// must run after any font change for the layout to match.
    /// </summary>
    private int mTextFontHeight;
    private ImageFont mTextImageFont;

    // Whether the screen has a title bar
    private bool mHasTitleBar;

    // Title bar properties
    private int mTitleBarAlignment;
    /// <summary>
    /// Horizontal scroll state of a single-line title, driven through updateScrolling; the offset
    /// runs from -25 up to the text overflow plus 25 pixels.
    /// </summary>
    private int mTitleBarScrollingOffset;
    private int mTitleBarUpdateTimer;
    private int mTitleBarScrollingDirection;
    /// <summary>
    /// Line of a wrapped title currently shown, cycled every LINE_VISIBLE_TIME by
    /// updateVisibleLine.
    /// </summary>
    private int mTitleBarVisibleLine;
    /// <summary>
    /// Raw title text until calculateTitleBarLayout turns it into mTitleBarText and clears it, so a
    /// later setSize reuses the first split.
    /// </summary>
    private String mTitleBarSourceText;
    private String[] mTitleBarText;
    private Image mTitleBarImage;
    private SpriteObject mTitleBarSprite;
    private int mTitleBarHeight;
    /// <summary>
    /// x, y, width and height of the title bar relative to the menu origin, indexed with the BOUNDS
    /// constants; doDraw passes them to drawTitleBar.
    /// </summary>
    private int[] mTitleBarBounds;
    /// <summary>
    /// Title text and icon area widths, each including ITEM_X_MARGIN on both sides; drawTitleBar
    /// places the text area right after the icon area.
    /// </summary>
    private int mTitleBarTextAreaWidth;
    private int mTitleBarImageAreaWidth;

    // Navigation variables
    private int mSelectedIndex;
    /// <summary>
    /// Scroll state of the selected item's text only; setSelectedItem resets it, so scrolling
    /// starts over from the left on each new selection.
    /// </summary>
    private int mSelectedItemScrollingOffset;
    private int mSelectedItemScrollingDirection;
    private int mSelectedItemUpdateTimer;
    /// <summary>
    /// Line of the selected item's wrapped text currently shown when item scrolling is off.
    /// </summary>
    private int mSelectedItemVisibleLine;

    // Item variables
    private int[] mItemTypes;
    /// <summary>
    /// Value reported in element 1 of the menu event when the item is activated by key or pointer.
    /// </summary>
    private int[] mItemEvents;

    // Calculated bounds for each selection item, minus the title bar.
    // These are in total height units, i.e. not divided by any line counting values.
    // As many times per item as there are total bounds elements.
    private int[] mItemBounds;

    // How many corner rows an item has (1 normally)
    private int[] mItemCornerRows;

    // Bounds of text and image areas in items that have them
    private int[] mItemTextAreaWidths;
    /// <summary>
    /// Both widths include the item margin on each side; drawItem places the text area right after
    /// the image area, except on text screens, where the icon sits inside the text area's corner.
    /// </summary>
    private int[] mItemImageAreaWidths;

    // Icons
    private Image[][] mItemIcons;
    /// <summary>
    /// One sprite per item whose animations stand for the three icon states; sharing one sprite
    /// between slots makes updateItem advance it more than once per step.
    /// </summary>
    private SpriteObject[] mItemSprites;

    // Item text
    private String[] mItemSourceTexts;
    /// <summary>
    /// Wrapped lines per item; after calculateItemSizes has wrapped a source text and cleared it,
    /// this is the only text kept.
    /// </summary>
    private String[][] mItemTexts;

    // Item states (i.e. color, locked state, etc.)
    private int[] mItemStates;

    // Item text and icon alignments
    private int[] mItemAlignments;

    // Item X margins
    private int[] mItemMargins;

    // SwitchItem variables
    private int[] mSettingItemTextAreaWidths;
    /// <summary>
    /// Widths of the right-aligned setting icon and text columns of switch and slider items, filled
    /// by calculateItemSizes and read by drawSwitch and drawSlider.
    /// </summary>
    private int[] mSettingItemImageAreaWidths;
    private String[][] mSettingItemTexts;
    private Image[][] mSettingItemIcons;
    /// <summary>
    /// Current value of each switch or slider; key and pointer handling keep it within 0 to
    /// mSettingItemValueCounts - 1.
    /// </summary>
    private int[] mSettingItemValues;
    /// <summary>
    /// Number of values per setting item: the longer of the text and icon arrays for a switch,
    /// maxValue + 1 for a slider.
    /// </summary>
    private int[] mSettingItemValueCounts;
    /// <summary>
    /// Sprite per switch whose animation index is the switch value.
    /// </summary>
    private SpriteObject[] mSettingItemSprites;

    // Table item variables
    private int[][] mTableItemColumnSpacings;
    /// <summary>
    /// Per-table Graphics alignment bits for each column, applied to every cell in that column by
    /// drawTable.
    /// </summary>
    private int[][] mTableItemColumnAlignments;
    private String[][] mTableItemSourceTexts;
    private Image[][] mTableItemIcons;
    private SpriteObject[][] mTableItemSprites;
    /// <summary>
    /// Wrapped text lines per table cell in row-major order, built by calculateTableItemSize:
    /// compact columns hold one unwrapped line, percentage columns are wrapped to the cell width.
    /// </summary>
    private String[][][] mTableItemTexts;
    /// <summary>
    /// Column widths and row heights from calculateTableItemSize; drawTable walks cells with them,
    /// and the page break code in setSize uses row heights to break between rows.
    /// </summary>
    private int[][] mTableItemColumnWidths;
    private int[][] mTableItemRowHeights;

    // Fonts used while splitting strings
    private static Font smSplitStringFont;
    /// <summary>
    /// Font handed to the private splitString through static fields; the image font wins when set,
    /// and splitString clears both on return, so each call needs its font set just before it.
    /// </summary>
    private static ImageFont smSplitStringImageFont;

    // Temporary values used while updating scrolling and visible lines
    private int mTemporaryScrollingOffset;
    /// <summary>
    /// Scratch state for updateScrolling and updateVisibleLine: callers copy the title bar's or
    /// selected item's values in, call the helper, and copy the results back, so one pair of
    /// helpers serves both owners.
    /// </summary>
    private int mTemporaryScrollingDirection;
    private int mTemporaryUpdateTimer;
    private int mTemporaryVisibleLine;

    /// <summary>
    /// System fonts are only created when graphical fonts are off; with graphical fonts,
    /// setDefaultImageFonts must provide the image fonts before setScreen installs the default one.
    /// </summary>
    static MenuObject()
    {
        if (!Statics.USE_GRAPHICAL_FONT)
        {
            smTitleBarFont = Font.getFont(Font.FACE_MONOSPACE, Font.STYLE_BOLD, Font.SIZE_MEDIUM);
            smTitleBarFontHeight = smTitleBarFont.getHeight();
            smDefaultTextFont = Font.getFont(Font.FACE_MONOSPACE, Font.STYLE_PLAIN, Font.SIZE_SMALL);
        }
    }

    public void setVerticalScrollingSpeed(int speed)
    {
        // speed is milliseconds per scrolled text line, so larger values scroll slower; the call
        // has no effect when smooth scrolling is off.
        if (Statics.ENABLE_SMOOTH_TEXT_SCROLLING)
        {
            VERTICAL_SCROLLING_LINE_DELAY = speed;
        }
    }
    //
    // Code
    //
    public MenuObject()
    {
        // Slots are left, right and, if the middle soft key is used, middle; setScreen fills them
        // with INVALID_ITEM_INDEX.
        if (Statics.USE_MIDDLE_SOFTKEY)
        {
            mSoftKeys = new int[3];
        }
        else
        {
            mSoftKeys = new int[2];
        }
    }

    public void setBackground(sbyte type)
    {
        mBackgroundType = type;
    }

    /** Initializes a menu screen of the given type. */
    public void setScreen(int type, int maxItemCount, int alignment)
    {
        // The two-arrow image is loaded once into a static field and reused by all menus.
        if (!ENABLE_DAVINCI_SCROLL_ARROWS && smScrollImage == null)
        {
            smScrollImage = Toolkit.getImage(ResourceIDsVars.RID_GFX_MENU_SCROLL);
        }

        // Runs while mMaxItemCount and the arrays still describe the previous menu, so the old
        // items are destroyed before the arrays are replaced.
        releaseScreen();
        mScreenType = type;
        // -1 means no selection yet; setSize later moves it to the first selectable slot.
        mSelectedIndex = -1;
        mVerticalScrollingOffset = 0;
        mScrollingEvent = SCROLLING_EVENT_NONE;
        mItemAlignment = alignment;
        mScrollingTimer = 0;
        // Background type and colors are reset on each call, so setBackground, setBackgroundColor
        // and setTextColor take effect only when called after this.
        mBackgroundType = BACKGROUND_CUSTOM;



        mTitleBarAlignment = alignment;
        mBackGroundColor = 0x00BAEB;
        mBackGroundGradientColor = 0x101020;
        mTextColor = 0x000000;

        if (ENABLE_INPUT_ITEMS)
        {
            mInputEditing = false;
        }

        // Marking every slot empty lets setItem know when a slot must be destroyed first, and
        // keeps unfilled slots out of navigation.
        mItemTypes = new int[maxItemCount];
        for (int i = 0; i < maxItemCount; ++i)
        {
            mItemTypes[i] = INVALID_ITEM_INDEX;
        }
        mItemSourceTexts = new String[maxItemCount];
        mItemTexts = new String[maxItemCount][];
        mItemEvents = new int[maxItemCount];
        mItemStates = new int[maxItemCount];
        if (ENABLE_IMAGE_ICONS)
        {
            mItemIcons = new Image[maxItemCount][];
        }
        if (ENABLE_DAVINCI_ICONS)
        {
            mItemSprites = new SpriteObject[maxItemCount];
        }
        mMaxItemCount = maxItemCount;

        if (ENABLE_TITLE_BARS)
        {
            if (ENABLE_ITEM_SCROLLING)
            {
                // Both scrollers start with the offset growing, and setSelectedItem later sets the
                // item direction again.
                mTitleBarScrollingDirection = SCROLLING_DIRECTION_RIGHT;
            }
            mHasTitleBar = false;
        }

        if (ENABLE_ITEM_SCROLLING)
        {
            mSelectedItemScrollingDirection = SCROLLING_DIRECTION_RIGHT;
        }

        mSoftKeys[0] = INVALID_ITEM_INDEX; // The left soft key
        mSoftKeys[1] = INVALID_ITEM_INDEX; // The right soft key
        if (Statics.USE_MIDDLE_SOFTKEY)
        {
            mSoftKeys[2] = INVALID_ITEM_INDEX; // The middle soft key
        }

        // Installing the default font also sets mTextFontHeight, which the whole layout derives
        // from.
        if (Statics.USE_GRAPHICAL_FONT)
        {
            setTextImageFont(smDefaultTextImageFont);
        }
        else
        {
            setTextFont(smDefaultTextFont);
        }
    }

    public void setSoftkey(int softkeyID, int which)
    {
        // which is 0 for left, 1 for right and 2 for middle; keyEventOccurred compares incoming
        // soft key codes with the stored values, and setVisible installs them.
        mSoftKeys[which] = softkeyID;
    }

    /** Sets the title bar of the menu. */
    public void setTitleBar(String text, Image icon, int alignment)
    {
        // Text and icon are only measured in setSize, so the title bar must be set before it; the
        // alignment argument is not used.
        mHasTitleBar = true;
        mTitleBarSourceText = text;
        mTitleBarImage = icon;

        // All layouts must have the title centered, no edge etc allowed
        mTitleBarAlignment = Graphics.HCENTER;
    }

    /** Sets the title bar of the menu using DaVinci sprites. */
    public void setTitleBarDvc(String text, SpriteObject icon, int alignment)
    {
        // Unlike setTitleBar, this keeps the caller's alignment; calculateTitleBarLayout centers
        // the bar only when the HCENTER bit is set and otherwise starts it at x = 0.
        if (ENABLE_DAVINCI_ICONS)
        {
            mHasTitleBar = true;
            mTitleBarSourceText = text;
            mTitleBarSprite = icon;
            mTitleBarAlignment = alignment;

            // A sprite shared with an item would get logicUpdate from both updateTitleBar and
            // updateItem in the same step.
            if (Debugger.DEBUG)
            {
                for (int i = 0; i < mItemSprites.Length; ++i)
                {
                    if (mItemSprites[i] == icon)
                    {
                        Debugger.verbose((String)"WARNING: Same sprite object used both in items and title bar. Animations will behave incorrectly");
                    }
                }
            }
        }
    }

    /** Sets an item in the menu. */
    public void setItem(int index, int type, String text, Image[] icons, int event2)
    {
        if (Debugger.DEBUG)
        {
            Debugger.doAssert(
                mScreenType != Display.MENU_SCREEN ||
                icons == null || icons.Length == 3,
                (String)"Icon array must have three elements");
            Debugger.doAssert(
                index >= 0 && index < mMaxItemCount,
                (String)"Item index must be in range [0, mMaxItemCount-1]");
        }

        // Unload item sprites if any
        if (mItemTypes[index] != INVALID_ITEM_INDEX)
        {
            // Replacing a used slot first drops its icons, sprites and wrapped text through
            // destroyItem, which may also move the selection off this slot.
            destroyItem(index);
        }

        // Only the source text is stored; wrapping and measurement happen in setSize, so items
        // added after setSize have no bounds until it runs again.
        mItemTypes[index] = type;
        mItemEvents[index] = event2;
        if (ENABLE_IMAGE_ICONS)
        {
            mItemIcons[index] = icons;
        }
        mItemSourceTexts[index] = text;
    }

    /** Sets an item in the menu using DaVinci sprite items. */
    public void setItemDvc(int index, int type, String text, SpriteObject icons, int event2)
    {
        if (ENABLE_DAVINCI_ICONS && USE_MENU_ICONS)
        {
            if (Debugger.DEBUG)
            {
                Debugger.doAssert(
                mScreenType != Display.MENU_SCREEN ||
                icons == null || icons.getAnimationCount() == 3,
                (String)"Icon array must have three elements");
            }

            // Images are passed as null, so image icons from an earlier setItem on this slot are
            // dropped and the sprite alone is used.
            setItem(index, type, text, null, event2);

            if (Debugger.DEBUG)
            {
                for (int i = 0; i < mItemSprites.Length; ++i)
                {
                    // WARNING: Using the same sprite in multiple items will lead to animation
                    // confusion
                    if (i != index && mItemSprites[i] == icons)
                    {
                        Debugger.verbose((String)"WARNING: Same sprite object used in several items. Animations will behave incorrectly");
                    }
                }

                if (mTitleBarSprite == icons)
                {
                    Debugger.verbose((String)"WARNING: Same sprite object used both in title bar and items. Animations will behave incorrectly");
                }
            }

            mItemSprites[index] = icons;
        }
        else
        {
            setItem(index, type, text, null, event2);
        }
    }

    /** Sets an input item in the menu. */
    public void setInputItem(int index, int inputType, String text, String label,
            Image[] icons, int maxLength, int event2)
    {
        // label becomes the item text shown beside the icon, text is the editable initial value,
        // and the box itself is drawn under the row.
        if (ENABLE_INPUT_ITEMS)
        {
            setItem(index, ITEM_TYPE_INPUT_BOX, label, icons, event2);

            // Input arrays are created on first use, sized by the slot count of the menu at that
            // time, and are not reset by setScreen or releaseScreen.
            if (mInputItemMappingTypes == null)
            {
                mInputItemMappingTypes = new int[mMaxItemCount];
                mInputItemTexts = new StringBuffer[mMaxItemCount];
            }
            // The shared character buffer only grows, so it always fits the longest input allowed
            // so far.
            if (mInputChars == null || maxLength > mInputChars.Length)
            {
                mInputChars = new char[maxLength];
            }
            // The capacity given here caps how many characters key input can insert into this
            // item.
            mInputItemTexts[index] = new StringBuffer(maxLength);

            // An input type not listed here leaves the slot's mapping entry as it was.
            switch (inputType)
            {
                case Display.INPUT_TYPE_ANY:
                    mInputItemMappingTypes[index] = INPUT_MAPPING_TYPE_COMPLETE;
                    break;
                case Display.INPUT_TYPE_NUMERIC:
                    mInputItemMappingTypes[index] = INPUT_MAPPING_TYPE_PHONE_NUMBER;
                    break;
                case Display.INPUT_TYPE_INT:
                    mInputItemMappingTypes[index] = INPUT_MAPPING_TYPE_NUMBER;
                    break;
            }

            // The initial value is appended after the buffer is created, and the cursor is placed
            // at its end once editing starts.
            if (text != null)
            {
                mInputItemTexts[index].append(text);
            }
        }
    }

    /** Sets an input item in the menu using DaVinci icons. */
    public void setInputItemDvc(int index, int inputType, String initialValue, String label,
            SpriteObject icons, int maxLength, int event2)
    {
        if (ENABLE_INPUT_ITEMS && ENABLE_DAVINCI_ICONS)
        {
            if (Debugger.DEBUG)
            {
                Debugger.doAssert(icons == null || icons.getAnimationCount() == 3, (String)"Icon array must have three elements");
            }

            // Images are passed as null and the sprite is stored afterwards, so it replaces any
            // earlier icons for this slot.
            setInputItem(index, inputType, initialValue, label, null, maxLength, event2);

            mItemSprites[index] = icons;
        }
    }

    /** Sets a switch item with the given ID, icon and initial value. The amount of items in each array must be equal. */
    public void setSwitchItem(int index, String text, Image[] icon, String[] switchTexts, Image[] switchIcons, int event2)
    {
        // Value count is the longer of the text and icon arrays: 3 texts and no icons give values
        // 0 to 2, starting at 0.
        int switchItemCount = Math.max(((switchTexts != null) ? switchTexts.Length : 0), (switchIcons != null) ? switchIcons.Length : 0);

        setItem(index, ITEM_TYPE_SWITCH, text, icon, event2);
        setupSettingItem(index, switchTexts, switchIcons, 0, switchItemCount);
    }

    /** Sets a switch item with the given ID, icon and initial value, using DaVinci sprites. */
    public void setSwitchItemDvc(int index, String text, SpriteObject icon, String[] switchTexts, SpriteObject switchIcons, int event2)
    {
        if (ENABLE_DAVINCI_ICONS && USE_MENU_ICONS)
        {
            int switchItemCount = Math.max(((switchTexts != null) ? switchTexts.Length : 0), (switchIcons != null) ? switchIcons.getAnimationCount() : 0);

            setItemDvc(index, ITEM_TYPE_SWITCH, text, icon, event2);
            // No images are passed; the sprite stored next provides the switch icons, and its
            // animation index is the switch value in drawSwitch.
            setupSettingItem(index, switchTexts, null, 0, switchItemCount);

            // Sets the switch icon sprite
            mSettingItemSprites[index] = switchIcons;
        }
        else
        {
            setSwitchItem(index, text, null, switchTexts, null, event2);
        }
    }

    /** Sets a slider item with the given ID. */
    public void setSliderItem(int index, String text, Image[] icon, int defaultValue, int maxValue, int event2)
    {
        if (ENABLE_SLIDER_ITEMS)
        {
            setItem(index, ITEM_TYPE_SLIDER, text, icon, event2);
            // maxValue + 1 values make the slider range 0 to maxValue, e.g. maxValue 10 gives 11
            // values starting at defaultValue.
            setupSettingItem(index, null, null, defaultValue, maxValue + 1);
        }
        else
        {
            if (Debugger.DEBUG)
            {
                Debugger.doAssert(false, (String)"Slider items must be enabled if they are used");
            }
        }
    }

    /** Sets a slider item with the given ID using DaVinci sprites. */
    public void setSliderItemDvc(int index, String text, SpriteObject icon, int defaultValue, int maxValue, int event2)
    {
        if (ENABLE_SLIDER_ITEMS)
        {
            if (ENABLE_DAVINCI_ICONS && USE_MENU_ICONS)
            {
                setItemDvc(index, ITEM_TYPE_SLIDER, text, icon, event2);
                setupSettingItem(index, null, null, defaultValue, maxValue + 1);
            }
            else
            {
                setSliderItem(index, text, null, defaultValue, maxValue, event2);
            }
        }
        else
        {
            if (Debugger.DEBUG)
            {
                Debugger.doAssert(false, (String)"Slider items must be enabled if they are used");
            }
        }
    }

    /** Sets a table item with the given ID. */
    public void setTableItem(int index, int[] columnSpacings, int[] columnAlignments, String[] texts, Image[] icons)
    {
        if (ENABLE_TABLE_ITEMS)
        {
            // Table items have no text of their own, use EXTENDED_PARAMETER_DEFAULT as event, and
            // are not selectable.
            setItem(index, ITEM_TYPE_TABLE, null, null, EXTENDED_PARAMETER_DEFAULT);

            // All table arrays are created together on first use, sized by the current slot count,
            // and kept for later menus.
            if (mTableItemColumnSpacings == null)
            {
                mTableItemColumnSpacings = new int[mMaxItemCount][];
                mTableItemColumnAlignments = new int[mMaxItemCount][];
                mTableItemSourceTexts = new String[mMaxItemCount][];

                if (ENABLE_IMAGE_ICONS)
                {
                    mTableItemIcons = new Image[mMaxItemCount][];
                }
                if (ENABLE_DAVINCI_ICONS)
                {
                    mTableItemSprites = new SpriteObject[mMaxItemCount][];
                }
            }

            // Arrays are stored by reference, so changes the caller makes to them before setSize
            // affect the layout.
            mTableItemColumnSpacings[index] = columnSpacings;
            mTableItemColumnAlignments[index] = columnAlignments;
            mTableItemSourceTexts[index] = texts;
            if (ENABLE_IMAGE_ICONS)
            {
                mTableItemIcons[index] = icons;
            }
        }
        else if (Debugger.DEBUG)
        {
            Debugger.doAssert(false, (String)"Table items must be enabled if they are used");
        }
    }

    /** Sets a table item with the given ID using DaVinci icons. */
    public void setTableItemDvc(int index, int[] columnSpacings, int[] columnAlignments, String[] texts, SpriteObject[] icons)
    {
        if (ENABLE_TABLE_ITEMS)
        {
            // Images are passed as null, and the sprite array is stored afterwards as the cell
            // icons.
            setTableItem(index, columnSpacings, columnAlignments, texts, null);
            if (ENABLE_DAVINCI_ICONS)
            {
                mTableItemSprites[index] = icons;
            }
        }
    }

    /** Removes an item from the menu. Memory freed when the individual menu is released. */
    public void destroyItem(int index)
    {
        // Clears only icons, sprites, wrapped text and the type; the slot's source text, event,
        // state and setting values stay in their arrays.
        int type = mItemTypes[index];

        // Destroy all resources allocated for the individual menu type
        if (type != INVALID_ITEM_INDEX && mSelectedIndex == index)
        {
            // Since the selection will be otherwise invalidated and canvas input events rely on the correct setting, check that immediately
            mSelectedIndex = getNextSelectableItemIndex(index);

            // If there were no indices after the selected one, find one before
            if (mSelectedIndex < index)
            {
                // getNextSelectableItemIndex wraps around, so a result below index means no
                // selectable slot followed it; the nearest selectable slot before it is taken
                // instead.
                mSelectedIndex = getPreviousSelectableItemIndex(index);
            }
        }

        if (ENABLE_IMAGE_ICONS)
        {
            if (mItemIcons != null)
            {
                mItemIcons[index] = null;
            }
            if (mSettingItemIcons != null)
            {
                mSettingItemIcons[index] = null;
            }
        }

        if (ENABLE_DAVINCI_ICONS)
        {
            if (mItemSprites != null)
            {
                mItemSprites[index] = null;
            }
            if (mSettingItemSprites != null)
            {
                mSettingItemSprites[index] = null;
            }
        }

        mItemTexts[index] = null;
        mItemTypes[index] = INVALID_ITEM_INDEX;
    }

    /** Sets the size of the menu. */
    public void setSize(int width, int height)
    {
        // Runs the whole layout, so it must follow all items, the title bar, fonts and extended
        // parameters; it also moves scrolling and the page back to the top.
        mWidth = width;
        mHeight = height;

        // Calculate item area bounds
        mItemAreaX = SCREEN_X_MARGIN;
        // A 176-pixel-wide menu gets an item area from x = 6 with a width of 176 - 12 = 164.
        mItemAreaWidth = width - (SCREEN_X_MARGIN << 1);

        // The title bar is measured first because calculateItemLayout starts the item area below
        // mTitleBarHeight.
        calculateTitleBarLayout();
        calculateItemLayout();

        // Depends on the item layout just computed; a 100-pixel item area with 24-pixel rows holds
        // 4 rows.
        mSelectionItemsPerScreen = mItemAreaHeight / mSelectionItemHeight;

        // Ensure the current selection is valid
        if (mSelectedIndex == -1)
        {
            // From -1 this finds the first selectable slot f; the next-then-previous steps below
            // then bring it back to f.
            mSelectedIndex = getNextSelectableItemIndex(mSelectedIndex);
        }
        // For a selectable slot s, stepping to the next selectable slot and back returns s; for a
        // slot that is no longer selectable it ends on the nearest selectable slot before it,
        // wrapping around; with no selectable slot it stays -1.
        mSelectedIndex = getNextSelectableItemIndex(mSelectedIndex);
        if (mSelectedIndex != -1)
        {
            mSelectedIndex = getPreviousSelectableItemIndex(mSelectedIndex);
        }
        // Scrolling starts at the top; setSelectedItem below may scroll again to bring the
        // selection into view.
        mVerticalScrollingOffset = 0;
        mCurrentPage = 0;
        if (mSelectedIndex != -1)
        {
            setSelectedItem(mSelectedIndex);
        }

        // Calculate page breaks (only if smooth text scrolling is NOT enabled)
        if (!ENABLE_SMOOTH_TEXT_SCROLLING && mScreenType != Display.MENU_SCREEN)
        {
            // Page starts are collected as boxed Integers and copied into mPageBreaks at the end;
            // only non-menu screens without smooth scrolling get them.
            Vector pages = new Vector();
            int pageTop = 0;
            int bottomIndex = 0;

            // Example with 12-pixel lines and a 48-pixel page: item A at y 0 with height 24 and
            // text item B at y 24 with height 48 and one corner row. The first page starts at 0,
            // its bottom 48 falls inside B with (48 - 24) / 12 = 2 lines, not fewer than 1 corner
            // row, so the next page starts at 48. Its bottom 96 is below B's end, so the loop
            // stops with breaks 0 and 48.
            while (pageTop < mScrollingAreaHeight)
            {
                pages.addElement(new Integer(pageTop));
                int pageBottom = pageTop + mPageHeight;

                // Skips items that end above the page bottom; the item found is the first one
                // reaching or crossing it.
                while (bottomIndex < mMaxItemCount && (mItemBounds[bottomIndex * 4 + 1] + mItemBounds[bottomIndex * 4 + 3] < pageBottom))
                {
                    ++bottomIndex;
                }

                // All remaining items end on this page, so no further page start is needed.
                if (bottomIndex == mMaxItemCount)
                {
                    break;
                }

                int bottomItemY = mItemBounds[bottomIndex * 4 + 1];
                int bottomItemType = mItemTypes[bottomIndex];

                // In a table the break moves up to the lowest row boundary at or above the page
                // bottom, walking up from the table end: rows of 24 ending at 100 with a page
                // bottom of 90 give the boundary 76.
                if (ENABLE_TABLE_ITEMS && bottomItemType == ITEM_TYPE_TABLE)
                {
                    // Find the first row that ends at the page bottom
                    int y = bottomItemY + mItemBounds[bottomIndex * 4 + 3];
                    int row = mTableItemRowHeights[bottomIndex].Length - 1;
                    do
                    {
                        y -= mTableItemRowHeights[bottomIndex][row];
                        if (y <= pageBottom)
                        {
                            pageBottom = y;
                            break;
                        }
                    }
                    while (--row >= 0);
                }
                else if (bottomItemType == ITEM_TYPE_TEXT && (((pageBottom - bottomItemY) / (mTextFontHeight + TEXT_LINE_Y_MARGIN)) < mItemCornerRows[bottomIndex]))
                {
                    // Corner image is too tall to fit on the page, move the marker instead of the item
                    pageBottom = bottomItemY;
                }

                // This happens when the break moved back to or above pageTop, e.g. a corner-icon
                // text item starting exactly at pageTop; advancing a whole page keeps the loop
                // moving.
                if (pageBottom <= pageTop)
                {
                    // Item taller than a page, cannot be avoided without scrolling
                    pageTop += mPageHeight;
                }
                else
                {
                    // The next page starts where this one was cut, so pages may be shorter than
                    // mPageHeight.
                    pageTop = pageBottom;
                }
            }

            // When there is content, the first entry is the page that starts at offset 0.
            mPageBreaks = new int[pages.size()];
            for (int i = 0; i < mPageBreaks.Length; ++i)
            {
                mPageBreaks[i] = ((Integer)pages.elementAt(i)).intValue();
            }
        }

        // doDraw replaces these with the real draw position that pointer handling subtracts.
        mLastDrawX = INVALID_DRAWING_COORDINATE;
        mLastDrawY = INVALID_DRAWING_COORDINATE;
    }

    /** Internal method for calculating the layout of a title bar. */
    private void calculateTitleBarLayout()
    {
        // Calculate title bar if any
        if (ENABLE_TITLE_BARS && mHasTitleBar)
        {
            int imageWidth = 0;
            int imageHeight = 0;

            // If both an image and a sprite are set, the sprite's size wins because it is measured
            // second.
            if (ENABLE_IMAGE_ICONS && mTitleBarImage != null)
            {
                // Calculate the actual icon area width
                imageWidth = mTitleBarImage.getWidth() + (ITEM_X_MARGIN << 1);
                imageHeight = mTitleBarImage.getHeight();
            }

            if (ENABLE_DAVINCI_ICONS && mTitleBarSprite != null)
            {
                // Calculate the actual icon area width
                imageWidth = mTitleBarSprite.getWidth() + (ITEM_X_MARGIN << 1);
                imageHeight = mTitleBarSprite.getHeight();
            }

            mTitleBarImageAreaWidth = imageWidth;
            // Height is the taller of the font and the icon plus 4 pixels above and below: a
            // 12-pixel font and a 16-pixel icon give 16 + 8 = 24.
            mTitleBarHeight = Math.max(smTitleBarFontHeight, imageHeight) + (ITEM_Y_MARGIN << 1);

            int titleBarWidth = imageWidth;

            if (mTitleBarSourceText != null)
            {
                // Without item scrolling the title is wrapped to the menu width minus margins and
                // icon and shown one line at a time; with it, the title stays one line that
                // scrolls horizontally.
                if (!ENABLE_ITEM_SCROLLING)
                {
                    // Break title bar text into several lines
                    int textWidth = mWidth - (ITEM_X_MARGIN << 1) - imageWidth;

                    if (Statics.USE_GRAPHICAL_FONT)
                    {
                        mTitleBarText = splitString(mTitleBarSourceText, smTitleBarImageFont, textWidth);
                    }
                    else
                    {
                        mTitleBarText = splitString(mTitleBarSourceText, smTitleBarFont, textWidth);
                    }
                }
                else
                {
                    // Title bar uses single line scrolling
                    mTitleBarText = new String[] { mTitleBarSourceText};
                }
            }

            // The widest line sets the text area width, capped to what remains beside the icon.
            if (mTitleBarText != null)
            {
                int width = 0;

                for (int i = 0; i < mTitleBarText.Length; ++i)
                {
                    String text = mTitleBarText[i];
                    int test = 0;

                    if (Statics.USE_GRAPHICAL_FONT)
                    {
                        test = smTitleBarImageFont.stringWidth(text);
                    }
                    else
                    {
                        test = smTitleBarFont.stringWidth(text);
                    }

                    width = Math.max(width, test);
                }

                // Make sure the last line of the title bar doesn't exceed maximum width, if
                // scrolling is not enabled.
                width = Math.min(width, mWidth - titleBarWidth - (ITEM_X_MARGIN << 1));
                // The text area includes ITEM_X_MARGIN on both sides, and the bar width is the
                // icon area plus this.
                mTitleBarTextAreaWidth = width + (ITEM_X_MARGIN << 1);
                titleBarWidth += mTitleBarTextAreaWidth;

                // Clearing the source means a later setSize keeps the lines split for the first
                // width instead of splitting again.
                mTitleBarSourceText = null;
            }

            // Calculate title bar bounds
            int startX = 0;

            // Only the HCENTER bit centers the bar: (176 - 120) >> 1 = 28 for a 120-pixel bar in a
            // 176-pixel menu; otherwise it starts at x = 0.
            if ((mTitleBarAlignment & Graphics.HCENTER) != 0)
            {
                // Center the title
                startX = (mWidth - titleBarWidth) >> 1;
            }

            mTitleBarBounds = new int[4];
            mTitleBarBounds[BOUNDS_X] = startX;
            mTitleBarBounds[BOUNDS_Y] = 0;
            mTitleBarBounds[BOUNDS_WIDTH] = titleBarWidth;
            mTitleBarBounds[BOUNDS_HEIGHT] = mTitleBarHeight;
        }
        else
        {
            // Without a title bar the item area starts at the screen margin instead.
            mTitleBarHeight = 0;
        }
    }

    /** Internal method for calculating the layout of a menu. */
    private void calculateItemLayout()
    {
        // Calculate scroll arrow area height
        int scrollUpHeight = 0;
        // The arrow strips reserve the tallest arrow animation plus 2 pixels, or half of the
        // two-arrow image plus 2; either way the arrows must be available before setSize.
        int scrollDownHeight = 0;

        if (ENABLE_DAVINCI_SCROLL_ARROWS)
        {
            scrollUpHeight = 0;
            for (int i = 0; i < smScrollUpAnimations.getAnimationCount(); ++i)
            {
                smScrollUpAnimations.setAnimation(i, true, true);
                scrollUpHeight = Math.max(scrollUpHeight, (smScrollUpAnimations.getHeight() + 2));
            }

            scrollDownHeight = 0;
            for (int i = 0; i < smScrollDownAnimations.getAnimationCount(); ++i)
            {
                smScrollDownAnimations.setAnimation(i, true, true);
                scrollDownHeight = Math.max(scrollDownHeight, (smScrollDownAnimations.getHeight() + 2));
            }
        }
        else
        {
            scrollUpHeight = (smScrollImage.getHeight() >> 1) + 2;
            scrollDownHeight = scrollUpHeight;
        }

        // Max selection item size
        int biggestIconWidth = 0;
        int biggestIconHeight = 0;
        bool hasInputItems = false;
        bool hasSettingItems = false;
        bool hasTableItems = false;

        // Menu screens take the biggest icon over all items, images and sprites alike, so every
        // row uses the same icon column; switch icons only raise the row height here.
        if (mScreenType == Display.MENU_SCREEN)
        {
            for (int i = 0; i < mMaxItemCount; ++i)
            {
                int xMargin = ITEM_X_MARGIN;

                if (ENABLE_EXTENDED_ITEM_PARAMETERS && mItemMargins != null)
                {
                    if (mItemMargins[i] != EXTENDED_PARAMETER_DEFAULT)
                    {
                        xMargin = mItemMargins[i];
                    }
                }

                // Calculate icon size
                if (ENABLE_IMAGE_ICONS)
                {
                    Image[] images = mItemIcons[i];

                    if (images != null)
                    {
                        for (int j = 0; j < images.Length; ++j)
                        {
                            if (images[j] != null)
                            {
                                biggestIconWidth = Math.max(biggestIconWidth, images[j].getWidth() + (xMargin << 1));
                                biggestIconHeight = Math.max(biggestIconHeight, images[j].getHeight() + (ITEM_Y_MARGIN << 1));
                            }
                        }
                    }
                }

                // Calculate DaVinci icon size
                if (ENABLE_DAVINCI_ICONS)
                {
                    SpriteObject sprite = mItemSprites[i];

                    if (sprite != null)
                    {
                        for (int j = 0; j < sprite.getAnimationCount(); ++j)
                        {
                            sprite.setAnimation(j, true, true);
                            biggestIconWidth = Math.max(biggestIconWidth, sprite.getWidth() + (xMargin << 1));
                            biggestIconHeight = Math.max(biggestIconHeight, sprite.getHeight() + (ITEM_Y_MARGIN << 1));
                        }
                    }
                }

                if (ENABLE_INPUT_ITEMS)
                {
                    if (mItemTypes[i] == ITEM_TYPE_INPUT_BOX)
                    {
                        hasInputItems = true;
                    }
                }

                // Sliders and switches reserve setting arrays sized for every slot, which
                // calculateItemSizes then fills.
                if (mItemTypes[i] == ITEM_TYPE_SLIDER || mItemTypes[i] == ITEM_TYPE_SWITCH)
                {
                    if (mItemTypes[i] == ITEM_TYPE_SWITCH)
                    {
                        // Calculate image for setting icon
                        if (ENABLE_IMAGE_ICONS)
                        {
                            Image[] images = mSettingItemIcons[i];
                            if (images != null)
                            {
                                for (int j = 0; j < images.Length; ++j)
                                {
                                    if (images[j] != null)
                                    {
                                        biggestIconHeight = Math.max(biggestIconHeight, images[j].getHeight() + (ITEM_Y_MARGIN << 1));
                                    }
                                }
                            }
                        }

                        // Calculate icon for setting icon
                        if (ENABLE_DAVINCI_ICONS)
                        {
                            SpriteObject sprite = mSettingItemSprites[i];
                            if (sprite != null)
                            {
                                for (int j = 0; j < sprite.getAnimationCount(); ++j)
                                {
                                    sprite.setAnimation(j, true, true);
                                    biggestIconHeight = Math.max(biggestIconHeight, sprite.getHeight() + (ITEM_Y_MARGIN << 1));
                                }
                            }
                        }
                    }
                    hasSettingItems = true;
                }
            }
        }
        else if (ENABLE_TABLE_ITEMS)
        {
            // Check if there are table items and calculate their height
            for (int i = 0; i < mMaxItemCount; ++i)
            {
                // Text screens only check for tables, whose column and row arrays must exist
                // before calculateItemSizes runs.
                if (mItemTypes[i] == ITEM_TYPE_TABLE)
                {
                    hasTableItems = true;
                }
            }
        }

        // Initialize bounds and sprite arrays
        mItemBounds = new int[mMaxItemCount << 2];
        mItemImageAreaWidths = new int[mMaxItemCount];
        mItemTextAreaWidths = new int[mMaxItemCount];

        // Corner rows only matter on text screens, where icons sit beside the first text lines.
        if (mScreenType != Display.MENU_SCREEN)
        {
            mItemCornerRows = new int[mMaxItemCount];
        }

        if (hasSettingItems)
        {
            mSettingItemImageAreaWidths = new int[mMaxItemCount];
            mSettingItemTextAreaWidths = new int[mMaxItemCount];
        }

        if (ENABLE_TABLE_ITEMS)
        {
            if (hasTableItems)
            {
                mTableItemColumnWidths = new int[mMaxItemCount][];
                mTableItemRowHeights = new int[mMaxItemCount][];
                mTableItemTexts = new String[mMaxItemCount][][];
            }
        }

        // Row height is the tallest icon or one text line plus 4 pixels above and below: max(24,
        // 10 + 8) = 24 with a 24-pixel icon area and a 10-pixel font.
        mSelectionItemHeight = Math.max(biggestIconHeight, mTextFontHeight + (ITEM_Y_MARGIN << 1));

        // Add input field height if any
        if (ENABLE_INPUT_ITEMS)
        {
            if (hasInputItems)
            {
                // A 10-pixel font gives a 10 + 4 + 4 = 18-pixel box, and any input item on the
                // menu adds this to the height of every row.
                mInputBoxHeight = mTextFontHeight + ITEM_Y_MARGIN + 4; // Font height + bit of space around it
                mSelectionItemHeight += mInputBoxHeight;
            }
        }

        // Item sizes must be known before positions, as the y stacking below adds up their
        // heights.
        calculateItemSizes(biggestIconWidth, biggestIconHeight);

        // The top screen margin is only used without a title bar; with one, items start directly
        // below it.
        int screenYMargin = 0;
        if (!ENABLE_TITLE_BARS || !mHasTitleBar)
        {
            screenYMargin += SCREEN_Y_MARGIN;
        }

        // Center any item among the others
        for (int i = 0; i < mMaxItemCount; ++i)
        {
            // Centered items get x = (area width - item width) / 2, e.g. (164 - 100) >> 1 = 32;
            // others keep x = 0 relative to the item area.
            bool hasOwnAlignment = ENABLE_EXTENDED_ITEM_PARAMETERS && mItemAlignments != null &&
                    !(mItemAlignments[i] == EXTENDED_PARAMETER_DEFAULT);

            if ((hasOwnAlignment && (mItemAlignments[i] & Graphics.HCENTER) != 0) || (!hasOwnAlignment && (mItemAlignment & Graphics.HCENTER) != 0))
            {
                mItemBounds[i << 2] = (mItemAreaWidth - mItemBounds[(i << 2) + 2]) >> 1;
            }
        }

        // Start calculations with menu and item area initially fit on the screen
        mItemAreaY = mTitleBarHeight + screenYMargin;
        // Room without arrows: the smaller of the menu height minus the bottom margin and the
        // screen height minus the soft key area, measured from the item area top.
        int menuHeight = Math.min(mHeight - mItemAreaY - SCREEN_Y_MARGIN, Toolkit.getScreenHeight() - mItemAreaY - Toolkit.getSoftKeyAreaHeight());
        // Room with both arrow strips reserved: with a 208-pixel menu and screen, no soft key
        // area, a 24-pixel top and 10-pixel strips this is min(208 - 6 - 10, 208) - 24 - 10 = 158.
        int itemAreaHeight = Math.min(mHeight - SCREEN_Y_MARGIN - scrollDownHeight, Toolkit.getScreenHeight() - Toolkit.getSoftKeyAreaHeight()) - mItemAreaY - scrollUpHeight;

        // The layout runs at most twice: first with the item area filling menuHeight, then moved
        // down by the up-arrow strip, shortened to itemAreaHeight and with arrow positions set.
        bool makeTooLarge = false;
        do
        {
            // Recomputed from scratch on each pass, as the arrow strip and text-screen insets
            // below are added to it.
            mItemAreaY = mTitleBarHeight + screenYMargin;

            // Take the scroll arrow into account if the menu was too small
            if (makeTooLarge)
            {
                mItemAreaY += scrollUpHeight;
                mItemAreaHeight = itemAreaHeight;

                mScrollArrowX = mWidth >> 1;
                mScrollArrowUpY = mItemAreaY - (scrollUpHeight >> 1);
                mScrollArrowDownY = mItemAreaY + mItemAreaHeight + (scrollDownHeight >> 1);
            }
            else
            {
                mItemAreaHeight = menuHeight;
            }

            // Text screens inset the area by the item margin above and below.
            if (mScreenType != Display.MENU_SCREEN)
            {
                mItemAreaY += ITEM_Y_MARGIN;
                mItemAreaHeight -= ITEM_Y_MARGIN << 1;

                if (Statics.PREVENT_PARTIALLY_VISIBLE_LINES)
                {
                    // Use only complete lines in the display area
                    int lineHeight = mTextFontHeight + TEXT_LINE_Y_MARGIN;
                    // With a 100-pixel area and 12-pixel lines, the 4 spare pixels shift the area
                    // down 2 and it shrinks to 96.
                    mItemAreaY += (mItemAreaHeight % lineHeight) >> 1;
                    mItemAreaHeight = (mItemAreaHeight / lineHeight) * lineHeight;
                }
            }

            // The page height is the item area rounded down to whole lines: a 158-pixel area with
            // 12-pixel lines gives 13 * 12 = 156.
            if (!ENABLE_SMOOTH_TEXT_SCROLLING && mScreenType != Display.MENU_SCREEN)
            {
                // Note: When smooth text scrolling is enabled, the page height is the same as
                // the item area height.

                // Calculate the maximum page height (number of complete lines on a screen high item)
                mPageHeight = (mItemAreaHeight / (mTextFontHeight + TEXT_LINE_Y_MARGIN)) * (mTextFontHeight + TEXT_LINE_Y_MARGIN);
            }

            // Calculate menu height and item bounds
            menuHeight = 0;
            // Items are stacked top to bottom; on text screens the running total is rounded up to
            // whole lines, so with 12-pixel lines items of 20 and 10 pixels start at 0 and 24.
            for (int i = 0; i < mMaxItemCount; ++i)
            {
                mItemBounds[(i << 2) + 1] = menuHeight;
                menuHeight += mItemBounds[(i << 2) + 3];

                if (mScreenType != Display.MENU_SCREEN && menuHeight != 0)
                {
                    menuHeight = (((menuHeight - 1) / (mTextFontHeight + TEXT_LINE_Y_MARGIN)) + 1) * (mTextFontHeight + TEXT_LINE_Y_MARGIN);
                }
            }
            // The scrollable height is the last item's bottom, which is not rounded up like the
            // running total: 24 + 10 = 34 in the example above.
            if (mMaxItemCount > 0)
            {
                mScrollingAreaHeight = mItemBounds[((mMaxItemCount - 1) << 2) + 1] + mItemBounds[((mMaxItemCount - 1) << 2) + 3];
            }

            // Iterate if the menu does not fit on the screen.
            // If the menu was too large in the first place, expand its size in screen.
            if (makeTooLarge)
            {
                // A second pass is taken when the content overflows, and also when it fits but the
                // arrow-reserving area would still hold at least 3 rows or text lines; only when
                // it fits and fewer than 3 would remain is the first layout kept.
                makeTooLarge = false;
            }
            else if (mScrollingAreaHeight > mItemAreaHeight)
            {
                makeTooLarge = true;
            }
            else if (mScreenType == Display.MENU_SCREEN && (itemAreaHeight / mSelectionItemHeight) >= 3)
            {
                makeTooLarge = true;
            }
            else if (mScreenType != Display.MENU_SCREEN && (itemAreaHeight / (mTextFontHeight + TEXT_LINE_Y_MARGIN)) >= 3)
            {
                makeTooLarge = true;
            }
        }
        while (makeTooLarge);
    }

    /// <summary>
    /// Lays out one table: compact columns take their widest cell plus borders, percentage columns
    /// share what is left, the last column absorbs rounding, and each row is as tall as its tallest
    /// cell rounded up to whole lines. With 100 content pixels and spacings -1, 60 and 40, a
    /// 24-pixel compact column leaves 76, the others get 45 and 30, and the spare pixel makes the
    /// last one 31.
    /// </summary>
    private void calculateTableItemSize(int index)
    {
        int marginSize = ITEM_X_MARGIN;
        if (ENABLE_EXTENDED_ITEM_PARAMETERS && mItemMargins != null)
        {
            if (mItemMargins[index] != EXTENDED_PARAMETER_DEFAULT)
            {
                marginSize = mItemMargins[index];
            }
        }

        // Content width leaves the item margin on both sides; the final item width adds it back,
        // so a table spans the whole item area.
        int contentWidth = mItemAreaWidth - (marginSize << 1);
        int[] columnSpacings = mTableItemColumnSpacings[index];
        int columns = columnSpacings.Length;

        // Count the number or rows in a table item. Either icons or texts
        int basicContentCount = 0;
        // The cell count comes from the texts if present, otherwise from the images, otherwise
        // from the sprites; all are read in row-major order.
        if (mTableItemSourceTexts[index] != null)
        {
            basicContentCount = mTableItemSourceTexts[index].Length;
        }
        else if (ENABLE_IMAGE_ICONS && mTableItemIcons[index] != null)
        {
            basicContentCount = mTableItemIcons[index].Length;
        }
        else if (ENABLE_DAVINCI_ICONS && mTableItemSprites[index] != null)
        {
            basicContentCount = mTableItemSprites[index].Length;
        }

        // Rows are whole cells divided by columns, so cells of an incomplete last row are not laid
        // out: 7 cells in 3 columns give 2 rows.
        int rows = basicContentCount / columns;
        int[] columnWidths = new int[columns];
        int[] rowHeights = new int[rows];
        String[][] texts = new String[basicContentCount][];

        mTableItemColumnWidths[index] = columnWidths;
        mTableItemRowHeights[index] = rowHeights;
        mTableItemTexts[index] = texts;

        int freeWidth = contentWidth;

        // First calculate the width of columns that have a fixed width
        for (int column = 0; column < columns; ++column)
        {
            if (columnSpacings[column] == TABLE_COLUMN_SPACING_COMPACT)
            {
                int width = 0;
                for (int row = column;
                        row < basicContentCount;
                        row += columns)
                {
                    if (mTableItemSourceTexts[index] != null)
                    {
                        if (mTableItemSourceTexts[index][row] != null)
                        {
                            String text = mTableItemSourceTexts[index][row];

                            int test = 0;
                            if (Statics.USE_GRAPHICAL_FONT)
                            {
                                test = mTextImageFont.stringWidth(text);
                            }
                            else
                            {
                                test = mTextFont.stringWidth(text);
                            }


                            width = Math.max(width, test);
                            // Compact column texts are not wrapped; each keeps a single line.
                            texts[row] = new String[] { text};
                        }
                    }

                    if (ENABLE_IMAGE_ICONS && mTableItemIcons[index] != null)
                    {
                        if (mTableItemIcons[index][row] != null)
                        {
                            Image image = mTableItemIcons[index][row];
                            width = Math.max(width, image.getWidth());
                        }
                    }

                    if (ENABLE_DAVINCI_ICONS && mTableItemSprites[index] != null)
                    {
                        if (mTableItemSprites[index][row] != null)
                        {
                            SpriteObject sprite = mTableItemSprites[index][row];
                            width = Math.max(width, sprite.getWidth());
                        }
                    }
                }

                width += TABLE_CELL_X_BORDER << 1;
                columnWidths[column] = width;
                freeWidth -= width;
            }
        }

        // Calculate the width of columns that have relative width to total width
        for (int column = 0; column < columns; ++column)
        {
            if (columnSpacings[column] != TABLE_COLUMN_SPACING_COMPACT)
            {
                // Percentages apply to the width left after compact columns and truncate: 76 * 60
                // / 100 = 45.
                columnWidths[column] = freeWidth * columnSpacings[column] / 100;
            }
        }

        freeWidth = contentWidth;
        for (int column = 0; column < columns; ++column)
        {
            freeWidth -= columnWidths[column];
        }
        // Whatever the truncation left over goes to the last column, so the columns add up to the
        // content width exactly.
        columnWidths[columns - 1] += freeWidth;

        // Calculate row heights
        int totalHeight = 0;
        for (int row = 0, c = 0;
                row < rows;
                ++row)
        {
            int rowHeight = 0;
            for (int column = 0;
                    column < columns;
                    ++column, ++c)
            {
                // Word wrap the text contents of relative width columns
                if (columnSpacings[column] != TABLE_COLUMN_SPACING_COMPACT)
                {
                    // Percentage column texts wrap to the cell width, the column width minus the
                    // border on both sides.
                    int cellWidth = columnWidths[column] - (TABLE_CELL_X_BORDER << 1);

                    if (mTableItemSourceTexts[index] != null)
                    {
                        if (mTableItemSourceTexts[index][c] != null)
                        {
                            String text = mTableItemSourceTexts[index][c];
                            String[] split = null;

                            if (Statics.USE_GRAPHICAL_FONT)
                            {
                                split = splitString(text, mTextImageFont, cellWidth);
                            }
                            else
                            {
                                split = splitString(text, mTextFont, cellWidth);
                            }


                            mTableItemTexts[index][c] = split;
                        }
                    }
                }

                // A cell's height comes from its sprite, else its image, else its text lines, in
                // the same order drawTable uses to choose what to draw.
                if (ENABLE_DAVINCI_ICONS && mTableItemSprites[index] != null && mTableItemSprites[index][c] != null)
                {
                    rowHeight = Math.max(rowHeight, mTableItemSprites[index][c].getHeight());
                }
                else if (ENABLE_IMAGE_ICONS && mTableItemIcons[index] != null && mTableItemIcons[index][c] != null)
                {
                    rowHeight = Math.max(rowHeight, mTableItemIcons[index][c].getHeight());
                }
                else if (mTableItemSourceTexts[index] != null && mTableItemSourceTexts[index][c] != null)
                {
                    rowHeight = Math.max(rowHeight, mTableItemTexts[index][c].Length * mTextFontHeight);
                }
            }

            // Round the row height to the nearest correct value
            rowHeight += TEXT_LINE_Y_MARGIN;
            // One line margin is added and the row rounded up to whole lines: two 10-pixel lines
            // give 20 + 2 = 22, rounded to 24 with 12-pixel lines.
            rowHeight = (((rowHeight - 1) / (mTextFontHeight + TEXT_LINE_Y_MARGIN)) + 1) * (mTextFontHeight + TEXT_LINE_Y_MARGIN);

            rowHeights[row] = rowHeight;
            totalHeight += rowHeight;
        }

        // Tables are as tall as their rows together; the y position is set later by
        // calculateItemLayout.
        mItemBounds[(index << 2) + 2] = contentWidth + (marginSize << 1);
        mItemBounds[(index << 2) + 3] = totalHeight;
    }

    /// <summary>
    /// Fills width and height in mItemBounds and the area-width arrays for every slot, and wraps
    /// source texts into mItemTexts. For non-table items the width accumulates the setting areas,
    /// the shared icon column on menu screens, and a text area capped to the remaining room;
    /// setting items then take the whole item area width.
    /// </summary>
    private void calculateItemSizes(int biggestIconWidth, int biggestIconHeight)
    {
        // Calculate tallest icon size, and maximum item width, and set item bounds
        for (int i = 0; i < mMaxItemCount; ++i)
        {
            int xMargin = ITEM_X_MARGIN;
            if (ENABLE_EXTENDED_ITEM_PARAMETERS && mItemMargins != null && mItemMargins[i] != EXTENDED_PARAMETER_DEFAULT)
            {
                xMargin = mItemMargins[i];
            }

            // Table sizing is delegated and skips the icon and text logic below.
            if (mItemTypes[i] == ITEM_TYPE_TABLE)
            {
                if (ENABLE_TABLE_ITEMS)
                {
                    calculateTableItemSize(i);
                }
            }
            else
            {
                int iconWidth = 0, iconHeight = 0;

                // Arrange contents in screen menu
                if (mScreenType == Display.MENU_SCREEN)
                {
                    // Same icon size is used in each row
                    iconWidth = biggestIconWidth;
                    iconHeight = biggestIconHeight;
                }
                else
                {
                    // Icon size varies and the item is arranged into corners
                    if (ENABLE_IMAGE_ICONS && mItemIcons[i] != null)
                    {
                        // On text screens the item's first image, or its sprite if both exist,
                        // sets its own icon size.
                        iconWidth = mItemIcons[i][0].getWidth() + (xMargin << 1);
                        iconHeight = mItemIcons[i][0].getHeight();
                    }

                    if (ENABLE_DAVINCI_ICONS && mItemSprites[i] != null)
                    {
                        iconWidth = mItemSprites[i].getWidth() + (xMargin << 1);
                        iconHeight = mItemSprites[i].getHeight();
                    }
                }

                // Menu screens record the shared icon column width here, so every row's text
                // starts at the same x.
                mItemImageAreaWidths[i] = iconWidth;

                int width = 0;
                int height = iconHeight;

                // A switch reserves the widest of its value icons and its value texts, each with
                // margins, at the right end of the row.
                if (mItemTypes[i] == ITEM_TYPE_SWITCH)
                {
                    int settingIconWidth = 0;

                    if (ENABLE_IMAGE_ICONS)
                    {
                        // Calculate setting icon image size
                        Image[] images = mSettingItemIcons[i];
                        if (images != null)
                        {
                            for (int j = 0; j < images.Length; ++j)
                            {
                                if (images[j] != null)
                                {
                                    settingIconWidth = Math.max(settingIconWidth, images[j].getWidth() + (xMargin << 1));
                                }
                            }
                        }
                    }

                    if (ENABLE_DAVINCI_ICONS)
                    {
                        // Calculate setting icon sprite size
                        SpriteObject sprite = mSettingItemSprites[i];
                        if (sprite != null)
                        {
                            for (int j = 0; j < sprite.getAnimationCount(); ++j)
                            {
                                sprite.setAnimation(j, true, true);
                                settingIconWidth = Math.max(settingIconWidth, sprite.getWidth() + (xMargin << 1));
                            }
                        }
                    }

                    // drawSwitch right-aligns the icon column at the row end minus the text
                    // column.
                    mSettingItemImageAreaWidths[i] = settingIconWidth;

                    // Calculate setting text size
                    int settingTextWidth = 0;
                    if (mSettingItemTexts[i] != null)
                    {
                        for (int j = 0; j < mSettingItemTexts[i].Length; ++j)
                        {
                            String text = mSettingItemTexts[i][j];
                            if (text != null)
                            {
                                if (Statics.USE_GRAPHICAL_FONT)
                                {
                                    settingTextWidth = Math.max(settingTextWidth, mTextImageFont.stringWidth(text));
                                }
                                else
                                {
                                    settingTextWidth = Math.max(settingTextWidth, mTextFont.stringWidth(text));
                                }
                            }
                        }
                        settingTextWidth += xMargin << 1;
                    }

                    // Without value texts no text column is reserved, and the width stays 0.
                    mSettingItemTextAreaWidths[i] = settingTextWidth;
                    width += settingIconWidth + settingTextWidth;
                }

                if (ENABLE_SLIDER_ITEMS && mItemTypes[i] == ITEM_TYPE_SLIDER)
                {
                    // A slider with n values needs 6 + (n - 2) * 7 pixels of bars plus margins: 11
                    // values give 6 + 9 * 7 + 8 = 77.
                    int settingImageWidth = SLIDER_SECTION_WIDTH + (mSettingItemValueCounts[i] - 2) * (SLIDER_SECTION_WIDTH + 1) + (xMargin << 1);

                    mSettingItemImageAreaWidths[i] = settingImageWidth;
                    mSettingItemTextAreaWidths[i] = 0;
                    width += settingImageWidth;
                }

                int iconAreaWidth = 0;
                int itemCornerRows = 0;
                if (mScreenType != Display.MENU_SCREEN)
                {
                    if (ENABLE_IMAGE_ICONS && mItemIcons[i] != null)
                    {
                        iconAreaWidth = mItemIcons[i][0].getWidth() + (xMargin << 1);
                        int imageHeight = mItemIcons[i][0].getHeight();
                        // Rows beside the icon are ceil(icon height / line height): a 20-pixel
                        // icon with 12-pixel lines gives (19 / 12) + 1 = 2.
                        itemCornerRows = ((imageHeight - 1) / (mTextFontHeight + TEXT_LINE_Y_MARGIN)) + 1;
                    }
                    if (ENABLE_DAVINCI_ICONS && mItemSprites[i] != null)
                    {
                        iconAreaWidth = mItemSprites[i].getWidth() + (xMargin << 1);
                        int imageHeight = mItemSprites[i].getHeight();
                        itemCornerRows = ((imageHeight - 1) / (mTextFontHeight + TEXT_LINE_Y_MARGIN)) + 1;
                    }
                    mItemCornerRows[i] = itemCornerRows;
                }

                if (mScreenType == Display.MENU_SCREEN)
                {
                    // The shared icon column comes after the setting areas in the width sum but is
                    // drawn at the row start.
                    width += biggestIconWidth;
                }

                // Split string if it exists
                String[] split = mItemTexts[i];

                // An item already wrapped in an earlier layout has no source text left, so its
                // stored lines are reused as they are.
                if (mItemSourceTexts[i] != null)
                {
                    // Menu items are kept as one line when item scrolling is on; updateItem
                    // scrolls it sideways while it is selected.
                    if (mScreenType == Display.MENU_SCREEN && ENABLE_ITEM_SCROLLING)
                    {
                        split = new String[] { mItemSourceTexts[i]};
                    }
                    else
                    {
                        // Room for text after the margins and what width holds so far: a 164-pixel
                        // area, 4-pixel margins and a 32-pixel icon column leave 124.
                        int textWidth = mItemAreaWidth - (xMargin << 1) - width;

                        if (Statics.USE_GRAPHICAL_FONT)
                        {
                            // The static font is set right before the private splitString, which
                            // reads it and clears it again.
                            smSplitStringImageFont = mTextImageFont;
                            split = splitString(mItemSourceTexts[i], textWidth, iconAreaWidth, itemCornerRows);
                        }
                        else
                        {
                            smSplitStringFont = mTextFont;
                            split = splitString(mItemSourceTexts[i], textWidth, iconAreaWidth, itemCornerRows);
                        }
                    }
                }

                // Items without any text keep height from the icon, or get height 0 below when
                // they have no icon either.
                if (split != null)
                {
                    int textWidth = 0;

                    // Find the widest line width
                    for (int j = 0; j < split.Length; ++j)
                    {
                        String text = split[j];
                        int test = 0;

                        if (Statics.USE_GRAPHICAL_FONT)
                        {
                            test = mTextImageFont.stringWidth(text);
                        }
                        else
                        {
                            test = mTextFont.stringWidth(text);
                        }

                        // Lines beside the corner icon count the icon area as part of their width,
                        // because drawItemText indents them by it.
                        if (j < itemCornerRows)
                        {
                            test += iconAreaWidth;
                        }

                        textWidth = Math.max(textWidth, test);
                    }

                    textWidth = Math.min(textWidth, mItemAreaWidth - width - (xMargin << 1));
                    // The text area includes the margin on both sides, and drawItem passes this
                    // width to drawItemText.
                    mItemTextAreaWidths[i] = textWidth + (xMargin << 1);
                    width += mItemTextAreaWidths[i];
                    int textHeight = 0;

                    if (i != ITEM_INDEX_TITLE_BAR && mScreenType != Display.MENU_SCREEN)
                    {
                        // Three lines of a 10-pixel font take 3 * 10 + 3 * 2 = 36 pixels on a text
                        // screen; menu rows get one line plus margins.
                        textHeight = mTextFontHeight * split.Length + TEXT_LINE_Y_MARGIN * split.Length;
                    }
                    else
                    {
                        textHeight = mTextFontHeight + (ITEM_Y_MARGIN << 1);
                    }

                    height = Math.max(height, textHeight);

                    // Finally we are done with the original string
                    mItemSourceTexts[i] = null;
                    // The wrapped lines replace the source text, so later layouts reuse them
                    // without wrapping again.
                    mItemTexts[i] = split;
                }
                else if ((!ENABLE_IMAGE_ICONS || mItemIcons[i] == null) && (!ENABLE_DAVINCI_ICONS || mItemSprites[i] == null))
                {
                    // Set item height to zero to imply that no content is available
                    height = 0;
                }

                // Icon-only items on text screens are as wide as their icon area.
                if (mScreenType != Display.MENU_SCREEN && split == null)
                {
                    // Without text the icon area makes up the item width
                    width += iconWidth;
                }

                // Switches and sliders span the item area so their setting columns line up at the
                // right edge.
                if (mItemTypes[i] == ITEM_TYPE_SWITCH || mItemTypes[i] == ITEM_TYPE_SLIDER)
                {
                    // Set setting items the items width
                    width = mItemAreaWidth;
                }

                // Forcing every non-empty menu row to the same height makes scrolling and pointer
                // math work in whole rows.
                if (mScreenType == Display.MENU_SCREEN && height > 0)
                {
                    height = mSelectionItemHeight;
                }

                // Width and height are written here; x and y are set afterwards by
                // calculateItemLayout.
                mItemBounds[(i << 2) + 2] = width;
                mItemBounds[(i << 2) + 3] = height;
            }
        }
    }

    /** Sets the text color of the menu. */
    public void setTextColor(int color)
    {
        mTextColor = color;
    }

    /** Sets the background color of the menu. */
    public void setBackgroundColor(int color, int gradientColor)
    {
        mBackGroundColor = color;
        mBackGroundGradientColor = gradientColor;
    }

    /** Sets the soft keys to the correct LCDUI soft keys. */
    public void setVisible()
    {
        // Rebuilds the soft keys from the current state; while an input box is selected code 3
        // replaces the left soft key, and keyEventOccurred treats that code as the start of
        // editing.
        Toolkit.removeAllSoftKeys();

        if (ENABLE_INPUT_ITEMS && mSelectedIndex != -1 && mItemTypes[mSelectedIndex] == ITEM_TYPE_INPUT_BOX)
        {
            Toolkit.setSoftKey(3, 0);
        }
        else if (mSoftKeys[0] != INVALID_ITEM_INDEX)
        {
            Toolkit.setSoftKey(mSoftKeys[0], 0);
        }

        if (mSoftKeys[1] != INVALID_ITEM_INDEX)
        {
            Toolkit.setSoftKey(mSoftKeys[1], 0);
        }

        if (Statics.USE_MIDDLE_SOFTKEY && mSoftKeys[2] != INVALID_ITEM_INDEX)
        {
            Toolkit.setSoftKey(mSoftKeys[2], 0);
        }

        // Text screens jump back to the top each time they are shown, while menu screens keep
        // their scroll position.
        if (mScreenType != Display.MENU_SCREEN)
        {
            mVerticalScrollingOffset = 0;
            mCurrentPage = 0;
        }

        // Zeroing the timers restarts title and selection text animation on the next update.
        mTitleBarUpdateTimer = 0;
        mSelectedItemUpdateTimer = 0;
    }

    /** Resets the menu so that there is no item currently selected. */
    public void resetSelection()
    {
        // Finds the first selectable slot from index 0 on, without resetting text scrolling the
        // way setSelectedItem does.
        mSelectedIndex = getNextSelectableItemIndex(INVALID_ITEM_INDEX);
        mVerticalScrollingOffset = 0;
    }

    /** Releases the previous menu from memory. The memory reserved for sprites etc is freed when destroyItem is called.
     * This method only frees the rest of the resources.
     */
    public void releaseScreen()
    {
        // Destroy all resources allocated for the individual menu type
        if (mItemTypes != null)
        {
            // Slots are cleared one by one; the arrays stay allocated until setScreen replaces
            // them.
            for (int i = 0; i < mMaxItemCount; ++i)
            {
                destroyItem(i);
            }
        }

        // Title text and icons are released, but mHasTitleBar is reset only by the next setScreen.
        if (ENABLE_TITLE_BARS)
        {
            mTitleBarText = null;

            if (ENABLE_IMAGE_ICONS)
            {
                mTitleBarImage = null;
            }

            if (ENABLE_DAVINCI_ICONS)
            {
                mTitleBarSprite = null;
            }
        }
    }

    /** Draws a loading screen with the given text and percentage. */
    public void drawLoadingScreen(Graphics graphics, String[] loadingText, int loadingPercentage)
    {
        // Stacks the text lines above a bar and centers the block: in a 176 x 208 menu with two
        // 12-pixel lines the bar is 88 x 11 and the text starts at (208 - 11 - 24) / 2 = 86.
        int lineHeight = 0;

        if (loadingText != null)
        {
            lineHeight = (mTextFontHeight + TEXT_LINE_Y_MARGIN) * loadingText.Length;
        }

        int pxBarWidth = mWidth >> 1;
        int pxBarHeight = pxBarWidth >> 3;
        int pxTextY = (mHeight - pxBarHeight - lineHeight) >> 1;

        int pxRectX = (mWidth - pxBarWidth) >> 1;
        int pxRectY = pxTextY + lineHeight;

        drawGradientRect(graphics, 0, 0, mWidth, mHeight, mBackGroundColor, mBackGroundGradientColor,
                BACKGROUND_GRADIENT_SLIDE_HEIGHT);

        // A negative percentage hides the bar; 0 draws only the frame and the empty bar.
        if (loadingPercentage >= 0)
        {
            graphics.setColor(0x7F7F7F);
            graphics.drawRect(pxRectX - 1, pxRectY - 1, pxBarWidth + 1, pxBarHeight + 1);

            graphics.setColor(0x000000);
            graphics.fillRect(pxRectX, pxRectY, pxBarWidth, pxBarHeight);

            if (loadingPercentage > 0)
            {
                // The filled part is proportional: 50 percent of an 88-pixel bar is 44 pixels.
                int width = (pxBarWidth * loadingPercentage) / 100;
                graphics.setColor(0xFF0000);
                graphics.fillRect(pxRectX, pxRectY, width, pxBarHeight);
            }
        }

        if (loadingText != null)
        {
            if (!Statics.USE_GRAPHICAL_FONT)
            {
                graphics.setFont(mTextFont);
            }

            for (int i = 0; i < loadingText.Length; ++i)
            {
                graphics.setColor(0xFFFFFF);

                if (Statics.USE_GRAPHICAL_FONT)
                {
                    mTextImageFont.drawString(graphics, loadingText[i], mWidth >> 1, pxTextY,
                            Graphics.HCENTER | Graphics.TOP);
                }
                else
                {
                    graphics.drawString(loadingText[i], mWidth >> 1, pxTextY,
                            Graphics.HCENTER | Graphics.TOP);
                }


                pxTextY += mTextFontHeight + TEXT_LINE_Y_MARGIN;
            }
        }
    }

    /** Notifies the menu that logic step has elapsed. */
    public int[] logicUpdate(int deltaTime)
    {
        if (ENABLE_INPUT_ITEMS)
        {
            // The multi-tap window only counts down while it is open, and the blink timer keeps
            // growing.
            if (mInputCounter > 0)
            {
                mInputCounter -= deltaTime;
            }
            mInputTimer += deltaTime;
        }

        // New scrolling position
        if (mScrollingEvent != SCROLLING_EVENT_NONE && mScrollingAreaHeight > mItemAreaHeight)
        {
            // Scrolling only applies when the content is taller than the item area.
            if (ENABLE_SMOOTH_TEXT_SCROLLING)
            {
                mScrollingTimer += deltaTime;
                // Turns time into pixels at one line per VERTICAL_SCROLLING_LINE_DELAY and keeps
                // the unused time: with 12-pixel lines and 300 ms, 50 ms gives 50 * 12 / 300 = 2
                // pixels and spends all 50 ms, while 20 ms gives 0 pixels and carries over.
                int move = mScrollingTimer * (mTextFontHeight + TEXT_LINE_Y_MARGIN) / VERTICAL_SCROLLING_LINE_DELAY;
                mScrollingTimer -= (move * VERTICAL_SCROLLING_LINE_DELAY) / (mTextFontHeight + TEXT_LINE_Y_MARGIN);

                if (mScrollingEvent == SCROLLING_EVENT_UP)
                {
                    mVerticalScrollingOffset -= move;
                }
                else if (mScrollingEvent == SCROLLING_EVENT_DOWN)
                {
                    mVerticalScrollingOffset += move;
                }
                // The offset stays between the top and the last position at which the content
                // bottom meets the item area bottom.
                mVerticalScrollingOffset = Math.max(mVerticalScrollingOffset, 0);
                mVerticalScrollingOffset = Math.min(mVerticalScrollingOffset, mScrollingAreaHeight - mItemAreaHeight);
            }
            else
            {
                // Paged mode moves one page per event and then clears it, so each key press turns
                // one page and the offset snaps to that page's start.
                if (mScrollingEvent == SCROLLING_EVENT_UP)
                {
                    mCurrentPage = Math.max(0, mCurrentPage - 1);
                }
                else if (mScrollingEvent == SCROLLING_EVENT_DOWN)
                {
                    mCurrentPage = Math.min(mPageBreaks.Length - 1, mCurrentPage + 1);
                }

                mVerticalScrollingOffset = mPageBreaks[mCurrentPage];
                mScrollingEvent = SCROLLING_EVENT_NONE;
            }
        }

        // Title bar and item update
        if (ENABLE_TITLE_BARS)
        {
            if (mHasTitleBar)
            {
                if (mTitleBarText != null)
                {
                    // Update the title bar scrolling
                    updateTitleBar(deltaTime);
                }
            }
        }

        // Every slot is updated, not just visible ones, so sprite animations keep running off
        // screen.
        for (int i = 0; i < mMaxItemCount; ++i)
        {
            updateItem(i, deltaTime);
        }

        if (ENABLE_DAVINCI_SCROLL_ARROWS)
        {
            // Up arrow will force pressed state
            int animationIndex = (mScrollingEvent == SCROLLING_EVENT_UP) ? 1 : 0;
            // The arrow for the direction being scrolled shows animation 1, the other animation 0;
            // setAnimation is called only when the index changes.
            if (animationIndex != smScrollUpAnimations.getCurrentAnimationIndex())
            {
                smScrollUpAnimations.setAnimation(animationIndex, true, true);
            }

            // Down arrow will force pressed state
            animationIndex = (mScrollingEvent == SCROLLING_EVENT_DOWN) ? 1 : 0;
            if (animationIndex != smScrollDownAnimations.getCurrentAnimationIndex())
            {
                smScrollDownAnimations.setAnimation(animationIndex, true, true);
            }

            // Update animations
            smScrollUpAnimations.logicUpdate(deltaTime);
            smScrollDownAnimations.logicUpdate(deltaTime);
        }

        // An event recorded by key or pointer handling is returned once; further calls return null
        // until another is recorded.
        if (mNewMenuEventAvailable)
        {
            mNewMenuEventAvailable = false;
            return mLastMenuEvent;
        }

        return null;
    }

    /** Notifies the menu to redraw itself at the given position onto the graphics buffer. Does NOT flush (e.g. draw to the screen). */
    public void doDraw(Graphics graphics, int x, int y)
    {
        // The caller's clip is saved and restored at the end because item, text and arrow drawing
        // all narrow it.
        int originX = graphics.getClipX();
        int originY = graphics.getClipY();
        int originWidth = graphics.getClipWidth();
        int originHeight = graphics.getClipHeight();

        // Text box screens get a shadow rectangle offset 6 pixels right and down, drawn before the
        // clip is set to the menu bounds; during GS_PLAY its color comes from the active color
        // profile.
        if (mScreenType == Display.TEXTBOX_SCREEN)
        {
            //set color by game state
            int nShadowColor = Tuner.TEXTBOX_IN_MENU_SHADOW_COLOR;
            if (ElneNia.smGameState == ElneNia.GS_PLAY)
            {
                nShadowColor = VisualEngine.sm_colorProfiles[VisualEngine.sm_currentColorProfile][Tuner.TEXTBOX_IN_GAME_SHADOW_COLOR_INDEX];
            }

            graphics.setColor(nShadowColor);
            graphics.fillRect(x + 6, y + 6, mWidth, mHeight);
        }

        // From here on everything is clipped to the menu's own rectangle until the item clips take
        // over.
        graphics.setClip(x, y, mWidth, mHeight);
        int backgroundY = y, backgroundHeight = mHeight;

        // Draw title bar background if any
        if (ENABLE_TITLE_BARS && mHasTitleBar)
        {
            if (DEBUG_LAYOUT)
            {
                graphics.setColor(0x7F7F7F);
                graphics.fillRect(x, y, mWidth, mTitleBarHeight);
            }
            else if (!ENABLE_CUSTOM_TITLE_BAR_BACKGROUND && mBackgroundType != BACKGROUND_NONE)
            {
                // Draw custom title bar background
                graphics.setClip(0, 0, mWidth, mTitleBarHeight);
                // The title bar background is the full custom background clipped to the bar height
                // at the screen origin, after which the clip is opened to the whole screen.
                drawCustomBackground(graphics);
                graphics.setClip(0, 0, Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
            }
            // The gradient background below then starts under the title bar.
            backgroundY += mTitleBarHeight;
            backgroundHeight -= mTitleBarHeight;
        }

        if (DEBUG_LAYOUT)
        {
            // Item margin area
            graphics.setColor(0x7FFF7F);
            graphics.fillRect(x, y + mTitleBarHeight, mWidth, mItemAreaY - mTitleBarHeight);
            graphics.fillRect(x, y + mItemAreaY + mItemAreaHeight, mWidth, mHeight - mItemAreaY - mItemAreaHeight);
            graphics.fillRect(x, y + mTitleBarHeight, mItemAreaX, mHeight - mTitleBarHeight);
            graphics.fillRect(x + mItemAreaX + mItemAreaWidth, y + mTitleBarHeight, mWidth - mItemAreaX - mItemAreaWidth, mHeight - mTitleBarHeight);

            // Item area
            graphics.setColor(0x7F7FFF);
            graphics.fillRect(x + mItemAreaX, y + mItemAreaY, mItemAreaWidth, mItemAreaHeight);
        }
        else if (ENABLE_CUSTOM_BACKGROUND)
        {
            // Text box screens draw their box, other screens the full custom background; a white
            // background fills the screen or the menu size from the origin, depending on landscape
            // support.
            if (mBackgroundType == BACKGROUND_CUSTOM)
            {
                if (mScreenType == Display.TEXTBOX_SCREEN)
                {
                    drawTextBoxBackground(graphics, x, y);
                }
                else
                {
                    drawCustomBackground(graphics);
                }
            }
            else if (mBackgroundType == BACKGROUND_WHITE)
            {
                graphics.setColor(0xffffff);

                if (!Statics.LANDSCAPE_MODE_NOT_SUPPORTED)
                {
                    graphics.fillRect(0, 0, Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
                }
                else
                {
                    graphics.fillRect(0, 0, mWidth, mHeight);
                }
            }
        }
        else
        {
            // Draw basic gradient background
            drawGradientRect(graphics, x, backgroundY, mWidth, backgroundHeight,
                    mBackGroundColor, mBackGroundGradientColor, BACKGROUND_GRADIENT_SLIDE_HEIGHT);
        }

        // Draw the title bar itself
        if (ENABLE_TITLE_BARS && mHasTitleBar)
        {
            // The title bar is placed from its stored bounds, offset by the draw position.
            int barX = x + mTitleBarBounds[BOUNDS_X];
            int barY = y + mTitleBarBounds[BOUNDS_Y];
            int barHeight = mTitleBarBounds[BOUNDS_HEIGHT];

            drawTitleBar(graphics, barX, barY, barHeight);
        }

        // Center the items vertically if they don't fill the item area
        if ((mItemAlignment & Graphics.VCENTER) != 0 && mScrollingAreaHeight < mItemAreaHeight)
        {
            // Example: 100 pixels of items in a 150-pixel item area move down 25 pixels.
            y += (mItemAreaHeight - mScrollingAreaHeight) >> 1;
        }

        // Draw items
        if (mScreenType == Display.MENU_SCREEN)
        {
            // Menu screens draw only rows lying fully inside the visible window, so partly
            // scrolled rows are left out.
            for (int i = 0; i < mMaxItemCount; ++i)
            {
                int itemX = x + mItemAreaX + mItemBounds[i << 2];
                int itemY = mItemBounds[(i << 2) + 1] - mVerticalScrollingOffset;
                int itemWidth = mItemBounds[(i << 2) + 2];
                int itemHeight = mItemBounds[(i << 2) + 3];

                // Only draw the item if it's within the item area boundaries
                if (itemY >= 0 && itemY + itemHeight <= mItemAreaHeight)
                {
                    // Rows are positioned in content coordinates first and only then moved to
                    // screen coordinates.
                    itemY += y + mItemAreaY;

                    // Set a clip so that no items draw outside the item area
                    graphics.setClip(x + mItemAreaX, y + mItemAreaY, mItemAreaWidth, mItemAreaHeight);

                    drawItem(graphics, i, itemX, itemY, itemWidth, itemHeight, x);
                }
            }
        }
        else
        {
            // Text screens draw every item that overlaps the window and let the clip cut partial
            // lines.
            for (int i = 0; i < mMaxItemCount; ++i)
            {
                int itemX = mItemAreaX + mItemBounds[i << 2];
                int itemY = mItemAreaY + mItemBounds[(i << 2) + 1] - mVerticalScrollingOffset;
                int itemWidth = mItemBounds[(i << 2) + 2];
                int itemHeight = mItemBounds[(i << 2) + 3];

                // Only draw the item if it's within the item area boundaries
                if (itemY + itemHeight >= mItemAreaY && itemY < mItemAreaY + mItemAreaHeight)
                {
                    // Set a clip so that no items draw outside the item area
                    graphics.setClip(x + mItemAreaX, y + mItemAreaY, mItemAreaWidth, mItemAreaHeight);

                    // Draw the item itself
                    drawItem(graphics, i, x + itemX, y + itemY, itemWidth, itemHeight, x);
                }
            }
        }

        // An arrow appears when content lies above the window or below it.
        bool showScrollUp = (mVerticalScrollingOffset > 0);
        bool showScrollDown = (mVerticalScrollingOffset + mItemAreaHeight < mScrollingAreaHeight);

        if (showScrollUp)
        {
            int arrowX = x + mScrollArrowX;
            int arrowY = y + mScrollArrowUpY;

            if (ENABLE_DAVINCI_SCROLL_ARROWS)
            {
                arrowX -= smScrollUpAnimations.getWidth() >> 1;
                arrowY -= smScrollUpAnimations.getHeight() >> 1;

                // Reset the clipping to the original bounds, the sprite class twists it to it's own bounds
                graphics.setClip(originX, originY, originWidth, originHeight);

                smScrollUpAnimations.draw(graphics, arrowX + smScrollUpAnimations.getPivotX(), arrowY + smScrollUpAnimations.getPivotY());
            }
            else
            {
                // Up arrow: the top half of the two-arrow image, clipped to half its height and
                // centered on the arrow point.
                arrowX -= smScrollImage.getWidth() >> 1;
                arrowY -= smScrollImage.getHeight() >> 1;

                graphics.setClip(arrowX, arrowY, smScrollImage.getWidth(), smScrollImage.getHeight() >> 1);
                graphics.drawImage(smScrollImage, arrowX, arrowY, Graphics.TOP | Graphics.LEFT);
            }
        }

        if (showScrollDown)
        {
            int arrowX = x + mScrollArrowX;
            int arrowY = y + mScrollArrowDownY;

            if (ENABLE_DAVINCI_SCROLL_ARROWS)
            {
                arrowX -= smScrollDownAnimations.getWidth() >> 1;
                arrowY -= smScrollDownAnimations.getHeight() >> 1;

                // Reset the clipping to the original bounds, the sprite class twists it to it's own bounds
                graphics.setClip(originX, originY, originWidth, originHeight);

                smScrollDownAnimations.draw(graphics, arrowX + smScrollDownAnimations.getPivotX(), arrowY + smScrollDownAnimations.getPivotY());
            }
            else
            {
                arrowX -= smScrollImage.getWidth() >> 1;
                // Down arrow: the image is drawn half its height higher under a half-height clip,
                // so only its lower half shows, centered on the arrow point.
                arrowY -= smScrollImage.getHeight() >> 2;

                graphics.setClip(arrowX, arrowY, smScrollImage.getWidth(), smScrollImage.getHeight() >> 1);
                graphics.drawImage(smScrollImage, arrowX, arrowY - (smScrollImage.getHeight() >> 1), Graphics.TOP | Graphics.LEFT);
            }
        }

        // Restore initial clipping bounds
        graphics.setClip(originX, originY, originWidth, originHeight);

        // Save last position
        mLastDrawX = x;
        // Stored so pointerEventOccurred can map screen coordinates back to menu coordinates.
        mLastDrawY = y;
    }

    /** Notifies the menu that a key event occurred. */
    public void keyEventOccurred(int keyCode, int eventType)
    {
        // INVALID_ITEM_INDEX means no event; 1 is an item activation and 0 a key report.
        int eventToSend = INVALID_ITEM_INDEX;

        // Input is not processed while an earlier event is still waiting for logicUpdate to return
        // it.
        if (!mNewMenuEventAvailable)
        {
            switch (eventType)
            {
                case Canvas.KEY_SOFTKEY_EVENT:
                    // Codes 3, 1 and 8 are the soft key codes that setVisible and
                    // setInputEditingMode install while an input box is selected or being edited.
                    if (mScreenType == Display.MENU_SCREEN)
                    {
                        // If the selected item is input box and middle soft key is pressed, start editing the value
                        if (ENABLE_INPUT_ITEMS && keyCode == 3 && mItemTypes[mSelectedIndex] == ITEM_TYPE_INPUT_BOX)
                        {
                            setInputEditingMode(true);
                        }
                        // If the menu is in input editing mode and UP softkey is pressed, finish editing the value
                        else if (ENABLE_INPUT_ITEMS && keyCode == 1 && mInputEditing)
                        {
                            setInputEditingMode(false);
                        }
                        // Backspace will remove a character if the item is in editing mode
                        else if (ENABLE_INPUT_ITEMS && keyCode == 8 && mInputEditing && mInputTextPosition > 0)
                        {
                            mInputItemTexts[mSelectedIndex].deleteCharAt(--mInputTextPosition);
                        }

                        // The left soft key activates the selection; a switch or slider first
                        // advances one value, wrapping to 0 after the last.
                        if (keyCode == mSoftKeys[0])
                        {
                            if (mItemTypes[mSelectedIndex] == ITEM_TYPE_SLIDER || mItemTypes[mSelectedIndex] == ITEM_TYPE_SWITCH)
                            {
                                mSettingItemValues[mSelectedIndex] = (mSettingItemValues[mSelectedIndex] + 1) % mSettingItemValueCounts[mSelectedIndex];
                            }

                            eventToSend = 1;
                        }
                        else if (keyCode == mSoftKeys[1])
                        {
                            // The right soft key reports its code instead of an item event.
                            eventToSend = 0;
                        }
                    }
                    else
                    {
                        // On text screens any soft key is reported with its code.
                        eventToSend = 0;
                    }

                    // Key press always stops the scrolling, no matter what was pressed.
                    mScrollingEvent = SCROLLING_EVENT_NONE;
                    break;
                case Canvas.KEY_PRESSED_EVENT:
                    // The toolkit's game action lets direction and fire keys work whatever raw
                    // code the device sends.
                    int gameAction = Toolkit.getToolkitGameAction(keyCode);

                    // If menu is in input mode, the keypad is used for that
                    if (ENABLE_INPUT_ITEMS && mInputEditing)
                    {
                        // If input type is phone number, keyboard numbers 0-9 map to corresponding letters in a phone
                        if (keyCode >= Canvas.KEY_NUM0 && keyCode <= Canvas.KEY_NUM9)
                        {
                            // Multi-tap: pressing the same digit within KEY_INPUT_DELAY replaces
                            // the character before the cursor with the next entry of its mapping,
                            // otherwise the first entry is inserted at the cursor. With the
                            // complete mapping, pressing 2 three times quickly gives A, then B,
                            // then C, and a fourth press gives 2.
                            int type = mInputItemMappingTypes[mSelectedIndex];
                            int key = keyCode - Canvas.KEY_NUM0;

                            // Check if the key has already been pressed and if one can use variations of the character
                            if (keyCode == mPreviousKey && mInputCounter > 0 &&
                                mKeyMappings[type][key].Length > 1)
                            {
                                ++mKeyVariation;
                                if (mKeyVariation >= mKeyMappings[type][key].Length)
                                {
                                    mKeyVariation = 0;
                                }
                                mInputItemTexts[mSelectedIndex].setCharAt(mInputTextPosition - 1, mKeyMappings[type][key][
                                mKeyVariation]);
                            }
                            else
                            {
                                // New characters are inserted only while the text is shorter than
                                // its buffer capacity, which limits the field to the maxLength
                                // given in setInputItem.
                                if (mInputItemTexts[mSelectedIndex].length() < mInputItemTexts[mSelectedIndex].capacity())
                                {
                                    // Havent pressed the key or waiting too long, so just take the first variation
                                    mKeyVariation = 0;
                                    mInputItemTexts[mSelectedIndex].insert(mInputTextPosition, mKeyMappings[type][key][
                                        mKeyVariation]);
                                    ++mInputTextPosition;
                                }
                            }

                            // Each digit press reopens the multi-tap window and remembers the key.
                            mInputCounter = KEY_INPUT_DELAY;
                            mPreviousKey = keyCode;
                        }
                        // When left is pressed and input is in edit mode, move cursor left
                        else if (gameAction == Canvas.KEY_NUM4)
                        {
                            if (mInputEditing)
                            {
                                mInputTextPosition = Math.max(mInputTextPosition - 1, 0);
                            }
                        }
                        // When right is pressed and input is in edit mode, move cursor right
                        else if (gameAction == Canvas.KEY_NUM6)
                        {
                            if (mInputEditing)
                            {
                                mInputTextPosition = Math.min(mInputTextPosition + 1, mInputItemTexts[mSelectedIndex].length());
                            }
                        }
                        // When OK is pressed and editing is going on, stop editing
                        else if (gameAction == Canvas.KEY_NUM5)
                        {
                            // The fire action toggles editing, which also restores or replaces the
                            // soft keys.
                            setInputEditingMode(!mInputEditing);
                        }
                        // When backspace key is pressed and input is in edit mode, delete last character
                        else if (keyCode == -8 && mInputTextPosition > 0)
                        {
                            // Raw code -8 deletes the character before the cursor, the same as the
                            // code 8 soft key while editing.
                            mInputItemTexts[mSelectedIndex].deleteCharAt(--mInputTextPosition);
                        }
                    }
                    else
                    {
                        // If the selected item is a setting item, we must first handle the event here
                        if (mScreenType == Display.MENU_SCREEN)
                        {
                            // Left and right change a setting item's value before the fire and
                            // navigation checks below.
                            if (mItemTypes[mSelectedIndex] == ITEM_TYPE_SLIDER || mItemTypes[mSelectedIndex] == ITEM_TYPE_SWITCH)
                            {
                                int oldInt = mSettingItemValues[mSelectedIndex];

                                if (gameAction == Canvas.KEY_NUM4)
                                {
                                    --mSettingItemValues[mSelectedIndex];
                                }
                                else if (gameAction == Canvas.KEY_NUM6)
                                {
                                    ++mSettingItemValues[mSelectedIndex];
                                }

                                // Sliders clamp at their ends while switches wrap: a 3-value
                                // switch at 0 goes to (-1 + 3) % 3 = 2 on left; an event is sent
                                // only if the value actually changed.
                                if (ENABLE_SLIDER_ITEMS && mItemTypes[mSelectedIndex] == ITEM_TYPE_SLIDER)
                                {
                                    mSettingItemValues[mSelectedIndex] = Math.max(Math.min(mSettingItemValues[mSelectedIndex], mSettingItemValueCounts[
                                            mSelectedIndex] - 1), 0);   // Slider item can only have values between 0 and max-1
                                }
                                else
                                {
                                    // Switch value is allowed to rotate around
                                    mSettingItemValues[mSelectedIndex] = (mSettingItemValues[mSelectedIndex] + mSettingItemValueCounts[
                                            mSelectedIndex]) % mSettingItemValueCounts[mSelectedIndex];
                                }

                                if (mSettingItemValues[mSelectedIndex] != oldInt)
                                {
                                    eventToSend = 1;
                                }
                            }
                        }

                        // For non-editing menu sprites, object select & direction buttons behave differently
                        if (gameAction == Canvas.KEY_NUM5)
                        {
                            // On menu screens fire activates normal items and setting items at
                            // once, and toggles editing on input items.
                            if (mScreenType == Display.MENU_SCREEN)
                            {
                                // Instant selection for normal items and array items (switch / slider)
                                if (mItemTypes[mSelectedIndex] == ITEM_TYPE_NORMAL)
                                {
                                    eventToSend = 1;
                                }
                                else if (mItemTypes[mSelectedIndex] == ITEM_TYPE_SWITCH || mItemTypes[mSelectedIndex] == ITEM_TYPE_SLIDER)
                                {
                                    // Fire on a setting item advances its value by one, wrapping,
                                    // like the left soft key.
                                    mSettingItemValues[mSelectedIndex] = (mSettingItemValues[mSelectedIndex] + 1) % mSettingItemValueCounts[mSelectedIndex];
                                    eventToSend = 1;
                                }
                                // Start editing mode for input item
                                else if (ENABLE_INPUT_ITEMS && mItemTypes[mSelectedIndex] == ITEM_TYPE_INPUT_BOX)
                                {
                                    // Finishing an edit with fire reports the item; starting an
                                    // edit does not.
                                    setInputEditingMode(!mInputEditing);

                                    // Input item selection ends editing and validates item
                                    if (!mInputEditing)
                                    {
                                        eventToSend = 1;
                                    }
                                }
                            }
                            else
                            {
                                // On text screens fire is reported as the left soft key with that
                                // key's code.
                                eventToSend = 0;
                                keyCode = mSoftKeys[0];
                            }
                        }
                        else if (gameAction == Canvas.KEY_NUM2)
                        {
                            // Up will change the item selection, and if the screen is scrolling it will stop the scrolling
                            if (mScreenType == Display.MENU_SCREEN)
                            {
                                // Up moves to the previous selectable slot, wrapping from the
                                // first to the last, and setVisible refreshes the soft keys for
                                // the new item.
                                int index = getPreviousSelectableItemIndex(mSelectedIndex);

                                if (index != INVALID_ITEM_INDEX)
                                {
                                    setSelectedItem(index);
                                    setVisible();
                                }
                            }
                            else
                            {
                                // On text screens up only starts scrolling, which logicUpdate
                                // applies until release.
                                mScrollingEvent = SCROLLING_EVENT_UP;
                            }
                        }
                        else if (gameAction == Canvas.KEY_NUM8)
                        {
                            // Down will change the item selection, and if the screen is scrolling it will stop the scrolling
                            if (mScreenType == Display.MENU_SCREEN)
                            {
                                int index = getNextSelectableItemIndex(mSelectedIndex);

                                if (index != INVALID_ITEM_INDEX)
                                {
                                    setSelectedItem(index);
                                    setVisible();
                                }
                            }
                            else
                            {
                                mScrollingEvent = SCROLLING_EVENT_DOWN;
                            }
                        }
                    }
                    break;
                case Canvas.KEY_RELEASED_EVENT:
                    // Releasing a key stops the scrolling
                    mScrollingEvent = SCROLLING_EVENT_NONE;
                    break;
            }
        }

        // Pending events are stored in the shared array and handed out by the next logicUpdate.
        if (eventToSend != INVALID_ITEM_INDEX)
        {
            mNewMenuEventAvailable = true;
            mLastMenuEvent[0] = eventToSend;
            if (eventToSend == 1)
            {
                // Activations of locked items are dropped unless the cheat flag is set; key
                // reports are stored regardless.
                if (mItemStates[mSelectedIndex] == ITEM_STATE_NORMAL || ElneNia.sm_cheatEnabled)
                {
                    mLastMenuEvent[1] = mItemEvents[mSelectedIndex];
                }
                else
                {
                    mNewMenuEventAvailable = false; // Do NOT send event for locked items
                }
            }
            else
            {
                mLastMenuEvent[1] = keyCode;
            }
        }
    }

    /// <summary>
    /// Static touch state for the alternate selection mode: whether the pressed row's highlight is
    /// shown, and the y of the last drag step.
    /// </summary>
    private static bool selectionBar = false;
    private static int oldY = -1;

    /** Notifies the menu that a pointer event occurred. */
    public void pointerEventOccurred(int x, int y, int eventType)
    {
        // Pointer coordinates become relative to the last drawn menu position, the space in which
        // all layout values are stored.
        x -= mLastDrawX;
        y -= mLastDrawY;


        if (eventType == Canvas.POINTER_PRESSED_EVENT)
        {
            // Remembered as the reference point for drag steps in the alternate selection mode.
            oldY = y;
            // Arrow hits are tested only when content overflows, and each arrow only while it is
            // shown.
            if (mScrollingAreaHeight > mItemAreaHeight && !Statics.ALTERNATE_TOUCH_MENU_SELECTION)
            {
                // Adjust which soft key was pressed
                if (mVerticalScrollingOffset > 0)
                {
                    // Pressing the up arrow acts like the up key: move the selection on menu
                    // screens, start scrolling on text screens.
                    if ((ENABLE_DAVINCI_SCROLL_ARROWS && y >= mScrollArrowUpY && y < mScrollArrowUpY + smScrollUpAnimations.getHeight()) || (!ENABLE_DAVINCI_SCROLL_ARROWS && y >= mScrollArrowUpY - smScrollImage.getHeight() && y < mScrollArrowUpY))
                    {
                        // Pressing the up arrow moves the selection or scrolls up
                        if (mScreenType == Display.MENU_SCREEN)
                        {
                            int index = getPreviousSelectableItemIndex(mSelectedIndex);

                            if (index != INVALID_ITEM_INDEX)
                            {
                                setSelectedItem(index);
                                setVisible();
                            }
                        }
                        else
                        {
                            mScrollingEvent = SCROLLING_EVENT_UP;
                        }
                    }
                }

                if (mVerticalScrollingOffset + mItemAreaHeight < mScrollingAreaHeight)
                {
                    if ((ENABLE_DAVINCI_SCROLL_ARROWS && y >= mScrollArrowDownY - (smScrollDownAnimations.getHeight() >> 2) && y < mScrollArrowDownY + smScrollDownAnimations.getHeight()) || (!ENABLE_DAVINCI_SCROLL_ARROWS && y >= mScrollArrowDownY - (smScrollImage.getHeight() >> 1) && y < mScrollArrowDownY + (smScrollImage.getHeight() >> 1)))
                    {
                        // Pressing the down arrow moves the selection or scrolls down
                        if (mScreenType == Display.MENU_SCREEN)
                        {
                            int index = getNextSelectableItemIndex(mSelectedIndex);

                            if (index != INVALID_ITEM_INDEX)
                            {
                                setSelectedItem(index);
                                setVisible();
                            }
                        }
                        else
                        {
                            mScrollingEvent = SCROLLING_EVENT_DOWN;
                        }
                    }
                }
            }

            // A press inside the item area is resolved against rows in content coordinates, after
            // which the method returns.
            if (mScreenType == Display.MENU_SCREEN)
            {
                int pointedItemX = x - mItemAreaX;
                int pointedItemY = y - mItemAreaY;

                // Check if there was a pointer event pointing to the menu area
                if (pointedItemX >= 0 && pointedItemX < mItemAreaWidth && pointedItemY >= 0 && pointedItemY < mItemAreaHeight)
                {
                    // Adding the scroll offset turns the window y into a content y comparable with
                    // mItemBounds.
                    pointedItemY += mVerticalScrollingOffset;

                    // Check all items (they are all selectable for now)
                    for (int i = 0; i < mMaxItemCount; ++i)
                    {
                        int itemY = mItemBounds[(i << 2) + 1];
                        int itemHeight = mItemBounds[(i << 2) + 3];

                        if (pointedItemY >= itemY && pointedItemY < itemY + itemHeight)
                        {
                            // If the item you press in the item area was selected, press softkey 1
                            if (!Statics.ALTERNATE_TOUCH_MENU_SELECTION && mSelectedIndex == i)
                            {
                                // Pressing the row that is already selected activates it directly
                                // for normal unlocked items and setting items; locked normal items
                                // and input items get no event here.
                                bool com = false;

                                if (mItemTypes[mSelectedIndex] == ITEM_TYPE_NORMAL && mItemStates[mSelectedIndex] == ITEM_STATE_NORMAL)
                                {
                                    com = true;
                                }
                                else if (mItemTypes[mSelectedIndex] == ITEM_TYPE_SWITCH || mItemTypes[mSelectedIndex] == ITEM_TYPE_SLIDER)
                                {
                                    mSettingItemValues[mSelectedIndex] = (mSettingItemValues[mSelectedIndex] + 1) % mSettingItemValueCounts[mSelectedIndex];
                                    com = true;
                                }

                                if (com)
                                {
                                    mNewMenuEventAvailable = true;
                                    mLastMenuEvent[0] = 1;
                                    mLastMenuEvent[1] = mItemEvents[mSelectedIndex];
                                }
                            }
                            // If the item is fully visible, we select it
                            else
                            {
                                // Another row becomes selected only when it lies fully inside the
                                // item area; a partly hidden row ignores the press.
                                int iY = (mItemBounds[(i << 2) + 1] - mVerticalScrollingOffset);
                                int iH = (mItemBounds[(i << 2) + 3]);

                                if (iY >= 0 && iY + iH <= mItemAreaHeight)
                                {

                                    // In the alternate mode the press also shows the highlight,
                                    // which a release on the same row turns into activation.
                                    if (Statics.ALTERNATE_TOUCH_MENU_SELECTION)
                                    {
                                        selectionBar = true;
                                    }
                                    setSelectedItem(i);
                                    setVisible();
                                }
                            }
                        }
                    }
                    return;
                }

            }
        }
        else if (Statics.ALTERNATE_TOUCH_MENU_SELECTION && eventType == Canvas.POINTER_DRAGGED_EVENT)
        {
            // A drag of more than three quarters of a row scrolls one row: with 24-pixel rows that
            // is more than 18 pixels. Moving down reveals earlier rows while the offset is above
            // 0, moving up reveals later rows while content remains below.
            if (y > oldY + mSelectionItemHeight * 0.75)
            {
                oldY = y;

                if (mVerticalScrollingOffset > 0)
                {
                    mVerticalScrollingOffset -= mSelectionItemHeight;
                }
            }
            else if (y < oldY - mSelectionItemHeight * 0.75)
            {
                oldY = y;

                if (mScrollingAreaHeight - (mItemAreaHeight + mVerticalScrollingOffset) > 0)
                {
                    mVerticalScrollingOffset += mSelectionItemHeight;
                }
            }

            // Dragging onto any row other than the selected one hides the highlight, so the
            // release will not activate.
            if (mScreenType == Display.MENU_SCREEN)
            {
                int pointedItemX = x - mItemAreaX;
                int pointedItemY = y - mItemAreaY;

                // Check if there was a pointer event pointing to the menu area
                if (pointedItemX >= 0 && pointedItemX < mItemAreaWidth && pointedItemY >= 0 && pointedItemY < mItemAreaHeight)
                {
                    pointedItemY += mVerticalScrollingOffset;

                    // Check all items (they are all selectable for now)
                    for (int i = 0; i < mMaxItemCount; ++i)
                    {
                        int itemY = mItemBounds[(i << 2) + 1];
                        int itemHeight = mItemBounds[(i << 2) + 3];

                        // Dragging onto another item hides the selection bar
                        if (pointedItemY >= itemY && pointedItemY < itemY + itemHeight && i != mSelectedIndex)
                        {
                            selectionBar = false;
                        }
                    }
                    return;
                }

            }
        }
        else if (eventType == Canvas.POINTER_RELEASED_EVENT)
        {
            // Pointer release MUST reset scrolling event or otherwise the menu might scroll forever if the user
            // presses the scroll button with precise timing

            mScrollingEvent = SCROLLING_EVENT_NONE;
            // Release always stops scrolling first; in the alternate mode it activates the
            // selected row if the highlight is still shown over it.
            if (Statics.ALTERNATE_TOUCH_MENU_SELECTION && mScreenType == Display.MENU_SCREEN)
            {

                int pointedItemX = x - mItemAreaX;
                int pointedItemY = y - mItemAreaY;

                // Check if there was a pointer event pointing to the menu area
                if (pointedItemX >= 0 && pointedItemX < mItemAreaWidth && pointedItemY >= 0 && pointedItemY < mItemAreaHeight)
                {
                    pointedItemY += mVerticalScrollingOffset;

                    // Check all items (they are all selectable for now)
                    for (int i = 0; i < mMaxItemCount; ++i)
                    {
                        int itemY = mItemBounds[(i << 2) + 1];
                        int itemHeight = mItemBounds[(i << 2) + 3];

                        if (pointedItemY >= itemY && pointedItemY < itemY + itemHeight)
                        {
                            // If the released item is selected and the selection bar is shown, activate it
                            if (mSelectedIndex == i && selectionBar)
                            {
                                // The same activation rules as a press on the selected row: normal
                                // unlocked items fire, setting items advance and fire.
                                bool com = false;

                                if (mItemTypes[mSelectedIndex] == ITEM_TYPE_NORMAL && mItemStates[mSelectedIndex] == ITEM_STATE_NORMAL)
                                {
                                    com = true;
                                }
                                else if (mItemTypes[mSelectedIndex] == ITEM_TYPE_SWITCH || mItemTypes[mSelectedIndex] == ITEM_TYPE_SLIDER)
                                {
                                    mSettingItemValues[mSelectedIndex] = (mSettingItemValues[mSelectedIndex] + 1) % mSettingItemValueCounts[mSelectedIndex];
                                    com = true;
                                }

                                if (com)
                                {
                                    mNewMenuEventAvailable = true;
                                    mLastMenuEvent[0] = 1;
                                    mLastMenuEvent[1] = mItemEvents[mSelectedIndex];
                                }
                            }
                        }
                    }
                }
                // The highlight is hidden after every release in the alternate mode.
                selectionBar = false;
            }
        }
    }

    /** Sets the selected item. */
    public void setSelectedItem(int index)
    {
        // The index is stored as given; callers pass selectable slots found through navigation or
        // pointer hits.
        mSelectedIndex = index;

        if (ENABLE_ITEM_SCROLLING)
        {
            mSelectedItemUpdateTimer = 0;
            mSelectedItemScrollingOffset = 0;
            mSelectedItemScrollingDirection = SCROLLING_DIRECTION_LEFT;
        }
        else
        {
            mSelectedItemVisibleLine = 0;
            mSelectedItemUpdateTimer = LINE_VISIBLE_TIME;
        }

        // Scroll the menu so that the item is fully visible
        if (!(Statics.ALTERNATE_TOUCH_MENU_SELECTION) && mScrollingAreaHeight > mItemAreaHeight)
        {
            // Move the screen position measured in mSelectionItemHeight steps so that the selected item is visible (centered in the middle of the screen if possible)
            int scrollingPosition = mVerticalScrollingOffset / mSelectionItemHeight;
            // Positions are measured in whole rows of mSelectionItemHeight, which matches menu
            // layout where all content rows share that height.
            int maxScrollingPosition = mScrollingAreaHeight / mSelectionItemHeight;
            int itemPosition = mItemBounds[(index << 2) + 1] / mSelectionItemHeight;

            // Example with 24-pixel rows, 4 rows per screen, 10 rows of content, offset 0 and item
            // 6 selected: max(0, 6 - 2) = 4, min(4, 6 - 1) = 4, max(4, 0) = 4 and min(4, 10 - 4) =
            // 4, so the offset becomes 96 and rows 4 to 7 are shown.
            scrollingPosition = Math.max(scrollingPosition, itemPosition - (mSelectionItemsPerScreen >> 1));
            scrollingPosition = Math.min(scrollingPosition, itemPosition - ((mSelectionItemsPerScreen - 1) >> 1));
            scrollingPosition = Math.max(scrollingPosition, 0);
            scrollingPosition = Math.min(scrollingPosition, maxScrollingPosition - mSelectionItemsPerScreen);

            mVerticalScrollingOffset = scrollingPosition * mSelectionItemHeight;
        }
        else if (!(Statics.ALTERNATE_TOUCH_MENU_SELECTION))
        {
            // Content that fits needs no scrolling, so the offset returns to the top; the
            // alternate touch mode keeps the offset in both cases.
            mVerticalScrollingOffset = 0;
        }

        // The text scroll restarts from the left, the same as for item scrolling above.
        mSelectedItemScrollingDirection = SCROLLING_DIRECTION_LEFT;
        mSelectedItemScrollingOffset = 0;
    }

    /** Returns the currently selected item. */
    public int getSelectedItem()
    {
        return mSelectedIndex;
    }

    /** Returns the width of the menu. */
    public int getWidth()
    {
        return mWidth;
    }

    /** Returns the height of the menu. */
    public int getHeight()
    {
        return mHeight;
    }

    /** Sets the state of the item with the given ID. */
    public void setSelectionItemState(int index, int state)
    {
        mItemStates[index] = state;
    }

    /** Returns the state of the given selection item. */
    public int getSelectionItemState(int index)
    {
        return mItemStates[index];
    }

    /** Sets the extended display parameters of the given item. Use the EXTENDED_PARAMETER_DEFAULT value
     * for parameters that are not used.
     */
    public void setExtendedItemParameters(int index, int alignment, int itemXMargin)
    {
        // Arrays are created only when a non-default value first appears, sized by the current
        // slot count, with every slot set to the default; they are not reset by setScreen or
        // releaseScreen.
        if (ENABLE_EXTENDED_ITEM_PARAMETERS)
        {
            if (mItemAlignments == null && alignment != EXTENDED_PARAMETER_DEFAULT)
            {
                // Create new array if non was previously constructed
                mItemAlignments = new int[mMaxItemCount];

                // Note: ALL items NEED to be initialized with this, otherwise the items indices are not matched.
                // Eg. if only the first selection item is aligned, and all others are set to the default, it'l lead to trouble.
                for (int i = 0; i < mMaxItemCount; ++i)
                {
                    mItemAlignments[i] = EXTENDED_PARAMETER_DEFAULT;
                }
            }

            // Once an alignment array exists, default values are stored too, so an item can be
            // returned to the menu-wide alignment.
            if (mItemAlignments != null)
            {
                mItemAlignments[index] = alignment;
            }

            // Margins follow the same lazy rule; calculateItemSizes and the draw methods read them
            // per item, so they have to be set before setSize.
            if (mItemMargins == null && itemXMargin != EXTENDED_PARAMETER_DEFAULT)
            {
                mItemMargins = new int[mMaxItemCount];
                for (int i = 0; i < mMaxItemCount; ++i)
                {
                    mItemMargins[i] = EXTENDED_PARAMETER_DEFAULT;
                }
            }

            if (mItemMargins != null)
            {
                mItemMargins[index] = itemXMargin;
            }
        }
    }

    /** Sets the intvalue of a settings-type item. */
    public void setItemIntValue(int index, int value)
    {
        // The value is stored without clamping; drawSwitch uses it as an index into the item's
        // value texts and icons.
        mSettingItemValues[index] = value;
    }

    /** Returns the intvalue of a settings-type item. */
    public int getItemIntValue(int index)
    {
        return mSettingItemValues[index];
    }

    /** Returns a string value (currently only DaVinci input items support this method correctly). */
    public String getItemStringValue(int index)
    {
        // Only input items hold text values; the StringBuffer contents are returned as a new
        // string.
        if (ENABLE_INPUT_ITEMS && mItemTypes[index] == ITEM_TYPE_INPUT_BOX)
        {
            return mInputItemTexts[index].toString();
        }
        else
        {
            if (Debugger.DEBUG)
            {
                Debugger.doAssert(false, (String)("Cannot get item value for item type " + mItemTypes[index]));
            }

            return null;
        }
    }

    /** Sets the font for item texts. */
    public void setTextFont(Font textFont)
    {
        if (!Statics.USE_GRAPHICAL_FONT)
        {
            // Only the font matching the font mode is accepted, so calling the other setter has no
            // effect.
            mTextFont = textFont;
            mTextFontHeight = textFont.getHeight();
        }
    }

    /** Sets the image font for item texts. */
    public void setTextImageFont(ImageFont textImageFont)
    {
        if (Statics.USE_GRAPHICAL_FONT)
        {
            mTextImageFont = textImageFont;
            mTextFontHeight = textImageFont.getHeight();
        }
    }

    /** Sets the default image font for all menus. */
    public static void setDefaultImageFonts(ImageFont titleBarImageFont, ImageFont defaultTextImageFont)
    {
        // Title and text image fonts are stored globally for every menu; setScreen installs the
        // text one on each menu it initializes.
        if (Statics.USE_GRAPHICAL_FONT)
        {
            smTitleBarImageFont = titleBarImageFont;
            smTitleBarFontHeight = smTitleBarImageFont.getHeight();
            smDefaultTextImageFont = defaultTextImageFont;
        }
    }

    /** Sets the fonts for the default texts. */
    public static void setDefaultTextFont(Font defaultTextFont)
    {
        if (!Statics.USE_GRAPHICAL_FONT)
        {
            // Used by the next setScreen; menus already set up keep their current font.
            smDefaultTextFont = defaultTextFont;
        }
    }

    /** Sets the font for title bars. */
    public static void setTitleBarFont(Font titleBarFont)
    {
        if (!Statics.USE_GRAPHICAL_FONT)
        {
            // The title height changes for every later title bar layout.
            smTitleBarFont = titleBarFont;
            smTitleBarFontHeight = titleBarFont.getHeight();
        }
    }

    /** Sets the image font for title bars. */
    public static void setTitleBarImageFont(ImageFont titleBarImageFont)
    {
        if (Statics.USE_GRAPHICAL_FONT)
        {
            smTitleBarImageFont = titleBarImageFont;
            smTitleBarFontHeight = titleBarImageFont.getHeight();
        }
    }

    /** Sets the DaVinci scroll arrow sprites (up / down). */
    public static void setScrollArrowsDvc(SpriteObject scrollUp, SpriteObject scrollDown)
    {
        // These sprites must be set before the first setSize when sprite arrows are enabled, since
        // layout measures them.
        if (ENABLE_DAVINCI_SCROLL_ARROWS)
        {
            smScrollUpAnimations = scrollUp;
            smScrollDownAnimations = scrollDown;
        }
    }

    /** Draws a horizontally gradiented rectangle. */
    public static void drawGradientRect(Graphics graphics, int x, int y, int width, int height, int topColor,
            int bottomColor, int slideHeight)
    {
        if (ENABLE_TITLE_BAR_GRADIENT || ENABLE_BACKGROUND_GRADIENT)
        {
            // Equal colors skip the gradient and fall through to a single solid fill.
            if (topColor != bottomColor)
            {
                int topR = 0, topG = 0, topB = 0;
                int rDiff = 0, gDiff = 0, bDiff = 0;

                // Gradient
                topR = (topColor & 0xff0000) >> 16;
                topG = (topColor & 0xff00) >> 8;
                topB = (topColor & 0xff);

                // Channel differences may be negative, so each channel moves toward the bottom
                // color independently.
                rDiff = ((bottomColor & 0xff0000) >> 16) - topR;
                gDiff = ((bottomColor & 0xff00) >> 8) - topG;
                bDiff = (bottomColor & 0xff) - topB;

                // Each band of slideHeight rows takes the color at its first row, i / (height - 1)
                // of the way: height 5 with bands of 2 starts bands at rows 0, 2 and 4, shrinks
                // the last to 1 row, and uses 0, 2/4 and 4/4 of the difference.
                for (int i = 0; i < height; i += slideHeight)
                {
                    if (i + slideHeight > height)
                    {
                        slideHeight = height - i;
                    }

                    graphics.setColor(topR + ((i * rDiff) / (height - 1)), topG +
                            ((i * gDiff) / (height - 1)), topB + ((i * bDiff) / (height - 1)));
                    graphics.fillRect(x, y + i, width, slideHeight);
                }
                return;
            }
        }

        // Also the path when both gradient flags are off.
        graphics.setColor(topColor);
        graphics.fillRect(x, y, width, height);
    }

    /** Splits a string into lines fitting inside the given max width.
     * @return An array of String objects each containing the appropriate amount of characters
     */
    private static String[] splitString(String text, int maxWidth, int cornerWidth, int cornerRows)
    {
        // The line break marker is the two characters backslash and n inside the text, not a
        // newline character; after a line that ends at a marker, two characters are skipped.
        String originalNewLine = (String)"\\n";
        // When a line has no space to break at, it is cut just after the last '.' or '/' that fits
        // past the line's first character.
        char[] intelligentSplitChars = { '.', '/'};

        int index = 0, lastIndex = 0;
        int length = text.length();

        Vector lines = new Vector();
        int curLine = 0;

        // Example with a 30-pixel width, 6-pixel characters and "ab cd ef": the first pass stops
        // after "ab cd" at 30 pixels and breaks at the space, giving "ab"; the second fits "cd ef"
        // exactly and ends the text, so the result is "ab" and "cd ef".
        while (index < length)
        {

            // Process the text one line at a time

            index = text.indexOf(originalNewLine, lastIndex);

            // Without another marker the segment runs to the end of the text.
            if (index == INVALID_ITEM_INDEX)
            {
                index = length;
            }

            bool endLine = false;

            while (!endLine)
            {
                int charIndex = lastIndex;
                int pxLine = 0;
                int lastSpaceIndex = INVALID_ITEM_INDEX;

                // Corner icon is shorter than the line itself, so that part cannot be used
                int pxLineWidth = maxWidth;
                // Lines beside a corner icon lose the icon area width.
                if (curLine < cornerRows)
                {
                    pxLineWidth -= cornerWidth;
                }

                // Characters are added until the line reaches the allowed width, so the last one
                // may overshoot; lastSpaceIndex is the position just after the latest space.
                while (pxLine < pxLineWidth && charIndex < index)
                {
                    char ch = text.charAt(charIndex);

                    if (smSplitStringImageFont != null)
                    {
                        pxLine += smSplitStringImageFont.charWidth(ch);
                    }
                    else
                    {
                        pxLine += smSplitStringFont.charWidth(ch);
                    }

                    ++charIndex;

                    if (ch == ' ')
                    {
                        lastSpaceIndex = charIndex;
                    }
                }

                // The rest of the segment fits, so this line closes the segment.
                if (charIndex == index && pxLine <= pxLineWidth)
                {
                    endLine = true;
                }
                else if (lastSpaceIndex != INVALID_ITEM_INDEX)
                {
                    // The line stops right before the last space, and the space itself is skipped
                    // when the next line starts.
                    charIndex = lastSpaceIndex - 1;
                }
                else
                {
                    // Without a space, the character that overshot is dropped, and the '.' or '/'
                    // rule may cut earlier so that character ends the line.
                    charIndex--;

                    // Special case : implement "intelligent" splitting for some characters
                    bool splitFound = false;
                    // The search stops before the line's first character, so this rule cannot
                    // leave a line with fewer than two characters.
                    for (int i = charIndex; i > lastIndex && !splitFound; --i)
                    {
                        char ch = text.charAt(i);
                        for (int j = intelligentSplitChars.Length - 1; j >= 0; --j)
                        {
                            if (ch == intelligentSplitChars[j])
                            {
                                charIndex = i + 1;
                                splitFound = true;
                                break;
                            }
                        }
                    }
                }

                lines.addElement(text.substring(lastIndex, charIndex));
                ++curLine;

                // Lines ending at a marker skip its two characters; lines broken at a space skip
                // the space.
                if (endLine && charIndex < length)
                {
                    charIndex += 2;     // Skip the originalNewLine characters
                }
                else if (lastSpaceIndex != INVALID_ITEM_INDEX)
                {
                    ++charIndex;
                }

                lastIndex = charIndex;
            }
        }


        String[] split = new String[lines.size()];
        for (int j = 0; j < split.Length; ++j)
        {
            split[j] = (String)lines.elementAt(j);
        }

        // Clear memory references after we are done with the calculations
        smSplitStringImageFont = null;
        smSplitStringFont = null;

        return split;
    }

    /** Splits a string into a String array to fit the max width */
    public static String[] splitString(String text, Font font, int maxWidth)
    {
        // Sets the static font and splits without corner indentation; the private method clears
        // the font again.
        smSplitStringFont = font;
        return splitString(text, maxWidth, 0, 0);
    }

    /** Splits a string into a String array to fit the max width */
    public static String[] splitString(String text, ImageFont font, int maxWidth)
    {
        // Same as the system font overload, but measured with the image font.
        smSplitStringImageFont = font;
        return splitString(text, maxWidth, 0, 0);
    }

    /** Returns the next selectable item index relative to the given one.
     * @return The next item index, or INVALID_ITEM_INDEX if no items are selectable.
     */
    private int getNextSelectableItemIndex(int index)
    {
        // Tries at most mMaxItemCount slots after index, wrapping and ending on index itself: with
        // 4 slots starting from 2 it tries 3, 0, 1, 2; starting from -1 the first slot tried is 0.
        int epsilon = mMaxItemCount;
        do
        {
            index = (index + 1) % mMaxItemCount;
            if (epsilon-- <= 0)
            {
                return INVALID_ITEM_INDEX;
            }
        }
        while (!isItemSelectable(index));
        return index;
    }

    /** Returns the previous selectable item index relative to the given one.
     * @return The previous item index, or INVALID_ITEM_INDEX if no items are selectable.
     */
    private int getPreviousSelectableItemIndex(int index)
    {
        // -1 is treated as 0, so the search starts at the last slot; with 4 slots starting from 1
        // it tries 0, 3, 2, 1.
        if (index == INVALID_ITEM_INDEX)
        {
            index = 0;
        }
        int epsilon = mMaxItemCount;
        do
        {
            index = (index + mMaxItemCount - 1) % mMaxItemCount;
            if (epsilon-- <= 0)
            {
                return INVALID_ITEM_INDEX;
            }
        }
        while (!isItemSelectable(index));
        return index;
    }

    /** Sets whether the selected item is in input editing mode or not. */
    private void setInputEditingMode(bool editing)
    {
        if (ENABLE_INPUT_ITEMS)
        {
            if (editing)
            {
                mInputEditing = true;
                Toolkit.removeAllSoftKeys();
                // While editing, the soft keys become codes 1 and 8, which keyEventOccurred treats
                // as finish and delete.
                Toolkit.setSoftKey(1, 0);
                Toolkit.setSoftKey(8, 0);
                // Editing starts with the cursor after the last character.
                mInputTextPosition = mInputItemTexts[mSelectedIndex].length();
            }
            else
            {
                mInputEditing = false;
                // Reselecting restarts the item's text scrolling and keeps it in view, and
                // setVisible brings back the normal soft keys.
                setSelectedItem(mSelectedIndex);
                setVisible();
            }
        }
    }

    /** Used internally for setting the setting values for switch and slider items. */
    private void setupSettingItem(int index, String[] texts, Image[] icons, int defaultValue, int valueCount)
    {
        if (mSettingItemValues == null)
        {
            // Create new arrays if the menu didn't have setting arrays before (with texts
            // or icons).
            mSettingItemValues = new int[mMaxItemCount];
            // Setting arrays are created on first use, sized by the current slot count, and not
            // reset by setScreen; sliders pass no texts or icons and use only the value and count.
            mSettingItemValueCounts = new int[mMaxItemCount];
            mSettingItemTexts = new String[mMaxItemCount][];

            if (ENABLE_IMAGE_ICONS)
            {
                mSettingItemIcons = new Image[mMaxItemCount][];
            }

            if (ENABLE_DAVINCI_ICONS)
            {
                mSettingItemSprites = new SpriteObject[mMaxItemCount];
            }
        }

        // Texts and icons are stored by reference, and the value starts at defaultValue.
        mSettingItemTexts[index] = texts;
        mSettingItemValues[index] = defaultValue;
        mSettingItemValueCounts[index] = valueCount;

        if (ENABLE_IMAGE_ICONS)
        {
            mSettingItemIcons[index] = icons;
        }
    }

    /** Draws the relevant icon for the given item. */
    private void drawItemIcon(Graphics graphics, int index, int x, int y, int width, int height)
    {
        // Draw item image whether it's title bar, selected item, non selected item or locked item
        if (ENABLE_IMAGE_ICONS)
        {
            Image image = null;

            // Title bar image
            if (index == ITEM_INDEX_TITLE_BAR)
            {
                image = mTitleBarImage;
            }
            else if (mItemIcons[index] != null)
            {
                // Normal items show the selected or unselected image depending on the selection;
                // locked items show the locked image either way.
                if (mItemStates[index] == ITEM_STATE_NORMAL)
                {
                    // Get the icon for the item state
                    if (mSelectedIndex == index)
                    {
                        image = mItemIcons[index][ITEM_ICON_INDEX_SELECTED];
                    }
                    else
                    {
                        image = mItemIcons[index][ITEM_ICON_INDEX_NOT_SELECTED];
                    }
                }
                else if (mItemStates[index] == ITEM_STATE_LOCKED)
                {
                    image = mItemIcons[index][ITEM_ICON_INDEX_LOCKED];
                }
            }

            if (image != null)
            {
                // The starting X is half of the area width away from the image center
                int itemIconX = x + ((width - image.getWidth()) >> 1);
                int itemIconY = y;

                // Menu rows center the image vertically; on text screens with more lines than
                // corner rows it is centered within the corner rows instead.
                if (mScreenType == Display.MENU_SCREEN)
                {
                    itemIconY += (height - image.getHeight()) >> 1;
                }
                else if (index != ITEM_INDEX_TITLE_BAR && mItemTexts[index] != null && mItemTexts[index].Length > mItemCornerRows[index])
                {
                    // With 2 corner rows and 12-pixel lines the corner area is 22 pixels: a
                    // 20-pixel image sits 1 pixel down, while a 23-pixel image uses 24 pixels and
                    // sits at 0.
                    int imageY = mItemCornerRows[index] * (mTextFontHeight + TEXT_LINE_Y_MARGIN) - TEXT_LINE_Y_MARGIN;
                    if (image.getHeight() > imageY)
                    {
                        imageY += TEXT_LINE_Y_MARGIN;
                    }
                    itemIconY += (imageY - image.getHeight()) >> 1;
                }

                graphics.drawImage(image, itemIconX, itemIconY, Graphics.TOP | Graphics.LEFT);
            }
        }

        // Draw item image whether it's title bar, selected item, non selected item or locked item
        if (ENABLE_DAVINCI_ICONS)
        {
            int animationIndex = INVALID_ITEM_INDEX;
            SpriteObject sprite = null;

            // Title bar sprite
            if (index == ITEM_INDEX_TITLE_BAR)
            {
                sprite = mTitleBarSprite;
                animationIndex = 0;
            }
            else
            {
                // Item sprites use the same state choice as images: selected, unselected or
                // locked.
                sprite = mItemSprites[index];
                if (sprite != null)
                {

                    if (mItemStates[index] == ITEM_STATE_NORMAL)
                    {
                        // Get the icon for the item state
                        if (mSelectedIndex == index)
                        {
                            animationIndex = ITEM_ICON_INDEX_SELECTED;
                        }
                        else
                        {
                            animationIndex = ITEM_ICON_INDEX_NOT_SELECTED;
                        }
                    }
                    else if (mItemStates[index] == ITEM_STATE_LOCKED)
                    {
                        animationIndex = ITEM_ICON_INDEX_LOCKED;
                    }

                    // Don't set the animation on screen menus, because it might reset the animation (which then makes it flicker).
                    // Screen menus only contain sprites that are not supposed to have more than one animation.
                    if (animationIndex != INVALID_ITEM_INDEX && mScreenType != Display.MENU_SCREEN)
                    {
                        if (animationIndex != sprite.getCurrentAnimationIndex())
                        {
                            sprite.setAnimation(animationIndex, true, true);
                        }
                    }
                }
            }

            // The sprite is switched only when the wanted animation differs from the current one.
            if (sprite != null && animationIndex != INVALID_ITEM_INDEX)
            {
                if (animationIndex != sprite.getCurrentAnimationIndex())
                {
                    sprite.setAnimation(animationIndex, true, true);
                }

                // The dc animation X & Y must be adjusted so that the center of the sprite is drawn in the middle of the item area
                int itemIconX = x + ((width - sprite.getWidth()) >> 1);
                int itemIconY = y;

                if (mScreenType == Display.MENU_SCREEN)
                {
                    itemIconY += (height - sprite.getHeight()) >> 1;
                }
                else if (index != ITEM_INDEX_TITLE_BAR && mItemTexts[index] != null && mItemTexts[index].Length > mItemCornerRows[index])
                {
                    int spriteY = mItemCornerRows[index] * (mTextFontHeight + TEXT_LINE_Y_MARGIN) - TEXT_LINE_Y_MARGIN;
                    if (sprite.getHeight() > spriteY)
                    {
                        spriteY += TEXT_LINE_Y_MARGIN;
                    }
                    itemIconY += (spriteY - sprite.getHeight()) >> 1;
                }

                sprite.draw(graphics, itemIconX + sprite.getPivotX(), itemIconY + sprite.getPivotY());
            }
        }
    }

    /** Draws the relevant text for the given item. */
    private void drawItemText(Graphics graphics, int index, int x, int y, int width, int height)
    {
        // The title bar always uses ITEM_X_MARGIN, while items may have their own margin.
        int xMargin = ITEM_X_MARGIN;
        String[] texts = null;

        if (index == ITEM_INDEX_TITLE_BAR)
        {
            texts = mTitleBarText;
        }
        else
        {
            if (ENABLE_EXTENDED_ITEM_PARAMETERS && mItemMargins != null)
            {
                if (mItemMargins[index] != EXTENDED_PARAMETER_DEFAULT)
                {
                    xMargin = mItemMargins[index];
                }
            }

            texts = mItemTexts[index];
        }

        if (texts != null)
        {
            int startX = x + xMargin;
            int textY = 0;
            int lineHeight = 0;
            Font font = null;
            ImageFont imageFont = null;

            if (ENABLE_TITLE_BARS && index == ITEM_INDEX_TITLE_BAR)
            {
                lineHeight = smTitleBarFontHeight;

                if (!Statics.USE_GRAPHICAL_FONT)
                {
                    font = smTitleBarFont;
                    graphics.setFont(font);
                }
                else
                {
                    imageFont = smTitleBarImageFont;
                }
            }
            else
            {
                lineHeight = mTextFontHeight;
                if (Statics.USE_GRAPHICAL_FONT)
                {
                    imageFont = mTextImageFont;
                }
                else
                {
                    font = mTextFont;
                    graphics.setFont(font);
                }
            }

            // The selection and the title use one fixed color, normal items mTextColor, and locked
            // items another fixed color; an item in neither state keeps whatever color was set
            // before.
            if (index == mSelectedIndex)
            {
                graphics.setColor(0x000000);
            }
            else if (index == ITEM_INDEX_TITLE_BAR)
            {
                graphics.setColor(0x000000);
            }
            else if (mItemStates[index] == ITEM_STATE_NORMAL)
            {
                graphics.setColor(mTextColor);
            }
            else if (mItemStates[index] == ITEM_STATE_LOCKED)
            {
                graphics.setColor(0x7F7F7F);
            }

            // Text screens draw all wrapped lines stacked; menu rows and the title draw one line
            // centered vertically.
            if (index != ITEM_INDEX_TITLE_BAR && mScreenType != Display.MENU_SCREEN)
            {
                // Draw all lines one after another.
                int lineSpacing = lineHeight + TEXT_LINE_Y_MARGIN;
                textY = y;

                // Calculate start and end line from clipping bounds
                int originY = graphics.getClipY();
                int originHeight = graphics.getClipHeight();
                int startLine = 0, endLine = 0;
                if (textY < originY)
                {
                    startLine = (originY - textY) / lineSpacing;
                }

                // Round end line up
                int bottomPartialHeight = (originY + originHeight) - (textY + startLine * lineSpacing);
                int lineIterations = (bottomPartialHeight == 0) ? 0 : (((bottomPartialHeight - 1) / lineSpacing) + 1);
                endLine = Math.min(startLine + lineIterations, mItemTexts[index].Length);

                // Calculate corner margin area
                int iconRowIndentation = 0;
                // Menu screens have no corner rows, so their lines are never indented.
                int cornerRows = 0;
                if (mScreenType != Display.MENU_SCREEN)
                {
                    iconRowIndentation = mItemImageAreaWidths[index];
                    cornerRows = mItemCornerRows[index];
                }

                // Draw only lines that matter
                for (int i = startLine; i < endLine; ++i)
                {
                    String text = mItemTexts[index][i];

                    // Calculate horizontal alignment if any
                    int textX = startX;
                    int textYLine = textY + (lineSpacing * i);

                    if (i < cornerRows)
                    {
                        textX += iconRowIndentation;
                    }
                    else
                    {
                        // Lines below the corner rows may be centered, with the item's own
                        // alignment overriding the menu-wide one.
                        bool hasOwnAlignment = ENABLE_EXTENDED_ITEM_PARAMETERS && mItemAlignments != null && !(mItemAlignments[index] == EXTENDED_PARAMETER_DEFAULT);

                        if ((hasOwnAlignment && (mItemAlignments[index] & Graphics.HCENTER) != 0) || (!hasOwnAlignment && (mItemAlignment & Graphics.HCENTER) != 0))
                        {
                            // textX works out to x + (width - lineWidth) / 2: a 100-pixel text
                            // area and a 60-pixel line start 20 pixels in.
                            int lineWidth = 0;
                            if (Statics.USE_GRAPHICAL_FONT)
                            {
                                lineWidth = imageFont.stringWidth(text);
                            }
                            else
                            {
                                lineWidth = font.stringWidth(text);
                            }

                            // Text maximum width is width-margin*2 because of the left and right side margins
                            textX += ((width - lineWidth) >> 1) - xMargin;
                        }
                    }

                    if (Statics.USE_GRAPHICAL_FONT)
                    {
                        imageFont.drawString(graphics, text, textX, textYLine, Graphics.TOP | Graphics.LEFT);
                    }
                    else
                    {
                        // Original coordinates count from top-left corner of the text
                        graphics.drawString(text, textX, textYLine, Graphics.TOP | Graphics.LEFT);
                    }
                }
            }
            else
            {
                // Center the text y around lineY
                textY = y + ((height - lineHeight) >> 1);

                // With item scrolling the single line is clipped to the text area and shifted left
                // by the scroll offset.
                if (ENABLE_ITEM_SCROLLING)
                {
                    int textWidth = 0;
                    if (Statics.USE_GRAPHICAL_FONT)
                    {
                        textWidth = imageFont.stringWidth(texts[0]);
                    }
                    else
                    {
                        textWidth = font.stringWidth(texts[0]);
                    }


                    // Text that fits is drawn in place with no clip change and no scrolling.
                    bool textFits = (textWidth <= width - xMargin * 2);

                    // set up a clip to show textfield (also scrolling regarded)
                    int originX = graphics.getClipX();
                    int originY = graphics.getClipY();
                    int originWidth = graphics.getClipWidth();
                    int originHeight = graphics.getClipHeight();

                    // The clip is the text area minus margins intersected with the current clip,
                    // with right and bottom kept no smaller than left and top.
                    if (!textFits)
                    {
                        // No point in doing this if the text fits
                        int originRight = originX + originWidth;
                        int originBottom = originY + originHeight;
                        int clipX = Math.max(originX, startX);
                        int clipY = Math.max(originY, y);
                        int clipRight = Math.max(clipX, Math.min(originRight, startX + width - xMargin * 2));
                        int clipBottom = Math.max(clipY, Math.min(originBottom, y + height));

                        graphics.setClip(clipX, clipY, clipRight - clipX, clipBottom - clipY);

                        if (index == ITEM_INDEX_TITLE_BAR)
                        {
                            // Negative offsets leave the text at its start, giving the pause at
                            // the left end; offsets past the overflow are capped, giving the pause
                            // at the right end.
                            if (mTitleBarScrollingOffset >= 0)
                            {
                                int maxOffset = textWidth - (mTitleBarTextAreaWidth - (xMargin << 1));
                                startX -= Math.min(maxOffset, mTitleBarScrollingOffset);
                            }
                        }
                        else if (index == mSelectedIndex)
                        {
                            if (mSelectedItemScrollingOffset >= 0)
                            {
                                int maxOffset = textWidth - (mItemTextAreaWidths[index] - (xMargin << 1));
                                startX -= Math.min(maxOffset, mSelectedItemScrollingOffset);
                            }
                        }
                    }

                    if (Statics.USE_GRAPHICAL_FONT)
                    {
                        imageFont.drawString(graphics, texts[0], startX, textY,
                                Graphics.TOP | Graphics.LEFT);
                    }
                    else
                    {
                        graphics.drawString(texts[0], startX, textY,
                                Graphics.TOP | Graphics.LEFT);
                    }


                    // Restore original clip
                    graphics.setClip(originX, originY, originWidth, originHeight);
                }
                else
                {
                    int visibleLine = 0;

                    if (index == ITEM_INDEX_TITLE_BAR)
                    {
                        visibleLine = mTitleBarVisibleLine;
                    }
                    else if (index == mSelectedIndex)
                    {
                        visibleLine = mSelectedItemVisibleLine;
                    }

                    if (Statics.USE_GRAPHICAL_FONT)
                    {
                        imageFont.drawString(graphics, texts[visibleLine], startX, textY,
                                Graphics.TOP | Graphics.LEFT);
                    }
                    else
                    {
                        graphics.drawString(texts[visibleLine], startX, textY,
                                Graphics.TOP | Graphics.LEFT);
                    }
                }
            }
        }
    }

    /** Draws the title bar at the given position. */
    private void drawTitleBar(Graphics graphics, int x, int y, int height)
    {
        // Lays the title out as an icon area followed by a text area, using the widths from
        // calculateTitleBarLayout.
        int textWidth = mTitleBarTextAreaWidth;
        int imageWidth = mTitleBarImageAreaWidth;

        if (DEBUG_LAYOUT)
        {
            graphics.setColor(0xFF7FFF);
            graphics.fillRect(x, y, imageWidth + textWidth, ITEM_Y_MARGIN);
            graphics.fillRect(x, y + height - ITEM_Y_MARGIN, imageWidth + textWidth, ITEM_Y_MARGIN);
            if (imageWidth > 0)
            {
                graphics.fillRect(x, y, ITEM_X_MARGIN, height);
                graphics.fillRect(x + imageWidth - ITEM_X_MARGIN, y, ITEM_X_MARGIN, height);
            }
            if (textWidth > 0)
            {
                graphics.fillRect(x + imageWidth, y, ITEM_X_MARGIN, height);
                graphics.fillRect(x + imageWidth + textWidth - ITEM_X_MARGIN, y, ITEM_X_MARGIN, height);
            }
        }

        // Draw title bar icon
        if (ENABLE_DAVINCI_ICONS || ENABLE_IMAGE_ICONS)
        {
            // The icon is centered in the icon area, with the full bar height for vertical
            // centering.
            drawItemIcon(graphics, ITEM_INDEX_TITLE_BAR, x, y, imageWidth, height);
        }

        // Draw title bar text centered in the imaged area
        drawItemText(graphics, ITEM_INDEX_TITLE_BAR, x + imageWidth, y, textWidth, height);
    }

    /** Draws the given item at the given position. */
    private void drawItem(Graphics graphics, int index, int x, int y, int width, int height, int screenX)
    {
        // The item's own margin, if set, is used for all margin-based placement in this row.
        int xMargin = ITEM_X_MARGIN;
        if (ENABLE_EXTENDED_ITEM_PARAMETERS && mItemMargins != null && mItemMargins[index] != EXTENDED_PARAMETER_DEFAULT)
        {
            xMargin = mItemMargins[index];
        }

        // Limits drawing to the current page: the clip height becomes the next page start minus
        // the current offset, or the content bottom on the last page, so lines of the next page
        // are not drawn. With breaks 0 and 48 on page 0 the clip is 48 pixels tall.
        if (!ENABLE_SMOOTH_TEXT_SCROLLING && mScreenType != Display.MENU_SCREEN)
        {
            // If paged text scrolling is enabled, set the clip to an area of a single page.
            // This way any partial line items will only draw the fraction of their lines on a single page.
            int origX = graphics.getClipX();
            int origY = graphics.getClipY();
            int origWidth = graphics.getClipWidth();
            int origHeight = graphics.getClipHeight();
            int newY = y + mVerticalScrollingOffset;
            int overflow = mScrollingAreaHeight;
            if (mCurrentPage < mPageBreaks.Length - 1)
            {
                overflow = mPageBreaks[mCurrentPage + 1];
            }
            overflow -= (newY - y);
            int clipHeight = Math.min(origHeight, overflow);
            graphics.setClip(origX, origY, origWidth, clipHeight);
        }

        // The text area starts after the image area, except on text screens with text, where the
        // icon sits inside the text area's corner rows.
        int textWidth = mItemTextAreaWidths[index];
        int imageWidth = mItemImageAreaWidths[index];

        if (mScreenType != Display.MENU_SCREEN && textWidth > 0)
        {
            // Non-menu screens always have the image drawn in the text area (corner image)
            imageWidth = 0;
        }

        if (mScreenType == Display.MENU_SCREEN)
        {
            // Draw selection item background
            if (index == mSelectedIndex)
            {
                // The selection bar spans the screen width minus 5 pixels on each side and the row
                // height, drawn with the clip opened to the whole screen and then restored.
                int viewportWidth = Toolkit.getScreenWidth();
                int viewportHeight = Toolkit.getScreenHeight();

                // Draw selection background
                graphics.setColor(0x88F2FF);

                int clipX = graphics.getClipX();
                int clipY = graphics.getClipY();
                int clipWidth = graphics.getClipWidth();
                int clipHeight = graphics.getClipHeight();

                // Adjust clip so that the selection spans the whole screen, thus masking it's real bounds from the user.
                // Note that the game should put clips back on their original ones after drawing a menu.
                graphics.setClip(0, 0, viewportWidth, viewportHeight);

                // Prevent move-sticking of selection bar
                if (Statics.ALTERNATE_TOUCH_MENU_SELECTION && selectionBar)
                {
                    // In the alternate touch mode the bar shows only while selectionBar is set by
                    // a press; otherwise the selection always has its bar.
                    graphics.fillRect(5, y, viewportWidth - 10, height);
                }
                else if (!(Statics.ALTERNATE_TOUCH_MENU_SELECTION))
                {
                    graphics.fillRect(5, y, viewportWidth - 10, height);
                }

                graphics.setClip(clipX, clipY, clipWidth, clipHeight);
            }
        }

        if (ENABLE_INPUT_ITEMS && mItemTypes[index] == ITEM_TYPE_INPUT_BOX)
        {
            // Icon and label are centered in the row above the input box, which takes the bottom
            // part of the row.
            height -= mInputBoxHeight;
        }

        // Highlight text / icon / margin area
        if (DEBUG_LAYOUT && mItemTypes[index] != ITEM_TYPE_TABLE)
        {
            graphics.setColor(0xFF7F7F);

            // Draw all highlighted areas; top bar, bottom bar, left bar, right bar
            if (mScreenType == Display.MENU_SCREEN)
            {
                graphics.fillRect(x, y, imageWidth + textWidth, ITEM_Y_MARGIN);
                graphics.fillRect(x, y + height - ITEM_Y_MARGIN, imageWidth + textWidth, ITEM_Y_MARGIN);
            }
            if (imageWidth > 0)
            {
                graphics.fillRect(x, y, xMargin, height);
                graphics.fillRect(x + imageWidth - xMargin, y, xMargin, height);
            }
            if (textWidth > 0)
            {
                graphics.fillRect(x + imageWidth, y, xMargin, height);
                graphics.fillRect(x + imageWidth + textWidth - xMargin, y, xMargin, height);
            }
        }

        // Tables draw only their cells; icon, text and setting drawing below do not apply to them.
        if (ENABLE_TABLE_ITEMS && mItemTypes[index] == ITEM_TYPE_TABLE)
        {
            drawTable(graphics, index, x, y, width, height);
            return;
        }

        // Draw item image
        if (ENABLE_DAVINCI_ICONS || ENABLE_IMAGE_ICONS)
        {
            // The icon always gets the full image area width, even on text screens where the text
            // area is not moved right.
            drawItemIcon(graphics, index, x, y, mItemImageAreaWidths[index], height);
        }

        // Draw item text centered in the imaged area
        drawItemText(graphics, index, x + imageWidth, y, textWidth, height);

        // Switch and slider columns are drawn at the right end of the row over the full width.
        if (mItemTypes[index] == ITEM_TYPE_SWITCH)
        {
            drawSwitch(graphics, index, x, y, width, height);
        }

        if (ENABLE_SLIDER_ITEMS && mItemTypes[index] == ITEM_TYPE_SLIDER)
        {
            drawSlider(graphics, index, x, y, width, height);
        }

        if (ENABLE_INPUT_ITEMS && mItemTypes[index] == ITEM_TYPE_INPUT_BOX)
        {
            // The box spans the item area width minus margins and sits right under the shortened
            // row, ITEM_Y_MARGIN less tall than its reserved space.
            int inputX = x + xMargin;
            int inputY = y + height;
            int inputWidth = mItemAreaWidth - (xMargin << 1);
            int inputHeight = mInputBoxHeight - ITEM_Y_MARGIN;

            drawInput(graphics, index, inputX, inputY, inputWidth, inputHeight);
        }
    }

    /** Draws the input box of the given item. Has size width*height. */
    private void drawInput(Graphics graphics, int index, int x, int y, int width, int height)
    {
        // Draws a framed box with the text, a phone-number '+' prefix, horizontal scrolling that
        // keeps the cursor in view, and a blinking '_' cursor while this item is being edited.
        if (ENABLE_INPUT_ITEMS)
        {
            int xMargin = ITEM_X_MARGIN;
            if (ENABLE_EXTENDED_ITEM_PARAMETERS && mItemMargins != null && mItemMargins[index] != EXTENDED_PARAMETER_DEFAULT)
            {
                xMargin = mItemMargins[index];
            }

            if (DEBUG_LAYOUT)
            {
                graphics.setColor(0xFF7F7F);

                // Draw all highlighted areas; top bar, bottom bar, left bar, right bar
                graphics.fillRect(mItemAreaX, y - ITEM_Y_MARGIN, mItemAreaWidth, ITEM_Y_MARGIN);
                graphics.fillRect(mItemAreaX, y + height, mItemAreaWidth, ITEM_Y_MARGIN);
                graphics.fillRect(mItemAreaX, y, xMargin, height);
                graphics.fillRect(mItemAreaX + mItemAreaWidth - xMargin, y, xMargin, height);
            }

            int colorEdge, colorMiddle, colorFill, textColor;

            // The edited item uses a separate color set from other input boxes.
            if (mInputEditing && mSelectedIndex == index)
            {
                colorEdge = 0xA40200;
                colorMiddle = 0xFF8A00;
                colorFill = 0xFFFFFF;
                textColor = 0x8F0200;
            }
            else
            {
                colorEdge = 0xFFFFFF;
                colorMiddle = 0x333333;
                colorFill = 0xB2B2B2;
                textColor = 0x420100;
            }

            // Draw the input box itself
            graphics.setColor(colorEdge);
            // Outer frame, inner frame and fill are nested one pixel apart.
            graphics.drawRect(x, y, width - 1, height - 1);
            graphics.setColor(colorMiddle);
            graphics.drawRect(x + 1, y + 1, width - 3, height - 3);
            graphics.setColor(colorFill);
            graphics.fillRect(x + 2, y + 2, width - 4, height - 4);

            // Begin drawing text
            graphics.setColor(textColor);

            // Beginning of text
            bool showCursor = mInputTimer % INPUT_CURSOR_BLINK_DURATION > 500;
            // Text starts 4 pixels inside the box, and the usable line is 8 pixels narrower than
            // the box.
            int textX = x + 4;
            int textY = y + 2;
            int lineWidth = width - 8;

            // Change text to char[]
            mInputItemTexts[index].getChars(0, mInputItemTexts[index].length(), mInputChars, 0);

            // numWidth becomes the full drawn width, markerX the width up to the cursor, both
            // including the '+' prefix.
            int numWidth = 0;
            int markerX = 0;

            // Draw the phone number "+" prefix if item type is InputType.PHONENUMBER
            if (mInputItemMappingTypes[index] == INPUT_MAPPING_TYPE_PHONE_NUMBER)
            {
                char charToDraw = '+';

                if (Statics.USE_GRAPHICAL_FONT)
                {
                    numWidth += mTextImageFont.charWidth(charToDraw);
                }
                else
                {
                    numWidth += mTextFont.charWidth(charToDraw);
                }
            }

            // Calculate input item width
            for (int i = 0; i < mInputItemTexts[index].length(); ++i)
            {
                if (Statics.USE_GRAPHICAL_FONT)
                {
                    numWidth += mTextImageFont.charWidth(mInputChars[i]);
                }
                else
                {
                    numWidth += mTextFont.charWidth(mInputChars[i]);
                }

                // markerX stays 0 when the cursor is before the first character.
                if (i == mInputTextPosition - 1)
                {
                    markerX = numWidth;
                }
            }

            // Room for the cursor is counted while editing, so a text that exactly fits the line
            // still scrolls.
            if (mInputEditing && index == mSelectedIndex)
            {
                char charToDraw = '_';

                if (Statics.USE_GRAPHICAL_FONT)
                {
                    numWidth += mTextImageFont.charWidth(charToDraw);
                }
                else
                {
                    numWidth += mTextFont.charWidth(charToDraw);
                }
            }

            // Text that fits is drawn without a clip change or shift.
            bool textFits = (numWidth <= lineWidth);

            // set up a clip to show inputfield (also scrolling regarded)
            int originX = graphics.getClipX();
            int originY = graphics.getClipY();
            int originWidth = graphics.getClipWidth();
            int originHeight = graphics.getClipHeight();

            if (!textFits)
            {
                int originRight = originX + originWidth;
                int clipX = Math.max(originX, textX);
                int clipRight = Math.max(clipX, Math.min(originRight, textX + lineWidth));

                // The clip narrows only horizontally, to the text line inside the box.
                graphics.setClip(clipX, originY, clipRight - clipX, originHeight);

                if (mInputEditing && index == mSelectedIndex)
                {
                    // Keeps the cursor near the middle: the shift is markerX - lineWidth / 2,
                    // clamped to 0 .. numWidth - lineWidth, so markerX 100, lineWidth 80 and
                    // numWidth 130 give 60, capped to 50.
                    int scrollingOffset = markerX + (lineWidth >> 1) - lineWidth;
                    scrollingOffset = Math.max(Math.min(scrollingOffset, numWidth - lineWidth), 0);

                    textX -= scrollingOffset;
                }
            }

            // Draw the phone number "+" prefix if item type is InputType.PHONENUMBER
            if (mInputItemMappingTypes[index] == INPUT_MAPPING_TYPE_PHONE_NUMBER)
            {
                // The prefix is drawn before the text and moves textX past itself.
                char charToDraw = '+';

                if (Statics.USE_GRAPHICAL_FONT)
                {
                    mTextImageFont.drawChar(graphics, charToDraw, textX, textY, Graphics.TOP | Graphics.LEFT);
                    textX += mTextImageFont.charWidth(charToDraw);
                }
                else
                {
                    graphics.drawChar(charToDraw, textX, textY, Graphics.TOP | Graphics.LEFT);
                    textX += mTextFont.charWidth(charToDraw);
                }
            }

            // Draw the text of the input item
            if (Statics.USE_GRAPHICAL_FONT)
            {
                // Image fonts are drawn one character at a time from the shared buffer.
                int deltaX = textX;
                for (int i = 0; i < mInputItemTexts[index].length(); ++i)
                {
                    mTextImageFont.drawChar(graphics, mInputChars[i], deltaX, textY, Graphics.TOP | Graphics.LEFT);
                    deltaX += mTextImageFont.charWidth(mInputChars[i]);
                }
            }
            else
            {
                graphics.drawChars(mInputChars, 0, mInputItemTexts[index].length(), textX, textY, Graphics.TOP | Graphics.LEFT);
            }

            // Draw the input marker if input box is in edting mode, marker is on, and this input item is selected
            if (mInputEditing && index == mSelectedIndex)
            {
                // The cursor shows in the blink's on phase, outside a multi-tap window, and only
                // while its index is below the buffer capacity.
                if (showCursor && mInputCounter <= 0 && mInputTextPosition < mInputItemTexts[index].capacity())
                {
                    // Cursor x is textX, already past the prefix and the scroll shift, plus the
                    // widths of the characters before the cursor.
                    for (int i = 0; i < mInputTextPosition; ++i)
                    {
                        if (Statics.USE_GRAPHICAL_FONT)
                        {
                            textX += mTextImageFont.charWidth(mInputChars[i]);
                        }
                        else
                        {
                            textX += mTextFont.charWidth(mInputChars[i]);
                        }
                    }

                    char charToDraw = '_';

                    if (Statics.USE_GRAPHICAL_FONT)
                    {
                        mTextImageFont.drawChar(graphics, charToDraw, textX, textY, Graphics.TOP | Graphics.LEFT);
                    }
                    else
                    {
                        graphics.drawChar(charToDraw, textX, textY, Graphics.TOP | Graphics.LEFT);
                    }
                }
            }

            // Restore original clip
            graphics.setClip(originX, originY, originWidth, originHeight);
        }
    }

    /** Draws the slider of the given item. Has size x, y, width*height. */
    private void drawSlider(Graphics graphics, int index, int x, int y, int width, int height)
    {
        if (ENABLE_SLIDER_ITEMS)
        {
            int xMargin = ITEM_X_MARGIN;
            if (ENABLE_EXTENDED_ITEM_PARAMETERS && mItemMargins != null && mItemMargins[index] != EXTENDED_PARAMETER_DEFAULT)
            {
                xMargin = mItemMargins[index];
            }

            // The slider's text column is 0, so its bars start at the image column's left edge.
            int settingTextWidth = mSettingItemTextAreaWidths[index];
            int settingImageWidth = mSettingItemImageAreaWidths[index];
            int settingX = x + width - settingTextWidth - settingImageWidth;

            if (DEBUG_LAYOUT)
            {
                graphics.setColor(0xFF7F7F);

                // Draw all highlighted areas; top bar, bottom bar, left bar, right bar
                graphics.fillRect(settingX, y, settingImageWidth + settingTextWidth, ITEM_Y_MARGIN);
                graphics.fillRect(settingX, y + height - ITEM_Y_MARGIN, settingImageWidth + settingTextWidth, ITEM_Y_MARGIN);
                if (settingImageWidth > 0)
                {
                    graphics.fillRect(settingX, y, xMargin, height);
                    graphics.fillRect(settingX + settingImageWidth - xMargin, y, xMargin, height);
                }
                if (settingTextWidth > 0)
                {
                    graphics.fillRect(settingX + settingImageWidth, y, xMargin, height);
                    graphics.fillRect(settingX + settingImageWidth + settingTextWidth - xMargin, y, xMargin, height);
                }
            }

            // A slider with n values draws n - 1 bars; bar i uses one color once the value reaches
            // i and another otherwise.
            int amount = (mSettingItemValueCounts[index] - 1);
            int val = mSettingItemValues[index];
            for (int i = 1; i <= amount; ++i)
            {
                int sliderX = settingX + (i - 1) * (SLIDER_SECTION_WIDTH + 1) + xMargin;
                // Bars share a bottom edge at the bottom of a font-height block centered in the
                // row.
                int sliderYMiddle = y + ((height + mTextFontHeight) >> 1);
                // Bar heights grow in steps of mTextFontHeight / amount: a 10-pixel font with 5
                // bars gives 2, 4, 6, 8 and 10.
                int sliderHeight = (mTextFontHeight / amount) * i;

                if (val >= i)
                {
                    graphics.setColor(0xFFFFFF);
                }
                else
                {
                    graphics.setColor(0x000000);
                }

                graphics.fillRect(sliderX, sliderYMiddle - sliderHeight, SLIDER_SECTION_WIDTH,
                        sliderHeight);
            }
        }
    }

    /** Draws the switch of the given item. Has size width*height. */
    private void drawSwitch(Graphics graphics, int index, int x, int y, int width, int height)
    {
        int xMargin = ITEM_X_MARGIN;
        if (ENABLE_EXTENDED_ITEM_PARAMETERS && mItemMargins != null && mItemMargins[index] != EXTENDED_PARAMETER_DEFAULT)
        {
            xMargin = mItemMargins[index];
        }

        int settingTextWidth = mSettingItemTextAreaWidths[index];
        int settingImageWidth = mSettingItemImageAreaWidths[index];
        // The setting area is right-aligned in the row: icon column first, then text column,
        // ending at x + width.
        int settingX = x + width - settingTextWidth - settingImageWidth;

        if (DEBUG_LAYOUT)
        {
            graphics.setColor(0xFF7F7F);

            // Draw all highlighted areas; top bar, bottom bar, left bar, right bar
            graphics.fillRect(settingX, y, settingImageWidth + settingTextWidth, ITEM_Y_MARGIN);
            graphics.fillRect(settingX, y + height - ITEM_Y_MARGIN, settingImageWidth + settingTextWidth, ITEM_Y_MARGIN);
            if (settingImageWidth > 0)
            {
                graphics.fillRect(settingX, y, xMargin, height);
                graphics.fillRect(settingX + settingImageWidth - xMargin, y, xMargin, height);
            }
            if (settingTextWidth > 0)
            {
                graphics.fillRect(settingX + settingImageWidth, y, xMargin, height);
                graphics.fillRect(settingX + settingImageWidth + settingTextWidth - xMargin, y, xMargin, height);
            }
        }

        // Draw the image always if it is set
        int val = mSettingItemValues[index];

        // The current value selects the image, centered in the icon column.
        if (ENABLE_IMAGE_ICONS && mSettingItemIcons[index] != null)
        {
            Image image = mSettingItemIcons[index][val];
            if (image != null)
            {
                graphics.drawImage(image, settingX + (settingImageWidth >> 1), y + (height >> 1), Graphics.HCENTER | Graphics.VCENTER);
            }
        }

        // Draw DaVinci icons if they are set
        if (ENABLE_DAVINCI_ICONS && mSettingItemSprites[index] != null)
        {
            SpriteObject sprite = mSettingItemSprites[index];

            // The animation index is the switch value, switched only when it differs from the
            // current one.
            if (val != sprite.getCurrentAnimationIndex())
            {
                sprite.setAnimation(val, true, true);
            }

            sprite.draw(graphics, settingX + sprite.getPivotX() + ((settingImageWidth - sprite.getWidth()) >> 1), y + sprite.getPivotY() + ((height - sprite.getHeight()) >> 1));
        }

        // Draw the text only if it is set
        if (mSettingItemTexts[index] != null)
        {
            // The value text is left-aligned after the icon column plus the margin and centered
            // vertically.
            String text = mSettingItemTexts[index][val];
            if (text != null)
            {
                // This way the text is drawn next to the icon
                int textX = settingX + settingImageWidth + xMargin;

                if (Statics.USE_GRAPHICAL_FONT)
                {
                    int textY = y + ((height - mTextFontHeight) >> 1);
                    mTextImageFont.drawString(graphics, text, textX, textY, Graphics.TOP | Graphics.LEFT);
                }
                else
                {
                    int textY = y + ((height - mTextFontHeight) >> 1);

                    // Align centered to the bar
                    graphics.setFont(mTextFont);
                    graphics.drawString(text, textX, textY, Graphics.TOP | Graphics.LEFT);
                }
            }
        }
    }

    /// <summary>
    /// Draws a table cell by cell in row-major order, each cell showing its sprite, otherwise its
    /// image, otherwise its wrapped text, aligned by the column's alignment bits.
    /// </summary>
    private void drawTable(Graphics graphics, int index, int x, int y, int width, int height)
    {
        int xMargin = ITEM_X_MARGIN;
        if (ENABLE_EXTENDED_ITEM_PARAMETERS && mItemMargins != null && mItemMargins[index] != EXTENDED_PARAMETER_DEFAULT)
        {
            xMargin = mItemMargins[index];
        }

        if (DEBUG_LAYOUT)
        {
            graphics.setColor(0xFF7F7F);
            graphics.fillRect(x, y, xMargin, height);
            graphics.fillRect(x + width - xMargin, y, xMargin, height);
        }

        // Draw table background & lines
        int[] columnWidths = mTableItemColumnWidths[index];
        // The column widths and row heights from calculateTableItemSize are required, so the table
        // must have been laid out by setSize.
        int[] rowHeights = mTableItemRowHeights[index];
        int[] columnAlignments = mTableItemColumnAlignments[index];
        int columns = columnWidths.Length;
        int rows = rowHeights.Length;

        if (!Statics.USE_GRAPHICAL_FONT)
        {
            graphics.setFont(mTextFont);
        }
        // All cell texts use one fixed color.
        graphics.setColor(0x000000);

        int yCoord = y;
        // textIndex walks the cells in row-major order, matching the source arrays.
        for (int i = 0, textIndex = 0;
                i < rows;
                ++i)
        {
            // The bottom line margin of each row is left empty as a separator.
            int rowHeight = rowHeights[i] - TEXT_LINE_Y_MARGIN;	// TEXT_LINE_Y_MARGIN is used for separator
            int xCoord = x + xMargin;
            for (int j = 0;
                j < columns;
                ++j)
            {
                int cellWidth = columnWidths[j] - (TABLE_CELL_X_BORDER << 1);

                if (DEBUG_LAYOUT)
                {
                    graphics.setColor(0x3F3FFF);
                    graphics.fillRect(xCoord, yCoord, TABLE_CELL_X_BORDER, rowHeights[i]);
                    graphics.fillRect(xCoord + TABLE_CELL_X_BORDER + cellWidth, yCoord, TABLE_CELL_X_BORDER, rowHeights[i]);
                    graphics.fillRect(xCoord, yCoord + rowHeight, columnWidths[j], TEXT_LINE_Y_MARGIN);
                    graphics.setColor(0x000000);
                }

                // Fix text and icon x alignments
                int alignment = columnAlignments[j];
                // Content starts inside the left cell border, at the row top, before alignment.
                int imageX = xCoord + TABLE_CELL_X_BORDER;
                int imageY = yCoord;
                // Cell images and sprites are placed by their own width and height within the
                // cell.
                if (ENABLE_DAVINCI_ICONS && mTableItemSprites[index] != null && mTableItemSprites[index][textIndex] != null)
                {
                    SpriteObject sprite = mTableItemSprites[index][textIndex];
                    if ((alignment & Graphics.HCENTER) != 0)
                    {
                        imageX += (cellWidth - sprite.getWidth()) >> 1;
                    }
                    else if ((alignment & ALIGNMENT_RIGHT) != 0)
                    {
                        imageX += cellWidth - sprite.getWidth();
                    }

                    if ((alignment & Graphics.VCENTER) != 0)
                    {
                        imageY += (rowHeight - sprite.getHeight()) >> 1;
                    }
                    else if ((alignment & ALIGNMENT_BOTTOM) != 0)
                    {
                        imageY += rowHeight - sprite.getHeight();
                    }

                    sprite.draw(graphics, imageX + sprite.getPivotX(), imageY + sprite.getPivotY());
                }
                else if (ENABLE_IMAGE_ICONS && mTableItemIcons[index] != null && mTableItemIcons[index][textIndex] != null)
                {
                    Image image = mTableItemIcons[index][textIndex];
                    if ((alignment & Graphics.HCENTER) != 0)
                    {
                        imageX += (cellWidth - image.getWidth()) >> 1;
                    }
                    else if ((alignment & ALIGNMENT_RIGHT) != 0)
                    {
                        imageX += cellWidth - image.getWidth();
                    }

                    if ((alignment & Graphics.VCENTER) != 0)
                    {
                        imageY += (rowHeight - image.getHeight()) >> 1;
                    }
                    else if ((alignment & ALIGNMENT_BOTTOM) != 0)
                    {
                        imageY += rowHeight - image.getHeight();
                    }

                    graphics.drawImage(image, imageX, imageY, Graphics.TOP | Graphics.LEFT);
                }
                else if (mTableItemTexts[index] != null && mTableItemTexts[index][textIndex] != null)
                {
                    // Wrapped lines are positioned as one block and then aligned horizontally one
                    // by one.
                    String[] rows2 = mTableItemTexts[index][textIndex];

                    // Align text Y if the cell is taller than a single line
                    int textTotalHeight = rows2.Length * mTextFontHeight;

                    // Vertical centering uses the text block height: two 10-pixel lines in a
                    // 22-pixel row start 1 pixel down.
                    if ((alignment & Graphics.VCENTER) != 0)
                    {
                        imageY += (rowHeight - textTotalHeight) >> 1;
                    }
                    else if ((alignment & ALIGNMENT_BOTTOM) != 0)
                    {
                        imageY += rowHeight - textTotalHeight;
                    }

                    int textY = imageY;

                    for (int row = 0; row < rows2.Length; ++row, textY += mTextFontHeight)
                    {
                        // Align each row separately
                        String text = rows2[row];
                        int textX = imageX;

                        // Align text X if it doesn't fill the whole cell
                        if ((alignment & (Graphics.HCENTER | ALIGNMENT_RIGHT)) != 0)
                        {
                            int textWidth = 0;

                            if (Statics.USE_GRAPHICAL_FONT)
                            {
                                textWidth = mTextImageFont.stringWidth(text);
                            }
                            else
                            {
                                textWidth = mTextFont.stringWidth(text);
                            }


                            if ((alignment & Graphics.HCENTER) != 0)
                            {
                                textX += (cellWidth - textWidth) >> 1;
                            }
                            else if ((alignment & ALIGNMENT_RIGHT) != 0)
                            {
                                textX += cellWidth - textWidth;
                            }
                        }

                        if (Statics.USE_GRAPHICAL_FONT)
                        {
                            mTextImageFont.drawString(graphics, text, textX, textY, Graphics.TOP | Graphics.LEFT);
                        }
                        else
                        {
                            graphics.drawString(text, textX, textY, Graphics.TOP | Graphics.LEFT);
                        }
                    }
                }

                // The next cell starts at the full column width, including both borders.
                xCoord += columnWidths[j];
                ++textIndex;
            }

            yCoord += rowHeights[i];
        }
    }

    /** Updates the related scrolling info for a single text object. */
    private void updateScrolling(int deltaTime, int textWidth, int maxVisibleWidth)
    {
        // Example with a 100-pixel text in an 80-pixel view: the overflow of 20 plus the 25-pixel
        // turn makes the offset bounce between -25 and 45, while the draw code shifts the text
        // only between 0 and 20.
        int scrollDistance = textWidth - maxVisibleWidth;

        // Only scroll if the text is wider than the maximum visible area
        if (scrollDistance <= 0)
        {
            // The text fits; so no scrolling is needed
            mTemporaryScrollingOffset = 0;
            return;
        }

        // At one pixel per 40 ms step, the 25 pixels added at each end hold the text still for
        // 1000 ms before turning.
        int leftTurnWidth = 25;
        int leftScrollDistance = -leftTurnWidth;

        scrollDistance += leftTurnWidth;

        // After a long frame the timer is several steps behind, and the loop takes one pixel step
        // per HORIZONTAL_SCROLLING_DELAY owed.
        mTemporaryUpdateTimer -= deltaTime;

        // Note: This is done as a loop, because otherwise the scrolling would needlessly slow down
        while (mTemporaryUpdateTimer < 0)
        {
            // Change the scrolling position to the currently selected direction

            if (mTemporaryScrollingDirection == SCROLLING_DIRECTION_RIGHT)
            {
                ++mTemporaryScrollingOffset;
            }
            else
            {
                --mTemporaryScrollingOffset;
            }

            // Reverse the scrolling direction if the text reaches the left or right end
            if (mTemporaryScrollingOffset > scrollDistance)
            {
                // At either end the offset is clamped and the direction reversed.
                mTemporaryScrollingOffset = scrollDistance;
                mTemporaryScrollingDirection = SCROLLING_DIRECTION_LEFT;
            }
            else if (mTemporaryScrollingOffset < leftScrollDistance)
            {
                mTemporaryScrollingOffset = leftScrollDistance;
                mTemporaryScrollingDirection = SCROLLING_DIRECTION_RIGHT;
            }

            mTemporaryUpdateTimer += HORIZONTAL_SCROLLING_DELAY;
        }
    }

    /** Updates the current active line on the visible lines for a single text object. */
    private void updateVisibleLine(int deltaTime, int lineCount)
    {
        mTemporaryUpdateTimer -= deltaTime;

        // At most one line advances per call, even after a long frame; a timer still negative
        // advances again on the next call.
        if (mTemporaryUpdateTimer < 0)
        {
            // Change visible lines
            mTemporaryVisibleLine++;
            if (mTemporaryVisibleLine >= lineCount)
            {
                mTemporaryVisibleLine = 0;
            }
            mTemporaryUpdateTimer += LINE_VISIBLE_TIME;
        }
    }

    /** Titlebar update */
    private void updateTitleBar(int deltaTime)
    {
        // Feed logicUpdate to DaVinci sprites
        if (ENABLE_DAVINCI_ICONS && mTitleBarSprite != null)
        {
            // The title sprite animates every step, whether or not its text scrolls.
            mTitleBarSprite.logicUpdate(deltaTime);
        }

        if (mTitleBarText != null)
        {
            // The shared scratch timer is loaded from the title bar, adjusted by the helper, and
            // stored back at the end.
            mTemporaryUpdateTimer = mTitleBarUpdateTimer;
            if (ENABLE_ITEM_SCROLLING)
            {
                // Title bar uses only the first line
                mTemporaryScrollingOffset = mTitleBarScrollingOffset;
                mTemporaryScrollingDirection = mTitleBarScrollingDirection;

                int test = 0;
                if (Statics.USE_GRAPHICAL_FONT)
                {
                    test = smTitleBarImageFont.stringWidth(mTitleBarText[0]);
                }
                else
                {
                    test = smTitleBarFont.stringWidth(mTitleBarText[0]);
                }


                // The visible width is the text area minus its margins, the same width
                // drawItemText clips to.
                updateScrolling(deltaTime, test, mTitleBarTextAreaWidth - (ITEM_X_MARGIN << 1));

                mTitleBarScrollingOffset = mTemporaryScrollingOffset;
                mTitleBarScrollingDirection = mTemporaryScrollingDirection;
            }
            else
            {
                // Update the title bar current visible text
                mTemporaryVisibleLine = mTitleBarVisibleLine;
                // Each line of a wrapped title is shown for LINE_VISIBLE_TIME in turn.
                updateVisibleLine(deltaTime, mTitleBarText.Length);
                mTitleBarVisibleLine = mTemporaryVisibleLine;
            }
            mTitleBarUpdateTimer = mTemporaryUpdateTimer;
        }
    }

    /** Individual item update */
    private void updateItem(int index, int deltaTime)
    {
        // Every non-null item sprite, setting sprite and table cell sprite is advanced each step,
        // visible or not.
        if (ENABLE_DAVINCI_ICONS)
        {
            // Feed logicUpdate to sprite items sprites
            if (mItemSprites[index] != null && mItemSprites[index] != null)
            {
                mItemSprites[index].logicUpdate(deltaTime);
            }

            // Feed logicUpdate to item setting sprites
            if (mSettingItemSprites != null && mSettingItemSprites[index] != null)
            {
                mSettingItemSprites[index].logicUpdate(deltaTime);
            }

            // Feed logicUpdate to table item sprites
            if (ENABLE_TABLE_ITEMS && mTableItemSprites != null && mTableItemSprites[index] != null)
            {
                for (int i = 0; i < mTableItemSprites[index].Length; ++i)
                {
                    SpriteObject sprite = mTableItemSprites[index][i];

                    if (sprite != null)
                    {
                        sprite.logicUpdate(deltaTime);
                    }
                }
            }
        }

        // Individual menu items may use different scrolling methods
        if (index == mSelectedIndex && mItemTexts[index] != null)
        {
            // Only the selected item's text moves; the other items are drawn at their start.
            mTemporaryUpdateTimer = mSelectedItemUpdateTimer;

            if (ENABLE_ITEM_SCROLLING)
            {
                // Scroll the text horizontally instead of showing it line by line
                String[] texts = mItemTexts[index];
                if (texts != null)
                {
                    // Update only the selected item scrolling
                    mTemporaryScrollingOffset = mSelectedItemScrollingOffset;
                    mTemporaryScrollingDirection = mSelectedItemScrollingDirection;

                    int test = 0;
                    if (Statics.USE_GRAPHICAL_FONT)
                    {
                        test = mTextImageFont.stringWidth(texts[0]);
                    }
                    else
                    {
                        test = mTextFont.stringWidth(texts[0]);
                    }

                    int xMargin = ITEM_X_MARGIN;
                    if (ENABLE_EXTENDED_ITEM_PARAMETERS && mItemMargins != null && mItemMargins[index] != EXTENDED_PARAMETER_DEFAULT)
                    {
                        xMargin = mItemMargins[index];
                    }

                    // The visible width subtracts the item's own margin, matching the clip used by
                    // drawItemText.
                    updateScrolling(deltaTime, test, mItemTextAreaWidths[index] - (xMargin << 1));

                    mSelectedItemScrollingOffset = mTemporaryScrollingOffset;
                    mSelectedItemScrollingDirection = mTemporaryScrollingDirection;
                }
            }
            else
            {
                // Update the currently visible text
                mTemporaryVisibleLine = mSelectedItemVisibleLine;
                // Each line of the selected wrapped text is shown for LINE_VISIBLE_TIME in turn.
                updateVisibleLine(deltaTime, mItemTexts[index].Length);
                mSelectedItemVisibleLine = mTemporaryVisibleLine;
            }
            mSelectedItemUpdateTimer = mTemporaryUpdateTimer;
        }
    }

    /** Returns whether the given selection item is selectable or not. */
    private bool isItemSelectable(int index)
    {
        // Text and table items and empty slots are not selectable.
        return mItemTypes[index] == ITEM_TYPE_NORMAL || mItemTypes[index] == ITEM_TYPE_INPUT_BOX || mItemTypes[index] == ITEM_TYPE_SLIDER || mItemTypes[index] == ITEM_TYPE_SWITCH;
    }



    /** Draws the menu textbox backround */
    public void drawTextBoxBackground(Graphics graphics, int x, int y)
    {
        // default color profile
        int nColor = Tuner.TEXTBOX_IN_MENU_COLOR;
        // The fill color comes from the active color profile during GS_PLAY and from a fixed
        // tuning value otherwise, the same choice doDraw makes for the shadow.
        if (ElneNia.smGameState == ElneNia.GS_PLAY)
        {
            nColor = VisualEngine.sm_colorProfiles[VisualEngine.sm_currentColorProfile][Tuner.TEXTBOX_IN_GAME_COLOR_INDEX];
        }

        //draw back
        graphics.setColor(nColor);
        // The box fills the menu rectangle at the draw position, with one-pixel border strips
        // drawn over its edges.
        graphics.fillRect(x, y, mWidth, mHeight);

        //draw borders
        graphics.setColor(Tuner.TEXTBOX_BORDER_COLOR);
        graphics.fillRect(x - 1, y, mWidth + 2, 1);
        graphics.fillRect(x, y + mHeight - 1, mWidth + 2, 1);
        graphics.fillRect(x, y, 1, mHeight);
        graphics.fillRect(x + mWidth - 1, y, 1, mHeight);
    }

    // Menu background
    public static void drawCustomBackground(Graphics graphics)
    {
        // Covers the whole screen from the origin regardless of the draw position; callers limit
        // it through the clip.
        int viewportWidth = Toolkit.getScreenWidth();
        int viewportHeight = Toolkit.getScreenHeight();

        // Fill the screen with the background color
        graphics.setColor(0x00BAEB);
        graphics.fillRect(0, 0, viewportWidth, viewportHeight);

        // Draw the decorative border strips
        if (Statics.DRAW_MENU_CORNERS)
        {
            // Border strips are tiled across the width in steps of the lower border sprite's
            // width, the top strip at y 0 and the bottom one at the screen height.
            int spriteWidth = MenuObject.sm_lowerBorder.getWidth();

            for (int x = 0; x < viewportWidth; x += spriteWidth)
            {
                MenuObject.sm_upperBorder.draw(graphics, x, 0);
                MenuObject.sm_lowerBorder.draw(graphics, x, viewportHeight);
            }

            // Draw the corners over the strips
            MenuObject.sm_upperLeftCorner.draw(graphics, 0, 0);
            // The corners are drawn last so they cover the ends of the strips.
            MenuObject.sm_lowerLeftCorner.draw(graphics, 0, viewportHeight);
            MenuObject.sm_upperRightCorner.draw(graphics, viewportWidth, 0);
            MenuObject.sm_lowerRightCorner.draw(graphics, viewportWidth, viewportHeight);
        }
    }
}
