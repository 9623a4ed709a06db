/*
 * Acts as the game's one full-screen canvas and as a static service layer on the MIDP platform.
 * Key, pointer and visibility callbacks from the platform arrive here and are recorded as held
 * keys. They then either go straight to the MIDlet listener registered by create() or wait in
 * small buffers until processBufferedKeyEvent replays them. Drawing runs through doRepaint, which
 * checks screen size and orientation, lets the listener draw, adds soft key labels and the virtual
 * keypad, and then either flushes the GameCanvas buffer or opens a gated synchronous paint that
 * can letterbox a 240-wide frame. Texts, resources and properties come from packed files through
 * one loaded-file slot and optional caches, and music and effects use MMAPI players with optional
 * preloading, manual looping and re-applied rate and volume. Nearly all state is static and
 * shared, so create() must run before initialize(), and initialize() before text, resource, soft
 * key or sound calls that use the tables it allocates.
 */
using System;
using System.IO;
using com.welbetix.win32;
using String = java.lang.String;

public class Toolkit : javax.microedition.lcdui.game.GameCanvas, javax.microedition.media.PlayerListener
{
	/// <summary>
	/// Keypad image loaded by initialize when USE_VIRTUAL_KEYPAD is set. Its height is the band
	/// that getScreenHeight subtracts below the soft key strip, and drawVirtualKeypad paints it
	/// there.
	/// </summary>
	private static javax.microedition.lcdui.Image virtual_keypad;

	/// <summary>
	/// Receiver of every forwarded key, pointer, draw, letterbox and app event. create() replaces
	/// it on each call, so the last listener passed in wins.
	/// </summary>
	private static WelbeTixMIDlet sm_listener;

	/// <summary>
	/// Set by setVisible(false) so that the hideNotify which follows a deliberate switch to another
	/// displayable does not pause the app. setVisible(true) clears it again.
	/// </summary>
	private static bool sm_settingAnotherDisplayable;
	/// <summary>
	/// Set by setVisible(true) so that the next showNotify returns early once instead of calling
	/// startApp, unless FORCE_RESUMING_ON_SHOW_NOTIFY is set.
	/// </summary>
	private static bool sm_settingAsCurrent;

	/// <summary>
	/// Pool keys put a field selector from bit 24 upward and the soft key ID in the low bits. For
	/// example, the label of SK_ID_BACK (5) is stored under (1 &lt;&lt; 24) | 5 = 0x01000005 and
	/// its type under 0x03000005.
	/// </summary>
	private const int SOFTKEY_POOL_SHIFT                    = 24;
	private const int SOFTKEY_POOL_TID                      = 0;
	private const int SOFTKEY_POOL_LABEL                    = 1;
	private const int SOFTKEY_POOL_IMAGE                    = 2;
	private const int SOFTKEY_POOL_TYPE                     = 3;

	/// <summary>
	/// ID of the soft key shown on the left, or NO_SOFT_KEY. setSoftKey copies the label and type
	/// from the pool into the two fields below, so drawing and input need no pool lookups.
	/// </summary>
	private static int sm_leftSoftKey;
	private static String sm_leftSoftKeyLabel;
	private static int sm_leftSoftKeyType;

	/// <summary>
	/// Right-hand counterpart of the left soft key fields, filled the same way by setSoftKey.
	/// </summary>
	private static int sm_rightSoftKey;
	private static String sm_rightSoftKeyLabel;
	private static int sm_rightSoftKeyType;

	/// <summary>
	/// Holds text ID, label text and type per soft key under the composite keys above. initialize
	/// creates it, createSoftKey fills it and freeSoftKey empties it.
	/// </summary>
	private static java.util.Hashtable sm_softKeyPool;

	/// <summary>
	/// System font for labels, chosen in initialize unless FORCE_GRAPHICAL_FONT is set; the ratio
	/// warning screen also draws with it.
	/// </summary>
	private static javax.microedition.lcdui.Font sm_softKeyFont;

	/// <summary>
	/// Cached image of the soft key strip used on touch screens. It is redrawn only while
	/// sm_redrawSoftKeyLabels is true and is set back to null when the strip height grows, so the
	/// next draw recreates it at the new size.
	/// </summary>
	private static javax.microedition.lcdui.Image sm_softKeyAreaImage = null;
	/// <summary>
	/// Dirty flag for the cached strip, raised by every soft key change and cleared after the strip
	/// is redrawn.
	/// </summary>
	private static bool sm_redrawSoftKeyLabels = true;
	private static javax.microedition.lcdui.Graphics sm_softKeyAreaGraphics = null;

	/// <summary>
	/// True only while doRepaint runs repaint() and serviceRepaints(). A paint the system requests
	/// at any other time therefore draws nothing.
	/// </summary>
	private static bool sm_okToPaint;
	/// <summary>
	/// Last canvas size seen by doRepaint when USE_CHANGING_SCREEN_SIZE is set. Both values are 0
	/// until the first frame, which doRepaint uses to tell its first call from a resize.
	/// </summary>
	private static int sm_screenWidth;
	private static int sm_screenHeight;
	/// <summary>
	/// Last height and width measured while the device was in the supported orientation.
	/// getScreenHeight and getScreenWidth return them instead of live values while the device is
	/// turned the other way.
	/// </summary>
	private static int sm_correctOrientationScreenHeight;
	private static int sm_correctOrientationScreenWidth;

	/// <summary>
	/// Height of the soft key strip: font height plus 6 from initialize, raised by
	/// setSoftkeyImageFont if an image font is taller.
	/// </summary>
	private static int sm_softkeyAreaHeight;

	/// <summary>
	/// The only canvas instance, built by create(). Static helpers reach the platform's width,
	/// height, graphics and resource streams through it.
	/// </summary>
	private static Toolkit sm_instance;

	/// <summary>
	/// While true, the key and pointer handlers return at once and paint and doRepaint show the
	/// flip-device warning in place of the game.
	/// </summary>
	private static bool sm_screenRatioNotSupported;
	/// <summary>
	/// Wrapped lines of the warning text, built by doRepaint or on first use by the warning screen.
	/// </summary>
	private static String[] sm_screenRatioNotSupportedText;

	/// <summary>
	/// Keys currently held, in press order. keyPressed appends, keyReleased compacts and a pause
	/// event releases them all; an index of -1 means none. When full the array grows by one slot,
	/// so the size constant is only the starting capacity.
	/// </summary>
	private const int LAST_PRESSED_KEYS_ARRAY_SIZE          = 5;
	private static int[] sm_lastPressedKeys;
	private static int sm_lastPressedKeyIndex;
	private const int LAST_RELEASED_KEYS_ARRAY_SIZE         = 5;
	/// <summary>
	/// Buffers for presses, releases and repeats, used only with BUFFER_KEY_AND_APP_EVENTS. Each
	/// has five slots; events after the fifth in one frame are dropped until
	/// processBufferedKeyEvent sets the index back to -1.
	/// </summary>
	private static int[] sm_bufferedPressedKeys;
	private static int sm_bufferedPressedKeyIndex;
	private const int LAST_REPEATED_KEYS_ARRAY_SIZE         = 5;
	private static int[] sm_bufferedReleasedKeys;
	private static int sm_bufferedReleasedKeyIndex;
	private static int[] sm_bufferedRepeatedKeys;
	private static int sm_bufferedRepeatedKeyIndex;

	/// <summary>
	/// Raised by each buffered event, even one dropped for lack of room, and read by
	/// processBufferedKeyEvent to choose which buffers to replay.
	/// </summary>
	public static bool isKeyPressed = false;
	public static bool isKeyReleased = false;
	public static bool isKeyRepeated = false;

	/// <summary>
	/// Cell size of the virtual keypad grid that the three pointer handlers use to turn touch
	/// positions into key codes.
	/// </summary>
	private static int VIRTUAL_KEY_ICON_WIDTH               = 0;
	private static int VIRTUAL_KEY_ICON_HEIGHT              = 0;

	/// <summary>
	/// Passed to the GameCanvas constructor; false keeps key events flowing to keyPressed,
	/// keyReleased and keyRepeated instead of only to getKeyStates.
	/// </summary>
	private static bool DO_NOT_SUPPRESS_KEY_EVENTS          = false;

	/// <summary>
	/// Off-screen frame for letterbox mode, 240 wide and getScreenHeight() high, created on the
	/// first letterboxed paint.
	/// </summary>
	private javax.microedition.lcdui.Image sm_buffer;
	/// <summary>
	/// Top-left position where the letterboxed frame is drawn on the canvas: half of the spare
	/// width and half of the spare height.
	/// </summary>
	private int sm_screenX;
	private int sm_screenY;
	/// <summary>
	/// Border images for letterbox mode: 0 top, 1 bottom, 2 left, 3 right. A slot stays null when
	/// there is no spare space on that axis.
	/// </summary>
	private javax.microedition.lcdui.Image[] sm_letterboxImage;

	/// <summary>
	/// Optional image font for soft key labels; when one is set, the strip height may grow to fit
	/// it.
	/// </summary>
	private static ImageFont sm_softkeyImageFont;

	/// <summary>
	/// Soft key that the device back key triggers first, set with SK_POSITION_BACK_KEY; NO_SOFT_KEY
	/// lets the back key fall back to the right or left key.
	/// </summary>
	private static int sm_backSoftKey;
	/// <summary>
	/// Icon loaded by initialize when USE_SE_RETURN_KEY is set.
	/// </summary>
	private static javax.microedition.lcdui.Image sm_returnSoftkeyIcon;

	#region Toolkit
	/// <summary>
	/// Graphics of the GameCanvas off-screen buffer, taken once in initialize for double buffering;
	/// doRepaint draws into it and flushGraphics shows it.
	/// </summary>
	private static javax.microedition.lcdui.Graphics sm_graphics;

	/// <summary>
	/// Preloaded players keyed by boxed resource ID, created by initialize only when PRELOAD_SOUNDS
	/// is set.
	/// </summary>
	private static java.util.Hashtable sm_sounds;

	/// <summary>
	/// Last effect started; with simultaneous effects, every effect started is also appended to the
	/// vector so stopSoundEffect can stop them all.
	/// </summary>
	private static javax.microedition.media.Player  sm_currentSoundEffect;
	private static java.util.Vector                 sm_soundEffets;

	/// <summary>
	/// Current music player and its resource ID. The ID is -1 after stopMusic, and resumeMusic and
	/// duration looping rebuild the player from it.
	/// </summary>
	private static javax.microedition.media.Player  sm_currentMusic;
	private static int                              sm_currentMusicRID;

	/// <summary>
	/// Volumes on the game's 0 to 5 scale. With 0, playMusic and playSoundEffect do nothing, and
	/// setSoundEffectVolume(0) also stops effects.
	/// </summary>
	private static int                              sm_soundEffectVolume;
	private static int                              sm_musicVolume;

	/// <summary>
	/// Remaining plays for manual looping when SOUND_LOOPING_BUG is set; playerUpdate counts them
	/// down on each end of media, and -1 never counts down.
	/// </summary>
	private static int                              sm_soundEffectLoopsLeft;
	private static int                              sm_musicLoopsLeft;
	/// <summary>
	/// Flipped by each end-of-media event when IGNORE_END_OF_MEDIA_EVENTS is set, so that only
	/// every second such event is acted on.
	/// </summary>
	private static bool                            sm_ignoreStopEvents;

	private static bool                            sm_backlightEnabled     = true;

	/// <summary>
	/// Converts the 0 to 5 volume scale to the MMAPI level of 0 to 100; for example, 3 × 20 = 60.
	/// </summary>
	private const int                              VOLUME_STEP_MMAPI       = 20;
	public const int                               MASTER_VOLUME_MIN       = 0;
	public const int                               MASTER_VOLUME_MAX       = 100;
	public const int                               CHANNEL_VOLUME_MIN      = 0;
	public const int                               CHANNEL_VOLUME_MAX      = 127;
	/// <summary>
	/// Same value that MMAPI setLoopCount takes for endless play; the manual looping and duration
	/// looping code also compares loop counts with it.
	/// </summary>
	public const int                               CONTINUOUS_LOOPING      = -1;
	/// <summary>
	/// MMAPI rates in milli-percent, where 100000 is normal speed. setRate maps the game's scale of
	/// 1 to 100, on which 10 is normal, onto these values.
	/// </summary>
	private const int                              DEFAULT_MMAPI_MIDI_RATE_MIN   = 10000;
	private const int                              DEFAULT_MMAPI_MIDI_RATE_NORMAL = 100000;
	private const int                              DEFAULT_MMAPI_MIDI_RATE_MAX = 1000000;
	private const int                              MIDI_RATE_MIN               = 1;
	private const int                              MIDI_RATE_NORMAL            = 10;
	private const int                              MIDI_RATE_MAX               = 100;
	/// <summary>
	/// Light index and full level passed to setLights. LEVEL_ON also serves as the default volume
	/// level of 100.
	/// </summary>
	private const int                              BACKLIGHT_NUMBER            = 0;
	private const int                              LEVEL_ON                    = 100;

	/// <summary>
	/// Marks a MIDI channel whose volume was not changed, so setDynamicSoundSettings leaves it
	/// alone.
	/// </summary>
	private const int                              CHANNEL_VOLUME_ORIGINAL = -1;

	/// <summary>
	/// Format indexes into SOUND_FORMATS and SOUND_FILE_EXTENSIONS.
	/// </summary>
	public const int SOUND_FORMAT_ILLEGAL           = -1;
	public const int SOUND_FORMAT_MIDI_INDEX        = 0;
	public const int SOUND_FORMAT_WAV_INDEX         = 1;
	public const int SOUND_FORMAT_AMR_INDEX         = 2;
	public const int SOUND_FORMAT_MP3_INDEX         = 3;
	public const int SOUND_FORMAT_OTT_INDEX         = 4;
	public const int SOUND_FORMAT_MMF_INDEX         = 5;
	public const int SOUND_FORMAT_SPF_INDEX         = 6;

	/// <summary>
	/// Range of the music and effect volume scale; 0 makes the play methods do nothing.
	/// </summary>
	public const int SOUND_VOLUME_OFF               = 0;
	public const int SOUND_INGAME_VOLUME_DEFAULT    = 3;
	public const int SOUND_VOLUME_MAX               = 5;

	/// <summary>
	/// Parallel arrays indexed by format index; index 1 yields "audio/wav" and ".wav".
	/// </summary>
	private static String[] SOUND_FORMATS           = new String[]{"audio/midi", "audio/wav", "audio/amr", "audio/mpeg"};
	private static String[] SOUND_FILE_EXTENSIONS   = new String[]{".mid", ".wav", ".amr", ".mp3"};

	/// <summary>
	/// Control names passed to Player.getControl.
	/// </summary>
	private static String VOLUME_CONTROL            = "VolumeControl";
	private static String MIDI_CONTROL              = "MIDIControl";

	/// <summary>
	/// Build switches copied from Statics. In-game and default volume control are each on only when
	/// no volume control problems are flagged, and they exclude each other.
	/// </summary>
	private static bool PRELOAD_SOUNDS                      = Statics.PRELOAD_SOUNDS;
	private static bool PREFETCH_ON_LOADING                 = Statics.PREFETCH_SOUNDS_ON_LOADING;
	private static bool USE_INGAME_VOLUME_CONTROL           = Statics.USE_INGAME_VOLUME_CONTROL && !Statics.VOLUME_CONTROL_PROBLEMS;
	private static bool USE_DEFAULT_VOLUME                  = !Statics.USE_INGAME_VOLUME_CONTROL && !Statics.VOLUME_CONTROL_PROBLEMS;
	private static bool SOUND_LOOPING_BUG                   = Statics.SOUND_LOOPING_BUG;
	private static bool USE_INGAME_RATE_CONTROL             = Statics.SUPPORTS_SOUND_RATE_CONTROL && Statics.USE_SOUND_RATE_CONTROL;
	private static bool USE_INGAME_MASTER_VOLUME_CONTROL    = Statics.SUPPORTS_SOUND_MASTER_VOLUME_CONTROL && Statics.USE_SOUND_MASTER_VOLUME_CONTROL;
	private static bool USE_INGAME_CHANNEL_VOLUME_CONTROL   = Statics.SUPPORTS_SOUND_CHANNEL_VOLUME_CONTROL && Statics.USE_SOUND_CHANNEL_VOLUME_CONTROL;

	/// <summary>
	/// Start time of endless music under duration looping; 0 means no timing is running. It is
	/// checked on each logic update.
	/// </summary>
	private static long                            sm_soundTimeStamp;

	/// <summary>
	/// Set on pause and cleared by the next key press when SKIP_SOUNDS_AFTER_PAUSE_UNTIL_KEY_PRESS
	/// is set; while it is set, play and resume calls return at once.
	/// </summary>
	private static bool                            sm_skipSounds;

	/// <summary>
	/// Rate control of the current music, fetched anew by fetchRateController each time it is
	/// needed.
	/// </summary>
	private static javax.microedition.media.control.RateControl   smRateController;
	private static javax.microedition.media.control.MIDIControl   smMIDIController;

	/// <summary>
	/// Dynamic settings that resetDynamicSoundSettings restores to defaults on each playMusic and
	/// that setDynamicSoundSettings re-applies after the player starts or restarts.
	/// </summary>
	private static int[]                           sm_current_midi_channels_volume;
	private static int                             sm_current_rate;
	private static int                             sm_current_master_volume;

	/// <summary>
	/// Chooses where loadFile reads packed files; with SOURCE_FILESYSTEM, the default 0, it reads
	/// through getResourceAsStream.
	/// </summary>
	private static int                             sm_dataSource;
	public const int                               SOURCE_FILESYSTEM                        = 0;
	public const int                               SOURCE_RECORDSTORE                       = 1;
	public const int                               SOURCE_URL                               = 2;

    /// <summary>
    /// The single loaded-file slot: name and bytes of the one packed file held in memory. Text and
    /// resource lookups both go through it, so reading from another file evicts the previous one.
    /// </summary>
    private static String sm_loadedFileName;
    private static sbyte[] sm_loadedFileData;
	/// <summary>
	/// Low 16 bits of a text or resource ID select the entry; the high 16 bits select the file. For
	/// example, 0x00020005 is entry 5 of file 2.
	/// </summary>
	public static int MASK_RESOURCE_INDEX = 0xFFFF;

	/// <summary>
	/// Holds both byte arrays and images, keyed by boxed resource ID.
	/// </summary>
	private static java.util.Hashtable sm_resourceCache;
	/// <summary>
	/// Texts keyed by text ID, or by language and ID when CACHE_ALL_TEXTS is set.
	/// </summary>
	private static java.util.Hashtable sm_textCache;

	private static bool DISABLE_FREE_IMAGE_RESOURCES    = Statics.DISABLE_FREE_IMAGE_RESOURCES;
	private static bool RESOURCE_STREAM_MEMORY_LEAK     = Statics.RESOURCE_STREAM_MEMORY_LEAK;

	/// <summary>
	/// Device flags force caching on: resources must stay cached if images may not be freed or if
	/// resource streams leak. The leak flag also swaps per-ID text caching for per-language caching
	/// of every text, so the two text modes never apply together.
	/// </summary>
	private static bool USE_IMAGE_CACHING               = Statics.IMAGE_CACHING | DISABLE_FREE_IMAGE_RESOURCES;
	private static bool USE_RESOURCE_CACHING            = Statics.RESOURCE_CACHING | RESOURCE_STREAM_MEMORY_LEAK;
	private static bool USE_TEXT_CACHING                = Statics.TEXT_CACHING && !RESOURCE_STREAM_MEMORY_LEAK;
	private static bool CACHE_ALL_TEXTS                 = RESOURCE_STREAM_MEMORY_LEAK;

	/// <summary>
	/// Bit flags for freeHeap(int) that can be combined; for example, FREE_TEXT_CACHE |
	/// FREE_RESOURCE_FILES = 5 clears the texts and the loaded file but keeps cached resources.
	/// </summary>
	public static int FREE_TEXT_CACHE                   = 0x0001;
	public static int FREE_RESOURCE_CACHE               = 0x0002;
	public static int FREE_RESOURCE_FILES               = 0x0004;

	/// <summary>
	/// Index of the current language into sm_languageCode and sm_languageName. Each name entry
	/// holds [display name, real name].
	/// </summary>
	private static int sm_selectedLanguage;
	private static String[]  sm_languageCode;
	private static String[][]  sm_languageName;

	public const int LANGUAGE_NAME_INDEX                = 0;
	public const int SELECT_SOFTKEY_INDEX               = 1;
	/// <summary>
	/// Bit offset of the file ID inside text and resource IDs.
	/// </summary>
	public const int SHIFT_FILE_ID                      = 16;

	/// <summary>
	/// Property values indexed by property ID minus 1, filled by initialize.
	/// </summary>
	private static String[] sm_properties;
	private static String PROPERTY_FILE_NAME            = "p";
	/// <summary>
	/// Packed resource files are named "r" plus the file ID, for example "r3".
	/// </summary>
	private static String RESOURCE_PACK_FILE_NAME       = "r";

	/// <summary>
	/// Prefix of the JAD attributes that initialize checks to override property values.
	/// </summary>
	public static String PROPERTY_JAD_ATTRIBUTE         = "WELBETIX-";
	/// <summary>
	/// Packed file layout: bytes 0 to 3 hold the total length, bytes 4 to 7 the entry count, and
	/// from byte 8 a table of 4-byte big-endian start offsets, one per entry.
	/// </summary>
	private const int OFFSET_RESOURCES_NUMBER           = 4;
	private const int OFFSET_TABLE                      = 8;
	/// <summary>
	/// Shifts the language index into per-language text cache keys; language 2 and text 0x00010005
	/// give 0x02010005.
	/// </summary>
	private const int LANGUAGE_ID_SHIFT                 = 24;

	/// <summary>
	/// Localized resource lookup is active only when a mapping resource ID is defined.
	/// </summary>
	private static bool USE_LOCALIZED_RESOURCES         = (ResourceIDsVars.RID_LOCALIZATION_MAPPING != TextIDsVars.UNDEFINED_INT);
	/// <summary>
	/// Maps a language code followed by a decimal resource ID to a replacement ID. It is null when
	/// absent or when the mapping resource starts with "void".
	/// </summary>
	private static java.util.Hashtable sm_localizedResourceMapping;

	/// <summary>
	/// Character table for USE_OPTIMIZED_TEXT_PACKING; each byte of a packed text indexes it.
	/// setSelectedLanguage resets it, and the next getText rebuilds it.
	/// </summary>
	private static char[] sm_textIndex;

	private const int                               NO_PACKING                  = 0;

	/// <summary>
	/// With ENABLE_SETTING_RECORD_STORE_READ_ONLY set, this makes writeRecord skip writes unless
	/// FORCE_WRITING is passed.
	/// </summary>
	private static bool sm_readOnly;

	/// <summary>
	/// Write options for the three-argument writeRecord.
	/// </summary>
	public const int DONT_FORCE_WRITING                 = 0;
	public const int FORCE_WRITING                      = 1;

	/// <summary>
	/// Property IDs start at 1; getToolkitProperty and initialize use slot ID minus 1.
	/// </summary>
	public const int PROPERTY_ID_DEVICE_ID                          = 1;
	public const int PROPERTY_ID_CARRIER_ID                         = 2;
	public const int PROPERTY_ID_USE_HYBRID_ML                      = 3;
	public const int PROPERTY_ID_ML_SERVER                          = 4;
	public const int PROPERTY_ID_GET_MORE_GAMES_URL                 = 5;
	public const int PROPERTY_ID_USE_TELL_A_FRIEND                  = 6;
	public const int PROPERTY_ID_INITIAL_STARTUP_LANGUAGE           = 7;
	public const int PROPERTY_ID_NUMERAL_COUNTRY_CODE               = 8;
	public const int PROPERTY_ID_                                   = 9;
	public const int PROPERTY_ID_DEMO_URL                           = 10;
	public const int PROPERTY_ID_DEMO_TIME_LIMIT                    = 11;
	public const int PROPERTY_ID_DEMO_PLAY_COUNT                    = 12;
	public const int PROPERTY_ID_GAME_SERVER_URL                    = 13;
	public const int PROPERTY_ID_PROMO_URL                          = 14;
	public const int PROPERTY_ID_INGAME_ADVERTISING                 = 15;
	public const int PROPERTY_ID_USE_CHEAT_CODES                    = 16;
	public const int PROPERTY_ID_USE_MMS_TAF                        = 17;
	public const int PROPERTY_ID_FEEDBACK_URL                       = 18;
	public const int PROPERTY_ID_SMS_SHORT_CODE_URL                 = 19;
	public const int PROPERTY_ID_FREE_TRIAL_UPGRADE_URL             = 20;
	public const int PROPERTY_ID_ASSET_SERVER_URL                   = 21;
	public const int PROPERTY_ID_NETWORK_COST_TERMS_ID              = 22;
	public const int PROPERTY_ID_USE_CHOCOLATE_CLUB                 = 23;
	public const int PROPERTY_ID_USE_PACKAGER_DROPPABLE_CONTENT     = 24;
	/// <summary>
	/// Size of the property array and upper bound of the JAD override loop in initialize.
	/// </summary>
	public const int PROPERTY_COUNT                                 = 24;

	/// <summary>
	/// Event codes for toolkitEventOccurred.
	/// </summary>
	public const int TOOLKIT_EVENT_PAUSE            = 0;
	public const int TOOLKIT_EVENT_RESUME           = 1;
	public const int TOOLKIT_EVENT_UPDATE_LOGIC     = 2;
	public const int TOOLKIT_EVENT_KEY_PRESSED      = 3;
	#endregion

	#region Input
	/// <summary>
	/// Character sets per input type and then per digit key 0 to 9, in the order they are offered.
	/// They are built lazily by getInputKeyMapping.
	/// </summary>
	private static char[][][] smKeyMappings;
	/// <summary>
	/// Language code that the localized input table was last built for; a different code triggers a
	/// rebuild.
	/// </summary>
	private static String smCurrentKeyMappingLanguage;

	/// <summary>
	/// Row indexes into the term table of getNetworkUsageTerms.
	/// </summary>
	public const int NETWORK_USAGE_LOCATION_ID_CONNECTION_QUERY_SHORT = 0;
	public const int NETWORK_USAGE_LOCATION_ID_CONNECTION_QUERY_LONG = 1;
	public const int NETWORK_USAGE_LOCATION_ID_GET_MORE_GAMES_QUERY = 2;
	#endregion

	#region Resources
	/// <summary>
	/// NO_SOFT_KEY marks an empty slot. The IDs below form the low bits of the pool keys.
	/// </summary>
	public const int NO_SOFT_KEY = -1;
	public const int SK_ID_SELECT       = 0x00;
	public const int SK_ID_OK           = 0x01;
	public const int SK_ID_YES          = 0x02;
	public const int SK_ID_EDIT         = 0x03;
	public const int SK_ID_CHANGE       = 0x04;
	public const int SK_ID_BACK         = 0x05;
	public const int SK_ID_EXIT         = 0x06;
	public const int SK_ID_NO           = 0x07;
	public const int SK_ID_ERASE        = 0x08;
	public const int SK_ID_PAUSE        = 0x09;
	public const int SK_ID_DONE         = 0x0A;
	public const int SK_ID_CANCEL       = 0x0B;
	public const int SK_ID_NEXT         = 0x0C;
	public const int SK_ID_MENU         = 0x0D;
	public const int SK_ID_SKIP         = 0x0E;
	public const int SK_ID_CONTINUE     = 0x0F;
	public const int SK_ID_SAVE         = 0x10;
	public const int SK_ID_MANAGE       = 0x11;
	public const int SK_ID_HIRE         = 0x12;
	public const int SK_ID_START        = 0x13;
	public const int SK_ID_BUY          = 0x14;
	public const int SK_ID_SEND         = 0x15;
	public const int SK_ID_PLACE        = 0x16;
	public const int SK_ID_RETRY        = 0x17;
	public const int SK_ID_GET_IT       = 0x18;
	public const int SK_ID_DISCARD      = 0x19;
	public const int SK_ID_ACCEPT       = 0x1A;
	public const int SK_ID_HELP         = 0x1B;
	public const int SK_ID_BYE          = 0x1C;
	public const int SK_ID_SYNCHRONIZE  = 0x1D;
	public const int SK_ID_REGISTER     = 0x1E;
	public const int SK_ID_GO_TO_WAP    = 0x1F;
	public const int SK_ID_PLAY         = 0x20;
	public const int SK_ID_STATS        = 0x21;
	public const int SK_ID_GET_IT_BROWSE= 0x22;
	public const int SK_ID_QUIT         = 0x23;
	public const int SK_ID_RESTART      = 0x24;
	public const int SK_ID_RANKING      = 0x25;
	public const int SK_ID_POWER_UP     = 0x26;

	/// <summary>
	/// Numeric order matters: setSoftKey places types OK and EDIT on the default side, lets a lower
	/// type displace a higher one there, and lets a higher type displace the key on the other side.
	/// </summary>
	public const int SK_TYPE_OK         = 0;
	public const int SK_TYPE_EDIT       = 1;
	public const int SK_TYPE_BACK       = 2;
	public const int SK_TYPE_EXIT       = 3;
	public const int SK_TYPE_ERASE      = 4;

	/// <summary>
	/// Positions for setSoftKey and getSoftKey. MIDDLE is placed on the right by setSoftKey, and
	/// getSoftKey returns nothing for it.
	/// </summary>
	public const int SK_POSITION_BY_TYPE    = 0;
	public const int SK_POSITION_LEFT       = 1;
	public const int SK_POSITION_MIDDLE     = 2;
	public const int SK_POSITION_RIGHT      = 3;
	public const int SK_POSITION_BACK_KEY   = 4;

	// High score texts. Edit and Back are the soft keys' texts; please wait and the table list
	// title are those the login wait screen and ReferenceHighScore show for the same thing.
	public const int HIGHSCORE_LOGOFF                        = 409;
	public const int HIGHSCORE_DDO_SUBMENU_ITEMS             = 410;
	public const int HIGHSCORE_ML_TOP                        = 411;
	public const int HIGHSCORE_ML_CHIP_SCORE                 = 412;
	public const int HIGHSCORE_ML_YOUR_CHIPS                 = 413;
	public const int HIGHSCORE_ML_UPLOAD_SCORES_HEADER       = 414;
	public const int HIGHSCORE_ML_VIEW_MY_SCORES             = 415;
	public const int HIGHSCORE_ML_OLINE_SCORES               = 416;
	public const int HIGHSCORE_ML_HELP                       = 417;
	public const int HIGHSCORE_ML_LOGOFF_WARNING             = 418;
	public const int HIGHSCORE_ML_NO_REGISTRATION            = 419;
	public const int HIGHSCORE_ML_REGISTER_LOGIN             = 420;
	public const int HIGHSCORE_ML_NO_LOGIN                   = 421;
	public const int HIGHSCORE_ML_REGISTER                   = 422;
	public const int HIGHSCORE_ML_PERFORM_LOGIN              = 423;
	public const int HIGHSCORE_ML_REGISTER_EXPLAIN           = 424;
	public const int HIGHSCORE_ML_MEMBER_NAME                = 425;
	public const int HIGHSCORE_ML_PHONE_NUMBER               = 426;
	public const int HIGHSCORE_ML_REGISTER_EXPLAIN_PIN_SMS   = 427;
	public const int HIGHSCORE_ML_REGISTER_EXPLAIN_PIN_SMS_2 = 428;
	public const int HIGHSCORE_ML_LOGIN_EXPLAIN              = 429;
	public const int HIGHSCORE_ML_PIN_CODE                   = 430;
	public const int HIGHSCORE_ML_VALIDATING_DATA            = 431;
	public const int HIGHSCORE_ML_GENERAL_ERROR_HEADER       = 432;
	public const int HIGHSCORE_ML_GENERIC_ERROR              = 433;
	public const int HIGHSCORE_ML_UNSENT_CHIPS               = 434;
	public const int HIGHSCORE_ML_USERRANK_USERS             = 435;
	public const int HIGHSCORE_ML_USERNAME                   = 436;
	public const int HIGHSCORE_ML_OVERALL_CHIPS              = 437;
	public const int HIGHSCORE_ML_UPLOADING_HIGHSCORES       = 438;
	public const int HIGHSCORE_ML_REFRESHING_HIGHSCORES      = 439;
	public const int HIGHSCORE_ML_UPDATE_COMPLETED           = 440;
	public const int HIGHSCORE_ML_PLEASE_WAIT                = 341;
	public const int HIGHSCORE_SUBMENU_TITLE                 = 349;
	public const int COMMAND_EDIT                            = 307;
	public const int COMMAND_BACK                            = 309;
	// An entry state after IHighScoreVars' 0 to 2; input lengths as the phone number field's (20)
	public const int HIGHSCORE_FROM_HELP                     = 3;
	public const int TEXT_INPUT                              = 20;
	public const int NUMBER_INPUT                            = 20;

	/// <summary>
	/// Offset from controller event codes to slots of the pressed-state array: slot = -(code +
	/// 1000), so code -1002 uses slot 2.
	/// </summary>
	private static int FIXED_INDEX = 1000;
	/// <summary>
	/// Whether each controller direction currently counts as pressed;
	/// translateControllerEventToKeyEvent uses it to send exactly one press and one release per
	/// crossing.
	/// </summary>
	private static bool[] sm_prevoiusControllerEvents;
	#endregion

	#region Key events
	/// <summary>
	/// Event kinds passed with a code to the listener's keyEventOccurred.
	/// </summary>
	public const int EVENT_KEY_PRESSED              = 0;
	public const int EVENT_KEY_RELEASED             = 1;
	public const int EVENT_KEY_REPEATED             = 2;
	public const int EVENT_SOFT_KEY_PRESSED         = 3;

	// Key constants
	public const int KEY_ACTION         =   53;
	/// <summary>
	/// These key codes and KEY_ACTION above equal the MIDP keypad codes, which are the character
	/// codes of the keys: 53 is '5', 42 '*', 35 '#' and 48 to 57 the digits. getNumberForKey and
	/// getInputKeyMapping depend on that digit range.
	/// </summary>
	public const int KEY_UP             =   50;
	public const int KEY_DOWN           =   56;
	public const int KEY_LEFT           =   52;
	public const int KEY_RIGHT          =   54;
	public const int KEY_UP_LEFT        =   49;
	public const int KEY_UP_RIGHT       =   51;
	public const int KEY_DOWN_LEFT      =   55;
	public const int KEY_DOWN_RIGHT     =   57;
	public const int KEY_ACTION_2       =   42;
	public const int KEY_ACTION_3       =   35;
	public const int KEY_ACTION_4       =   48;

	public const int NOT_NUMBER_KEY     =  -1;
	private static int m_controllerPrevDir;
	#endregion

	#region KeyboardInput
	/// <summary>
	/// Input types; they index the first dimension of smKeyMappings.
	/// </summary>
	public const int INPUT_TYPE_USER_NAME       = 0;
	public const int INPUT_TYPE_TEXT            = 1;
	public const int INPUT_TYPE_NUMERIC         = 2;
	public const int INPUT_TYPE_PHONENUMBER     = 3;
	public const int INPUT_TYPE_LOCALIZED_TEXT  = 4;
	#endregion

	#region pointers
	/// <summary>
	/// Pointer event kinds passed to the listener's pointerEventOccurred.
	/// </summary>
	public const int EVENT_POINTER_PRESSED = 0;
	public const int EVENT_POINTER_RELEASED = 1;
	public const int EVENT_POINTER_DRAGGED = 2;
	public const int EVENT_MOUSE_WHEEL_SCROLLED_DOWN = 4;
	public const int EVENT_MOUSE_WHEEL_SCROLLED_UP = 5;
	#endregion

	/// <summary>
	/// Reached only through create(). Sets full-screen mode, allocates the held-key array and the
	/// three buffers, and sets each index to -1 to mean empty.
	/// </summary>
	public Toolkit()
		: base(DO_NOT_SUPPRESS_KEY_EVENTS)
	{
		setFullScreenMode(true);

		sm_lastPressedKeys = ((int[])java.lang.TransXUtils.allocateArray(typeof(int), new int[]{LAST_PRESSED_KEYS_ARRAY_SIZE}));
		sm_bufferedPressedKeys = ((int[])java.lang.TransXUtils.allocateArray(typeof(int), new int[]{LAST_PRESSED_KEYS_ARRAY_SIZE}));

		sm_bufferedReleasedKeys = ((int[])java.lang.TransXUtils.allocateArray(typeof(int), new int[]{LAST_RELEASED_KEYS_ARRAY_SIZE}));
		sm_bufferedRepeatedKeys = ((int[])java.lang.TransXUtils.allocateArray(typeof(int), new int[]{LAST_REPEATED_KEYS_ARRAY_SIZE}));

		sm_lastPressedKeyIndex = -1;

		sm_bufferedPressedKeyIndex = -1;
		sm_bufferedReleasedKeyIndex = -1;
		sm_bufferedRepeatedKeyIndex = -1;
	}

	/**
	 * Sets a rate for playback. 10 = 1x
	 */
	public static void setRate(int rate)
	{
		// Acts only while music is playing and the player offers a RateControl. It stores the
		// game-scale value, so setDynamicSoundSettings can re-apply it after the player is
		// rebuilt.
		if(sm_currentMusic != null)
		{
			fetchRateController();

			if(smRateController != null)
			{
				int playerRate;
	
				// Below normal speed, the rate maps linearly from the device minimum (at least
				// 10000) at 1 to 100000 at 10. With a minimum of 10000, rate 5 gives 90000 × 4 / 9
				// + 10000 = 50000, half speed.
				if ( rate < MIDI_RATE_NORMAL )
				{
					int min = java.lang.Math.max(getMinSupportedRate(), DEFAULT_MMAPI_MIDI_RATE_MIN);
					playerRate = (DEFAULT_MMAPI_MIDI_RATE_NORMAL - min) * (rate - 1) / 9 + min;
				}
				else if ( rate > MIDI_RATE_NORMAL )
				{
					int max = java.lang.Math.min(getMaxSupportedRate(), DEFAULT_MMAPI_MIDI_RATE_MAX);
					playerRate = (max - DEFAULT_MMAPI_MIDI_RATE_NORMAL) * (rate - 10) / 90 + DEFAULT_MMAPI_MIDI_RATE_NORMAL;
				}
				else
				{
					playerRate = DEFAULT_MMAPI_MIDI_RATE_NORMAL;
				}

				smRateController.setRate( playerRate );
				sm_current_rate = rate;
			}
		}
	}

	/// <summary>
	/// Ignored while the ratio warning is shown. With the virtual keypad, a drag inside the keypad
	/// band becomes keyRepeated for the cell under the finger; the grid is the one pointerPressed
	/// uses, without the two soft key cells, and drags elsewhere are dropped. Without the keypad,
	/// the drag goes to the listener.
	/// </summary>
	public override void pointerDragged(int x, int y)
	{
		if(Statics.LANDSCAPE_MODE_NOT_SUPPORTED || Statics.PORTRAIT_MODE_NOT_SUPPORTED)
		{
			if(sm_screenRatioNotSupported)
			{
				return;
			}
		}

		try
		{
			if(Statics.USE_VIRTUAL_KEYPAD)
			{
				// The keypad band starts below the game area and soft key strip. selY is the top
				// of the middle row, so each of the three rows is one icon high.
				if(y > getScreenHeight() + sm_softkeyAreaHeight)
				{
					int selY = getScreenHeight() + sm_softkeyAreaHeight + VIRTUAL_KEY_ICON_HEIGHT;
					if(x < VIRTUAL_KEY_ICON_WIDTH && y > selY && y < selY + VIRTUAL_KEY_ICON_HEIGHT)
					{
						keyRepeated(KEY_ACTION);
					}
					else if(x < VIRTUAL_KEY_ICON_WIDTH && y > selY + VIRTUAL_KEY_ICON_HEIGHT)
					{
						keyRepeated(KEY_ACTION_2);
					}
					else if(x > VIRTUAL_KEY_ICON_WIDTH && x < 2 * VIRTUAL_KEY_ICON_WIDTH && y < selY)
					{
						keyRepeated(KEY_UP_LEFT);
					}
					else if(x > VIRTUAL_KEY_ICON_WIDTH && x < 2 * VIRTUAL_KEY_ICON_WIDTH && y > selY && y < selY + VIRTUAL_KEY_ICON_HEIGHT)
					{
						keyRepeated(KEY_LEFT);
					}
					else if(x > VIRTUAL_KEY_ICON_WIDTH && x < 2 * VIRTUAL_KEY_ICON_WIDTH && y > selY + VIRTUAL_KEY_ICON_HEIGHT)
					{
						keyRepeated(KEY_DOWN_LEFT);
					}
					else if(x > 2 * VIRTUAL_KEY_ICON_WIDTH && x < 3 * VIRTUAL_KEY_ICON_WIDTH && y < selY)
					{
						keyRepeated(KEY_UP);
					}
					else if(x > 2 * VIRTUAL_KEY_ICON_WIDTH && x < 3 * VIRTUAL_KEY_ICON_WIDTH && y > selY && y < selY + VIRTUAL_KEY_ICON_HEIGHT)
					{
						keyRepeated(KEY_ACTION);
					}
					else if(x > 2 * VIRTUAL_KEY_ICON_WIDTH && x < 3 * VIRTUAL_KEY_ICON_WIDTH && y > selY + VIRTUAL_KEY_ICON_HEIGHT)
					{
						keyRepeated(KEY_DOWN);
					}
					else if(x > 3 * VIRTUAL_KEY_ICON_WIDTH && x < 4 * VIRTUAL_KEY_ICON_WIDTH && y < selY)
					{
						keyRepeated(KEY_UP_RIGHT);
					}
					else if(x > 3 * VIRTUAL_KEY_ICON_WIDTH && x < 4 * VIRTUAL_KEY_ICON_WIDTH && y > selY && y < selY + VIRTUAL_KEY_ICON_HEIGHT)
					{
						keyRepeated(KEY_RIGHT);
					}
					else if(x > 3 * VIRTUAL_KEY_ICON_WIDTH && x < 4 * VIRTUAL_KEY_ICON_WIDTH && y > selY + VIRTUAL_KEY_ICON_HEIGHT)
					{
						keyRepeated(KEY_DOWN_RIGHT);
					}

					// The fifth column is tested in its own chain. Its x range starts beyond four
					// icon widths, so it never overlaps the first four, and one position fires at
					// most one key.
					if(x > 4 * VIRTUAL_KEY_ICON_WIDTH && y > selY && y < selY + VIRTUAL_KEY_ICON_HEIGHT)
					{
						keyRepeated(KEY_ACTION_4);
					}
					else if(x > 4 * VIRTUAL_KEY_ICON_WIDTH && y > selY + VIRTUAL_KEY_ICON_HEIGHT)
					{
						keyRepeated(KEY_ACTION_3);
					}
				}
			}
			else
			{
				sm_listener.pointerEventOccurred(x, y, EVENT_POINTER_DRAGGED);
			}
		}
		catch(java.lang.Exception e)
		{
			Debugger.exceptionCaught(e, "MIDP2TouchScreenCanvas::pointerDragged()");
		}
	}


	/// <summary>
	/// Takes the preloaded player out of the table and closes it; a failure to close is ignored. It
	/// does nothing when sounds are not preloaded.
	/// </summary>
	public static void releaseSound(int a_rid)
	{
		if(PRELOAD_SOUNDS)
		{
			javax.microedition.media.Player player = (javax.microedition.media.Player) sm_sounds.remove(new java.lang.Integer(a_rid));
			try
			{
				player.close();
			}
			catch (java.lang.Exception){
			}
		}
	}

	/// <summary>
	/// Drops one text from the per-ID cache. With per-language caching of every text it does
	/// nothing, because keys there also carry the language.
	/// </summary>
	public static void freeText(int a_tid)
	{
		if(USE_TEXT_CACHING && !CACHE_ALL_TEXTS)
		{
			sm_textCache.remove(new java.lang.Integer(a_tid));
		}
	}

	/// <summary>
	/// The channel (0 to 15) and volume (0 to 127) ranges are only reported in debug builds. The
	/// value is applied only with music and a MIDI control, and it is stored, which needs the array
	/// that resetDynamicSoundSettings allocates when channel control is enabled.
	/// </summary>
	public static void setChannelVolume( int channel, int volume )
	{
		if(Statics.DEBUG)
		{
			if( channel < 0 || channel > 15 )
			{
				Debugger.verbose( "ERROR: getChannelVolume(): parameter channel out of range" );
			}
		}

		if(Statics.DEBUG)
		{
			if( volume < 0 || volume > CHANNEL_VOLUME_MAX )
			{
				Debugger.verbose( "ERROR: setChannelVolume(): parameter volume out of range" );
			}
		}

		if(sm_currentMusic != null && smMIDIController != null)
		{
			smMIDIController.setChannelVolume( channel, volume );
			sm_current_midi_channels_volume[channel] = volume;
		}
	}

	public override void pointerPressed(int x, int y)
	{
		try 
		{
			// The key-press toolkit event comes first, so a touch ends post-pause sound skipping
			// even while the ratio warning blocks the rest.
			Toolkit.toolkitEventOccurred(Toolkit.TOOLKIT_EVENT_KEY_PRESSED);


			if(Statics.LANDSCAPE_MODE_NOT_SUPPORTED || Statics.PORTRAIT_MODE_NOT_SUPPORTED)
			{
				if(sm_screenRatioNotSupported)
				{
					return;
				}
			}

			// Keypad grid columns from left to right: left soft key, ACTION and ACTION_2; up-left,
			// left and down-left; up, ACTION and down; up-right, right and down-right; right soft
			// key, ACTION_4 and ACTION_3. With icons 48 wide and 40 high and the band at 300, selY
			// is 340, and a touch at (120, 350) falls in the third column, middle row, and sends
			// KEY_ACTION. Bounds are strict, so a touch exactly on a cell edge fires nothing.
			if(Statics.USE_VIRTUAL_KEYPAD && y > getScreenHeight() + sm_softkeyAreaHeight)
			{
				int selY = getScreenHeight() + sm_softkeyAreaHeight + VIRTUAL_KEY_ICON_HEIGHT;
				if(x < VIRTUAL_KEY_ICON_WIDTH && y < selY)
				{
					// Soft key cells go through keyPressed with the device soft key code, so the
					// same soft key mapping and buffering apply.
					keyPressed(Statics.KEY_CODE_LEFT_SOFTKEY);
				}
				else if(x < VIRTUAL_KEY_ICON_WIDTH && y > selY && y < selY + VIRTUAL_KEY_ICON_HEIGHT)
				{
					keyPressed(KEY_ACTION);
				}
				else if(x < VIRTUAL_KEY_ICON_WIDTH && y > selY + VIRTUAL_KEY_ICON_HEIGHT)
				{
					keyPressed(KEY_ACTION_2);
				}
				else if(x > VIRTUAL_KEY_ICON_WIDTH && x < 2 * VIRTUAL_KEY_ICON_WIDTH && y < selY)
				{
					keyPressed(KEY_UP_LEFT);
				}
				else if(x > VIRTUAL_KEY_ICON_WIDTH && x < 2 * VIRTUAL_KEY_ICON_WIDTH && y > selY && y < selY + VIRTUAL_KEY_ICON_HEIGHT)
				{
					keyPressed(KEY_LEFT);
				}
				else if(x > VIRTUAL_KEY_ICON_WIDTH && x < 2 * VIRTUAL_KEY_ICON_WIDTH && y > selY + VIRTUAL_KEY_ICON_HEIGHT)
				{
					keyPressed(KEY_DOWN_LEFT);
				}
				else if(x > 2 * VIRTUAL_KEY_ICON_WIDTH && x < 3 * VIRTUAL_KEY_ICON_WIDTH && y < selY)
				{
					keyPressed(KEY_UP);
				}
				else if(x > 2 * VIRTUAL_KEY_ICON_WIDTH && x < 3 * VIRTUAL_KEY_ICON_WIDTH && y > selY && y < selY + VIRTUAL_KEY_ICON_HEIGHT)
				{
					keyPressed(KEY_ACTION);
				}
				else if(x > 2 * VIRTUAL_KEY_ICON_WIDTH && x < 3 * VIRTUAL_KEY_ICON_WIDTH && y > selY + VIRTUAL_KEY_ICON_HEIGHT)
				{
					keyPressed(KEY_DOWN);
				}
				else if(x > 3 * VIRTUAL_KEY_ICON_WIDTH && x < 4 * VIRTUAL_KEY_ICON_WIDTH && y < selY)
				{
					keyPressed(KEY_UP_RIGHT);
				}
				else if(x > 3 * VIRTUAL_KEY_ICON_WIDTH && x < 4 * VIRTUAL_KEY_ICON_WIDTH && y > selY && y < selY + VIRTUAL_KEY_ICON_HEIGHT)
				{
					keyPressed(KEY_RIGHT);
				}
				else if(x > 3 * VIRTUAL_KEY_ICON_WIDTH && x < 4 * VIRTUAL_KEY_ICON_WIDTH && y > selY + VIRTUAL_KEY_ICON_HEIGHT)
				{
					keyPressed(KEY_DOWN_RIGHT);
				}

				if(x > 4 * VIRTUAL_KEY_ICON_WIDTH && y < selY)
				{
					keyPressed(Statics.KEY_CODE_RIGHT_SOFTKEY);
				}
				else if(x > 4 * VIRTUAL_KEY_ICON_WIDTH && y > selY && y < selY + VIRTUAL_KEY_ICON_HEIGHT)
				{
					keyPressed(KEY_ACTION_4);
				}
				else if(x > 4 * VIRTUAL_KEY_ICON_WIDTH && y > selY + VIRTUAL_KEY_ICON_HEIGHT)
				{
					keyPressed(KEY_ACTION_3);
				}
			}
			else
			{
				// Without the keypad, a touch below the game area hits the soft key strip, split
				// at half the game width; with a width of 240, x = 100 picks the left key. An
				// empty side sends nothing.
				if(y > getScreenHeight())
				{
					bool leftSoftkey = (x < getScreenWidth() / 2);
					if(sm_leftSoftKey != NO_SOFT_KEY && leftSoftkey)
					{
						sm_listener.keyEventOccurred(sm_leftSoftKey, EVENT_SOFT_KEY_PRESSED);
					}
					else if(sm_rightSoftKey != NO_SOFT_KEY && !leftSoftkey)
					{
						sm_listener.keyEventOccurred(sm_rightSoftKey, EVENT_SOFT_KEY_PRESSED);
					}
				}
				else
				{
					sm_listener.pointerEventOccurred(x, y, EVENT_POINTER_PRESSED);
				}
			}
		}
		catch (java.lang.Exception e)
		{
			Debugger.exceptionCaught(e, "MIDP2TouchScreenCanvas::pointerPressed()");
		}
	}

	#region Sounds
	/// <summary>
	/// Zeroing the stamp keeps duration looping from restarting paused music.
	/// STOP_SOUND_INSTEAD_OF_PAUSE_SOUND ends the player through stopMidi, which may close it, and
	/// resumeMusic then rebuilds it; otherwise stop() keeps the playback position.
	/// </summary>
	public static void pauseMusic()
	{
		if(Statics.USE_SOUND_DURATION_FOR_LOOPING)
		{
			sm_soundTimeStamp = 0L;
		}

		if(sm_currentMusic != null)
		{
			if(Statics.STOP_SOUND_INSTEAD_OF_PAUSE_SOUND)
			{
				stopMidi(sm_currentMusic);
			}
			else
			{
				try
				{
					sm_currentMusic.stop();
				}
				catch (java.lang.Exception except)
				{
					if (Debugger.DEBUG_TOOLKIT)
					{
						Debugger.exceptionCaught(except, "MMAPISounds.pauseMusic() - catch all");
					}
				}
			}
		}
	}

	/// <summary>
	/// Only the flag is stored; forceBacklightOn reads it.
	/// </summary>
	public static void setBacklightControlEnabled( bool a_enabled )
	{
		sm_backlightEnabled = a_enabled;
	}

	/// <summary>
	/// Builds the player ahead of time and, with PREFETCH_ON_LOADING, prefetches it, so playMidi
	/// later finds it in the table. If creation fails, nothing is stored and playMidi creates a
	/// player on demand; -1 is ignored.
	/// </summary>
	public static void preloadSound( int a_rid )
	{
		if(PRELOAD_SOUNDS && a_rid != -1)
		{
			try
			{
				javax.microedition.media.Player player = createPlayer(a_rid);
				if(PREFETCH_ON_LOADING)
				{
					player.prefetch();
				}

				sm_sounds.put(new java.lang.Integer(a_rid), player);
			}
			catch ( java.lang.Exception exc )
			{
				if (Debugger.DEBUG_TOOLKIT)
				{
					Debugger.exceptionCaught( exc, "MMAPISound::preloadSound() - unable to load sound with id " + a_rid );
				}
			}	// catch
		}
	}
	#endregion

	public override void keyPressed( int a_keyCode )
	{
		// When buffering, processBufferedKeyEvent reports this event once for each replayed press
		// instead.
		if(!Statics.BUFFER_KEY_AND_APP_EVENTS)
		{
			toolkitEventOccurred(TOOLKIT_EVENT_KEY_PRESSED);
		}

		if(Statics.LANDSCAPE_MODE_NOT_SUPPORTED || Statics.PORTRAIT_MODE_NOT_SUPPORTED)
		{
			if(sm_screenRatioNotSupported)
			{
				return;
			}
		}

		// The held-key list grows by one slot when full, so a sixth simultaneous key turns the
		// 5-slot array into 6 slots.
		sm_lastPressedKeyIndex++;

		if(sm_lastPressedKeyIndex >= sm_lastPressedKeys.Length)
		{
			int[] oldKeys = sm_lastPressedKeys;
			sm_lastPressedKeys = ((int[])java.lang.TransXUtils.allocateArray(typeof(int), new int[]{oldKeys.Length + 1}));
			java.lang.System.arraycopy(oldKeys, 0, sm_lastPressedKeys, 0, oldKeys.Length);
		}

		sm_lastPressedKeys[sm_lastPressedKeyIndex] = a_keyCode;

		if(Statics.BUFFER_KEY_AND_APP_EVENTS)
		{
			// A full buffer drops the press but still raises the flag, so the presses already
			// buffered are replayed.
			if(sm_bufferedPressedKeyIndex < LAST_PRESSED_KEYS_ARRAY_SIZE - 1)
			{
				sm_bufferedPressedKeys[++sm_bufferedPressedKeyIndex] = a_keyCode;
			}
			isKeyPressed = true;
		}
		else
		{
			// Device soft keys are translated to the soft key ID shown on that side, here on press
			// unless SOFTKEY_EVENT_ON_KEY_RELEASED moves this to release.
			if(a_keyCode == Statics.KEY_CODE_LEFT_SOFTKEY)
			{
				if(!Statics.SOFTKEY_EVENT_ON_KEY_RELEASED)
				{
					if(sm_leftSoftKey != NO_SOFT_KEY)
					{
						sm_listener.keyEventOccurred(sm_leftSoftKey, EVENT_SOFT_KEY_PRESSED);
					}
				}
			}
			else if(a_keyCode == Statics.KEY_CODE_RIGHT_SOFTKEY)
			{
				if(!Statics.SOFTKEY_EVENT_ON_KEY_RELEASED)
				{
					if(sm_rightSoftKey != NO_SOFT_KEY)
					{
						sm_listener.keyEventOccurred(sm_rightSoftKey, EVENT_SOFT_KEY_PRESSED);
					}
				}
			}
			else if(Statics.USE_BACK_KEY_FUNCTIONALITY && a_keyCode == Statics.KEYCODE_KEY_BACK)
			{
				int key;

				// The back key fires the back soft key, or else the right key before the left with
				// USE_LEFT_SK_AS_DEFAULT, or the left before the right without it. For example,
				// with no back key, right SK_ID_BACK and left SK_ID_OK, the right key is sent.
				if(Statics.USE_LEFT_SK_AS_DEFAULT)
				{
					key = sm_backSoftKey != NO_SOFT_KEY ? sm_backSoftKey :
						(sm_rightSoftKey != NO_SOFT_KEY ? sm_rightSoftKey :
						 (sm_leftSoftKey != NO_SOFT_KEY ? sm_leftSoftKey : NO_SOFT_KEY));
				}
				else
				{
					key = sm_backSoftKey != NO_SOFT_KEY ? sm_backSoftKey :
						(sm_leftSoftKey != NO_SOFT_KEY ? sm_leftSoftKey :
						 (sm_rightSoftKey != NO_SOFT_KEY ? sm_rightSoftKey : NO_SOFT_KEY));
				}

				if(key != NO_SOFT_KEY)
				{
					sm_listener.keyEventOccurred(key, EVENT_SOFT_KEY_PRESSED);
				}
			}
			else
			{
				sm_listener.keyEventOccurred(a_keyCode, EVENT_KEY_PRESSED);
			}
		}

		// With SKIP_LOOP_AFTER_KEY_EVENT, each key callback asks the MIDlet to skip its loop wait.
		if(Statics.SKIP_LOOP_AFTER_KEY_EVENT)
		{
			WelbeTixMIDlet.skipLoop();
		}
	}

	/// <summary>
	/// Removes the key from the held list in every mode, then buffers the release or dispatches it.
	/// Soft keys fire here only with SOFTKEY_EVENT_ON_KEY_RELEASED, and the back key gets no soft
	/// key handling on release.
	/// </summary>
	public override void keyReleased( int a_keyCode )
	{
		if(Statics.LANDSCAPE_MODE_NOT_SUPPORTED || Statics.PORTRAIT_MODE_NOT_SUPPORTED)
		{
			if(sm_screenRatioNotSupported)
			{
				return;
			}
		}

		// Counts entries equal to the released code, copies each later entry down by the count
		// found so far, and shrinks the index by the total. Held [52, 53, 52] with 52 released:
		// slot 0 takes 53, slot 1 takes 52, the third match ends copying, and the index drops from
		// 2 to 0, leaving [53].
		int invalidatedEventsCount = 0;
		for ( int i = 0; i <= sm_lastPressedKeyIndex; i++ )
		{
			if ( sm_lastPressedKeys[i] == a_keyCode )
			{
				invalidatedEventsCount++;
			}

			if ( i + invalidatedEventsCount <= sm_lastPressedKeyIndex )
			{
				sm_lastPressedKeys[i] = sm_lastPressedKeys[i + invalidatedEventsCount];
			}
		}
		sm_lastPressedKeyIndex -= invalidatedEventsCount;

		if(Statics.BUFFER_KEY_AND_APP_EVENTS)
		{
			if(sm_bufferedReleasedKeyIndex < LAST_RELEASED_KEYS_ARRAY_SIZE - 1)
			{
				sm_bufferedReleasedKeys[++sm_bufferedReleasedKeyIndex] = a_keyCode;
			}
			isKeyReleased = true;
		}
		else
		{
			if (a_keyCode == Statics.KEY_CODE_LEFT_SOFTKEY)
			{
				if(Statics.SOFTKEY_EVENT_ON_KEY_RELEASED)
				{
					if(sm_leftSoftKey != NO_SOFT_KEY)
					{
						sm_listener.keyEventOccurred(sm_leftSoftKey, EVENT_SOFT_KEY_PRESSED);
					}
				}
			}
			else if(a_keyCode == Statics.KEY_CODE_RIGHT_SOFTKEY)
			{
				if(Statics.SOFTKEY_EVENT_ON_KEY_RELEASED)
				{
					if(sm_rightSoftKey != NO_SOFT_KEY)
					{
						sm_listener.keyEventOccurred(sm_rightSoftKey, EVENT_SOFT_KEY_PRESSED);
					}
				}
			}
			else
			{
				sm_listener.keyEventOccurred(a_keyCode, EVENT_KEY_RELEASED);
			}
		}

		if(Statics.SKIP_LOOP_AFTER_KEY_EVENT)
		{
			WelbeTixMIDlet.skipLoop();
		}
	}

	/// <summary>
	/// Clears only the parts chosen by the bit flags. The resource cache is kept whenever the
	/// device flags forbid freeing images or leaking streams.
	/// </summary>
	public static void freeHeap( int whatToClear )
	{
		if(!DISABLE_FREE_IMAGE_RESOURCES && !RESOURCE_STREAM_MEMORY_LEAK)
		{
			if(USE_RESOURCE_CACHING || USE_IMAGE_CACHING)
			{
				if((whatToClear & FREE_RESOURCE_CACHE) != 0)
				{
					sm_resourceCache.clear();
				}
			}
		}

		if(!CACHE_ALL_TEXTS && USE_TEXT_CACHING)
		{
			if((whatToClear & FREE_TEXT_CACHE) != 0)
			{
				sm_textCache.clear();
			}
		}

		if((whatToClear & FREE_RESOURCE_FILES) != 0)
		{
			sm_loadedFileName = null;
			sm_loadedFileData = null;
		}
	}
	#region Sounds
	/// <summary>
	/// Unlike pauseMusic, this forgets the music: the player and its ID are cleared and the rate
	/// returns to normal, so resumeMusic afterwards has nothing to resume.
	/// </summary>
	public static void stopMusic()
	{
		if(Statics.USE_SOUND_DURATION_FOR_LOOPING)
		{
			sm_soundTimeStamp = 0L;
		}
		stopMidi(sm_currentMusic);
		sm_currentMusicRID = -1;
		sm_currentMusic = null;
		sm_current_rate = MIDI_RATE_NORMAL;
	}

	public static int getCurrentRate()
	{
		return sm_current_rate;
	}
	#endregion

	/// <summary>
	/// Pauses the app when the canvas is hidden, unless setVisible(false) announced the switch.
	/// Errors from the listener are caught so the platform callback completes.
	/// </summary>
	public override void hideNotify()
	{
		if (Debugger.DEBUG_TOOLKIT)
		{
			Debugger.verbose( "HideNotify" );
		}
		if(!Statics.DISABLE_HIDE_NOTIFY_PAUSE)
		{
			try
			{
				if(!sm_settingAnotherDisplayable)
				{
					sm_listener.pauseApp();
				}
			}
			catch(java.lang.Throwable exc)
			{
				if(Debugger.DEBUG_TOOLKIT)
				{
					Debugger.exceptionCaught(exc, "MIDP2Canvas::hideNotify() catch-all");
				}
			}
		}
	}

	/// <summary>
	/// Returns the bytes after applying any language remap, then the cache, then a standalone file
	/// or a packed file; whatever is read is cached when caching is on. -1 returns null.
	/// </summary>
	public static sbyte[] getResourceBytes( int a_rid )
	{
		sbyte[] b = null;

		if(a_rid != -1)
		{
			// The mapping key is the language code followed by the decimal ID, as initialize
			// writes it; "de" and 131077 give "de131077". A mapped value of -1 means the resource
			// does not exist in this language, and null is returned.
			if(USE_LOCALIZED_RESOURCES && sm_localizedResourceMapping != null)
			{
				java.lang.Integer i = ((java.lang.Integer) sm_localizedResourceMapping.get(getSelectedLanguageCode() + (String)a_rid));

				if(i != null)
				{
					a_rid = i.intValue();

					if(a_rid == -1)
					{
						return null;
					}
				}
			}

			if(USE_RESOURCE_CACHING)
			{
				b = (sbyte[]) sm_resourceCache.get(new java.lang.Integer(a_rid));
			}

			if(!USE_RESOURCE_CACHING || b == null)
			{
				// Splits the ID; 0x00030007 is entry 7 of file 3, read from the packed file "r3".
				int fileID = java.lang.TransXUtils.unsignedShiftRight(a_rid, 16);
				int resourceIndex = (a_rid & MASK_RESOURCE_INDEX);

				String fileName = null;

				// File ID 0 with USE_UNPACKED_RESOURCES reads a standalone file named by the entry
				// index, for example "7", one byte at a time until end of stream.
				if(ResourceIDsVars.USE_UNPACKED_RESOURCES && fileID == 0)
				{
					fileName = "" + resourceIndex;

					try
					{
						java.io.InputStream fileInput = sm_instance.getClass().getResourceAsStream(fileName);
						java.io.ByteArrayOutputStream bytesOutput = new java.io.ByteArrayOutputStream();

						int data = fileInput.read();
						while(data != -1)
						{
							bytesOutput.write(data);
							data = fileInput.read();
						}
						
						fileInput.close();

						b = bytesOutput.toByteArray();
						bytesOutput.close();
					}
					catch(java.io.IOException exc)
					{
						if (Debugger.DEBUG_TOOLKIT)
						{
							Debugger.exceptionCaught(exc, "Toolkit::getResourceBytes - Error reading unpacked resource from file " + fileName + ".");
						}
					}
				}
				else
				{
					// The packed file replaces whatever occupied the single slot, and the entry is
					// copied out of it.
					fileName = RESOURCE_PACK_FILE_NAME + fileID;
					loadFile(fileName);

					b = getResourceBytesFromLoadedFile(resourceIndex);
				}

				if(USE_RESOURCE_CACHING)
				{
					sm_resourceCache.put(new java.lang.Integer(a_rid), b);
				}
			}
		}

		return b;
	}

	/// <summary>
	/// Paints a white screen with the flip-device text centered in black, in the soft key font. The
	/// text is wrapped on first need with a margin of one eighth of the width; anchor 20 is TOP |
	/// LEFT.
	/// </summary>
	private static void drawScreenRatioNotSupportedWarningScreen(javax.microedition.lcdui.Graphics g)
	{
		g.setColor(0xFFFFFF);
		g.fillRect(0, 0, sm_instance.getWidth(), sm_instance.getHeight());

		g.setColor(0x000000);

		g.setFont(sm_softKeyFont);

		if(sm_screenRatioNotSupportedText == null)
		{
			sm_screenRatioNotSupportedText = splitText(replaceParameters(getText(TextIDsVars.SCREEN_RATIO_NOT_SUPPORTED), new String[]{getText(TextIDsVars.FLIP_YOUR_DEVICE)}), sm_screenWidth - (sm_screenWidth / 8), sm_softKeyFont);
		}

		// The text block is centered vertically: 3 lines of 15 px on a 320 px canvas start at 160
		// − 22 = 138.
		int y = sm_instance.getHeight() / 2 - ((sm_screenRatioNotSupportedText.Length) * sm_softKeyFont.getHeight()) / 2;

		for(int i=0; i<sm_screenRatioNotSupportedText.Length; i++)
		{
			int x = sm_instance.getWidth() / 2 - sm_softKeyFont.stringWidth(sm_screenRatioNotSupportedText[i]) / 2;
			g.drawString(sm_screenRatioNotSupportedText[i], x, y, 20);

			y += sm_softKeyFont.getHeight();
		}
	}

	/// <summary>
	/// Routes app-level events to key and sound housekeeping. Each block tests the event code
	/// itself, so one event can trigger several blocks.
	/// </summary>
	public static void toolkitEventOccurred(int event2)
	{
		if (event2 == TOOLKIT_EVENT_PAUSE)
		{
			// On pause, each held key gets a release event, so the listener does not keep a key
			// pressed across the pause.
			for (int i = 0; i <= sm_lastPressedKeyIndex; i++)
			{
				sm_listener.keyEventOccurred(sm_lastPressedKeys[i], EVENT_KEY_RELEASED);
			}
			sm_lastPressedKeyIndex = -1;
		}

		if(Statics.USE_SOUND_DURATION_FOR_LOOPING)
		{
			if(event2 == TOOLKIT_EVENT_PAUSE)
			{
				sm_soundTimeStamp = 0L;
			}

			// On each logic update, endless music whose elapsed time exceeds the length from
			// getSoundLength is rebuilt, its settings are re-applied and the stamp is restarted.
			if(event2 == TOOLKIT_EVENT_UPDATE_LOGIC)
			{
				if(sm_soundTimeStamp != 0L && java.lang.System.currentTimeMillis() - sm_soundTimeStamp > getSoundLength(sm_currentMusicRID))
				{
					stopMidi(sm_currentMusic);
					sm_currentMusic = playMidi(sm_currentMusicRID, sm_musicLoopsLeft, sm_musicVolume);
					setDynamicSoundSettings();
					sm_soundTimeStamp = java.lang.System.currentTimeMillis();
				}
			}
		}

		if(Statics.SKIP_SOUNDS_AFTER_PAUSE_UNTIL_KEY_PRESS)
		{
			if(event2 == TOOLKIT_EVENT_PAUSE)
			{
				sm_skipSounds = true;
			}

			if(event2 == TOOLKIT_EVENT_KEY_PRESSED)
			{
				sm_skipSounds = false;
			}
		}

		// With CALL_GET_DURATION_WHILE_PLAYING_MUSIC, each logic update reads the media time of
		// the open music player.
		if(Statics.CALL_GET_DURATION_WHILE_PLAYING_MUSIC)
		{
			if(event2 == TOOLKIT_EVENT_UPDATE_LOGIC)
			{
				if(sm_currentMusic != null)
				{
					if(sm_currentMusic.getState() != javax.microedition.media.PlayerVars.CLOSED)
					{
						sm_currentMusic.getMediaTime();
					}
				}
			}
		}
	}

	/// <summary>
	/// Uses one slot: asking for the loaded name returns true without I/O. Any other name clears
	/// the slot first, so a failed read leaves nothing loaded and returns false.
	/// </summary>
	public static bool loadFile( String fileName )
	{
		bool succeed = false;

		if(fileName.equals(sm_loadedFileName))
		{
			succeed = true;
		}
		else
		{
			if(Statics.USE_MANUAL_PAUSE)
			{
				WelbeTixMIDlet.skipManualPause();
			}

			if(Statics.USE_TIMER_FOR_LICENSE_MANAGER)
			{
				WelbeTixMIDlet.skipTimer();
			}

			sm_loadedFileName = null;
			sm_loadedFileData = null;

			try
			{
				switch(sm_dataSource)
				{
					case SOURCE_FILESYSTEM:
						// The first 4 bytes go into a 4-byte buffer so that getResourceInt(0) can
						// parse the total length. A full-length buffer then takes the rest from
						// offset 4, which keeps table offsets equal to positions in the whole
						// file; bytes 0 to 3 of the new buffer remain zero.
						sm_loadedFileData = ((sbyte[])java.lang.TransXUtils.allocateArray(typeof(sbyte), new int[]{OFFSET_RESOURCES_NUMBER}));
						java.io.InputStream fileStream = sm_instance.getClass().getResourceAsStream(fileName);

						if(fileStream != null)
						{
							fileStream.read(sm_loadedFileData, 0, OFFSET_RESOURCES_NUMBER);
							int fileLen = getResourceInt(0);

							int offset = OFFSET_RESOURCES_NUMBER;

							sm_loadedFileData = ((sbyte[])java.lang.TransXUtils.allocateArray(typeof(sbyte), new int[]{fileLen}));

							// read() may return fewer bytes than asked for, so reading continues
							// until the buffer is full.
							while(offset < fileLen)
							{
								offset += fileStream.read(sm_loadedFileData, offset, fileLen - offset);
							}

							fileStream.close();
							sm_loadedFileName = fileName;
							succeed = true;
						}
					break;

					case SOURCE_RECORDSTORE:
						break;

					case SOURCE_URL:
						break;
				}
			}
			catch(java.lang.Exception exc)
			{
				if (Debugger.DEBUG_TOOLKIT)
				{
					Debugger.exceptionCaught(exc, "Toolkit::loadFile()");
				}
			}
		}

		return succeed;
	}

	/// <summary>
	/// Soft keys never produce repeat events; other keys are buffered with the same five-slot rule
	/// or forwarded as EVENT_KEY_REPEATED.
	/// </summary>
	public override void keyRepeated(int a_keyCode)
	{
		if(Statics.LANDSCAPE_MODE_NOT_SUPPORTED || Statics.PORTRAIT_MODE_NOT_SUPPORTED)
		{
			if(sm_screenRatioNotSupported)
			{
				return;
			}
		}
		
		if(a_keyCode != Statics.KEY_CODE_LEFT_SOFTKEY && a_keyCode != Statics.KEY_CODE_RIGHT_SOFTKEY)
		{
			if(Statics.BUFFER_KEY_AND_APP_EVENTS)
			{
				if(sm_bufferedRepeatedKeyIndex < LAST_REPEATED_KEYS_ARRAY_SIZE - 1)
				{
					sm_bufferedRepeatedKeys[++sm_bufferedRepeatedKeyIndex] = a_keyCode;
				}
				isKeyRepeated = true;
			}
			else
			{
				sm_listener.keyEventOccurred(a_keyCode, EVENT_KEY_REPEATED);
			}
		}

		if(Statics.SKIP_LOOP_AFTER_KEY_EVENT)
		{
			WelbeTixMIDlet.skipLoop();
		}
	}

	/// <summary>
	/// Drops one cached resource or image, unless the device flags require the cache to be kept.
	/// </summary>
	public static void freeResource(int a_rid)
	{
		if(!DISABLE_FREE_IMAGE_RESOURCES && !RESOURCE_STREAM_MEMORY_LEAK)
		{
			if(USE_RESOURCE_CACHING || USE_IMAGE_CACHING)
			{
				sm_resourceCache.remove( new java.lang.Integer(a_rid) );
			}
		}
	}

	public static void setSoftKeyLabel(int a_skId, String a_labelText)
	{
		// The pool copy is replaced first, so a later setSoftKey shows the new text; a key already
		// on screen is updated directly and the strip is flagged for redraw.
		sm_softKeyPool.put( new java.lang.Integer(SOFTKEY_POOL_LABEL << SOFTKEY_POOL_SHIFT | a_skId), a_labelText);

		if(sm_leftSoftKey == a_skId)
		{
			sm_leftSoftKeyLabel = a_labelText;
			sm_redrawSoftKeyLabels = true;
		}

		if(sm_rightSoftKey == a_skId)
		{
			sm_rightSoftKeyLabel = a_labelText;
			sm_redrawSoftKeyLabels = true;
		}
	}

	/// <summary>
	/// Expects the ID to have been created with createSoftKey, since the stored type is unboxed
	/// directly.
	/// </summary>
	public static int getSoftKeyType( int a_skId )
	{
		if (Debugger.DEBUG_TOOLKIT)
		{
			if ( sm_softKeyPool.get( new java.lang.Integer(SOFTKEY_POOL_TYPE << SOFTKEY_POOL_SHIFT | a_skId) ) == null )
			{
				Debugger.verbose( "MIDP2Canvas::getSoftKeyType() Illegal soft key ID " + a_skId );
			}
		}

		return ((java.lang.Integer) sm_softKeyPool.get( new java.lang.Integer(SOFTKEY_POOL_TYPE << SOFTKEY_POOL_SHIFT | a_skId) )).intValue();
	}

	/// <summary>
	/// Re-applies settings to a new or restarted player, but only those that differ from their
	/// defaults: changed channels, a master volume below 100 and the rate.
	/// </summary>
	private static void setDynamicSoundSettings()
	{
		if(USE_INGAME_CHANNEL_VOLUME_CONTROL && smMIDIController != null)
		{
			for( int i = 0; i < sm_current_midi_channels_volume.Length; i++ )
			{
				if( sm_current_midi_channels_volume[i] != CHANNEL_VOLUME_ORIGINAL )
				{
					setChannelVolume( i, sm_current_midi_channels_volume[i] );
				}
			}
		}

		if(USE_INGAME_MASTER_VOLUME_CONTROL)
		{
			if(sm_current_master_volume != MASTER_VOLUME_MAX)
			{
				setMasterVolume( sm_current_master_volume );
			}
		}

		if(USE_INGAME_RATE_CONTROL)
		{
			setRate( sm_current_rate );
		}
	}

	/// <summary>
	/// With simultaneous effects, every player started since the last stop is stopped and the list
	/// is emptied; otherwise only the last effect is stopped.
	/// </summary>
	public static void stopSoundEffect()
	{
		if(Statics.PLAY_SIMULTANEOUS_SOUND_EFFECTS)
		{
			for(int i=0; i<sm_soundEffets.size(); i++)
			{
				javax.microedition.media.Player effect = ((javax.microedition.media.Player) sm_soundEffets.elementAt(i));
				stopMidi(effect);
				effect = null;
			}

			if(sm_soundEffets.size() > 0)
			{
				sm_soundEffets.removeAllElements();
			}
		}
		else
		{
			stopMidi(sm_currentSoundEffect);
		}
		sm_currentSoundEffect = null;
	}

	/// <summary>
	/// Returns the stored master volume while music is loaded, and 0 otherwise.
	/// </summary>
	public static int getMasterVolume()
	{
		if(sm_currentMusic != null)
		{
			return sm_current_master_volume;
		}

		if(Statics.DEBUG)
		{
			Debugger.verbose("ERROR: getMasterVolume(): no current player or volume controller could not be fetched");
		}

		return MASTER_VOLUME_MIN;
	}

	/// <summary>
	/// Showing the canvas marks the next showNotify to be swallowed and makes it current. Hiding it
	/// only marks the coming hideNotify as expected; the caller sets the other displayable.
	/// </summary>
	public static void setVisible(bool a_visible)
	{
		sm_instance.setFullScreenMode(a_visible);

		if(a_visible)
		{
			sm_settingAnotherDisplayable = false;
			sm_settingAsCurrent = true;
			WelbeTixMIDlet.setCurrent(sm_instance);
		}
		else
		{
			sm_settingAnotherDisplayable = true;
		}
	}

	/// <summary>
	/// Clears both visible soft keys, and the back key when back-key handling is on; pool entries
	/// stay, so setSoftKey can show them again.
	/// </summary>
	public static void removeAllSoftKeys()
	{
		sm_leftSoftKey = NO_SOFT_KEY;
		sm_leftSoftKeyLabel = null;
		sm_rightSoftKey = NO_SOFT_KEY;
		sm_rightSoftKeyLabel = null;

		if(Statics.USE_BACK_KEY_FUNCTIONALITY)
		{
			sm_backSoftKey = NO_SOFT_KEY;
		}

		sm_redrawSoftKeyLabels = true;
	}

	/// <summary>
	/// Wraps the bytes from getResourceBytes in a stream; -1 returns null.
	/// </summary>
	public static java.io.DataInputStream getResourceStream(int a_rid)
	{
		if(a_rid != -1)
		{
			return new java.io.DataInputStream(new java.io.ByteArrayInputStream(getResourceBytes(a_rid)));
		}

		return null;
	}

	/// <summary>
	/// Queried each time, because the music player changes on every playMusic.
	/// </summary>
	private static void fetchRateController()
	{
		if(sm_currentMusic != null)
		{
			smRateController = (javax.microedition.media.control.RateControl) sm_currentMusic.getControl("RateControl");
		}
		else
		{
			smRateController = null;
		}
	}

	/// <summary>
	/// Uses the same tests as doRepaint. If landscape is unsupported, width × 100 / height above
	/// 110 fails: 320×240 gives 133 and fails, while 240×240 gives 100 and passes. If portrait is
	/// unsupported, any width below the height fails.
	/// </summary>
	public static bool screenRatioUnsupported()
	{
		int tmpWidth = sm_instance.getWidth();
		int tmpHeight = sm_instance.getHeight();
		if(Statics.LANDSCAPE_MODE_NOT_SUPPORTED)
		{
			if(tmpWidth * 100 / tmpHeight > 110)
			{
				return true;
			}
			return false;
		}

		if(Statics.PORTRAIT_MODE_NOT_SUPPORTED)
		{
			if(tmpWidth < tmpHeight)
			{
				return true;
			}
			return false;
		}

		return false;
	}

	/// <summary>
	/// Turns light 0 to level 100 through DeviceControl.setLights, unless disabled with
	/// setBacklightControlEnabled(false).
	/// </summary>
	public static void forceBacklightOn()
	{
		if( sm_backlightEnabled )
		{
			com.nokia.mid.ui.DeviceControl.setLights(BACKLIGHT_NUMBER, LEVEL_ON);
		}
	}

	/// <summary>
	/// Only takes effect when ENABLE_SETTING_RECORD_STORE_READ_ONLY is set.
	/// </summary>
	public static void enableWritingToRecordStore( bool a_enabled )
	{
		sm_readOnly = !a_enabled;
	}

	/// <summary>
	/// Reads record 1, the only record writeRecord creates in a fresh store. Any failure, including
	/// a missing store, returns null.
	/// </summary>
	public static sbyte[] readRecord(String a_recordStore)
	{
		if (Statics.USE_MANUAL_PAUSE)
		{
			WelbeTixMIDlet.skipManualPause();
		}

		if (Statics.USE_TIMER_FOR_LICENSE_MANAGER)
		{
			WelbeTixMIDlet.skipTimer();
		}

		sbyte[] data = null;
		try
		{
			javax.microedition.rms.RecordStore RS = javax.microedition.rms.RecordStore.openRecordStore(a_recordStore, false);
			data = RS.getRecord(1);
			RS.closeRecordStore();
		}
		catch(java.lang.Exception)
		{
			// Ignore
		}

		return data;
	}

	/// <summary>
	/// Each row holds [display name, real name]; null in single-language builds.
	/// </summary>
	public static String[][] getLanguageDescriptions()
	{
		return (TextIDsVars.MULTI_LANGUAGE_BUILD ? sm_languageName : null);
	}

	/// <summary>
	/// Stores text ID, resolved label and type. The label is resolved now, so a later language
	/// change shows the old text until createSoftKey or setSoftKeyLabel runs again.
	/// </summary>
	public static void createSoftKey(int a_skId, int a_labelTID, javax.microedition.lcdui.Image a_labelIcon, int a_type)
	{
		if (Debugger.DEBUG_TOOLKIT)
		{
			if ( sm_softKeyPool.containsKey( new java.lang.Integer(SOFTKEY_POOL_TID << SOFTKEY_POOL_SHIFT | a_skId) ) )
			{
				Debugger.verbose( "MIDP2Canvas::createSoftKey() Trying to replace existing soft key." );
			}

			if ( a_labelTID == TextIDsVars.UNDEFINED_INT )
			{
				Debugger.verbose( "MIDP2Canvas::createSoftKey() Trying to create soft key without label text." );
			}
		}

		sm_softKeyPool.put( new java.lang.Integer(SOFTKEY_POOL_TID << SOFTKEY_POOL_SHIFT | a_skId), new java.lang.Integer(a_labelTID));
		sm_softKeyPool.put( new java.lang.Integer(SOFTKEY_POOL_LABEL << SOFTKEY_POOL_SHIFT | a_skId), Toolkit.getText( a_labelTID));
		sm_softKeyPool.put( new java.lang.Integer(SOFTKEY_POOL_TYPE << SOFTKEY_POOL_SHIFT | a_skId), new java.lang.Integer(a_type));
	}

	/// <summary>
	/// Closes every preloaded player, ignoring close errors, and empties the table.
	/// </summary>
	public static void releaseAllSounds()
	{
		if(PRELOAD_SOUNDS)
		{
			java.util.Enumeration en = sm_sounds.elements();
			while(en.hasMoreElements())
			{
				try
				{
					((javax.microedition.media.Player)en.nextElement()).close();
				}
				catch (java.lang.Exception)
				{
				}
			}
			sm_sounds.clear();
		}
	}

	/// <summary>
	/// Slices one entry out of the loaded file; its size is the gap to the next table offset, or to
	/// the file end for the last entry. With 3 entries at 20, 50 and 90 in a 120-byte file, entry 1
	/// is 40 bytes and entry 2 is 30.
	/// </summary>
	private static sbyte[] getResourceBytesFromLoadedFile(int a_resourceIndex)
	{
		sbyte[] b = null;

		int fileLen = sm_loadedFileData.Length;
		int resourcesCount = getResourceInt(OFFSET_RESOURCES_NUMBER);

		int resourceOffset = getResourceInt(OFFSET_TABLE + a_resourceIndex * 4);

		int resourceSize = 0;

		if(a_resourceIndex == resourcesCount - 1)
		{
			resourceSize = fileLen - resourceOffset;
		}
		else
		{
			resourceSize = getResourceInt(OFFSET_TABLE + a_resourceIndex * 4 + 4) - resourceOffset;
		}

		b = ((sbyte[])java.lang.TransXUtils.allocateArray(typeof(sbyte), new int[]{resourceSize}));
		java.lang.System.arraycopy(sm_loadedFileData, resourceOffset, b, 0, resourceSize);

		return b;
	}

	/// <summary>
	/// Only stores the value; a playing track keeps its level until the next playMidi.
	/// </summary>
	public static void setMusicVolume( int a_volume )
	{
		if (Debugger.DEBUG_TOOLKIT)
		{
			if ( a_volume < 0 || a_volume > 5 )
			{
				Debugger.verbose( "MMAPISound.setMusicVolume() - illegal volume " + a_volume );
			}
		}
		sm_musicVolume = a_volume;
	}

	/// <summary>
	/// Draws only inside doRepaint's gated window and only when drawing does not go through the
	/// GameCanvas buffer directly. The ratio warning replaces the frame when active.
	/// </summary>
	public override void paint(javax.microedition.lcdui.Graphics a_graphics)
	{
		if(!Statics.USE_DOUBLE_BUFFERING || Statics.USE_LETTER_BOX)
		{
			if(sm_okToPaint == true)
			{
				if(Statics.LANDSCAPE_MODE_NOT_SUPPORTED || Statics.PORTRAIT_MODE_NOT_SUPPORTED)
				{
					if(sm_screenRatioNotSupported)
					{
						drawScreenRatioNotSupportedWarningScreen(a_graphics);
						return;
					}
				}

				if(Statics.USE_LETTER_BOX)
				{
					if(sm_buffer == null)
					{
						// Under letterbox, getScreenHeight is 320, so the frame is 240×320.
						sm_buffer = javax.microedition.lcdui.Image.createImage(240, getScreenHeight());
					}

					javax.microedition.lcdui.Graphics g = sm_buffer.getGraphics();

					sm_listener.doDraw(g);

					// Center letterboxed image
					if(sm_letterboxImage == null)
					{
						// The border layout is computed once, on the first letterboxed paint. On a
						// 360×640 canvas, the 320 spare rows split into 160 top and 160 bottom and
						// the 120 spare columns into 60 left and 60 right, so the frame sits at
						// (60, 160); an odd gap of 321 gives 160 above and 161 below.
						sm_screenX = 0;
						sm_screenY = 0;

						this.sm_letterboxImage = ((javax.microedition.lcdui.Image[])java.lang.TransXUtils.allocateArray(typeof(javax.microedition.lcdui.Image), new int[]{4}));

						// Split to two
						int heightDifference = this.getHeight() - getScreenHeight();
						int heightDifference2 = heightDifference;
						int heightDifference3 = 0;
						heightDifference2 = heightDifference >> 1;
						heightDifference3 = heightDifference - heightDifference2;

						if(heightDifference > 0)
						{
							sm_screenY = heightDifference2;
							sm_letterboxImage[0] = javax.microedition.lcdui.Image.createImage(this.getWidth(), heightDifference2);
							sm_letterboxImage[1] = javax.microedition.lcdui.Image.createImage(this.getWidth(), heightDifference3);
						}

						// Split to two
						int widthDifference = this.getWidth() - 240;
						int widthDifference2 = widthDifference;
						int widthDifference3 = 0;
						widthDifference2 = widthDifference >> 1;
						widthDifference3 = widthDifference - widthDifference2;

						if(widthDifference > 0)
						{
							sm_screenX = widthDifference2;
							sm_letterboxImage[2] = javax.microedition.lcdui.Image.createImage(widthDifference2, getScreenHeight());
							sm_letterboxImage[3] = javax.microedition.lcdui.Image.createImage(widthDifference3, getScreenHeight());
						}
					}

					// The clip is reset to the whole canvas before drawing the frame and bars; the
					// top bar, slot 0, keeps position (0, 0).
					a_graphics.setClip(0, 0, sm_instance.getWidth(), sm_instance.getHeight());
					a_graphics.drawImage(sm_buffer, sm_screenX, sm_screenY, javax.microedition.lcdui.Graphics.TOP | javax.microedition.lcdui.Graphics.LEFT);
					for(int i=0; i<sm_letterboxImage.Length; i++)
					{
						if(sm_letterboxImage[i] != null)
						{
							// The listener repaints each bar every frame through its own graphics,
							// with the slot index telling it which side it is.
							sm_listener.drawLetterBox(sm_letterboxImage[i].getGraphics(), sm_letterboxImage[i].getWidth(), sm_letterboxImage[i].getHeight(), i);

							int tmpX = 0;
							int tmpY = 0;

							if (i == 1) // Bottom
							{
								tmpY = this.getHeight() - sm_letterboxImage[i].getHeight();
							}
							else if (i == 2) // Left
							{
								tmpY = sm_screenY;
							}
							else if (i == 3) // Right
							{
								tmpX = this.getWidth() - sm_letterboxImage[i].getWidth();
								tmpY = sm_screenY;
							}

							a_graphics.drawImage(sm_letterboxImage[i], tmpX, tmpY, javax.microedition.lcdui.Graphics.TOP | javax.microedition.lcdui.Graphics.LEFT);
						}
					}

					drawSoftKeyLabels(a_graphics);
					sm_listener.doPostDraw(a_graphics);
				}
				else
				{
					sm_listener.doDraw(a_graphics);

					drawSoftKeyLabels(a_graphics);

					if(Statics.USE_VIRTUAL_KEYPAD)
					{
						drawVirtualKeypad(a_graphics);
					}

					sm_listener.doPostDraw(a_graphics);
				}
			}
		}
	}

	/// <summary>
	/// Drives one frame: screen-size and orientation checks, then drawing through the GameCanvas
	/// buffer or through a gated synchronous paint.
	/// </summary>
	public static void doRepaint()
	{
		if(Statics.USE_CHANGING_SCREEN_SIZE)
		{
			// On the first frame, the size is recorded and an unsupported orientation pauses the
			// app and sets the warning.
			if(sm_screenWidth == 0 && sm_screenHeight == 0)
			{
				sm_screenWidth = sm_instance.getWidth();
				sm_screenHeight = sm_instance.getHeight();

				if(Statics.LANDSCAPE_MODE_NOT_SUPPORTED && sm_screenWidth * 100 / sm_screenHeight > 110)
				{
					// Notify app
					sm_listener.appEventOccurred(WelbeTixMIDlet.APP_EVENT_PAUSE);
					sm_screenRatioNotSupportedText = Toolkit.splitText(Toolkit.replaceParameters(Toolkit.getText(TextIDsVars.SCREEN_RATIO_NOT_SUPPORTED), new String[]{Toolkit.getText(TextIDsVars.FLIP_YOUR_DEVICE)}), sm_screenWidth - (sm_screenWidth / 6), sm_softKeyFont);
					sm_screenRatioNotSupported = true;
				}
				if(Statics.PORTRAIT_MODE_NOT_SUPPORTED && sm_screenWidth < sm_screenHeight)
				{
					// Notify app
					sm_listener.appEventOccurred(WelbeTixMIDlet.APP_EVENT_PAUSE);
					sm_screenRatioNotSupportedText = Toolkit.splitText(Toolkit.replaceParameters(Toolkit.getText(TextIDsVars.SCREEN_RATIO_NOT_SUPPORTED), new String[]{Toolkit.getText(TextIDsVars.FLIP_YOUR_DEVICE)}), sm_screenWidth - (sm_screenWidth / 6), sm_softKeyFont);
					sm_screenRatioNotSupported = true;
				}
			}
			else if(sm_screenWidth != sm_instance.getWidth() || sm_screenHeight != sm_instance.getHeight())
			{
				sm_screenWidth = sm_instance.getWidth();
				sm_screenHeight = sm_instance.getHeight();

				if(Statics.LANDSCAPE_MODE_NOT_SUPPORTED)
				{
					if(sm_screenWidth * 100 / sm_screenHeight > 110)
					{
						sm_listener.appEventOccurred(WelbeTixMIDlet.APP_EVENT_PAUSE);
						sm_listener.skipLogicUpdate(true);

						sm_screenRatioNotSupportedText = Toolkit.splitText(Toolkit.replaceParameters(Toolkit.getText(TextIDsVars.SCREEN_RATIO_NOT_SUPPORTED), new String[]{Toolkit.getText(TextIDsVars.FLIP_YOUR_DEVICE)}), sm_screenWidth - (sm_screenWidth / 6), sm_softKeyFont);
						sm_screenRatioNotSupported = true;
					}
					else
					{
						sm_listener.appEventOccurred(WelbeTixMIDlet.APP_EVENT_RESUME);
						sm_listener.skipLogicUpdate(false);

						sm_screenRatioNotSupported = false;
					}
				}
				else if(Statics.PORTRAIT_MODE_NOT_SUPPORTED)
				{
					if(sm_screenWidth < sm_screenHeight)
					{
						sm_listener.appEventOccurred(WelbeTixMIDlet.APP_EVENT_PAUSE);

						sm_listener.skipLogicUpdate(true);

						sm_screenRatioNotSupportedText = Toolkit.splitText(Toolkit.replaceParameters(Toolkit.getText(TextIDsVars.SCREEN_RATIO_NOT_SUPPORTED), new String[]{Toolkit.getText(TextIDsVars.FLIP_YOUR_DEVICE)}), sm_screenWidth - (sm_screenWidth / 6), sm_softKeyFont);
						sm_screenRatioNotSupported = true;
					}
					else
					{
						sm_listener.appEventOccurred(WelbeTixMIDlet.APP_EVENT_RESUME);

						sm_listener.skipLogicUpdate(false);

						sm_screenRatioNotSupported = false;
					}
				}
				else
				{
					// Without an orientation rule, the listener is told the size changed and this
					// frame is not drawn.
					sm_listener.appEventOccurred(WelbeTixMIDlet.APP_EVENT_SCREEN_SIZE_CHANGED);
					return;
				}
			}
		}

		// Double-buffered path: the listener, soft keys and keypad draw into the off-screen
		// graphics, and flushGraphics below shows the result.
		if(Statics.USE_DOUBLE_BUFFERING && !Statics.USE_LETTER_BOX)
		{
			if(Statics.LANDSCAPE_MODE_NOT_SUPPORTED || Statics.PORTRAIT_MODE_NOT_SUPPORTED)
			{
				if(sm_screenRatioNotSupported)
				{
					drawScreenRatioNotSupportedWarningScreen(sm_graphics);

					sm_instance.flushGraphics();
					return;
				}
			}
			
			sm_listener.doDraw( sm_graphics );

			drawSoftKeyLabels(sm_graphics);

			if(Statics.USE_VIRTUAL_KEYPAD)
			{
				drawVirtualKeypad(sm_graphics);
			}
			
			sm_listener.doPostDraw( sm_graphics );
		}
		else
		{
			// Canvas path: the paint gate opens only for the synchronous repaint that
			// serviceRepaints forces.
			sm_okToPaint = true;
			sm_instance.repaint();
			sm_instance.serviceRepaints();
			sm_okToPaint = false;
		}

		if(Statics.USE_DOUBLE_BUFFERING && !Statics.USE_LETTER_BOX)
		{
			sm_instance.flushGraphics();
		}
	}

	/// <summary>
	/// Builds the canvas once; later calls only replace the listener.
	/// </summary>
	public static void create( WelbeTixMIDlet a_listener )
	{
		if(sm_instance == null)
		{
			sm_instance = new Toolkit();
		}

		sm_listener = a_listener;
	}

	/// <summary>
	/// Breaks lines at the two-character marker of a backslash followed by n, and wraps each
	/// segment greedily by character width, preferring the last space. An empty text yields one
	/// empty line.
	/// </summary>
	private static String[] splitText(String text, int maxWidth, javax.microedition.lcdui.Font font)
	{
		String BREAK = "\\n";
		int startIndex = 0;
		int endIndex = 0;
		int br = 0;
		int charCount = text.length();
		java.util.Vector textRows = new java.util.Vector();

		if (text.length() == 0)
		{
			textRows.addElement(text);
		}

		while (br < charCount)
		{
			// Each pass handles one segment up to the next marker, or up to the end of the text.
			br = text.indexOf(BREAK, startIndex);

			if (br == -1)
			{
				br = charCount;
			}

			bool lineFilled = false;

			while (!lineFilled)
			{
				endIndex = startIndex;

				int pixelWidth = 0;
				int prespaceIndex = -1;
				int maxPixels = maxWidth;

				// Characters are added until the width reaches the limit or the segment ends. With
				// characters 10 px wide and a limit of 30, "AB CD" stops after "AB " at 30 px,
				// breaks at the space to give "AB", skips the space, and then "CD" fits, giving
				// ["AB", "CD"].
				while (pixelWidth < maxPixels && endIndex < br)
				{
					char ch = text.charAt(endIndex);
					pixelWidth += font.charWidth(ch);
					endIndex++;

					if (ch == ' ')
					{
						prespaceIndex = endIndex;
					}
				}

				// A segment that ends inside the limit completes the line; otherwise the break
				// moves back to the last space, or one character back if there is no space.
				if (endIndex == br && pixelWidth <= maxPixels)
				{
					lineFilled = true;
				}
				else
				{
					if (prespaceIndex != -1)
					{
						endIndex = (int)(prespaceIndex - 1);
					}
					else
					{
						endIndex--;
					}
				}

				textRows.addElement(text.substring(startIndex, endIndex));

				// After a completed line, the two marker characters are skipped; after a wrap at a
				// space, the space is skipped.
				if (lineFilled && endIndex < charCount)
				{
					endIndex += 2;
				}
				else
				{
					if (prespaceIndex != -1)
					{
						endIndex++;
					}
				}

				startIndex = endIndex;
			}
		}

		String[] res;
		res = ((String[])java.lang.TransXUtils.allocateArray(typeof(String), new int[]{textRows.size()}));

		for (int n = 0;n < res.Length;n++)
		{
			res[n] = ((String)textRows.elementAt(n));
		}

		return res;
	}

	public static bool getVibraEnabled()
	{
		return false;
	}

	/// <summary>
	/// Waits about 10 ms on the canvas monitor first. The keypad grid matches pointerPressed
	/// without soft key cells, and keypad touches become keyReleased calls; without the keypad, the
	/// release goes to the listener.
	/// </summary>
	public override void pointerReleased(int x, int y)
	{
		if(Statics.LANDSCAPE_MODE_NOT_SUPPORTED || Statics.PORTRAIT_MODE_NOT_SUPPORTED)
		{
			if(sm_screenRatioNotSupported)
			{
				return;
			}
		}

		try
		{
			if(Statics.USE_VIRTUAL_KEYPAD)
			{
				lock ( this ) 
				{
					wait(10);
				}

				if(y > getScreenHeight() + sm_softkeyAreaHeight)
				{
					int selY = getScreenHeight() + sm_softkeyAreaHeight + VIRTUAL_KEY_ICON_HEIGHT;
					if(x < VIRTUAL_KEY_ICON_WIDTH && y > selY && y < selY + VIRTUAL_KEY_ICON_HEIGHT)
					{
						keyReleased(KEY_ACTION);
					}
					else if(x < VIRTUAL_KEY_ICON_WIDTH && y > selY + VIRTUAL_KEY_ICON_HEIGHT)
					{
						keyReleased(KEY_ACTION_2);
					}
					else if(x > VIRTUAL_KEY_ICON_WIDTH && x < 2 * VIRTUAL_KEY_ICON_WIDTH && y < selY)
					{
						keyReleased(KEY_UP_LEFT);
					}
					else if(x > VIRTUAL_KEY_ICON_WIDTH && x < 2 * VIRTUAL_KEY_ICON_WIDTH && y > selY && y < selY + VIRTUAL_KEY_ICON_HEIGHT)
					{
						keyReleased(KEY_LEFT);
					}
					else if(x > VIRTUAL_KEY_ICON_WIDTH && x < 2 * VIRTUAL_KEY_ICON_WIDTH && y > selY + VIRTUAL_KEY_ICON_HEIGHT)
					{
						keyReleased(KEY_DOWN_LEFT);
					}
					else if(x > 2 * VIRTUAL_KEY_ICON_WIDTH && x < 3 * VIRTUAL_KEY_ICON_WIDTH && y < selY)
					{
						keyReleased(KEY_UP);
					}
					else if(x > 2 * VIRTUAL_KEY_ICON_WIDTH && x < 3 * VIRTUAL_KEY_ICON_WIDTH && y > selY && y < selY + VIRTUAL_KEY_ICON_HEIGHT)
					{
						keyReleased(KEY_ACTION);
					}
					else if(x > 2 * VIRTUAL_KEY_ICON_WIDTH && x < 3 * VIRTUAL_KEY_ICON_WIDTH && y > selY + VIRTUAL_KEY_ICON_HEIGHT)
					{
						keyReleased(KEY_DOWN);
					}
					else if(x > 3 * VIRTUAL_KEY_ICON_WIDTH && x < 4 * VIRTUAL_KEY_ICON_WIDTH && y < selY)
					{
						keyReleased(KEY_UP_RIGHT);
					}
					else if(x > 3 * VIRTUAL_KEY_ICON_WIDTH && x < 4 * VIRTUAL_KEY_ICON_WIDTH && y > selY && y < selY + VIRTUAL_KEY_ICON_HEIGHT)
					{
						keyReleased(KEY_RIGHT);
					}
					else if(x > 3 * VIRTUAL_KEY_ICON_WIDTH && x < 4 * VIRTUAL_KEY_ICON_WIDTH && y > selY + VIRTUAL_KEY_ICON_HEIGHT)
					{
						keyReleased(KEY_DOWN_RIGHT);
					}

					if(x > 4 * VIRTUAL_KEY_ICON_WIDTH && y > selY && y < selY + VIRTUAL_KEY_ICON_HEIGHT)
					{
						keyReleased(KEY_ACTION_4);
					}
					else if(x > 4 * VIRTUAL_KEY_ICON_WIDTH && y > selY + VIRTUAL_KEY_ICON_HEIGHT)
					{
						keyReleased(KEY_ACTION_3);
					}
				}
			}
			else
			{
				sm_listener.pointerEventOccurred(x, y, EVENT_POINTER_RELEASED);
			}
		}
		catch (java.lang.Exception e)
		{
			Debugger.exceptionCaught(e, "MIDP2TouchScreenCanvas::pointerReleased()");
		}
	}

	/// <summary>
	/// Clears the resource cache and text cache under the same device-flag limits as freeHeap(int),
	/// and always empties the loaded-file slot.
	/// </summary>
	public static void freeHeap()
	{
		if(!DISABLE_FREE_IMAGE_RESOURCES && !RESOURCE_STREAM_MEMORY_LEAK)
		{
			if(USE_RESOURCE_CACHING || USE_IMAGE_CACHING)
			{
				sm_resourceCache.clear();
			}
		}

		if(!CACHE_ALL_TEXTS && USE_TEXT_CACHING)
		{
			sm_textCache.clear();
		}

		sm_loadedFileName = null;
		sm_loadedFileData = null;
	}

	/// <summary>
	/// Does nothing while sounds are skipped, at volume 0 or with ID -1. Otherwise the order is:
	/// reset dynamic settings, stop effects unless music and effects may overlap, stop the old
	/// music, start the new track, re-apply settings and record the ID.
	/// </summary>
	public static void playMusic( int a_rid, int a_loopCount )
	{
		if(Statics.SKIP_SOUNDS_AFTER_PAUSE_UNTIL_KEY_PRESS && sm_skipSounds)
		{
			return;
		}
		
		if(sm_musicVolume != 0 && a_rid != -1)
		{
			resetDynamicSoundSettings();

			if(!Statics.PLAY_MUSIC_AND_EFFECTS_SIMULTANEOUSLY)
			{
				stopSoundEffect();
			}
			stopMusic();

			sm_musicLoopsLeft = a_loopCount;

			sm_currentMusic = playMidi( a_rid, a_loopCount, sm_musicVolume );

			setDynamicSoundSettings();

			sm_currentMusicRID = a_rid;

			// Duration looping times only endless tracks.
			if(Statics.USE_SOUND_DURATION_FOR_LOOPING && a_loopCount == CONTINUOUS_LOOPING)
			{
				sm_soundTimeStamp = java.lang.System.currentTimeMillis();
			}
		}
	}

	/// <summary>
	/// Fixed at 240 under real screen size or letterbox. Otherwise it returns the live width,
	/// except while the device is in the unsupported orientation, when it returns the last width
	/// measured in the supported one (if any).
	/// </summary>
	public static int getScreenWidth()
	{
		if(Statics.USE_REAL_SCREEN_SIZE)
		{
			return 240;
		}

		if(Statics.USE_LETTER_BOX)
		{
			return 240;
		}

		bool correctOrientation = false;

		int tmpScreenWidth = sm_instance.getWidth();
		int tmpScreenHeight = sm_instance.getHeight();

		// The branch that stores the width is the supported orientation, landscape when portrait
		// is unsupported; the flag that selects the stored value is set in the other branch.
		if(Statics.PORTRAIT_MODE_NOT_SUPPORTED)
		{
			if(tmpScreenWidth > tmpScreenHeight)
			{
				sm_correctOrientationScreenWidth = tmpScreenWidth;
			}
			else
			{
				correctOrientation = true;
			}
		}
		else if(Statics.LANDSCAPE_MODE_NOT_SUPPORTED)
		{
			if(tmpScreenWidth < tmpScreenHeight)
			{
				sm_correctOrientationScreenWidth = tmpScreenWidth;
			}
			else
			{
				correctOrientation = true;
			}
		}

		if(correctOrientation)
		{
			if(sm_correctOrientationScreenWidth != 0)
			{
				return sm_correctOrientationScreenWidth;
			}
		}

		return tmpScreenWidth;
	}

	/// <summary>
	/// Reads a big-endian 32-bit value from the loaded file; the bytes 00 00 01 2C give 300.
	/// </summary>
	private static int getResourceInt(int offset)
	{
		return ((sm_loadedFileData[offset  ] & 0xFF) << 24) |
			((sm_loadedFileData[offset+1] & 0xFF) << 16) |
			((sm_loadedFileData[offset+2] & 0xFF) << 8)  |
			 (sm_loadedFileData[offset+3] & 0xFF);
	}

	public static int getSoundEffectVolume()
	{
		return sm_soundEffectVolume;
	}

	/// <summary>
	/// Converts a key code to the toolkit's key constants so callers can treat keypad digits, game
	/// actions and QWERTY letters alike; unknown keys give 0.
	/// </summary>
	public static int getToolkitGameAction( int a_keyCode )
	{
		// Controller codes -1000 to -1007 are mapped by the MIDlet.
		if(Statics.USE_CONTROLLER && a_keyCode <= -1000 && a_keyCode >= -1007)
		{
			return WelbeTixMIDlet.getInstance().mapControllerEventToGameAction(a_keyCode);
		}
		else if((a_keyCode >= KEY_ACTION_4 && a_keyCode <= KEY_DOWN_RIGHT) || a_keyCode == KEY_ACTION_2 || a_keyCode == KEY_ACTION_3)
		{
			return a_keyCode;
		}

		int tmpReturn = 0;

		try
		{
			tmpReturn = sm_instance.getGameAction(a_keyCode);
		}
		catch(java.lang.Exception)
		{

		}

		// Platform game actions FIRE, UP, DOWN, LEFT and RIGHT become the '5', '2', '8', '4' and
		// '6' codes; any other nonzero game action gives 0.
		if(tmpReturn != 0)
		{
			if(tmpReturn == javax.microedition.lcdui.Canvas.FIRE)
			{
				tmpReturn = KEY_ACTION;
			}
			else if(tmpReturn == javax.microedition.lcdui.Canvas.UP)
			{
				tmpReturn = KEY_UP;
			}
			else if(tmpReturn == javax.microedition.lcdui.Canvas.DOWN)
			{
				tmpReturn = KEY_DOWN;
			}
			else if(tmpReturn == javax.microedition.lcdui.Canvas.LEFT)
			{
				tmpReturn = KEY_LEFT;
			}
			else if(tmpReturn == javax.microedition.lcdui.Canvas.RIGHT)
			{
				tmpReturn = KEY_RIGHT;
			}
			else
			{
				tmpReturn = 0;
			}
			return tmpReturn;
		}

		// On QWERTY keypads the letters around F act as a direction pad: R up, D left, F fire, G
		// right, C down, and E, T, X, V diagonals. S, U, W and other keys give 0.
		if(Platform.getKeypadLayout() == Platform.Keypad.QWERTY)
		{
			switch(a_keyCode)
			{
				case 'S':
				case 'U':
				case 'W':
					break;

				case 'R':
					return KEY_UP;

				case 'D':
					return KEY_LEFT;

				case 'F':
					return KEY_ACTION;

				case 'G':
					return KEY_RIGHT;

				case 'C':
					return KEY_DOWN;

				case 'E':
					return KEY_UP_LEFT;

				case 'T':
					return KEY_UP_RIGHT;

				case 'X':
					return KEY_DOWN_LEFT;

				case 'V':
					return KEY_DOWN_RIGHT;
			};

		}

		return 0;
	}

	public static int getSelectedLanguageIndex()
	{
		return sm_selectedLanguage;
	}

	/// <summary>
	/// Loads properties from the packed file "p", and JAD attributes "WELBETIX-&lt;n&gt;" override
	/// them. A property id n is stored at index n-1.
	/// </summary>
	public static void initialize()
	{
		// Must run after create(), because it reads files through sm_instance. It allocates the
		// caches, soft key pool and sound tables that the other members use.
		if(Statics.USE_MANUAL_PAUSE)
		{
			WelbeTixMIDlet.skipManualPause();
		}

		if(Statics.USE_TIMER_FOR_LICENSE_MANAGER)
		{
			WelbeTixMIDlet.skipTimer();
		}

		#region Read property file
		// The array is sized to PROPERTY_COUNT; property ID n occupies slot n − 1.
		sm_properties = ((String[])java.lang.TransXUtils.allocateArray(typeof(String), new int[]{PROPERTY_COUNT}));
		try
		{
			java.io.InputStream propertyFileInputStream = sm_instance.getClass().getResourceAsStream(PROPERTY_FILE_NAME);
			if(propertyFileInputStream != null)
			{
				java.io.DataInputStream dis = new java.io.DataInputStream(propertyFileInputStream);

				int id = 0;
				try
				{
					while(true)
					{
						// Each record is one byte of ID followed by a UTF string, repeated until
						// end of file; ID 7 goes to slot 6.
						id = dis.readByte();
						sm_properties[id-1] = dis.readUTF();
					}
				}
				catch(java.io.EOFException)
				{

				}	// catch property file reading

				dis.close();
			}	// property file stream is not null
		}
		catch (java.lang.Exception exc )
		{
			if (Debugger.DEBUG_TOOLKIT)
			{
				Debugger.exceptionCaught(exc, "Reading configuration binary" );
			}
		}

		for ( int id = 1; id <= PROPERTY_COUNT; id++ )
		{
			String tmp = WelbeTixMIDlet.getInstance().getAppProperty(PROPERTY_JAD_ATTRIBUTE + id);

			if(tmp != null)
			{
				sm_properties[id-1] = tmp;
			}
		}
		#endregion

		if(USE_IMAGE_CACHING || USE_RESOURCE_CACHING)
		{
			sm_resourceCache = new java.util.Hashtable();
		}

		if(USE_TEXT_CACHING || CACHE_ALL_TEXTS)
		{
			sm_textCache = new java.util.Hashtable();
		}

		if(TextIDsVars.MULTI_LANGUAGE_BUILD)
		{
			// Read languages
			int i = 0;

			// Languages are found by probing: each pass reads name, code and real name of language
			// i, then continues only if the file for language i + 1, entry file 0, loads. Language
			// 0 is therefore always read.
			java.util.Vector tmp = new java.util.Vector();

			while(true)
			{
				setSelectedLanguage(i);

				tmp.addElement(getText(TextIDsVars.LANGUAGE_NAME));
				tmp.addElement(getText(TextIDsVars.LANGUAGE_CODE));
				tmp.addElement(getText(TextIDsVars.LANGUAGE_REAL_NAME));
				i++;

				if(!loadFile(TextIDsVars.LANGUAGE_BINARY_FILE + i + "_0"))
				{
					break;
				}
			}

			// The vector holds three strings per language in read order; they are split into the
			// name pairs and the code array.
			sm_languageName = ((String[][])java.lang.TransXUtils.allocateArray(typeof(String), new int[]{i, 2}));
			sm_languageCode = ((String[])java.lang.TransXUtils.allocateArray(typeof(String), new int[]{i}));

			int tmpLangIndex = 0;
			int tmpLang = 0;

			for(int j=0; j<i; j++)
			{
				sm_languageName[j][0] = (String)tmp.elementAt(tmpLangIndex++);
				sm_languageCode[j] = (String)tmp.elementAt(tmpLangIndex++);
				// The startup language is the one whose code equals property 7; the last match
				// wins, and language 0 is kept when none match.
				if(((String)sm_languageCode[j]).equals(sm_properties[PROPERTY_ID_INITIAL_STARTUP_LANGUAGE - 1]))
				{
					tmpLang = j;
				}
				sm_languageName[j][1] = (String)tmp.elementAt(tmpLangIndex++);
			}

			setSelectedLanguage(tmpLang);
		}
		else
		{
			// Multiple languages not supported. Only read the language code.
			int j = 0;

			// Single-language builds keep one code at index 0, which getSelectedLanguageCode
			// returns.
			sm_languageCode = ((String[])java.lang.TransXUtils.allocateArray(typeof(String), new int[]{1}));
			sm_languageCode[j] = getText(TextIDsVars.LANGUAGE_CODE);
		}

		if(USE_LOCALIZED_RESOURCES)
		{
			sm_localizedResourceMapping = new java.util.Hashtable();

			try
			{
				// Mapping records are a UTF language code, an original ID and a replacement ID,
				// read until end of file. They are keyed as code plus decimal ID, the same form
				// getImage and getResourceBytes build.
				java.io.DataInputStream dis = new java.io.DataInputStream(new java.io.ByteArrayInputStream(getResourceBytes(ResourceIDsVars.RID_LOCALIZATION_MAPPING)));
				try
				{
					String name;
					while(true)
					{
						name = dis.readUTF();

						// A first name of "void" turns localized lookup off entirely.
						if(((String)"void").equals(name))
						{
							sm_localizedResourceMapping = null;

							if (Debugger.DEBUG_TOOLKIT)
							{
								Debugger.verbose("mapping is void");
							}
							break;
						}
						else
						{
							int key = dis.readInt();
							int value = dis.readInt();

							sm_localizedResourceMapping.put(name + key, new java.lang.Integer(value));

							if (Debugger.DEBUG_TOOLKIT)
							{
								Debugger.verbose("mapping " + name + ": " + key + "->" + sm_localizedResourceMapping.get(name + key));
							}
						}
					}
				} 
				catch ( java.io.EOFException )
				{

				}	// catch property file reading

				dis.close();
			}
			catch (java.lang.Exception exc )
			{
				if (Debugger.DEBUG_TOOLKIT)
				{
					Debugger.exceptionCaught(exc, "Reading localized resource mapping");
				}
			}
		}

		// No soft keys are shown at start.
		sm_softKeyPool = new java.util.Hashtable();
		sm_leftSoftKey = NO_SOFT_KEY;
		sm_rightSoftKey = NO_SOFT_KEY;

		if(Statics.USE_BACK_KEY_FUNCTIONALITY)
		{
			sm_backSoftKey = NO_SOFT_KEY;
		}

		if(Statics.USE_SE_RETURN_KEY)
		{
			sm_returnSoftkeyIcon = getImage(ResourceIDsVars.RID_GFX_SOFTKEY_RETURN);
		}

		if(!Statics.FORCE_GRAPHICAL_FONT)
		{
			// The strip height is the font height plus 6 px.
			sm_softKeyFont =  javax.microedition.lcdui.Font.getFont(javax.microedition.lcdui.Font.FACE_MONOSPACE, javax.microedition.lcdui.Font.STYLE_BOLD, javax.microedition.lcdui.Font.SIZE_SMALL);
			sm_softkeyAreaHeight =  sm_softKeyFont.getHeight() + 2 + 2 + 2;
		}

		if(Statics.USE_DOUBLE_BUFFERING && !Statics.USE_LETTER_BOX)
		{
			sm_graphics = sm_instance.getGraphics();
		}

		if(Statics.USE_VIRTUAL_KEYPAD)
		{
			virtual_keypad = getImage(ResourceIDsVars.RID_GFX_VIRTUAL_KEY_PAD);
		}

		if(PRELOAD_SOUNDS)
		{
			sm_sounds = new java.util.Hashtable();
		}

		if(Statics.PLAY_SIMULTANEOUS_SOUND_EFFECTS)
		{
			sm_soundEffets =  new java.util.Vector();
		}
	}

	/// <summary>
	/// Returns the stored channel volume, which is -1 for channels not changed since the last
	/// reset, or 0 when no music is loaded.
	/// </summary>
	public static int getChannelVolume( int channel )
	{
		if(Statics.DEBUG)
		{
			if( channel < 0 || channel > 15 )
			{
				Debugger.verbose( "ERROR: getChannelVolume(): parameter channel out of range" );
			}
		}

		if(sm_currentMusic != null && sm_current_midi_channels_volume != null)
		{
			return sm_current_midi_channels_volume[channel];
		}

		if(Statics.DEBUG)
		{
			Debugger.verbose( "ERROR: getChannelVolume(): no current player or midicontroller could not be fetched");
		}

		return 0;
	}

	/// <summary>
	/// Returns the image font set by setSoftkeyImageFont, or null.
	/// </summary>
	public static ImageFont getSoftkeyImageFont()
	{
		return sm_softkeyImageFont;
	}

	/// <summary>
	/// Builds a player either from a loose file named by ID and extension or from resource bytes.
	/// This canvas is registered as listener, so playerUpdate receives its events; any failure
	/// returns null.
	/// </summary>
	private static javax.microedition.media.Player createPlayer(int a_rid)
	{
		try
		{
			javax.microedition.media.Player tmpPlayer = null;

			if(Statics.KEEP_SOUND_FILE_EXTENSIONS)
			{
				// Every ID maps to the WAV format index, so resource 12 opens "12.wav" as
				// "audio/wav".
				tmpPlayer = javax.microedition.media.Manager.createPlayer( sm_instance.getClass().getResourceAsStream(a_rid + SOUND_FILE_EXTENSIONS[getSoundFormat(a_rid)]), SOUND_FORMATS[getSoundFormat(a_rid)] );
			}
			else
			{
				tmpPlayer = javax.microedition.media.Manager.createPlayer( new java.io.ByteArrayInputStream(getResourceBytes(a_rid)), SOUND_FORMATS[getSoundFormat(a_rid)] );
			}

			tmpPlayer.addPlayerListener(sm_instance);

			return tmpPlayer;
		}
		catch (java.lang.Exception)
		{
		}

		return null;
	}

	/// <summary>
	/// Reuses an open preloaded player or creates one, prefetches, sets looping and volume, and
	/// starts it. Errors are caught and the player built so far is returned, which may be null or
	/// not started.
	/// </summary>
	private static javax.microedition.media.Player playMidi( int a_rid, int a_loopCount, int a_volume )
	{
		javax.microedition.media.Player player = null;

		try
		{
			if(PRELOAD_SOUNDS)
			{
				player = (javax.microedition.media.Player) sm_sounds.get(new java.lang.Integer(a_rid));

				if(player == null || player.getState() == javax.microedition.media.PlayerVars.CLOSED)
				{
					player = createPlayer(a_rid);
				}
			}
			else
			{
				player = createPlayer(a_rid);
			}

			if(player.getState() != javax.microedition.media.PlayerVars.PREFETCHED)
			{
				player.prefetch();
			}

			// The player loops by itself only when neither manual looping flag applies. Otherwise
			// playerUpdate restarts it, and with IGNORE_END_OF_MEDIA_EVENTS the toggle starts at
			// true so the first end of media is acted on.
			if(!SOUND_LOOPING_BUG && !Statics.USE_SOUND_DURATION_FOR_LOOPING)
			{
				player.setLoopCount(a_loopCount);
			}
			else if(Statics.IGNORE_END_OF_MEDIA_EVENTS)
			{
				sm_ignoreStopEvents = true;
			}

			// In-game volume 0 to 5 becomes level 0 to 100, for example 4 → 80. Default volume
			// sets level 100.
			if(USE_INGAME_VOLUME_CONTROL)
			{
				javax.microedition.media.control.VolumeControl vc = (javax.microedition.media.control.VolumeControl)player.getControl(VOLUME_CONTROL);
				if(vc != null)
				{
					vc.setLevel( a_volume * VOLUME_STEP_MMAPI );
				}
			}
			else if(USE_DEFAULT_VOLUME)
			{
				javax.microedition.media.control.VolumeControl vc = (javax.microedition.media.control.VolumeControl)player.getControl(VOLUME_CONTROL);
				if(vc != null)
				{
					vc.setLevel( LEVEL_ON );
				}
			}

			player.start();

			// With TRIVIAL_RECORDSTORE_ACT, each start is followed by listing the record stores
			// and a call to System.gc().
			if(Statics.TRIVIAL_RECORDSTORE_ACT)
			{
				javax.microedition.rms.RecordStore.listRecordStores();
				java.lang.System.gc();
			}
		}
		catch ( java.lang.Exception exc )
		{
			if (Debugger.DEBUG_TOOLKIT)
			{
				Debugger.exceptionCaught( exc, "MMAPISounds.playMidi() - catch all" );
			}
		}

		return player;
	}

	/// <summary>
	/// Every ID maps to the WAV index, so createPlayer uses "audio/wav".
	/// </summary>
	private static int getSoundFormat(int resourceID)
	{
		return SOUND_FORMAT_WAV_INDEX;
	}

	/// <summary>
	/// Reports device sounds as enabled in every case.
	/// </summary>
	public static bool isDeviceSoundsEnabled()
	{
		return true;
	}

	/// <summary>
	/// Digit keys give their digit; KEY_ACTION (53) gives 5. Other codes give NOT_NUMBER_KEY.
	/// </summary>
	public static int getNumberForKey(int keyCode)
	{
		if(keyCode >= KEY_ACTION_4 && keyCode <= KEY_DOWN_RIGHT)
		{
			return (keyCode - KEY_ACTION_4);
		}

		return NOT_NUMBER_KEY;
	}

	/// <summary>
	/// Picks the network cost text for a screen location from a table indexed by location and by
	/// the cost terms property. A missing property, or a text only one character long, returns "".
	/// </summary>
	public static String getNetworkUsageTerms( int termPlacementLocation )
	{
		String tmpStr = null;

		if(Statics.USE_GMG_MULTI_LINK_FLOW || Statics.USE_NETWORK_USAGE_TERMS)
		{
			int[][] tmpTerms = new int[][] {new int[] {TextIDsVars.UNDEFINED_INT, TextIDsVars.TID_NETWORK_TERM_CONNECTION_QUERY_SHORT_STANDARD_CHARGE, TextIDsVars.TID_NETWORK_TERM_FREE_CHARGE, TextIDsVars.TID_NETWORK_TERM_CONNECTION_QUERY_SHORT_THREE_UK_IT, TextIDsVars.TID_NETWORK_TERM_CONNECTION_QUERY_SHORT_O2_UK},
											   new int[] {TextIDsVars.UNDEFINED_INT, TextIDsVars.TID_NETWORK_TERM_CONNECTION_QUERY_LONG_STANDARD_CHARGE, TextIDsVars.TID_NETWORK_TERM_FREE_CHARGE, TextIDsVars.TID_NETWORK_TERM_CONNECTION_QUERY_LONG_THREE_UK_IT, TextIDsVars.UNDEFINED_INT},
											   new int[] {TextIDsVars.UNDEFINED_INT, TextIDsVars.TID_NETWORK_TERM_GET_MORE_GAMES_QUERY_STANDARD_CHARGE, TextIDsVars.TID_NETWORK_TERM_FREE_CHARGE, TextIDsVars.TID_NETWORK_TERM_GET_MORE_GAMES_QUERY_THREE_UK_IT, TextIDsVars.TID_NETWORK_TERM_GET_MORE_GAMES_QUERY_O2_UK}};

			String tmpNetworkCodeStr = getToolkitProperty(PROPERTY_ID_NETWORK_COST_TERMS_ID);

			if(tmpNetworkCodeStr != null)
			{
				int tmpNetworkCode = java.lang.Integer.parseInt(tmpNetworkCodeStr);
				// Rows are locations and columns are cost-term IDs, with column 0 undefined;
				// property "1" at location 2 selects the standard-charge text for the more-games
				// query.
				int termIndex = tmpTerms[termPlacementLocation][tmpNetworkCode];
				tmpStr = Toolkit.getText(termIndex);

				int EMPTY_TID_LENGTH = 1;

				if(tmpStr != null && tmpStr.length() == EMPTY_TID_LENGTH)
				{
					tmpStr = null;
				}
			}
		}

		if(tmpStr == null)
		{
			return "";
		}

		return tmpStr;
	}

	/// <summary>
	/// A single value replaces "%U"; several values replace "%0U", "%1U" and so on. "Score %0U of
	/// %1U" with ["5", "10"] gives "Score 5 of 10".
	/// </summary>
	public static String replaceParameters(String a_text, String[] a_paramValues)
	{
		try
		{
			if(a_paramValues.Length == 1)
			{
				a_text = replaceSubstring(a_text, "%U", a_paramValues[0]);
			}
			else
			{
				for(int i=0; i<a_paramValues.Length; i++)
				{
					a_text = replaceSubstring(a_text, "%" + i + "U", a_paramValues[i]);
				}
			}
		}
		catch ( java.lang.Exception exc )
		{
			if (Debugger.DEBUG_TOOLKIT)
			{
				Debugger.exceptionCaught( exc, "Localization::replaceParameters()" );
			}
		}

		return a_text;
	}

	/// <summary>
	/// Replays the buffers in a fixed order: all presses, then all releases, then all repeats,
	/// whatever their original interleaving. Each buffer is then emptied and its flag lowered.
	/// </summary>
	public static void processBufferedKeyEvent()
	{
		if(isKeyPressed)
		{
			for(int i=0; i<=sm_bufferedPressedKeyIndex; ++i)
			{
				// Each replayed press reports the key-press toolkit event, as keyPressed does when
				// not buffering.
				Toolkit.toolkitEventOccurred(Toolkit.TOOLKIT_EVENT_KEY_PRESSED);

				int keyCode = sm_bufferedPressedKeys[i];

				if(keyCode == Statics.KEY_CODE_LEFT_SOFTKEY)
				{
					if(!Statics.SOFTKEY_EVENT_ON_KEY_RELEASED)
					{
						if(sm_leftSoftKey != NO_SOFT_KEY)
						{
							sm_listener.keyEventOccurred(sm_leftSoftKey, EVENT_SOFT_KEY_PRESSED);
						}
					}
				}
				else if(keyCode == Statics.KEY_CODE_RIGHT_SOFTKEY)
				{
					if(!Statics.SOFTKEY_EVENT_ON_KEY_RELEASED)
					{
						if(sm_rightSoftKey != NO_SOFT_KEY)
						{
							sm_listener.keyEventOccurred(sm_rightSoftKey, EVENT_SOFT_KEY_PRESSED);
						}
					}
				}
				else if(Statics.USE_BACK_KEY_FUNCTIONALITY && keyCode == Statics.KEYCODE_KEY_BACK)
				{
					int key;

					if(Statics.USE_LEFT_SK_AS_DEFAULT)
					{
						key = sm_backSoftKey != NO_SOFT_KEY ? sm_backSoftKey :
							(sm_rightSoftKey != NO_SOFT_KEY ? sm_rightSoftKey :
							 (sm_leftSoftKey != NO_SOFT_KEY ? sm_leftSoftKey : NO_SOFT_KEY));
					}
					else
					{
						key = sm_backSoftKey != NO_SOFT_KEY ? sm_backSoftKey :
							(sm_leftSoftKey != NO_SOFT_KEY ? sm_leftSoftKey :
							 (sm_rightSoftKey != NO_SOFT_KEY ? sm_rightSoftKey : NO_SOFT_KEY));
					}

					if(key != NO_SOFT_KEY)
					{
						sm_listener.keyEventOccurred(key, EVENT_SOFT_KEY_PRESSED);
					}
				}
				else
				{
					sm_listener.keyEventOccurred(keyCode, EVENT_KEY_PRESSED);
				}
			}

			isKeyPressed = false;
			sm_bufferedPressedKeyIndex = -1;
		}

		if(isKeyReleased)
		{
			for(int i=0; i<=sm_bufferedReleasedKeyIndex; ++i)
			{
				int invalidatedEventsCount = 0;

				int keyCode = sm_bufferedReleasedKeys[i];

				// The held list is compacted the same way keyReleased does it.
				for(int x = 0; x <= sm_lastPressedKeyIndex; x++)
				{
					if(sm_lastPressedKeys[x] == keyCode)
					{
						invalidatedEventsCount++;
					}

					if(x + invalidatedEventsCount <= sm_lastPressedKeyIndex)
					{
						sm_lastPressedKeys[x] = sm_lastPressedKeys[x + invalidatedEventsCount];
					}
				}
				sm_lastPressedKeyIndex -= invalidatedEventsCount;

				if(keyCode == Statics.KEY_CODE_LEFT_SOFTKEY)
				{
					if(Statics.SOFTKEY_EVENT_ON_KEY_RELEASED)
					{
						if(sm_leftSoftKey != NO_SOFT_KEY)
						{
							sm_listener.keyEventOccurred(sm_leftSoftKey, EVENT_SOFT_KEY_PRESSED);
						}
					}
				}
				else if(keyCode == Statics.KEY_CODE_RIGHT_SOFTKEY)
				{
					if(Statics.SOFTKEY_EVENT_ON_KEY_RELEASED)
					{
						if(sm_rightSoftKey != NO_SOFT_KEY)
						{
							sm_listener.keyEventOccurred(sm_rightSoftKey, EVENT_SOFT_KEY_PRESSED);
						}
					}
				}
				else
				{
					sm_listener.keyEventOccurred(keyCode, EVENT_KEY_RELEASED);
				}
			}

			isKeyReleased = false;
			sm_bufferedReleasedKeyIndex = -1;
		}

		if(isKeyRepeated)
		{
			for(int i=0; i<=sm_bufferedRepeatedKeyIndex; ++i)
			{
				int keyCode = sm_bufferedRepeatedKeys[i];

				sm_listener.keyEventOccurred(keyCode, EVENT_KEY_REPEATED);
			}

			isKeyRepeated = false;
			sm_bufferedRepeatedKeyIndex = -1;
		}
	}

	public static int getMusicVolume()
	{
		return sm_musicVolume;
	}

	/// <summary>
	/// Returns null for -1 or when a language maps the ID away. Otherwise it loads from a loose PNG
	/// or from resource bytes and shares the resource cache under the same ID.
	/// </summary>
	public static javax.microedition.lcdui.Image getImage(int a_rid)
	{
		javax.microedition.lcdui.Image image = null;

		if(a_rid != -1)
		{
			if(USE_LOCALIZED_RESOURCES && sm_localizedResourceMapping != null)
			{
				java.lang.Integer i = ((java.lang.Integer)sm_localizedResourceMapping.get(getSelectedLanguageCode() + (String)a_rid));

				if(i != null)
				{
					a_rid = i.intValue();

					if(a_rid == -1)
					{
						return null;
					}
				}
			}

			if(USE_IMAGE_CACHING)
			{
				image = (javax.microedition.lcdui.Image) sm_resourceCache.get(new java.lang.Integer(a_rid));
			}

			if(image == null)
			{
				if(Statics.KEEP_IMAGE_FILE_EXTENSIONS)
				{
					try
					{
						// Loose images are read from "/<id>.png", for example "/12.png", and are
						// not cached.
						image = javax.microedition.lcdui.Image.createImage("/" + a_rid + ".png");
					}
					catch (java.lang.Exception exc)
					{
						if (Debugger.DEBUG_TOOLKIT)
						{
							Debugger.exceptionCaught(exc, "Error reading image from file: /" + a_rid + "." + Statics.USE_DAVINCI_IMAGE_FORMAT);
						}
					}
				}
				else
				{
					sbyte[] imageBytes = getResourceBytes(a_rid);
					image = javax.microedition.lcdui.Image.createImage(imageBytes, 0, imageBytes.Length);

					if(USE_IMAGE_CACHING)
					{
						sm_resourceCache.put(new java.lang.Integer(a_rid), image);
					}
				}
			}
		}

		return image;
	}

	/// <summary>
	/// Returns null for UNDEFINED_INT and "" for EMPTY_TID; other IDs are read from the current
	/// language's file. For language 2, text 0x00010005 is entry 5 of the file named
	/// LANGUAGE_BINARY_FILE + "2_1", stored as a UTF string.
	/// </summary>
	public static String getText(int a_tid)
	{
		String text = null;

		if(a_tid == TextIDsVars.UNDEFINED_INT)
		{
			return null;
		}

		if(a_tid == TextIDsVars.EMPTY_TID)
		{
			return "";
		}

		if(USE_TEXT_CACHING)
		{
			text = (String) sm_textCache.get(new java.lang.Integer(a_tid));
		}

		if(CACHE_ALL_TEXTS)
		{
			text = (String) sm_textCache.get(new java.lang.Integer((sm_selectedLanguage << LANGUAGE_ID_SHIFT) | a_tid));
		}

		if(text == null)
		{
			try
			{
				if(!Statics.USE_OPTIMIZED_TEXT_PACKING)
				{
					int fileID = java.lang.TransXUtils.unsignedShiftRight(a_tid, 16);
					int resourceIndex = (a_tid & MASK_RESOURCE_INDEX);

					String fileName = TextIDsVars.LANGUAGE_BINARY_FILE + sm_selectedLanguage + "_" + fileID;

					loadFile(fileName);

					sbyte[] resourceBytes = getResourceBytesFromLoadedFile(resourceIndex);

					java.io.DataInputStream dis = new java.io.DataInputStream(new java.io.ByteArrayInputStream(resourceBytes));

					text = dis.readUTF();

					dis.close();
				}
				else
				{
					int fileID = 0;
					int resourceIndex = 0;
					String fileName = null;
					sbyte[] resourceBytes = null;

					// The character table is built once per language from the ENCODING_MAP entry:
					// two leading bytes are skipped and a UTF string follows. Each byte of a
					// packed text, read as 0 to 255, indexes it, so bytes 3 and 0 produce table[3]
					// then table[0].
					if(sm_textIndex == null)
					{
						fileID = java.lang.TransXUtils.unsignedShiftRight(TextIDsVars.ENCODING_MAP, 16);
						resourceIndex = (TextIDsVars.ENCODING_MAP & MASK_RESOURCE_INDEX);

						fileName = TextIDsVars.LANGUAGE_BINARY_FILE + sm_selectedLanguage + "_" + fileID;

						loadFile(fileName);
						resourceBytes = getResourceBytesFromLoadedFile(resourceIndex);

						java.io.DataInputStream dis = new java.io.DataInputStream(new java.io.ByteArrayInputStream(resourceBytes));
						dis.readByte();
						dis.readByte();
						String chars = dis.readUTF();

						dis.close();

						sm_textIndex = chars.toCharArray();
					}

					fileID = java.lang.TransXUtils.unsignedShiftRight(a_tid, 16);
					resourceIndex = (a_tid & MASK_RESOURCE_INDEX);

					fileName = TextIDsVars.LANGUAGE_BINARY_FILE + sm_selectedLanguage + "_" + fileID;

					loadFile(fileName);

					resourceBytes = getResourceBytesFromLoadedFile(resourceIndex);

					java.lang.StringBuffer sb = new java.lang.StringBuffer(resourceBytes.Length);

					for(int i=0; i<resourceBytes.Length; i++)
					{
						sb.append(sm_textIndex[(resourceBytes[i] & 0xFF)]);
					}

					text = sb.toString();
				}
			}
			catch (java.lang.Exception exc)
			{
				if (Debugger.DEBUG_TOOLKIT)
				{
					Debugger.exceptionCaught(exc, "Localization::getText - catch all");
				}
			}

			// Only non-null texts are cached, so a failed read is tried again on the next call.
			if(USE_TEXT_CACHING && text != null)
			{
				sm_textCache.put(new java.lang.Integer(a_tid), text);
			}

			if(CACHE_ALL_TEXTS && text != null)
			{
				sm_textCache.put(new java.lang.Integer((sm_selectedLanguage << LANGUAGE_ID_SHIFT) | a_tid), text);
			}
		}

		return text;
	}

	/// <summary>
	/// Touch screens reserve their strip inside getScreenHeight, so this returns the height only
	/// for key-driven devices, where labels overlay the bottom of the game area.
	/// </summary>
	public static int getSoftKeyAreaHeight()
	{
		if(!Statics.USE_TOUCH_SCREEN)
		{
			return sm_softkeyAreaHeight;
		}

		return 0;
	}

	/// <summary>
	/// Turns two analog axis values into press and release events for four directions, sent
	/// straight to the MIDlet. Each direction fires once on crossing its threshold and once on
	/// crossing back.
	/// </summary>
	public static void translateControllerEventToKeyEvent( int eventSource, int value1, int value2, int value3 )
	{
		if(Statics.USE_CONTROLLER)
		{
			if(sm_prevoiusControllerEvents == null)
			{
				sm_prevoiusControllerEvents = ((bool[])java.lang.TransXUtils.allocateArray(typeof(bool), new int[]{8}));
			}
			WelbeTixMIDlet midlet = WelbeTixMIDlet.getInstance();

			// RIGHT is pressed when value1 falls below -200 and released above it; LEFT is pressed
			// when value1 rises above 200. DOWN follows value2 above 200 and UP value2 below -200.
			if (sm_prevoiusControllerEvents[-(IControllerVars.CONTROLLER_EVENT_RIGHT + FIXED_INDEX)] && value1 > -200)
			{
				midlet.keyEventOccurred(IControllerVars.CONTROLLER_EVENT_RIGHT, EVENT_KEY_RELEASED);
				sm_prevoiusControllerEvents[-(IControllerVars.CONTROLLER_EVENT_RIGHT + FIXED_INDEX)] = false;
			}
			else if (!sm_prevoiusControllerEvents[-(IControllerVars.CONTROLLER_EVENT_RIGHT + FIXED_INDEX)] && value1 < -200)
			{
				midlet.keyEventOccurred(IControllerVars.CONTROLLER_EVENT_RIGHT, EVENT_KEY_PRESSED);
				sm_prevoiusControllerEvents[-(IControllerVars.CONTROLLER_EVENT_RIGHT + FIXED_INDEX)] = true;
			}

			if (sm_prevoiusControllerEvents[-(IControllerVars.CONTROLLER_EVENT_LEFT + FIXED_INDEX)] && value1 < 200)
			{
				midlet.keyEventOccurred(IControllerVars.CONTROLLER_EVENT_LEFT, EVENT_KEY_RELEASED);
				sm_prevoiusControllerEvents[-(IControllerVars.CONTROLLER_EVENT_LEFT + FIXED_INDEX)] = false;
			}
			else if (!sm_prevoiusControllerEvents[-(IControllerVars.CONTROLLER_EVENT_LEFT + FIXED_INDEX)] && value1 > 200)
			{
				midlet.keyEventOccurred(IControllerVars.CONTROLLER_EVENT_LEFT, EVENT_KEY_PRESSED);
				sm_prevoiusControllerEvents[-(IControllerVars.CONTROLLER_EVENT_LEFT + FIXED_INDEX)] = true;
			}

			if (sm_prevoiusControllerEvents[-(IControllerVars.CONTROLLER_EVENT_DOWN + FIXED_INDEX)] && value2 < 200)
			{
				midlet.keyEventOccurred(IControllerVars.CONTROLLER_EVENT_DOWN, EVENT_KEY_RELEASED);
				sm_prevoiusControllerEvents[-(IControllerVars.CONTROLLER_EVENT_DOWN + FIXED_INDEX)] = false;
			}
			else if (!sm_prevoiusControllerEvents[-(IControllerVars.CONTROLLER_EVENT_DOWN + FIXED_INDEX)] && value2 > 200)
			{
				midlet.keyEventOccurred(IControllerVars.CONTROLLER_EVENT_DOWN, EVENT_KEY_PRESSED);
				sm_prevoiusControllerEvents[-(IControllerVars.CONTROLLER_EVENT_DOWN + FIXED_INDEX)] = true;
			}

			if (sm_prevoiusControllerEvents[-(IControllerVars.CONTROLLER_EVENT_UP + FIXED_INDEX)] && value2 > -200)
			{
				midlet.keyEventOccurred(IControllerVars.CONTROLLER_EVENT_UP, EVENT_KEY_RELEASED);
				sm_prevoiusControllerEvents[-(IControllerVars.CONTROLLER_EVENT_UP + FIXED_INDEX)] = false;
			}
			else if (!sm_prevoiusControllerEvents[-(IControllerVars.CONTROLLER_EVENT_UP + FIXED_INDEX)] && value2 < -200)
			{
				midlet.keyEventOccurred(IControllerVars.CONTROLLER_EVENT_UP, EVENT_KEY_PRESSED);
				sm_prevoiusControllerEvents[-(IControllerVars.CONTROLLER_EVENT_UP + FIXED_INDEX)] = true;
			}
		}
	}

	/// <summary>
	/// Single-language builds ignore the call. Otherwise the per-ID text cache and the character
	/// table are dropped; per-language caching keeps its entries because their keys include the
	/// language.
	/// </summary>
	public static void setSelectedLanguage(int a_index)
	{
		if(TextIDsVars.MULTI_LANGUAGE_BUILD)
		{
			if(Debugger.DEBUG_TOOLKIT && sm_languageCode != null)
			{
				if(a_index < 0 || a_index >= sm_languageCode.Length)
				{
					Debugger.verbose("Illegal language index: " + a_index);
				}
			}

			sm_selectedLanguage = a_index;

			// Language changed, so free the cache
			if(USE_TEXT_CACHING && !CACHE_ALL_TEXTS)
			{
				sm_textCache.clear();
			}

			if(Statics.USE_OPTIMIZED_TEXT_PACKING)
			{
				sm_textIndex = null;
			}
		}
	}

	/// <summary>
	/// Does nothing while sounds are skipped, at volume 0 or with ID -1. With
	/// SKIP_SIMULTANEOUS_SOUND_EFFECTS, an effect that is still playing blocks the new one.
	/// </summary>
	public static void playSoundEffect( int a_rid, int a_loopCount )
	{
		if(Statics.SKIP_SOUNDS_AFTER_PAUSE_UNTIL_KEY_PRESS && sm_skipSounds)
		{
			return;
		}

		if(sm_soundEffectVolume != 0 && a_rid != -1)
		{
			if(Statics.SKIP_SIMULTANEOUS_SOUND_EFFECTS && sm_currentSoundEffect != null)
			{
				if(sm_currentSoundEffect.getState() == javax.microedition.media.PlayerVars.STARTED)
				{
					return;
				}
			}

			// Music stops unless the two may overlap, and the previous effect stops unless effects
			// may overlap.
			if(!Statics.PLAY_MUSIC_AND_EFFECTS_SIMULTANEOUSLY)
			{
				stopMusic();
			}

			if(!Statics.PLAY_SIMULTANEOUS_SOUND_EFFECTS)
			{
				stopSoundEffect();
			}

			if(SOUND_LOOPING_BUG)
			{
				sm_soundEffectLoopsLeft = a_loopCount;
			}

			sm_currentSoundEffect = playMidi(a_rid, a_loopCount, sm_soundEffectVolume);

			if(Statics.PLAY_SIMULTANEOUS_SOUND_EFFECTS)
			{
				sm_soundEffets.addElement(sm_currentSoundEffect);
			}
		}
	}

	/// <summary>
	/// Restarts music left by pauseMusic. A closed or stopped-by-close player is rebuilt from the
	/// stored ID and loops left; an open one continues with start().
	/// </summary>
	public static void resumeMusic()
	{
		if(Statics.SKIP_SOUNDS_AFTER_PAUSE_UNTIL_KEY_PRESS && sm_skipSounds)
		{
			return;
		}

		if(sm_musicVolume != 0 && sm_currentMusic != null)
		{
			if(Statics.STOP_SOUND_INSTEAD_OF_PAUSE_SOUND)
			{
				sm_currentMusic = playMidi(sm_currentMusicRID, sm_musicLoopsLeft, sm_musicVolume);
			}
			else
			{
				try
				{
					if(sm_currentMusic.getState() == javax.microedition.media.PlayerVars.CLOSED)
					{
						sm_currentMusic = playMidi(sm_currentMusicRID, sm_musicLoopsLeft, sm_musicVolume);
					}
					else
					{
						sm_currentMusic.start();
					}
				}
				catch (java.lang.Exception exc )
				{
					if (Debugger.DEBUG_TOOLKIT)
					{
						Debugger.exceptionCaught( exc, "MMAPISounds.resumeMusic() - catch all" );
					}
				}
			}

			// Duration looping restarts its timer only for endless tracks.
			if(Statics.USE_SOUND_DURATION_FOR_LOOPING && sm_musicLoopsLeft == CONTINUOUS_LOOPING)
			{
				sm_soundTimeStamp = java.lang.System.currentTimeMillis();
			}
		}
	}

	/// <summary>
	/// Restores defaults before a new track: 16 channels marked unchanged, master volume 100 and
	/// normal rate.
	/// </summary>
	private static void resetDynamicSoundSettings()
	{
		if(USE_INGAME_CHANNEL_VOLUME_CONTROL)
		{
			sm_current_midi_channels_volume = ((int[])java.lang.TransXUtils.allocateArray(typeof(int), new int[]{16}));
			for( int i = 0; i < 16; i++ )
			{
				sm_current_midi_channels_volume[i] = CHANNEL_VOLUME_ORIGINAL;
			}
		}
		if(USE_INGAME_MASTER_VOLUME_CONTROL)
		{
			sm_current_master_volume = MASTER_VOLUME_MAX;
		}
		if(USE_INGAME_RATE_CONTROL)
		{
			sm_current_rate = MIDI_RATE_NORMAL;
		}
	}

	/// <summary>
	/// The valid range of 0 to 5 is checked only in debug builds; 0 also stops any effect that is
	/// playing.
	/// </summary>
	public static void setSoundEffectVolume( int a_volume )
	{
		if ( Debugger.DEBUG_TOOLKIT )
		{
			if ( a_volume < 0 || a_volume > 5 )
			{
				Debugger.verbose( "MMAPISound.setSoundEffectVolume() - illegal volume " + a_volume );
			}
		}

		sm_soundEffectVolume = a_volume;

		if(sm_soundEffectVolume == 0)
		{
			stopSoundEffect();
		}
	}

	/// <summary>
	/// Deletes the store and recreates it with one record, which therefore gets ID 1, the one
	/// readRecord reads. Null data leaves the store deleted, and read-only mode skips the write
	/// entirely.
	/// </summary>
	public static void writeRecord(String a_recordStore, sbyte[] a_data)
	{
		if (Statics.USE_MANUAL_PAUSE)
		{
			WelbeTixMIDlet.skipManualPause();
		}

		if (Statics.USE_TIMER_FOR_LICENSE_MANAGER)
		{
			WelbeTixMIDlet.skipTimer();
		}

		if(Statics.ENABLE_SETTING_RECORD_STORE_READ_ONLY && sm_readOnly)
		{
			return;
		}

		if(Debugger.DEBUG_TOOLKIT)
		{
			Debugger.doAssert(a_recordStore.length() <= 10,
				"Record store name length should be less or equal to ten characters. You are using " + a_recordStore + ".");
		}

		try
		{
			javax.microedition.rms.RecordStore.deleteRecordStore(a_recordStore);
		}
		catch (java.lang.Exception)
		{

		}

		if(a_data != null)
		{
			try
			{
				javax.microedition.rms.RecordStore store = javax.microedition.rms.RecordStore.openRecordStore(a_recordStore, true);
				store.addRecord(a_data, 0, a_data.Length);
				store.closeRecordStore();
			}
			catch (java.lang.Exception ex)
			{
				if (Debugger.DEBUG_TOOLKIT)
				{
					Debugger.exceptionCaught(ex, "Toolkit::setRecord()");
				}
			}
		}
	}

	/// <summary>
	/// Same as the two-argument form, except that FORCE_WRITING writes even in read-only mode.
	/// </summary>
	public static void writeRecord(String a_recordStore, sbyte[] a_data, int a_writeOption)
	{
		if (Statics.USE_MANUAL_PAUSE)
		{
			WelbeTixMIDlet.skipManualPause();
		}

		if (Statics.USE_TIMER_FOR_LICENSE_MANAGER)
		{
			WelbeTixMIDlet.skipTimer();
		}

		if(Statics.ENABLE_SETTING_RECORD_STORE_READ_ONLY && sm_readOnly && a_writeOption != FORCE_WRITING)
		{
			return;
		}

		if(Debugger.DEBUG_TOOLKIT)
		{
			Debugger.doAssert(a_recordStore.length() <= 10,
				"Record store name length should be less or equal to ten characters. You are using " + a_recordStore + ".");
		}

		try
		{
			javax.microedition.rms.RecordStore.deleteRecordStore(a_recordStore);
		}
		catch (java.lang.Exception)
		{

		}

		if(a_data != null)
		{
			try
			{
				javax.microedition.rms.RecordStore RS = javax.microedition.rms.RecordStore.openRecordStore(a_recordStore, true);
				RS.addRecord(a_data, 0, a_data.Length);
				RS.closeRecordStore();
			}
			catch (java.lang.Exception ex)
			{
				if (Debugger.DEBUG_TOOLKIT)
				{
					Debugger.exceptionCaught(ex, "Toolkit::setRecord()");
				}
			}
		}
	}

	/// <summary>
	/// Places a created soft key left or right, or stores it as the back key. By type, OK and EDIT
	/// go to the default side; a key already there with a higher type moves to the other side, and
	/// a new higher type pushes the other side's key across.
	/// </summary>
	public static void setSoftKey(int a_skId, int a_position)
	{
		if(Statics.USE_BACK_KEY_FUNCTIONALITY &&
		   a_position == SK_POSITION_BACK_KEY)
		{
			sm_backSoftKey = a_skId;
			return;
		}

		String tmpSkLabelText = (String) sm_softKeyPool.get( new java.lang.Integer(SOFTKEY_POOL_LABEL << SOFTKEY_POOL_SHIFT | a_skId) );
		int tmpSkType = ((java.lang.Integer) sm_softKeyPool.get( new java.lang.Integer(SOFTKEY_POOL_TYPE << SOFTKEY_POOL_SHIFT | a_skId) )).intValue();
		bool setLeft = true;

		if (Debugger.DEBUG_TOOLKIT)
		{
			if ( tmpSkLabelText == null )
			{
				Debugger.verbose( "MIDP2Canvas::setSoftKey() Illegal soft key ID " + a_skId );
			}

			if ( a_position < SK_POSITION_BY_TYPE || a_position > SK_POSITION_RIGHT )
			{
				Debugger.verbose( "MIDP2Canvas::setSoftKey() Illegal soft key priority " + a_position +
						". Should be between 0 and 2." );
			}

			if ( sm_leftSoftKey != NO_SOFT_KEY && sm_rightSoftKey != NO_SOFT_KEY )
			{
				Debugger.verbose( "MIDP2Canvas::setSoftKey() Trying to set third softkey." );
			}
		}

		int removeID = -1;

		// With USE_LEFT_SK_AS_DEFAULT, left EDIT (1) and new OK (0): 0 < 1 displaces EDIT, which
		// is re-set on the right, and OK goes left. A BACK (2) arriving while the right shows EXIT
		// (3) stays on the left.
		if ( a_position == SK_POSITION_BY_TYPE )
		{
			if ( tmpSkType == SK_TYPE_OK || tmpSkType == SK_TYPE_EDIT )
			{
				if(sm_leftSoftKey != NO_SOFT_KEY)
				{
					if ( tmpSkType < sm_leftSoftKeyType )
					{
						removeID = sm_leftSoftKey;
					}
					else
					{
						setLeft = false;
					}
				}
			}
			else
			{
				if ( sm_rightSoftKey == NO_SOFT_KEY )
				{
					setLeft = false;
				}
				else if ( tmpSkType > sm_rightSoftKeyType )
				{
					removeID = sm_rightSoftKey;
					setLeft = false;
				}
			}

			// Without USE_LEFT_SK_AS_DEFAULT, the chosen side is mirrored.
			if(!Statics.USE_LEFT_SK_AS_DEFAULT)
			{
				setLeft = !setLeft;
			}

			// A displaced key is re-set on the side opposite the new key after clearing both sides
			// and the back key; that explicit position keeps the nested call from displacing
			// again.
			if ( removeID != NO_SOFT_KEY )
			{
				removeAllSoftKeys();
				if ( setLeft )
				{
					setSoftKey( removeID, SK_POSITION_RIGHT );
				}
				else
				{
					setSoftKey( removeID, SK_POSITION_LEFT );
				}
			}
		}
		else if ( a_position != SK_POSITION_LEFT )
		{
			setLeft = false;
		}

		if(setLeft)
		{
			sm_leftSoftKey = a_skId;
			sm_leftSoftKeyLabel = tmpSkLabelText;
			sm_leftSoftKeyType = tmpSkType;
		}
		else
		{
			sm_rightSoftKey = a_skId;
			sm_rightSoftKeyLabel = tmpSkLabelText;
			sm_rightSoftKeyType = tmpSkType;
		}

		sm_redrawSoftKeyLabels = true;
	}

	/// <summary>
	/// Scales the music level by a percentage. With in-game volume, music volume 4 at 50 gives 4 ×
	/// 20 × 50 / 100 = 40; otherwise the level equals the percentage. It is stored only when a
	/// volume control exists.
	/// </summary>
	public static void setMasterVolume( int volume )
	{
		if(Statics.DEBUG)
		{
			if( volume < 0 || volume > 100 )
			{
				Debugger.verbose( "ERROR: setMasterVolume(): parameter volume out of range" );
			}
		}

		if(sm_currentMusic != null)
		{
			javax.microedition.media.control.VolumeControl vc = (javax.microedition.media.control.VolumeControl)sm_currentMusic.getControl(VOLUME_CONTROL);
			if(vc != null)
			{
				if(Statics.USE_INGAME_VOLUME_CONTROL)
				{
					int vol = sm_musicVolume * VOLUME_STEP_MMAPI * volume / 100;

					vc.setLevel( vol );
				}
				else
				{
					vc.setLevel( LEVEL_ON * volume / 100 );
				}
				sm_current_master_volume = volume;
			}
		}
	}

	public static bool getBacklightControlEnabled()
	{
		return sm_backlightEnabled;
	}

	/// <summary>
	/// Fills the keypad band black across the game width, then draws the keypad image at the top of
	/// the band, below the soft key strip.
	/// </summary>
	public static void drawVirtualKeypad(javax.microedition.lcdui.Graphics g)
	{
		g.setClip(0, 0, getScreenWidth(), sm_instance.getHeight());
		g.setColor(0, 0, 0);
		g.fillRect(0, getScreenHeight() + sm_softkeyAreaHeight, getScreenWidth(), virtual_keypad.getHeight());
		g.drawImage(virtual_keypad, 0, getScreenHeight() + sm_softkeyAreaHeight, javax.microedition.lcdui.Graphics.TOP | javax.microedition.lcdui.Graphics.LEFT);
	}

	/// <summary>
	/// MMAPI callback for every player built by createPlayer. It handles manual looping on end of
	/// media and, with STOP_ON_EVENT, pauses or resumes music when the audio device goes away or
	/// returns.
	/// </summary>
	public virtual void playerUpdate(javax.microedition.media.Player a_player, String a_event, java.lang.Object a_eventData)
	{
		if (Debugger.DEBUG_TOOLKIT)
		{
			Debugger.verbose("MMAPISound::playerUpdate(): player event " + a_event);
		}

		try
		{
			if(SOUND_LOOPING_BUG)
			{
				// Manual looping counts down the loops left; at 0 the sound is stopped, otherwise
				// it restarts, optionally after a 100 ms wait on the canvas monitor.
				if(a_event == javax.microedition.media.PlayerListenerVars.END_OF_MEDIA)
				{
					// Each end of media flips the toggle and only events leaving it false count;
					// starting from true set by playMidi, events 1, 3, 5 and so on are acted on.
					if(Statics.IGNORE_END_OF_MEDIA_EVENTS)
					{
						sm_ignoreStopEvents = !sm_ignoreStopEvents;
					}

					if(!Statics.IGNORE_END_OF_MEDIA_EVENTS || !sm_ignoreStopEvents)
					{
						if(a_player == sm_currentMusic)
						{
							if(sm_musicLoopsLeft != CONTINUOUS_LOOPING)
							{
								--sm_musicLoopsLeft;
							}

							if(sm_musicLoopsLeft == 0)
							{
								stopMusic();
							}
							else
							{
								if(Statics.WAIT_ON_UPDATE)
								{
									try
									{
										lock ( this ) 
										{
											wait(100);
										}
										sm_currentMusic.start();
									}
									catch (java.lang.Exception)
									{
										if(Debugger.DEBUG_TOOLKIT)
										{
											Debugger.verbose("Exception thrown on WAIT_ON_UPDATE");
										}
									}
								}
								else
								{
									sm_currentMusic.start();
								}
							}
						}
						else if(a_player == sm_currentSoundEffect)
						{
							if(sm_soundEffectLoopsLeft != CONTINUOUS_LOOPING)
							{
								--sm_soundEffectLoopsLeft;
							}

							if(sm_soundEffectLoopsLeft == 0)
							{
								stopSoundEffect();
							}
							else
							{

								if(Statics.WAIT_ON_UPDATE)
								{
									try
									{
										lock ( this ) 
										{
											wait(100);
										}
										sm_currentSoundEffect.start();
									}
									catch (java.lang.Exception)
									{
										if(Debugger.DEBUG_TOOLKIT)
										{
											Debugger.verbose("Exception thrown on WAIT_ON_UPDATE");
										}
									}
								}
								else
								{
									sm_currentSoundEffect.start();
								}
							}
						}
					}

					// With SET_SOUND_CONTROLS_ON_EVERY_LOOP, music gets its rate and volumes
					// re-applied after each loop.
					if(a_player == sm_currentMusic)
					{
						if(Statics.SET_SOUND_CONTROLS_ON_EVERY_LOOP)
						{
							setDynamicSoundSettings();
						}
					}
				}
			}

			// Music pauses when the device becomes unavailable and resumes when it returns, only
			// for an open player and nonzero music volume.
			if(Statics.STOP_ON_EVENT)
			{
				if(a_event == javax.microedition.media.PlayerListenerVars.DEVICE_UNAVAILABLE)
				{
					if(a_player.getState() != javax.microedition.media.PlayerVars.CLOSED)
					{
						Toolkit.pauseMusic();
					}
				}

				if(a_event == javax.microedition.media.PlayerListenerVars.DEVICE_AVAILABLE)
				{
					if(a_player.getState() != javax.microedition.media.PlayerVars.CLOSED)
					{
						if(sm_musicVolume != 0)
						{
							resumeMusic();
						}
					}
				}
			}
		}
		catch (java.lang.Exception except)
		{
			if (Debugger.DEBUG_TOOLKIT)
			{
				Debugger.exceptionCaught(except, "MMAPISound::playerUpdate(): catch all");
			}
		}
	}
	#region Sounds

	/// <summary>
	/// Returns 0 for every ID; duration looping compares elapsed time with this value.
	/// </summary>
	private static int getSoundLength(int a_rid)
	{
		return 0;
	}

	/// <summary>
	/// Returns the RateControl minimum, or 100000 when no music or control exists.
	/// </summary>
	public static int getMinSupportedRate()
	{
		if(sm_currentMusic != null)
		{
			fetchRateController();

			if(smRateController != null)
			{
				return smRateController.getMinRate();
			}
		}

		return DEFAULT_MMAPI_MIDI_RATE_NORMAL;
	}
	#endregion

	/// <summary>
	/// Replaces the first occurrence only; "%U of %U" with "5" gives "5 of %U".
	/// </summary>
	private static String replaceSubstring(String a_source, String a_replace, String a_by)
	{
		int index = a_source.indexOf(a_replace);
		if(index < 0)
		{
			return a_source;
		}

		return a_source.substring(0, index) + a_by + a_source.substring(index + a_replace.length());
	}

	/// <summary>
	/// Encodes application ID × 10000 + carrier ID property in base 36 (the value of
	/// SK_ID_RESTART), with digits 0–9 then A–Z; null when USE_CHOCOLATE_CLUB is off. IDs 12 and 34
	/// give 120034, which encodes as "2KMA".
	/// </summary>
	public static String getChocolateClubCode()
	{
		if(Statics.USE_CHOCOLATE_CLUB)
		{
			int val = java.lang.Integer.parseInt(Statics.APPLICATION_ID) * 10000 + java.lang.Integer.parseInt(getToolkitProperty(PROPERTY_ID_CARRIER_ID));
			java.lang.StringBuffer tmpStr = new java.lang.StringBuffer("");
			int alphabetBase = SK_ID_RESTART;
			int temp, currentPower = 1;

			do
			{
				// Each pass takes the digit for the current power, subtracts it and moves up one
				// power, prepending the digit; 120034 gives A, then M, K and 2.
				temp = (val / currentPower) % alphabetBase;
				val -= temp * currentPower;
				currentPower *= alphabetBase;

				if(temp > 9)
				{
					tmpStr.insert(0, (char) (temp - 10 + 'A'));
				}
				else
				{
					tmpStr.insert(0, temp);
				}
			}
			while(val > 0);

			return tmpStr.toString();
		}

		return null;
	}

	/// <summary>
	/// Fixed at 320 minus the strip under real screen size, or 320 under letterbox. With the
	/// keypad, the strip and keypad image are subtracted from the canvas height. Otherwise
	/// orientation is handled as in getScreenWidth, and touch screens subtract the strip.
	/// </summary>
	public static int getScreenHeight()
	{
		if(Statics.USE_REAL_SCREEN_SIZE)
		{
			return 320 - sm_softkeyAreaHeight;
		}

		if(Statics.USE_LETTER_BOX)
		{
			return 320;
		}

		if(Statics.USE_VIRTUAL_KEYPAD)
		{
			// For example, a 400 px canvas with an 18 px strip and a 100 px keypad leaves 282.
			return sm_instance.getHeight() - sm_softkeyAreaHeight - virtual_keypad.getHeight();
		}

		bool correctOrientation = false;
		int tmpScreenWidth = sm_instance.getWidth();
		int tmpScreenHeight = sm_instance.getHeight();
		int tmpScreenHeightNoSoftkeys = 0;

		if(Statics.PORTRAIT_MODE_NOT_SUPPORTED)
		{
			if(tmpScreenWidth > tmpScreenHeight)
			{
				sm_correctOrientationScreenHeight = tmpScreenHeight;
			}
			else
			{
				correctOrientation = true;
			}
		}
		else if(Statics.LANDSCAPE_MODE_NOT_SUPPORTED)
		{
			if(tmpScreenWidth < tmpScreenHeight)
			{
				sm_correctOrientationScreenHeight = tmpScreenHeight;
			}
			else
			{
				correctOrientation = true;
			}
		}
		
		if(correctOrientation)
		{
			if(sm_correctOrientationScreenHeight != 0)
			{
				tmpScreenHeightNoSoftkeys = sm_correctOrientationScreenHeight;
			}
			else
			{
				tmpScreenHeightNoSoftkeys = tmpScreenHeight;
			}
		}
		else
		{
			tmpScreenHeightNoSoftkeys = tmpScreenHeight;
		}

		if(!Statics.USE_TOUCH_SCREEN)
		{
			return tmpScreenHeightNoSoftkeys;
		}

		return tmpScreenHeightNoSoftkeys - sm_softkeyAreaHeight;
	}

	/// <summary>
	/// Full canvas height, with no strip or keypad removed.
	/// </summary>
	public static int getPhysicalScreenHeight()
	{
		return sm_instance.getHeight();
	}

	/// <summary>
	/// Preloaded players are kept reusable: stop and rewind when prefetched at load time, or stop
	/// and deallocate otherwise. Other players are closed, optionally followed by playing and
	/// closing an empty MIDI resource. Errors are caught; null is ignored.
	/// </summary>
	private static void stopMidi( javax.microedition.media.Player a_player )
	{
		if( a_player != null )
		{
			try
			{
				if(PRELOAD_SOUNDS)
				{
					if(PREFETCH_ON_LOADING)
					{
						a_player.stop();
						a_player.setMediaTime(0);
					}
					else
					{
						a_player.stop();
						a_player.deallocate();
					}
				}
				else
				{
					a_player.close();

					if(Statics.PLAY_EMPTY_SOUND_TO_STOP)
					{
						javax.microedition.media.Player player3 = javax.microedition.media.Manager.createPlayer(new java.io.ByteArrayInputStream(getResourceBytes(ResourceIDsVars.RID_SND_EMPTY)), "audio/x-mid");
						player3.start();
						player3.close();
						player3 = null;
					}
				}
			}
			catch ( java.lang.Exception e )
			{
				if (Debugger.DEBUG_TOOLKIT)
				{
					Debugger.exceptionCaught( e, "MMAPISounds.pauseMusic() - catch all" );
				}
			}
		}
	}

	/// <summary>
	/// Returns the RateControl maximum, or 100000 when no music or control exists.
	/// </summary>
	public static int getMaxSupportedRate()
	{
		if(sm_currentMusic != null)
		{
			fetchRateController();

			if(smRateController != null)
			{
				return smRateController.getMaxRate();
			}
		}

		return DEFAULT_MMAPI_MIDI_RATE_NORMAL;
	}

	/// <summary>
	/// Returns the ID on the given side, or the back key; MIDDLE and unknown positions give
	/// NO_SOFT_KEY.
	/// </summary>
	public static int getSoftKey( int a_position )
	{

		if(a_position == SK_POSITION_LEFT)
		{
			return sm_leftSoftKey;
		}
		else if(a_position == SK_POSITION_RIGHT)
		{
			return sm_rightSoftKey;
		}
		else if(Statics.USE_BACK_KEY_FUNCTIONALITY && a_position == SK_POSITION_BACK_KEY)
		{
			return sm_backSoftKey;
		}

		return NO_SOFT_KEY;
	}

	/// <summary>
	/// Requires initialize to have filled the code array.
	/// </summary>
	public static String getSelectedLanguageCode()
	{
		return sm_languageCode[sm_selectedLanguage];
	}

	/// <summary>
	/// Starts the app again on becoming visible, except for the one call that follows
	/// setVisible(true), unless forced by FORCE_RESUMING_ON_SHOW_NOTIFY. Listener errors are
	/// caught.
	/// </summary>
	public override void showNotify()
	{
		if(Debugger.DEBUG_TOOLKIT)
		{
			Debugger.verbose("ShowNotify");
		}

		if(!Statics.FORCE_RESUMING_ON_SHOW_NOTIFY && sm_settingAsCurrent)
		{
			sm_settingAsCurrent = false;
			return;
		}

		if(!Statics.DISABLE_HIDE_NOTIFY_PAUSE)
		{
			try
			{
				sm_listener.startApp();
			}
			catch(java.lang.Throwable exc)
			{
				if(Debugger.DEBUG_TOOLKIT)
				{
					Debugger.exceptionCaught(exc, "MIDP2Canvas::showNotify() catch-all");
				}
			}
		}
	}

	/// <summary>
	/// Does nothing.
	/// </summary>
	public static void setVibraEnabled(bool a_enabled)
	{

	}

	/// <summary>
	/// Key-driven devices get the labels drawn straight over the bottom of the game area every
	/// frame. Touch screens get a cached white strip, redrawn only when flagged and then drawn just
	/// below the game area.
	/// </summary>
	private static void drawSoftKeyLabels(javax.microedition.lcdui.Graphics a_graphics)
	{
		if(!Statics.USE_TOUCH_SCREEN)
		{
			int x = 0;
			int width = getScreenWidth();
			int tmpHeight = getScreenHeight() - 2;
			int tmpSKBorder = 2;

			// With this quirk, labels are inset by a sixth of the width, 40 px on a 240 px screen,
			// instead of 2 px.
			if(Platform.hasQuirk(Platform.Quirk.SOFTKEY_BUTTONS_INSET_TOWARDS_MIDDLE))
			{
				tmpSKBorder = getScreenWidth() / 6;
			}

			if(sm_leftSoftKey != NO_SOFT_KEY)
			{
				if(Statics.USE_GRAPHICAL_FONT_FOR_SOFTKEYS)
				{
					sm_softkeyImageFont.drawString(a_graphics, sm_leftSoftKeyLabel, (int)(x + tmpSKBorder), (int)(tmpHeight), javax.microedition.lcdui.Graphics.BOTTOM | javax.microedition.lcdui.Graphics.LEFT);
				}
				else
				{
					a_graphics.setColor(0);
					a_graphics.setFont(sm_softKeyFont);
					a_graphics.drawString(sm_leftSoftKeyLabel, (int)(x + tmpSKBorder), (int)(tmpHeight),  javax.microedition.lcdui.Graphics.BOTTOM | javax.microedition.lcdui.Graphics.LEFT);
				}
			}

			if(sm_rightSoftKey != NO_SOFT_KEY)
			{
				if(Statics.USE_GRAPHICAL_FONT_FOR_SOFTKEYS)
				{
					// The image font anchors left, so the right label's x is the width minus the
					// inset and the text width.
					sm_softkeyImageFont.drawString(a_graphics, sm_rightSoftKeyLabel, (int)(width - (int)(tmpSKBorder + sm_softkeyImageFont.stringWidth(sm_rightSoftKeyLabel))),(int)(tmpHeight), javax.microedition.lcdui.Graphics.BOTTOM | javax.microedition.lcdui.Graphics.LEFT);
				}
				else
				{
					a_graphics.setColor(0);
					a_graphics.setFont(sm_softKeyFont);
					a_graphics.drawString(sm_rightSoftKeyLabel, (int)(width - tmpSKBorder), (int)(tmpHeight),  javax.microedition.lcdui.Graphics.BOTTOM | javax.microedition.lcdui.Graphics.RIGHT);
				}
			}
		}
		else
		{
			// Caching the softkey area
			if (sm_redrawSoftKeyLabels)
			{
				// Redraws the cached strip image, creating it first if needed, only when a soft
				// key change flagged it.
				int x = 0;
				int width = getScreenWidth();
				int tmpSKBorder = 2;
				
				if(Platform.hasQuirk(Platform.Quirk.SOFTKEY_BUTTONS_INSET_TOWARDS_MIDDLE))
				{
					tmpSKBorder = getScreenWidth() / 6;
				}
				
				if(sm_softKeyAreaImage == null)
				{
					sm_softKeyAreaImage = javax.microedition.lcdui.Image.createImage(width, sm_softkeyAreaHeight);
					sm_softKeyAreaGraphics = sm_softKeyAreaImage.getGraphics();
				}
	
				int tmpHeight = sm_softkeyAreaHeight - 2;

				sm_softKeyAreaGraphics.setClip(0, 0, width, sm_softkeyAreaHeight);
				sm_softKeyAreaGraphics.setColor(0xFFFFFF);
				sm_softKeyAreaGraphics.fillRect(0, 0, width, sm_softkeyAreaHeight);
			
				if(sm_leftSoftKey != NO_SOFT_KEY)
				{		
					if(Statics.USE_GRAPHICAL_FONT_FOR_SOFTKEYS)
					{
						sm_softkeyImageFont.drawString(sm_softKeyAreaGraphics, sm_leftSoftKeyLabel, (int)(x + tmpSKBorder),(int)(tmpHeight), javax.microedition.lcdui.Graphics.BOTTOM | javax.microedition.lcdui.Graphics.LEFT);
					}		
					else
					{
						sm_softKeyAreaGraphics.setColor(0);
						sm_softKeyAreaGraphics.setFont(sm_softKeyFont);
						sm_softKeyAreaGraphics.drawString(sm_leftSoftKeyLabel, (int)(x + tmpSKBorder), (int)(tmpHeight),  javax.microedition.lcdui.Graphics.BOTTOM | javax.microedition.lcdui.Graphics.LEFT);
					}
				}
						
				if(sm_rightSoftKey != NO_SOFT_KEY)
				{
					if(Statics.USE_GRAPHICAL_FONT_FOR_SOFTKEYS)
					{
						sm_softkeyImageFont.drawString(sm_softKeyAreaGraphics, sm_rightSoftKeyLabel, (int)(width - (int)(tmpSKBorder + sm_softkeyImageFont.stringWidth(sm_rightSoftKeyLabel))),(int)(tmpHeight), javax.microedition.lcdui.Graphics.BOTTOM | javax.microedition.lcdui.Graphics.LEFT);
					}
					else
					{
						sm_softKeyAreaGraphics.setColor(0);
						sm_softKeyAreaGraphics.setFont(sm_softKeyFont);
						sm_softKeyAreaGraphics.drawString(sm_rightSoftKeyLabel, (int)(width - tmpSKBorder), (int)(tmpHeight), javax.microedition.lcdui.Graphics.BOTTOM | javax.microedition.lcdui.Graphics.RIGHT);
					}
				}
				sm_redrawSoftKeyLabels = false;
			}
		}			

		// The clip is limited to the strip so the cached image cannot overwrite the game area.
		if(Statics.USE_TOUCH_SCREEN)
		{		
			a_graphics.setClip(0, getScreenHeight(), getScreenWidth(), sm_softkeyAreaHeight);
			a_graphics.drawImage(sm_softKeyAreaImage, 0, getScreenHeight(), javax.microedition.lcdui.Graphics.TOP | javax.microedition.lcdui.Graphics.LEFT);
		}
	}	

	/// <summary>
	/// Returns the value for a property ID from 1 to PROPERTY_COUNT; IDs with neither a file value
	/// nor a JAD value give null.
	/// </summary>
	public static String getToolkitProperty(int a_id)
	{
		if(Debugger.DEBUG_TOOLKIT)
		{
			Debugger.doAssert(a_id > 0 && a_id <= PROPERTY_COUNT, "Illegal packager property ID " + a_id);
		}

		return sm_properties[(a_id - 1)];
	}

	/// <summary>
	/// The strip grows to the image font height plus 4 if that is taller, discarding the cached
	/// strip so it is rebuilt at the new height. It never shrinks.
	/// </summary>
	public static void setSoftkeyImageFont(ImageFont font)
	{
		sm_softkeyImageFont = font;

		if(sm_softkeyImageFont != null)
		{
			int newSoftkeyAreaHeight = sm_softkeyImageFont.getHeight() + 2 + 2;

			if(newSoftkeyAreaHeight > sm_softkeyAreaHeight)
			{
				sm_softkeyAreaHeight = newSoftkeyAreaHeight;

				sm_softKeyAreaImage = null;
				sm_redrawSoftKeyLabels = true;
			}
		}
	}

	/// <summary>
	/// Returns the characters a digit key cycles through for an input type, or null for non-digit
	/// keys or when no input type is enabled. The localized table is rebuilt whenever the language
	/// code changes.
	/// </summary>
	public static char[] getInputKeyMapping(int keyCode, int inputType)
	{
		if(!Statics.ENABLE_TEXT_INPUT && !Statics.ENABLE_LOCALIZED_TEXT_INPUT && !Statics.ENABLE_USER_NAME_INPUT && !Statics.ENABLE_PHONENUMBER_INPUT && !Statics.ENABLE_NUMERIC_INPUT)
		{
			return null;
		}

		if(smKeyMappings == null)
		{
			smKeyMappings = ((char[][][])java.lang.TransXUtils.allocateArray(typeof(char), new int[]{5, TextIDsVars.UNDEFINED_INT, TextIDsVars.UNDEFINED_INT}));
		}

		if(smKeyMappings[inputType] == null)
		{
			if(Statics.ENABLE_USER_NAME_INPUT && inputType == INPUT_TYPE_USER_NAME)
			{
				smKeyMappings[INPUT_TYPE_USER_NAME] = new char[10][] {new char[] {'0'}, new char[] {'1'}, new char[] {'A','B','C','2'}, new char[] {'D','E','F','3'}, new char[] {'G','H','I','4'},
											  new char[] { 'J', 'K', 'L', '5' }, new char[] { 'M', 'N', 'O', '6' }, new char[] { 'P', 'Q', 'R', 'S', '7' }, new char[] {'T','U','V','8'}, new char[] {'W','X','Y','Z','9'}};
				// Index 1, the value of INPUT_TYPE_TEXT, is the '1' key here; in user names it
				// offers '1' and '_'.
				smKeyMappings[INPUT_TYPE_USER_NAME][INPUT_TYPE_TEXT] = new char[] {'1', '_'};
			}
			else if(Statics.ENABLE_TEXT_INPUT && inputType == INPUT_TYPE_TEXT)
			{
				smKeyMappings[INPUT_TYPE_TEXT] = new char[10][] {new char[] {'0', ' '}, new char[] {'1'}, new char[] {'A','B','C','2'}, new char[] {'D','E','F','3'}, new char[] {'G','H','I','4'},
											  new char[] { 'J', 'K', 'L', '5' }, new char[] { 'M', 'N', 'O', '6' }, new char[] { 'P', 'Q', 'R', 'S', '7' }, new char[] {'T','U','V','8'}, new char[] {'W','X','Y','Z','9'}};
				// In plain text, the 1 key carries digit 1 and punctuation.
				smKeyMappings[INPUT_TYPE_TEXT][1] = new char[] {'1','.',',','?','!','\'','-','(',')',':', ';'};
			}
			else if(Statics.ENABLE_NUMERIC_INPUT && inputType == INPUT_TYPE_NUMERIC)
			{
				smKeyMappings[INPUT_TYPE_NUMERIC] = new char[10][] {new char[] {'0'}, new char[] {'1'}, new char[] {'2'}, new char[] {'3'}, new char[] {'4'},
											  new char[] { '5' }, new char[] { '6' }, new char[] { '7' }, new char[] { '8' }, new char[] { '9' }};
			}
			else if(Statics.ENABLE_PHONENUMBER_INPUT && inputType == INPUT_TYPE_PHONENUMBER)
			{
				smKeyMappings[INPUT_TYPE_PHONENUMBER] = new char[10][] {new char[] {'0'}, new char[] {'1'}, new char[] {'2'}, new char[] {'3'}, new char[] {'4'},
											  new char[] { '5' }, new char[] { '6' }, new char[] { '7' }, new char[] { '8' }, new char[] { '9' }};
			}
		}

		if(Statics.ENABLE_LOCALIZED_TEXT_INPUT)
		{
			String language = getSelectedLanguageCode();
			if(!language.equals(smCurrentKeyMappingLanguage))
			{
				smCurrentKeyMappingLanguage = language;

				// The localized table starts from the Latin layout, and the known language codes
				// replace some keys with accented or Greek sets.
				smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT] = new char[10][] {new char[] {'0'}, new char[] {'1'}, new char[] {'A','B','C','2'}, new char[] {'D','E','F','3'}, new char[] {'G','H','I','4'},
											  new char[] { 'J', 'K', 'L', '5' }, new char[] { 'M', 'N', 'O', '6' }, new char[] { 'P', 'Q', 'R', 'S', '7' }, new char[] {'T','U','V','8'}, new char[] {'W','X','Y','Z','9'}};

				if(language.equals("de"))
				{
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][2] = new char[] {'A','B','C','Ä','2'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][6] = new char[] {'M','N','O','Ö','6'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][8] = new char[] {'T','U','V','Ü','8'};
				}

				else if(language.equals("fr"))
				{
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][2] = new char[] {'A','B','C','À','Â','Ç','2'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][3] = new char[] {'D','E','F','É','È','Ê','Ë','3'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][4] = new char[] {'G','H','I','Ï','4'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][6] = new char[] {'M','N','O','Ô','6'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][8] = new char[] {'T','U','V','Ù','Û','Ü','8'};
				}

				else if(language.equals("it"))
				{
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][2] = new char[] {'A','B','C','À','2'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][3] = new char[] {'D','E','F','È','É','3'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][4] = new char[] {'G','H','I','Ì','4'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][6] = new char[] {'M','N','O','Ó','Ò','6'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][8] = new char[] {'T','U','V','Ù','8'};
				}

				else if(language.equals("es"))
				{
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][2] = new char[] {'A','B','C','Á','2'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][3] = new char[] {'D','E','F','É','3'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][4] = new char[] {'G','H','I','Í','4'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][6] = new char[] {'M','N','O','Ó','6'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][8] = new char[] {'T','U','V','Ú','Ü','8'};
				}

				else if(language.equals("pt"))
				{
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][2] = new char[] {'A','B','C','Ã','Â','Á','À','Ç','2'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][3] = new char[] {'D','E','F','Ê','É','3'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][4] = new char[] {'G','H','I','Í','4'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][6] = new char[] {'M','N','O','Õ','Ó','6'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][8] = new char[] {'T','U','V','Ú','8'};
				}

				else if(language.equals("el"))
				{
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][0] = new char[] {'Θ','Ξ','Ψ','Ω','0'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][2] = new char[] {'Α','Β','Γ','C','2'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][3] = new char[] {'Ε','Δ','Φ','D','F','3'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][4] = new char[] {'Η','Ι','G','4'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][5] = new char[] {'Κ','Λ','J','L','5'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][6] = new char[] {'Μ','Ν','Ο','6'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][7] = new char[] {'Ρ','Π','Σ','Q','R','S','7'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][8] = new char[] {'Τ','U','V','8'};
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][9] = new char[] {'Χ','Υ','Ζ','W','9'};
				}

				// The 0 key gets a space for every language; Greek keeps its extra letters ahead
				// of the digit and space.
				smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][0] = new char[] {'0', ' '};

				if(language.equals("el"))
				{
					smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][0] = new char[] {'Θ','Ξ','Ψ','Ω','0',' '};
				}

				// The 1 key gets the same punctuation set as plain text.
				smKeyMappings[INPUT_TYPE_LOCALIZED_TEXT][INPUT_TYPE_TEXT] = new char[] {'1','.',',','?','!','\'','-','(',')',':', ';'};
			}
		}

		// Digit keys index the table by digit; KEY_DOWN_LEFT (55) in text input yields P, Q, R, S,
		// 7.
		if(keyCode >= KEY_ACTION_4 && keyCode <= KEY_DOWN_RIGHT)
		{
			return(smKeyMappings[inputType][keyCode - KEY_ACTION_4]);
		}

		// Not a valid key
		return null;
	}

	/// <summary>
	/// Does nothing.
	/// </summary>
	public static void vibrate(int a_duration)
	{

	}
	#region License

	/// <summary>
	/// Removes all four pool slots of the ID; a key still on screen keeps its copied label until
	/// soft keys change.
	/// </summary>
	public static void freeSoftKey(int a_skId)
	{
		sm_softKeyPool.remove(new java.lang.Integer((SOFTKEY_POOL_TID << SOFTKEY_POOL_SHIFT) | a_skId));
		sm_softKeyPool.remove(new java.lang.Integer((SOFTKEY_POOL_LABEL << SOFTKEY_POOL_SHIFT) | a_skId));
		sm_softKeyPool.remove(new java.lang.Integer((SOFTKEY_POOL_IMAGE << SOFTKEY_POOL_SHIFT) | a_skId));
		sm_softKeyPool.remove(new java.lang.Integer((SOFTKEY_POOL_TYPE << SOFTKEY_POOL_SHIFT) | a_skId));
	}

	/// <summary>
	/// Created on first use by getLicenseManager and shared afterwards.
	/// </summary>
	private static ILicenseManager sm_licenseManager;

	public static ILicenseManager getLicenseManager()
	{
		if(sm_licenseManager == null)
		{
			sm_licenseManager = new FreeTrial();
		}

		return sm_licenseManager;
	}
	#endregion

	#region controller
	/// <summary>
	/// Returns null in every case.
	/// </summary>
	public static IController getUsedController()
	{
		return null;
	}
	#endregion

	#region HighScore
	/// <summary>
	/// Returns a new high score manager on each call.
	/// </summary>
	public static IHighScore getHighScoreManager()
	{
		return new WelbeTixHighScore();
	}
	#endregion

}
