/*
 * Draws the in-game screen each frame from GameEngine's static state, and turns GameEngine's
 * events into short-lived visual state here. initialize loads the fonts and power-up icons and
 * then calls reinitialize, which makes the off-screen background image and, when
 * Statics.BUFFERED_HUD_IMAGE is set, the HUD image. initGraphics or initGraphics2 then load the
 * in-game sprites over several calls. On each tick logicUpdate counts down timers, effects and
 * pop-ups, advances the loaded sprites' animations and picks the colour theme, while notify sets
 * those timers and flags from events. doDraw repaints the background image only when sm_redraw
 * asks for it, and the screen shake moves only the playfields, effects, power-ups and objects, not
 * the HUD or pop-ups.
 */
using System;
using javax.microedition.lcdui;

/// <summary>
/// In-game drawing and HUD. Reads GameEngine's state each frame and turns its events into effects.
/// Sprites are placed by the top-left corner of their box, or centred on a point, whatever their
/// pivot.
/// </summary>
public class VisualEngine
{
	// Colour profile roles, in the order Statics lists them for each theme
	private const int SHADOW = 0, MIDDLE = 1, HIGHLIGHT = 2, HIGHLIGHT2 = 3, HUD = 4, PADDLEAREA = 5, HUDREFLECTION = 6, HUDITEMS = 7;

	// COLOR1 to COLOR17, then the bonus playfield's theme
	public static int[][] sm_colorProfiles = new int[][]
	{
		new int[] { Statics.COLOR1_SHADOW, Statics.COLOR1_MIDDLE, Statics.COLOR1_HIGHLIGHT, Statics.COLOR1_HIGHLIGHT2, Statics.COLOR1_HUD, Statics.COLOR1_PADDLEAREA, Statics.COLOR1_HUDREFLECTION, Statics.COLOR1_HUDITEMS },
		new int[] { Statics.COLOR2_SHADOW, Statics.COLOR2_MIDDLE, Statics.COLOR2_HIGHLIGHT, Statics.COLOR2_HIGHLIGHT2, Statics.COLOR2_HUD, Statics.COLOR2_PADDLEAREA, Statics.COLOR2_HUDREFLECTION, Statics.COLOR2_HUDITEMS },
		new int[] { Statics.COLOR3_SHADOW, Statics.COLOR3_MIDDLE, Statics.COLOR3_HIGHLIGHT, Statics.COLOR3_HIGHLIGHT2, Statics.COLOR3_HUD, Statics.COLOR3_PADDLEAREA, Statics.COLOR3_HUDREFLECTION, Statics.COLOR3_HUDITEMS },
		new int[] { Statics.COLOR4_SHADOW, Statics.COLOR4_MIDDLE, Statics.COLOR4_HIGHLIGHT, Statics.COLOR4_HIGHLIGHT2, Statics.COLOR4_HUD, Statics.COLOR4_PADDLEAREA, Statics.COLOR4_HUDREFLECTION, Statics.COLOR4_HUDITEMS },
		new int[] { Statics.COLOR5_SHADOW, Statics.COLOR5_MIDDLE, Statics.COLOR5_HIGHLIGHT, Statics.COLOR5_HIGHLIGHT2, Statics.COLOR5_HUD, Statics.COLOR5_PADDLEAREA, Statics.COLOR5_HUDREFLECTION, Statics.COLOR5_HUDITEMS },
		new int[] { Statics.COLOR6_SHADOW, Statics.COLOR6_MIDDLE, Statics.COLOR6_HIGHLIGHT, Statics.COLOR6_HIGHLIGHT2, Statics.COLOR6_HUD, Statics.COLOR6_PADDLEAREA, Statics.COLOR6_HUDREFLECTION, Statics.COLOR6_HUDITEMS },
		new int[] { Statics.COLOR7_SHADOW, Statics.COLOR7_MIDDLE, Statics.COLOR7_HIGHLIGHT, Statics.COLOR7_HIGHLIGHT2, Statics.COLOR7_HUD, Statics.COLOR7_PADDLEAREA, Statics.COLOR7_HUDREFLECTION, Statics.COLOR7_HUDITEMS },
		new int[] { Statics.COLOR8_SHADOW, Statics.COLOR8_MIDDLE, Statics.COLOR8_HIGHLIGHT, Statics.COLOR8_HIGHLIGHT2, Statics.COLOR8_HUD, Statics.COLOR8_PADDLEAREA, Statics.COLOR8_HUDREFLECTION, Statics.COLOR8_HUDITEMS },
		new int[] { Statics.COLOR9_SHADOW, Statics.COLOR9_MIDDLE, Statics.COLOR9_HIGHLIGHT, Statics.COLOR9_HIGHLIGHT2, Statics.COLOR9_HUD, Statics.COLOR9_PADDLEAREA, Statics.COLOR9_HUDREFLECTION, Statics.COLOR9_HUDITEMS },
		new int[] { Statics.COLOR10_SHADOW, Statics.COLOR10_MIDDLE, Statics.COLOR10_HIGHLIGHT, Statics.COLOR10_HIGHLIGHT2, Statics.COLOR10_HUD, Statics.COLOR10_PADDLEAREA, Statics.COLOR10_HUDREFLECTION, Statics.COLOR10_HUDITEMS },
		new int[] { Statics.COLOR11_SHADOW, Statics.COLOR11_MIDDLE, Statics.COLOR11_HIGHLIGHT, Statics.COLOR11_HIGHLIGHT2, Statics.COLOR11_HUD, Statics.COLOR11_PADDLEAREA, Statics.COLOR11_HUDREFLECTION, Statics.COLOR11_HUDITEMS },
		new int[] { Statics.COLOR12_SHADOW, Statics.COLOR12_MIDDLE, Statics.COLOR12_HIGHLIGHT, Statics.COLOR12_HIGHLIGHT2, Statics.COLOR12_HUD, Statics.COLOR12_PADDLEAREA, Statics.COLOR12_HUDREFLECTION, Statics.COLOR12_HUDITEMS },
		new int[] { Statics.COLOR13_SHADOW, Statics.COLOR13_MIDDLE, Statics.COLOR13_HIGHLIGHT, Statics.COLOR13_HIGHLIGHT2, Statics.COLOR13_HUD, Statics.COLOR13_PADDLEAREA, Statics.COLOR13_HUDREFLECTION, Statics.COLOR13_HUDITEMS },
		new int[] { Statics.COLOR14_SHADOW, Statics.COLOR14_MIDDLE, Statics.COLOR14_HIGHLIGHT, Statics.COLOR14_HIGHLIGHT2, Statics.COLOR14_HUD, Statics.COLOR14_PADDLEAREA, Statics.COLOR14_HUDREFLECTION, Statics.COLOR14_HUDITEMS },
		new int[] { Statics.COLOR15_SHADOW, Statics.COLOR15_MIDDLE, Statics.COLOR15_HIGHLIGHT, Statics.COLOR15_HIGHLIGHT2, Statics.COLOR15_HUD, Statics.COLOR15_PADDLEAREA, Statics.COLOR15_HUDREFLECTION, Statics.COLOR15_HUDITEMS },
		new int[] { Statics.COLOR16_SHADOW, Statics.COLOR16_MIDDLE, Statics.COLOR16_HIGHLIGHT, Statics.COLOR16_HIGHLIGHT2, Statics.COLOR16_HUD, Statics.COLOR16_PADDLEAREA, Statics.COLOR16_HUDREFLECTION, Statics.COLOR16_HUDITEMS },
		new int[] { Statics.COLOR17_SHADOW, Statics.COLOR17_MIDDLE, Statics.COLOR17_HIGHLIGHT, Statics.COLOR17_HIGHLIGHT2, Statics.COLOR17_HUD, Statics.COLOR17_PADDLEAREA, Statics.COLOR17_HUDREFLECTION, Statics.COLOR17_HUDITEMS },
		new int[] { Statics.BONUS_COLOR_SHADOW, Statics.BONUS_COLOR_MIDDLE, Statics.BONUS_COLOR_HIGHLIGHT, Statics.BONUS_COLOR_HIGHLIGHT2, Statics.BONUS_COLOR_HUD, Statics.BONUS_COLOR_PADDLEAREA, Statics.BONUS_COLOR_HUDREFLECTION, Statics.BONUS_COLOR_HUDITEMS }
	};
	/// <summary>
	/// Index of the last of the 18 rows in sm_colorProfiles, the bonus theme; rows 0 to 16 are the
	/// ordinary themes.
	/// </summary>
	private const int BONUS_COLOR_PROFILE = 17;
	// The order in which Infinite Tower's (and the other towers') playfields take the themes
	public static int[] INFINITE_COLOR_PROFILES = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 };
	/// <summary>
	/// Row of sm_colorProfiles used for drawing. In game mode 2 logicUpdate leaves it unchanged, so
	/// any value set elsewhere stays; in other modes a change sets both redraw flags.
	/// </summary>
	public static int sm_currentColorProfile = 0;

	/// <summary>
	/// Makes the next doDraw repaint the background image, and doDraw clears it; it starts true so
	/// that the first frame paints the image.
	/// </summary>
	public static bool sm_redraw = true;
	/// <summary>
	/// Only read when the HUD is buffered: it makes drawHud repaint sm_hud even if no HUD value has
	/// changed.
	/// </summary>
	public static bool sm_redrawHud = true;
	/// <summary>
	/// Set by initGraphics2 once its step has loaded the last entry of RIDS.
	/// </summary>
	public static bool finishedLoadStep = false;
	/// <summary>
	/// Set and cleared only by setPowerUpActive from notify; drawObjects reads four of them and
	/// drawPowerUps reads sm_grenadeActive.
	/// </summary>
	public static bool sm_unstoppableActive, sm_grenadeActive, sm_ballControlActive, sm_magnetActive, sm_freezeShotActive;

	public static SpriteObject sm_rectFontSmall, sm_rectFontLarge;
	public static SpriteObject[] sm_powerUpIcons;
	/// <summary>
	/// Parallel to ElneNia.POWERUP_MENU_TIDS and indexed by the power-up number a box event
	/// carries; an entry stays null when its TID is negative, and then no name pop-up is drawn.
	/// </summary>
	private static java.lang.String[] sm_powerUpNames;

	// Power-up icons by GameEngine.OBJ_* index
	private static int[] POWERUP_ICON_RIDS = new int[]
	{
		ResourceIDsVars.ANM_POWERUP_SLOWDOWNBALL, ResourceIDsVars.ANM_POWERUP_SPEEDUPBALL, ResourceIDsVars.ANM_POWERUP_MULTIBALL, ResourceIDsVars.ANM_POWERUP_MAGNET,
		ResourceIDsVars.ANM_POWERUP_LASER, ResourceIDsVars.ANM_POWERUP_MISSILO, ResourceIDsVars.ANM_POWERUP_NUKE, ResourceIDsVars.ANM_POWERUP_SMARTBOMB,
		ResourceIDsVars.ANM_POWERUP_FREEZESHOT, ResourceIDsVars.ANM_POWERUP_BALLCONTROL, ResourceIDsVars.ANM_POWERUP_UNSTOPPABLE, ResourceIDsVars.ANM_POWERUP_ROCKET,
		ResourceIDsVars.ANM_POWERUP_GRENADE, ResourceIDsVars.ANM_POWERUP_GUNS, ResourceIDsVars.ANM_POWERUP_MIXUP, ResourceIDsVars.ANM_POWERUP_DOUBLESCORE,
		ResourceIDsVars.ANM_POWERUP_QUADSCORE, ResourceIDsVars.ANM_POWERUP_BIGPADDLE, ResourceIDsVars.ANM_POWERUP_SMALLPADDLE, ResourceIDsVars.ANM_POWERUP_EXTRAPADDLE,
		ResourceIDsVars.ANM_POWERUP_MIRROR, ResourceIDsVars.ANM_POWERUP_RANDOM
	};
	// Power-ups that come in the negative container; random comes in the neutral one
	private const int NEGATIVE_POWERUPS = 1 << GameEngine.OBJ_SPEED_UP | 1 << GameEngine.OBJ_MIX | 1 << GameEngine.OBJ_SMALL_PADDLE | 1 << GameEngine.OBJ_MIRROR;

	// In-game sprites, loaded a step at a time. The bricks come first: eleven colours around the
	// colour circle, each small, medium and large, then the other brick kinds in the same sizes.
	private static int[] RIDS = new int[]
	{
		ResourceIDsVars.ANM_BRICK_SMALL_RED, ResourceIDsVars.ANM_BRICK_MEDIUM_RED, ResourceIDsVars.ANM_BRICK_LARGE_RED,
		ResourceIDsVars.ANM_BRICK_SMALL_ORANGERED, ResourceIDsVars.ANM_BRICK_MEDIUM_ORANGERED, ResourceIDsVars.ANM_BRICK_LARGE_ORANGERED,
		ResourceIDsVars.ANM_BRICK_SMALL_ORANGE, ResourceIDsVars.ANM_BRICK_MEDIUM_ORANGE, ResourceIDsVars.ANM_BRICK_LARGE_ORANGE,
		ResourceIDsVars.ANM_BRICK_SMALL_YELLOWORANGE, ResourceIDsVars.ANM_BRICK_MEDIUM_YELLOWORANGE, ResourceIDsVars.ANM_BRICK_LARGE_YELLOWORANGE,
		ResourceIDsVars.ANM_BRICK_SMALL_YELLOW, ResourceIDsVars.ANM_BRICK_MEDIUM_YELLOW, ResourceIDsVars.ANM_BRICK_LARGE_YELLOW,
		ResourceIDsVars.ANM_BRICK_SMALL_YELLOWGREEN, ResourceIDsVars.ANM_BRICK_MEDIUM_YELLOWGREEN, ResourceIDsVars.ANM_BRICK_LARGE_YELLOWGREEN,
		ResourceIDsVars.ANM_BRICK_SMALL_GREEN, ResourceIDsVars.ANM_BRICK_MEDIUM_GREEN, ResourceIDsVars.ANM_BRICK_LARGE_GREEN,
		ResourceIDsVars.ANM_BRICK_SMALL_CYAN, ResourceIDsVars.ANM_BRICK_MEDIUM_CYAN, ResourceIDsVars.ANM_BRICK_LARGE_CYAN,
		ResourceIDsVars.ANM_BRICK_SMALL_BLUE, ResourceIDsVars.ANM_BRICK_MEDIUM_BLUE, ResourceIDsVars.ANM_BRICK_LARGE_BLUE,
		ResourceIDsVars.ANM_BRICK_SMALL_PURPLE, ResourceIDsVars.ANM_BRICK_MEDIUM_PURPLE, ResourceIDsVars.ANM_BRICK_LARGE_PURPLE,
		ResourceIDsVars.ANM_BRICK_SMALL_PINK, ResourceIDsVars.ANM_BRICK_MEDIUM_PINK, ResourceIDsVars.ANM_BRICK_LARGE_PINK,
		ResourceIDsVars.ANM_BRICK_SMALL_ROCK, ResourceIDsVars.ANM_BRICK_MEDIUM_ROCK, ResourceIDsVars.ANM_BRICK_LARGE_ROCK,
		ResourceIDsVars.ANM_BRICK_SMALL_METAL, ResourceIDsVars.ANM_BRICK_MEDIUM_METAL, ResourceIDsVars.ANM_BRICK_LARGE_METAL,
		ResourceIDsVars.ANM_BRICK_SMALL_UNBREAKABLE, ResourceIDsVars.ANM_BRICK_MEDIUM_UNBREAKABLE, ResourceIDsVars.ANM_BRICK_LARGE_UNBREAKABLE,
		ResourceIDsVars.ANM_BRICK_SMALL_FADETOWHITE, ResourceIDsVars.ANM_BRICK_MEDIUM_FADETOWHITE, ResourceIDsVars.ANM_BRICK_LARGE_FADETOWHITE,
		ResourceIDsVars.ANM_BRICK_SMALL_BREAK, ResourceIDsVars.ANM_BRICK_MEDIUM_BREAK, ResourceIDsVars.ANM_BRICK_LARGE_BREAK,
		ResourceIDsVars.ANM_BRICK_KEY, ResourceIDsVars.ANM_BRICK_BONUS,
		ResourceIDsVars.ANM_PADDLE_SMALL, ResourceIDsVars.ANM_PADDLE_BASIC, ResourceIDsVars.ANM_PADDLE_LARGE, ResourceIDsVars.ANM_BALL,
		ResourceIDsVars.ANM_CONTAINER_POSITIVE, ResourceIDsVars.ANM_CONTAINER_NEUTRAL, ResourceIDsVars.ANM_CONTAINER_NEGATIVE,
		ResourceIDsVars.ANM_EFFECT_MINE_BOMB, ResourceIDsVars.ANM_EFFECT_ROCKET, ResourceIDsVars.ANM_EFFECT_GRENADE, ResourceIDsVars.ANM_EFFECT_NUKE_CIRCLE,
		ResourceIDsVars.ANM_EFFECT_FREEZESHOT_BALL, ResourceIDsVars.ANM_EFFECT_UNSTOPPABLE_BALL, ResourceIDsVars.ANM_EFFECT_BALL_CONTROL,
		ResourceIDsVars.ANM_SNAKE_UP, ResourceIDsVars.ANM_SNAKE_DOWN, ResourceIDsVars.ANM_SNAKE_LEFT, ResourceIDsVars.ANM_SNAKE_RIGHT, ResourceIDsVars.ANM_SNAKE_BODY,
		ResourceIDsVars.ANM_INVADER_NORMAL_OPEN, ResourceIDsVars.ANM_INVADER_NORMAL_CLOSED, ResourceIDsVars.ANM_INVADER_ROCK_OPEN,
		ResourceIDsVars.ANM_INVADER_ROCK_CLOSED, ResourceIDsVars.ANM_INVADER_METAL_OPEN, ResourceIDsVars.ANM_INVADER_METAL_CLOSED,
		ResourceIDsVars.ANM_LIFE_TOPHUD, ResourceIDsVars.ANM_SCROLLING_INDICATOR, ResourceIDsVars.ANM_SCROLLING_INDICATOR_DOWN,
		ResourceIDsVars.ANM_EXPLOSION, ResourceIDsVars.ANM_PADDLE_BASIC_BREAK, ResourceIDsVars.ANM_RECT_FONT_LARGE_ABC
	};
	/// <summary>
	/// Each constant must equal its entry's position in RIDS, so inserting an entry shifts all
	/// later ones. For example, 11 colours times 3 sizes gives 33, so ROCK is 33. BRICKS, 50, is
	/// both the number of brick entries and the first paddle, and ABC is the last of RIDS' 81
	/// entries, at 80.
	/// </summary>
	private const int ROCK = 33, METAL = 36, UNBREAKABLE = 39, FADE = 42, BREAK = 45, KEY = 48, BONUS = 49, BRICKS = 50;
	private const int PADDLE = 50, BALL = 53, CONTAINER = 54, MINE = 57, ROCKET = 58, GRENADE = 59, NUKE = 60, FREEZE = 61, UNSTOPPABLE = 62, BALL_CONTROL = 63;
	private const int SNAKE = 64, INVADER = 69, LIFE = 75, SCROLL = 76, EXPLOSION = 78, PADDLE_BREAK = 79, ABC = 80;
	/// <summary>
	/// Slots stay null until loaded. sm_basicBricks, declared next, refers to this same array, so
	/// freeGraphics' nulling shows through it; static fields initialise in text order, so this
	/// field must stay above it.
	/// </summary>
	private static SpriteObject[] sm_sprites = new SpriteObject[RIDS.Length];
	// The first three sprites are the basic bricks of the first colour, small to large
	public static SpriteObject[] sm_basicBricks = sm_sprites;

	/// <summary>
	/// An effect's lifetime in ms; doDraw maps the elapsed part of it onto the sprite's animation
	/// frames.
	/// </summary>
	private const int EFFECT_TIME = Tuner.TILE_ANIMATION_FRAME_COUNT * Tuner.TILE_ANIMATION_FRAME_TIME;
	/// <summary>
	/// The name pop-up's lifetime; over it the name rises 1 pixel per 50 ms.
	/// </summary>
	private const int POPUP_TIME = 2 * Tuner.POWERUP_ANIMATION_TIME;
	/// <summary>
	/// Both the number of blocks in a milestone pile's bottom row and the most rows a pile has, so
	/// it also sets the milestone image's size.
	/// </summary>
	private const int MILESTONES = 16;

	/// <summary>
	/// sm_clock adds up every deltaTime; sm_clock / 250 &amp; 1 flips every 250 ms and drives the
	/// blinking of frozen tiles and the rocket aim line.
	/// </summary>
	private static int sm_width, sm_height, sm_hudHeight, sm_clock;
	private static Image sm_background, sm_hud;
	private static Graphics sm_backgroundGraphics, sm_hudGraphics;
	/// <summary>
	/// The last values painted into the buffered HUD, in drawHud's order: lives, score, multiplier,
	/// centre value, time flash.
	/// </summary>
	private static int[] sm_hudValues = new int[5];
	private static java.util.Random sm_random = new java.util.Random();
	/// <summary>
	/// The timers count down to 0 in logicUpdate. sm_indicator is 0 for no arrow, 1 for the upward
	/// scroll indicator and 2 for the downward one.
	/// </summary>
	private static int sm_shakeTime, sm_shakeStrength, sm_fadeTime, sm_fadeDuration, sm_timeFlash, sm_ballHitTime, sm_indicator;
	/// <summary>
	/// True when a fade runs from black to the theme, false when it runs to black.
	/// </summary>
	private static bool sm_fadeUp = true;
	// Running effects: sprite, world x, world y, time left
	private static int[][] sm_effects = new int[8][];
	// Pop-ups: the collected power-up's name, the multiplier, the time bonus: value, world x, world y, time left
	private static int[] sm_namePopup = new int[4], sm_multiplierPopup = new int[4], sm_timePopup = new int[4];
	/// <summary>
	/// Set from the time event's kind; it chooses the large, mid-screen form of the time pop-up.
	/// </summary>
	private static bool sm_timePopupInFront;

	/// <summary>
	/// load returns null for an entry of RID_INVALID, so an icon slot can be null; drawCentred
	/// skips null sprites.
	/// </summary>
	public static void initialize(int screenWidth, int screenHeight)
	{
		sm_rectFontSmall = load(ResourceIDsVars.ANM_RECT_FONT_SMALL);
		sm_rectFontLarge = load(ResourceIDsVars.ANM_RECT_FONT_LARGE);
		sm_powerUpIcons = new SpriteObject[POWERUP_ICON_RIDS.Length];
		for (int i = 0; i < sm_powerUpIcons.Length; i++)
		{
			sm_powerUpIcons[i] = load(POWERUP_ICON_RIDS[i]);
		}
		initPowerUpNames();
		// Called last so the images are made and both redraw flags are set once everything above
		// is loaded.
		reinitialize(screenWidth, screenHeight);
	}

	public static void reinitialize(int screenWidth, int screenHeight)
	{
		// The HUD takes the top row of the playfield, above the upper paddle's row
		sm_hudHeight = GameEngine.playfieldToScreenY(1);
		// The images are only made again on the first call or when the screen size changes;
		// otherwise the existing ones are kept and only repainted.
		if (sm_background == null || screenWidth != sm_width || screenHeight != sm_height)
		{
			sm_background = Image.createImage(screenWidth, screenHeight);
			sm_backgroundGraphics = sm_background.getGraphics();
			// Without a buffered HUD, sm_hud stays null and drawHud paints the items straight onto
			// the screen.
			if (Statics.BUFFERED_HUD_IMAGE)
			{
				sm_hud = Image.createImage(screenWidth, sm_hudHeight);
				sm_hudGraphics = sm_hud.getGraphics();
			}
		}
		sm_width = screenWidth;
		sm_height = screenHeight;
		// A new or resized image starts blank, and the theme or height may have changed, so both
		// parts are repainted on the next doDraw.
		sm_redraw = sm_redrawHud = true;
	}

	public static void initPowerUpNames()
	{
		sm_powerUpNames = new java.lang.String[ElneNia.POWERUP_MENU_TIDS.Length];
		for (int i = 0; i < sm_powerUpNames.Length; i++)
		{
			// A negative TID marks a power-up with no menu text; its name stays null.
			if (ElneNia.POWERUP_MENU_TIDS[i] >= 0)
			{
				sm_powerUpNames[i] = Toolkit.getText(ElneNia.POWERUP_MENU_TIDS[i]);
			}
		}
	}

	/// <summary>
	/// Loads a quarter of the in-game sprites: step 0 the bricks, steps 1 to 3 the rest.
	/// </summary>
	public static void initGraphics(int step)
	{
		// rest is 81 - 50 = 31. Step 0 loads entries 0 to 49, step 1 entries 50 to 59 (50 + 31/3),
		// step 2 entries 60 to 69 (50 + 62/3) and step 3 entries 70 to 80 (50 + 93/3). Multiplying
		// before dividing makes the last slice end exactly at RIDS.Length.
		int rest = RIDS.Length - BRICKS;
		loadSprites(step == 0 ? 0 : BRICKS + rest * (step - 1) / 3, step == 0 ? BRICKS : BRICKS + rest * step / 3);
	}

	/// <summary>
	/// Loads two sprites per step, from step 1, and tells when the last is in.
	/// </summary>
	public static void initGraphics2(int step)
	{
		// Step n loads entries 2n - 2 and 2n - 1. Step 40 reaches entry 79 (80 < 81, not finished)
		// and step 41 asks for 80 and 81, which loadSprites clamps to 80, and sets the flag since
		// 82 >= 81. Step 0 loads nothing.
		loadSprites(2 * step - 2, 2 * step);
		finishedLoadStep = 2 * step >= RIDS.Length;
	}

	/// <summary>
	/// Lets the in-game sprites go: the bricks only, or all of them.
	/// </summary>
	public static void freeGraphics(bool all)
	{
		// Counts down from 49 when freeing only the bricks, or from 80 when freeing all; the
		// cleared slots let loadSprites load those sprites again later.
		for (int i = (all ? RIDS.Length : BRICKS) - 1; i >= 0; i--)
		{
			if (sm_sprites[i] != null)
			{
				sm_sprites[i].freeResources();
				sm_sprites[i] = null;
			}
		}
	}

	private static void loadSprites(int from, int to)
	{
		// The range is clamped to the array, and slots already loaded are skipped, so overlapping
		// or repeated steps neither reload nor replace a sprite.
		for (int i = Math.Max(0, from); i < Math.Min(to, RIDS.Length); i++)
		{
			if (sm_sprites[i] == null)
			{
				sm_sprites[i] = load(RIDS[i]);
			}
		}
	}

	private static SpriteObject load(int resourceId)
	{
		return resourceId == ResourceIDsVars.RID_INVALID ? null : new SpriteObject(SpriteObject.loadAnimation(resourceId), true);
	}

	public static void resetBallHits()
	{
		sm_ballHitTime = 0;
	}

	public static void logicUpdate(int deltaTime)
	{
		// Counters clamp at 0, but the pop-up times may go negative; drawPopups only shows a
		// pop-up while its time is above 0.
		sm_clock += deltaTime;
		sm_shakeTime = Math.Max(0, sm_shakeTime - deltaTime);
		sm_timeFlash = Math.Max(0, sm_timeFlash - deltaTime);
		sm_ballHitTime = Math.Max(0, sm_ballHitTime - deltaTime);
		sm_namePopup[3] -= deltaTime;
		sm_multiplierPopup[3] -= deltaTime;
		sm_timePopup[3] -= deltaTime;
		// While a fade runs, the background image is repainted each tick with the next blend
		// amount.
		if (sm_fadeTime > 0)
		{
			sm_fadeTime = Math.Max(0, sm_fadeTime - deltaTime);
			sm_redraw = true;
		}
		for (int i = 0; i < sm_effects.Length; i++)
		{
			// The && keeps empty slots from being touched; an effect's slot is freed on the tick
			// its time reaches 0 or below.
			if (sm_effects[i] != null && (sm_effects[i][3] -= deltaTime) <= 0)
			{
				sm_effects[i] = null;
			}
		}
		for (int i = 0; i < sm_sprites.Length; i++)
		{
			if (sm_sprites[i] != null)
			{
				sm_sprites[i].logicUpdate(deltaTime);
			}
		}
		for (int i = 0; i < sm_powerUpIcons.Length; i++)
		{
			if (sm_powerUpIcons[i] != null)
			{
				sm_powerUpIcons[i].logicUpdate(deltaTime);
			}
		}
		// The towers take their playfields' themes in turn; a classic level brings its own
		if (ElneNia.sm_currentGameMode != 2)
		{
			// For example, with a tower base of 20 and smSOI of 3, (20 + 3) % 17 gives 6, so
			// COLOR7's theme is used. Mode 4 takes sm_infiniteTowerBase and the other modes take
			// sm_revolutionTowerBaseHeight; a bonus playfield always takes row 17.
			int profile = GameEngine.smPlayfieldType == GameEngine.PLAYFIELD_TYPE_BONUS ? BONUS_COLOR_PROFILE
				: INFINITE_COLOR_PROFILES[Math.Abs((ElneNia.sm_currentGameMode == 4 ? ElneNia.sm_infiniteTowerBase : ElneNia.sm_revolutionTowerBaseHeight) + GameEngine.smSOI) % INFINITE_COLOR_PROFILES.Length];
			// Only a real change sets the redraw flags, so the background is not repainted on
			// every tick.
			if (profile != sm_currentColorProfile)
			{
				sm_currentColorProfile = profile;
				sm_redraw = sm_redrawHud = true;
			}
		}
	}

	/// <summary>
	/// Takes one of GameEngine's events; arg0 and arg1 are the values given to GameEngine.addEvent.
	/// </summary>
	public static void notify(int eventId, int arg0, int arg1)
	{
		// The low byte picks the event kind. For the power-up box event the higher bits carry the
		// power-up number, e.g. (5 << 8) | kind gives power-up 5.
		switch (eventId & 0xFF)
		{
		case GameEngine.EVENT_COLLISION_PADDLE_POWERUP_BOX:
			setPowerUpActive(eventId >> 8, true);
			// The pop-up stores the power-up number, which drawPopups uses to look up the name,
			// and arg0 and arg1 as the world position where it rises from.
			setPopup(sm_namePopup, eventId >> 8, arg0, arg1, POPUP_TIME);
			break;
		case GameEngine.EVENT_STATE_CHANGE_POWER_UP_INACTIVATED:
			setPowerUpActive(arg0, false);
			break;
		case GameEngine.EVENT_COLLISION_BALL_PADDLE:
		case GameEngine.EVENT_COLLISION_BALL_TILE:
		case GameEngine.EVENT_COLLISION_BALL_BORDER:
			// drawObjects shows the ball's second frame while sm_ballHitTime is above 0.
			if (Statics.USE_BALL_BOUNCING_ANIMATION)
			{
				sm_ballHitTime = Tuner.BALL_HIT_ANIMATION_TIME;
			}
			break;
		case GameEngine.EVENT_DESTRUCTION_TILE:
			if (Statics.USE_TILE_EXPLOSIONS)
			{
				// arg0 indexes smTileVector, and a tile of size 1 to 3 selects break sprite BREAK
				// + 0 to BREAK + 2.
				int tile = GameEngine.smTileVector[arg0];
				addEffect(BREAK + GameEngine.getTileSimplexSize(tile) - 1, tileX(tile), tileY(tile));
			}
			break;
		case GameEngine.EVENT_DESTRUCTION_PADDLE:
			if (Statics.USE_PADDLE_EFFECTS)
			{
				// The break effect is placed by paddle 0's top-left corner.
				addEffect(PADDLE_BREAK, GameEngine.smPaddle[0][GameEngine.OBJ_X_OFFSET], GameEngine.smPaddle[0][GameEngine.OBJ_Y_OFFSET]);
			}
			break;
		case GameEngine.EVENT_STATE_CHANGE_OBJECT_DESTROYED:
			{
				// Mines keep x in slot 2, rockets and grenades in slot 1; grenades keep y in slot 2
				int[] obj = arg0 == GameEngine.OBJ_MINE ? GameEngine.smMines[arg1] : arg0 == GameEngine.OBJ_ROCKET ? GameEngine.smRockets[arg1] : arg0 == GameEngine.OBJ_GRENADE ? GameEngine.smGrenades[arg1] : null;
				if (obj != null)
				{
					// Mines and rockets keep y in slot 3. For any other object kind obj is null
					// and no explosion is added.
					addEffectCentred(EXPLOSION, obj[arg0 == GameEngine.OBJ_MINE ? 2 : 1], obj[arg0 == GameEngine.OBJ_GRENADE ? 2 : 3]);
				}
			}
			break;
		case GameEngine.EVENT_MULTIPLIER_INCREASE:
			if (Statics.USE_SCORE_MULTIPLIER_ZOOMERS)
			{
				// arg0 is the new multiplier and arg1 the index in smTileVector of the tile it
				// appears over.
				setPopup(sm_multiplierPopup, arg0, tileX(GameEngine.smTileVector[arg1]), tileY(GameEngine.smTileVector[arg1]), Tuner.POWERUP_ANIMATION_TIME);
			}
			break;
		case GameEngine.EVENT_SCREEN_SHAKE:
			sm_shakeTime = arg0;
			sm_shakeStrength = arg1;
			break;
		case GameEngine.EVENT_DO_COLOR_FADE_DOWN:
		case GameEngine.EVENT_DO_COLOR_FADE_UP:
			// Both the time left and the full length are set; drawBackground works out the blend
			// from them.
			sm_fadeTime = sm_fadeDuration = arg0;
			sm_fadeUp = eventId == GameEngine.EVENT_DO_COLOR_FADE_UP;
			sm_redraw = true;
			break;
		case GameEngine.EVENT_DO_COLOR_FADE_TIME_INDICATOR:
			sm_timeFlash = arg0;
			break;
		case GameEngine.EVENT_TIME_EXTENDED_FOREGROUND:
		case GameEngine.EVENT_TIME_EXTENDED_BACKGROUND:
		case GameEngine.EVENT_TIME_PENALTY:
			// A penalty stores a negated amount so drawPopups prints "-"; arg0 is the pop-up's
			// time and the 0, 0 position is never read, as the pop-up is drawn at fixed screen
			// places.
			setPopup(sm_timePopup, eventId == GameEngine.EVENT_TIME_PENALTY ? -arg1 : arg1, 0, 0, arg0);
			sm_timePopupInFront = eventId == GameEngine.EVENT_TIME_EXTENDED_FOREGROUND;
			break;
		case GameEngine.EVENT_SCROLLING_INDICATORS_ON:
			sm_indicator = 1;
			break;
		case GameEngine.EVENT_SCROLL_DOWN:
			sm_indicator = 2;
			break;
		case GameEngine.EVENT_DO_RESET:
			// Clears timers, pop-ups, effects and the indicator, and forces a full repaint;
			// sm_ballHitTime is left alone here, and resetBallHits clears it.
			sm_shakeTime = sm_fadeTime = sm_fadeDuration = sm_timeFlash = 0;
			sm_fadeUp = true;
			sm_namePopup[3] = sm_multiplierPopup[3] = sm_timePopup[3] = 0;
			sm_effects = new int[sm_effects.Length][];
			sm_indicator = 0;
			sm_redraw = sm_redrawHud = true;
			break;
		case GameEngine.EVENT_SCROLLING_INDICATORS_OFF:
		case GameEngine.EVENT_SCROLL_UP:
			sm_indicator = 0;
			break;
		case GameEngine.EVENT_CREATION_TOWER:
		case GameEngine.EVENT_CREATION_PADDLE:
		case GameEngine.EVENT_STATE_CHANGE_MINIGAME:
		case GameEngine.EVENT_REQUEST_REPAINT:
			// These events change what the background or HUD shows, so both are repainted.
			sm_redraw = true;
			sm_redrawHud = true;
			break;
		case GameEngine.EVENT_UPDATE_HUD:
			sm_redrawHud = true;
			break;
		}
	}

	private static int tileX(int tile)
	{
		// Turns the tile's column in the current playfield, smSOI, into world x; true selects the
		// x axis and tileY passes false for y.
		return GameEngine.playfieldToWorld(GameEngine.smSOI, GameEngine.getTileSimplexXPos(tile), true);
	}

	private static int tileY(int tile)
	{
		return GameEngine.playfieldToWorld(GameEngine.smSOI, GameEngine.getTileSimplexYPos(tile), false);
	}

	private static void setPowerUpActive(int powerUp, bool active)
	{
		// Only these five power-ups have flags here; any other number is ignored.
		switch (powerUp)
		{
		case GameEngine.OBJ_MAGNET: sm_magnetActive = active; break;
		case GameEngine.OBJ_FREEZE_SHOT: sm_freezeShotActive = active; break;
		case GameEngine.OBJ_BALL_CONTROL: sm_ballControlActive = active; break;
		case GameEngine.OBJ_UNSTOPPABLE: sm_unstoppableActive = active; break;
		case GameEngine.OBJ_GRENADE: sm_grenadeActive = active; break;
		}
	}

	private static void setPopup(int[] popup, int value, int worldX, int worldY, int time)
	{
		// Layout shared by all three pop-ups: value, world x, world y, time left.
		popup[0] = value;
		popup[1] = worldX;
		popup[2] = worldY;
		popup[3] = time;
	}

	private static void addEffect(int sprite, int worldX, int worldY)
	{
		// Takes the first free of the 8 slots; when all are busy the new effect is dropped.
		for (int i = 0; i < sm_effects.Length; i++)
		{
			if (sm_effects[i] == null)
			{
				sm_effects[i] = new int[] { sprite, worldX, worldY, EFFECT_TIME };
				return;
			}
		}
	}

	private static void addEffectCentred(int sprite, int worldX, int worldY)
	{
		if (sm_sprites[sprite] != null)
		{
			// The sprite's size is in screen pixels, so it is scaled to world units by
			// PHYSICS_GRAPHICS_UNIT_RATIO before halving. A sprite that is not loaded adds no
			// effect.
			addEffect(sprite, worldX - sm_sprites[sprite].getWidth() * GameEngine.PHYSICS_GRAPHICS_UNIT_RATIO / 2, worldY - sm_sprites[sprite].getHeight() * GameEngine.PHYSICS_GRAPHICS_UNIT_RATIO / 2);
		}
	}

	public static void doDraw(Graphics g, int width, int height)
	{
		int[] profile = sm_colorProfiles[sm_currentColorProfile];
		// The background image is only repainted when flagged; otherwise the last painted image is
		// copied.
		if (sm_redraw)
		{
			sm_redraw = false;
			drawBackground(sm_backgroundGraphics, profile);
		}
		g.drawImage(sm_background, 0, 0, Graphics.TOP | Graphics.LEFT);
		// Statics.DRAW_HUD_ON_TOP decides whether the HUD goes under the playfield's contents or
		// over them.
		if (!Statics.DRAW_HUD_ON_TOP)
		{
			drawHud(g, profile);
		}

		int dx = 0, dy = 0;
		if (Statics.USE_SCREEN_SHAKING && sm_shakeTime > 0)
		{
			// nextInt(2s + 1) - s gives -s to s; with a strength of 3, nextInt(7) gives 0 to 6, so
			// the offset is -3 to 3 on each axis.
			dx = sm_random.nextInt(2 * sm_shakeStrength + 1) - sm_shakeStrength;
			dy = sm_random.nextInt(2 * sm_shakeStrength + 1) - sm_shakeStrength;
		}
		g.translate(dx, dy);
		// A classic level is one playfield; a tower shows whichever of its playfields are in view
		int count = ElneNia.sm_currentGameMode == 2 ? 0 : GameEngine.smNumOfPlayfields;
		// The current playfield is drawn first and skipped in the loop, so no playfield is drawn
		// twice.
		drawPlayfield(g, GameEngine.smSOI, height);
		for (int i = 0; i < count; i++)
		{
			if (i != GameEngine.smSOI)
			{
				drawPlayfield(g, i, height);
			}
		}
		for (int i = 0; i < sm_effects.Length; i++)
		{
			int[] e = sm_effects[i];
			if (e != null && sm_sprites[e[0]] != null)
			{
				SpriteObject s = sm_sprites[e[0]];
				// For example, with EFFECT_TIME 400, 100 ms left and 6 frames, (400 - 100) * 6 /
				// 400 gives frame 4. A new effect shows frame 0, and the last frame is reached
				// just before removal.
				s.setAnimationFrame((EFFECT_TIME - e[3]) * s.getCurrentAnimationData()[SpriteObject.FRAMECOUNT] / EFFECT_TIME);
				draw(g, s, GameEngine.worldToScreenX(e[1]), GameEngine.worldToScreenY(e[2]));
			}
		}
		drawPowerUps(g);
		drawObjects(g, profile);
		// The shake is undone before the HUD and pop-ups, which stay still.
		g.translate(-dx, -dy);

		if (Statics.DRAW_HUD_ON_TOP)
		{
			drawHud(g, profile);
		}
		drawPopups(g, profile);
		// The up arrow shows just under the HUD only while the playfield is open; the down arrow
		// sits one HUD height above the bottom only while scrolling down.
		if (sm_indicator == 1 && GameEngine.smPlayfieldState == GameEngine.PLAYFIELD_STATE_OPENED)
		{
			drawCentred(g, sm_sprites[SCROLL], width / 2, sm_hudHeight + sm_hudHeight / 2);
		}
		else if (sm_indicator == 2 && GameEngine.smPlayfieldScrollingState == GameEngine.PLAYFIELD_SCROLL_DOWN)
		{
			drawCentred(g, sm_sprites[SCROLL + 1], width / 2, height - sm_hudHeight);
		}
	}

	private static void drawBackground(Graphics g, int[] profile)
	{
		// A fade runs from black to the theme, or to black where it stays
		int fade = sm_fadeDuration == 0 ? 256 : (sm_fadeDuration - sm_fadeTime) * 256 / sm_fadeDuration;
		fade = sm_fadeUp ? fade : 256 - fade;
		int left = GameEngine.smLeftBorder, right = GameEngine.smRightBorder;
		int paddleY = GameEngine.worldToScreenY(GameEngine.smPaddle[0][GameEngine.OBJ_Y_OFFSET]);
		// The shadow colour fills the whole screen, then the middle colour the space between the
		// borders above paddle 0, and the paddle-area colour the space below it.
		g.setColor(blend(0, profile[SHADOW], fade));
		g.fillRect(0, 0, sm_width, sm_height);
		g.setColor(blend(0, profile[MIDDLE], fade));
		g.fillRect(left, 0, right - left, paddleY);
		g.setColor(blend(0, profile[PADDLEAREA], fade));
		g.fillRect(left, paddleY, right - left, sm_height - paddleY);
	}

	private static void drawHud(Graphics g, int[] profile)
	{
		int mode = ElneNia.sm_currentGameMode;
		// Time Attack counts its time in 250 ms ticks; the towers show the height reached
		int centre = mode == 3 ? GameEngine.smTime / 4 : mode == 2 ? ElneNia.sm_currentLevel + 1
			: (mode == 4 ? ElneNia.sm_infiniteTowerBase : ElneNia.sm_revolutionTowerBaseHeight) + GameEngine.smSOI + 1;
		// A new array on each call, so storing it as sm_hudValues below keeps no link to later
		// frames.
		int[] values = new int[] { GameEngine.smLives, GameEngine.smDisplayedPoints, GameEngine.smCurrentMultiplier * GameEngine.smNxMultiplier, centre, sm_timeFlash > 0 ? 1 : 0 };
		if (Statics.BUFFERED_HUD_IMAGE)
		{
			for (int i = 0; i < values.Length; i++)
			{
				// Any value that differs from the last painted one forces the buffered HUD to be
				// repainted.
				sm_redrawHud |= values[i] != sm_hudValues[i];
			}
			if (sm_redrawHud)
			{
				sm_redrawHud = false;
				sm_hudValues = values;
				drawHudItems(sm_hudGraphics, profile, values);
			}
			g.drawImage(sm_hud, 0, 0, Graphics.TOP | Graphics.LEFT);
		}
		else
		{
			drawHudItems(g, profile, values);
		}
	}

	private static void drawHudItems(Graphics g, int[] profile, int[] values)
	{
		// Two bands: the top half of the HUD in the HUD colour and the bottom half in the
		// reflection colour.
		int y = sm_hudHeight / 2;
		g.setColor(profile[HUD]);
		g.fillRect(0, 0, sm_width, y);
		g.setColor(profile[HUDREFLECTION]);
		g.fillRect(0, y, sm_width, sm_hudHeight - y);
		SpriteObject life = sm_sprites[LIFE];
		// Lives start after the icon and a 2-pixel gap. For example, an icon 10 wide gives x = 14
		// and centres the icon at 8; with no icon the lives start at 2.
		int x = 2 + (life == null ? 0 : life.getWidth() + 2);
		drawCentred(g, life, 2 + (x - 2) / 2, y);
		g.setColor(profile[HUDITEMS]);
		drawScore(g, sm_rectFontSmall, x, y, values[0], 256, false, false);
		// The multiplier only shows above 1, centred at three eighths of the width.
		if (values[2] > 1)
		{
			drawText(g, sm_rectFontSmall, "" + values[2], sm_width * 3 / 8, y, 256, 1);
		}
		// The score is right-aligned 2 pixels from the edge; the centre value turns HIGHLIGHT2
		// while the time flash runs.
		drawScore(g, sm_rectFontSmall, sm_width - 2, y, values[1], 256, true, false);
		g.setColor(values[4] != 0 ? profile[HIGHLIGHT2] : profile[HUDITEMS]);
		drawScore(g, sm_rectFontSmall, sm_width / 2, y, values[3], 256, false, true);
	}

	private static void drawPlayfield(Graphics g, int layer, int height)
	{
		int[] meta = GameEngine.smLayersMetadata[layer];
		int top = GameEngine.worldToScreenY(meta[GameEngine.LAYER_Y_OFFSET]);
		// A playfield whose top is below the screen, or whose bottom is above it, is skipped.
		if (top > height || top + GameEngine.playfieldToScreenY(GameEngine.PLAYFIELD_H) < 0)
		{
			return;
		}
		// Each layer owns a run of smTileVector that starts at its tile position and holds its
		// total number of tiles.
		for (int i = meta[GameEngine.LAYER_TILE_VEC_POS_OFFSET]; i < meta[GameEngine.LAYER_TILE_VEC_POS_OFFSET] + meta[GameEngine.LAYER_TOT_NUM_OF_TILES_OFFSET]; i++)
		{
			int tile = GameEngine.smTileVector[i];
			if (GameEngine.isTileSimplexAlive(tile))
			{
				draw(g, tileSprite(tile),
					GameEngine.worldToScreenX(GameEngine.playfieldToWorld(layer, GameEngine.getTileSimplexXPos(tile), true)),
					GameEngine.worldToScreenY(GameEngine.playfieldToWorld(layer, GameEngine.getTileSimplexYPos(tile), false)));
			}
		}
	}

	private static SpriteObject tileSprite(int tile)
	{
		// Tile sizes 1 to 3 become 0 to 2, the offset within each small, medium and large triple.
		int size = GameEngine.getTileSimplexSize(tile) - 1;
		int state = GameEngine.getTileSimplexState(tile);
		int type = GameEngine.getTileSimplexType(tile);
		// Exploding and freezing tiles show white; frozen ones blink
		if (state >= GameEngine.TILE_STATE_EXPLODING && state <= GameEngine.TILE_STATE_FREEZING || state == GameEngine.TILE_STATE_FREEZED && (sm_clock / 250 & 1) == 0)
		{
			return sm_sprites[FADE + size];
		}
		switch (type)
		{
		case GameEngine.TILE_TYPE_KEY: return sm_sprites[KEY];
		case GameEngine.TILE_TYPE_BONUS: return sm_sprites[BONUS];
		case GameEngine.TILE_TYPE_UNBREAKABLE: return sm_sprites[UNBREAKABLE + size];
		case GameEngine.TILE_TYPE_BLOCKER_2: return sm_sprites[ROCK + size];
		case GameEngine.TILE_TYPE_BLOCKER_4: return sm_sprites[METAL + size];
		// A basic brick takes the triple of the colour brickColor picks: 3 * colour + size.
		case GameEngine.TILE_TYPE_BLOCKER: return sm_sprites[3 * brickColor(GameEngine.getTileSimplexColor(tile)) + size];
		}
		// Invader types are tested before snake types, so snake types must lie below the invader
		// range. For example, the second invader type with 3 moves gives 69 + 2 + 1 = 72, the
		// closed rock invader; types below the snake range draw nothing.
		if (type >= GameEngine.TILE_TYPE_SPACE_INVADERS_BASIC)
		{
			return sm_sprites[INVADER + 2 * (type - GameEngine.TILE_TYPE_SPACE_INVADERS_BASIC) + (GameEngine.smSpaceInvadersMoveCount & 1)];
		}
		return type >= GameEngine.TILE_TYPE_SNAKE_HEAD_UP ? sm_sprites[SNAKE + type - GameEngine.TILE_TYPE_SNAKE_HEAD_UP] : null;
	}

	/// <summary>
	/// A basic brick's colour: the three tile colours take colours across the colour circle from
	/// the current theme's hue (the themes run from pink round to red).
	/// </summary>
	private static int brickColor(int color)
	{
		// Theme 0 and colour 0 give (10 + 3) % 11 = 2, orange. Theme 16 gives 16 * 10 / 16 = 10,
		// so (0 + 3) % 11 = 3. Each tile colour moves two places round the 11 colours, and the sum
		// never goes below 0 since the theme part is at most 10.
		return (10 - sm_currentColorProfile * 10 / 16 + 3 + 2 * color) % 11;
	}

	private static void drawObjects(Graphics g, int[] profile)
	{
		for (int i = 0; i < GameEngine.smBoxes.Length; i++)
		{
			int[] box = GameEngine.smBoxes[i];
			if (box[GameEngine.OBJ_STATE_OFFSET] == GameEngine.OBJ_STATE_ACTIVE)
			{
				int type = box[GameEngine.OBJ_SUBSTATE_OFFSET];
				int x = GameEngine.worldToScreenX(box[GameEngine.OBJ_X_OFFSET]), y = GameEngine.worldToScreenY(box[GameEngine.OBJ_Y_OFFSET]);
				// Random uses the neutral container (offset 1), power-ups whose bit is in
				// NEGATIVE_POWERUPS use the negative one (offset 2), and all others the positive
				// one; OBJ_MIX, for example, gets the negative container.
				drawCentred(g, sm_sprites[CONTAINER + (type == GameEngine.OBJ_RANDOM ? 1 : (NEGATIVE_POWERUPS & 1 << type) != 0 ? 2 : 0)], x, y);
				drawCentred(g, sm_powerUpIcons[type], x, y);
			}
		}
		for (int i = 0; i < GameEngine.smPaddle.Length; i++)
		{
			int[] paddle = GameEngine.smPaddle[i];
			if (paddle[GameEngine.OBJ_STATE_OFFSET] != GameEngine.OBJ_STATE_INACTIVE)
			{
				int w = paddle[GameEngine.OBJ_COL_RECT_WIDTH_OFFSET];
				int x = GameEngine.worldToScreenX(paddle[GameEngine.OBJ_X_OFFSET]), y = GameEngine.worldToScreenY(paddle[GameEngine.OBJ_Y_OFFSET]);
				// The paddle sprite follows the collision width: the small or big power-up width
				// picks those sprites, and any other width the basic one.
				draw(g, sm_sprites[PADDLE + (w == GameEngine.POWER_UP_SMALL_PADDLE_WIDTH ? 0 : w == GameEngine.POWER_UP_BIG_PADDLE_WIDTH ? 2 : 1)], x, y);
				if (sm_ballControlActive && i == 0)
				{
					// The collision width is in world units, so it is divided by the ratio to get
					// pixels and halved to centre the marker on paddle 0.
					drawCentred(g, sm_sprites[BALL_CONTROL], x + w / GameEngine.PHYSICS_GRAPHICS_UNIT_RATIO / 2, y);
				}
				if (sm_magnetActive)
				{
					g.setColor(profile[HIGHLIGHT2]);
					// While the magnet runs, a 2-pixel strip in HIGHLIGHT2 lies along the top of
					// each paddle.
					g.fillRect(x, y, w / GameEngine.PHYSICS_GRAPHICS_UNIT_RATIO, 2);
				}
			}
		}
		for (int i = 0; i < GameEngine.smBalls.Length; i++)
		{
			int[] ball = GameEngine.smBalls[i];
			if (ball[GameEngine.OBJ_STATE_OFFSET] != GameEngine.OBJ_STATE_INACTIVE)
			{
				int x = GameEngine.worldToScreenX(ball[GameEngine.OBJ_X_OFFSET]), y = GameEngine.worldToScreenY(ball[GameEngine.OBJ_Y_OFFSET]);
				// Freeze shot takes precedence over unstoppable; with neither active the overlay
				// is null and nothing is drawn.
				drawCentred(g, sm_freezeShotActive ? sm_sprites[FREEZE] : sm_unstoppableActive ? sm_sprites[UNSTOPPABLE] : null, x, y);
				SpriteObject s = sm_sprites[BALL];
				// A ball with a bouncing animation shows its second frame for a moment after a hit
				if (s != null && s.getCurrentAnimationData()[SpriteObject.FRAMECOUNT] > 1)
				{
					s.setAnimationFrame(sm_ballHitTime > 0 ? 1 : 0);
				}
				drawCentred(g, s, x, y);
			}
		}
	}

	private static void drawPowerUps(Graphics g)
	{
		// Paddle 0's substate holds one bit per power-up, numbered by GameEngine.OBJ_*.
		int flags = GameEngine.smPaddle[0][GameEngine.OBJ_SUBSTATE_OFFSET];
		if (Statics.USE_POWERUP_LASER && (flags & 1 << GameEngine.OBJ_LASER) != 0)
		{
			for (int i = 0; i < GameEngine.smLasers.Length; i++)
			{
				int[] l = GameEngine.smLasers[i];
				if ((l[GameEngine.POWER_UP_LASER_STATUS_OFFSET] >> GameEngine.LASER_ACTV_BIT & GameEngine.LASER_ACTV_MASK) != 0)
				{
					int x = GameEngine.worldToScreenX(l[GameEngine.POWER_UP_LASER_START_X_OFFSET]);
					int y0 = GameEngine.worldToScreenY(l[GameEngine.POWER_UP_LASER_END_Y_OFFSET]), y1 = GameEngine.worldToScreenY(l[GameEngine.POWER_UP_LASER_START_Y_OFFSET]);
					g.setColor(Statics.LASER_EDGE);
					// Each active laser is a 3-pixel band in the edge colour with a white line
					// down its middle, from its end y to its start y.
					g.fillRect(x - 1, Math.Min(y0, y1), 3, Math.Abs(y1 - y0));
					g.setColor(Statics.COLOR_WHITE);
					g.drawLine(x, y0, x, y1);
				}
			}
		}
		if (Statics.USE_POWERUP_MINE)
		{
			for (int i = 0; i < GameEngine.smMines.Length; i++)
			{
				int[] m = GameEngine.smMines[i];
				// Only mines that are active and still in the no-collision state are drawn.
				if ((m[0] >> GameEngine.MINE_ACTV_BIT & GameEngine.MINE_ACTV_MASK) != 0 && (m[0] >> GameEngine.MINE_STAT_BIT & GameEngine.MINE_STAT_MASK) == GameEngine.MINE_STATE_NO_COLLISION)
				{
					drawCentred(g, sm_sprites[MINE], GameEngine.worldToScreenX(m[GameEngine.POWER_UP_MINE_X1_OFFSET]), GameEngine.worldToScreenY(m[GameEngine.POWER_UP_MINE_Y0_OFFSET]));
				}
			}
		}
		if (Statics.USE_POWERUP_ROCKET && (flags & 1 << GameEngine.OBJ_ROCKET) != 0)
		{
			for (int i = 0; i < GameEngine.smRockets.Length; i++)
			{
				int[] r = GameEngine.smRockets[i];
				int state = r[0] >> GameEngine.ROCKET_STAT_BIT & GameEngine.ROCKET_STAT_MASK;
				if ((r[0] >> GameEngine.ROCKET_ACTV_BIT & GameEngine.ROCKET_ACTV_MASK) == 0)
				{
					continue;
				}
				if (state == GameEngine.ROCKET_STATE_AIM)
				{
					// The aim runs up from the paddle's middle to the top of the playfield
					int[] p = GameEngine.smPaddle[0];
					int x = GameEngine.worldToScreenX(p[GameEngine.OBJ_X_OFFSET] + p[GameEngine.OBJ_COL_RECT_WIDTH_OFFSET] / 2);
					// The aim line switches between the two colours every 250 ms and runs from the
					// top of the current playfield down to the paddle.
					g.setColor((sm_clock / 250 & 1) == 0 ? Statics.ROCKET_AIM_COLOR_1 : Statics.ROCKET_AIM_COLOR_2);
					g.drawLine(x, GameEngine.worldToScreenY(GameEngine.smLayersMetadata[GameEngine.smSOI][GameEngine.LAYER_Y_OFFSET]), x, GameEngine.worldToScreenY(p[GameEngine.OBJ_Y_OFFSET]));
				}
				else if (state == GameEngine.ROCKET_STATE_LAUNCHED)
				{
					drawCentred(g, sm_sprites[ROCKET], GameEngine.worldToScreenX(r[GameEngine.POWER_UP_ROCKET_X0_OFFSET]), GameEngine.worldToScreenY(r[GameEngine.POWER_UP_ROCKET_Y1_OFFSET]));
				}
			}
		}
		if (Statics.USE_POWERUP_GRENADE && sm_grenadeActive)
		{
			for (int i = 0; i < GameEngine.smGrenades.Length; i++)
			{
				int[] n = GameEngine.smGrenades[i];
				// Grenades are drawn while active and in any state up to activated.
				if ((n[0] >> GameEngine.GRENADE_ACTV_BIT & GameEngine.GRENADE_ACTV_MASK) != 0 && (n[0] >> GameEngine.GRENADE_STAT_BIT & GameEngine.GRENADE_STAT_MASK) <= GameEngine.GRENADE_STATE_ACTIVATED)
				{
					drawCentred(g, sm_sprites[GRENADE], GameEngine.worldToScreenX(n[GameEngine.POWER_UP_GRENADE_X_OFFSET]), GameEngine.worldToScreenY(n[GameEngine.POWER_UP_GRENADE_Y_OFFSET]));
				}
			}
		}
		// An armed nuke shows its circle over the playfield until it goes off
		bool nuke = GameEngine.smMinigameState == GameEngine.MINIGAME_STATE_NUKE_EXPLODES;
		for (int i = 0; Statics.USE_POWERUP_NUKE && i < GameEngine.smNumOfNukes; i++)
		{
			nuke |= (GameEngine.smNukes[i][0] >> GameEngine.NUKE_STAT_BIT & GameEngine.NUKE_STAT_MASK) == GameEngine.NUKE_STATE_ACTIVATED;
		}
		if (nuke)
		{
			// The circle is centred between the borders at half the screen's height.
			drawCentred(g, sm_sprites[NUKE], (GameEngine.smLeftBorder + GameEngine.smRightBorder) / 2, sm_height / 2);
		}
	}

	private static void drawPopups(Graphics g, int[] profile)
	{
		// All three pop-ups use HIGHLIGHT2.
		g.setColor(profile[HIGHLIGHT2]);
		if (sm_multiplierPopup[3] > 0)
		{
			// Grows from the tile to twice its size
			drawText(g, sm_rectFontSmall, "x" + sm_multiplierPopup[0], GameEngine.worldToScreenX(sm_multiplierPopup[1]), GameEngine.worldToScreenY(sm_multiplierPopup[2]), 512 - sm_multiplierPopup[3] * 256 / Tuner.POWERUP_ANIMATION_TIME, 1);
		}
		// No name is drawn once the time runs out, or when the power-up has no name.
		java.lang.String name = sm_namePopup[3] > 0 ? sm_powerUpNames[sm_namePopup[0]] : null;
		if (name != null)
		{
			// Rises from where the box was caught
			int x = GameEngine.worldToScreenX(sm_namePopup[1]), y = GameEngine.worldToScreenY(sm_namePopup[2]) - (POPUP_TIME - sm_namePopup[3]) / 50;
			drawText(g, sm_rectFontLarge, (string)name, x, y, 256, 1);
		}
		if (sm_timePopup[3] > 0)
		{
			// Time won or lost: large in the middle, or small under the HUD's time
			bool front = sm_timePopupInFront;
			// The sign follows the stored value, so 0 prints as "+0".
			drawText(g, front ? sm_rectFontLarge : sm_rectFontSmall, (sm_timePopup[0] < 0 ? "-" : "+") + Math.Abs(sm_timePopup[0]), sm_width / 2, front ? sm_height / 2 : sm_hudHeight * 3 / 2, 256, 1);
		}
	}

	/// <summary>
	/// Draws a number in a rect font, in the current colour. scale is in 256ths; x is the left
	/// edge or the right edge (rightAligned); centered numbers stand in the middle of the screen,
	/// whichever x their callers give (the screen's width or its middle); y is the middle of the
	/// digits.
	/// </summary>
	public static void drawScore(Graphics g, SpriteObject font, int x, int y, int value, int scale, bool rightAligned, bool centered)
	{
		// Maps the flags to drawText's alignment: right gives 2, centred gives 1, and otherwise 0.
		drawText(g, font, "" + value, centered ? Toolkit.getScreenWidth() >> 1 : x, y, scale, rightAligned ? 2 : centered ? 1 : 0);
	}

	/// <summary>
	/// Draws digits and signs in a rect font and letters in the large rect alphabet, each glyph's
	/// filled rects scaled by scale / 256. align: 0 left, 1 centre, 2 right.
	/// </summary>
	private static void drawText(Graphics g, SpriteObject font, string text, int x, int y, int scale, int align)
	{
		if (font == null)
		{
			return;
		}
		// Glyph width and height are the font's size scaled and at least 1 pixel; t, the stroke of
		// "-" and "+", is a fifth of the height and at least 1.
		int w = Math.Max(1, font.getWidth() * scale >> 8), h = Math.Max(1, font.getHeight() * scale >> 8), t = Math.Max(1, h / 5);
		// Each character takes w + 1 pixels. For example, "123" with w = 5 moves left by 9 when
		// centred and by 18 when right-aligned.
		x -= align * text.Length * (w + 1) / 2;
		y -= h / 2;
		for (int i = 0; i < text.Length; i++, x += w + 1)
		{
			// Upper-casing lets lower-case letters use the alphabet too, so the "x" before a
			// multiplier is drawn as the letter X. Characters not handled below leave a blank
			// cell.
			char c = char.ToUpper(text[i]);
			if (c >= '0' && c <= '9')
			{
				drawGlyph(g, font, c - '0', x, y, scale);
			}
			else if (c >= 'A' && c <= 'Z' && sm_sprites[ABC] != null)
			{
				// Letters are scaled so the alphabet's height matches the given font's height.
				drawGlyph(g, sm_sprites[ABC], c - 'A', x, y, scale * font.getHeight() / Math.Max(1, sm_sprites[ABC].getHeight()));
			}
			else if (c == '-' || c == '+')
			{
				// A minus is a bar centred vertically; a plus adds an upright bar centred across
				// it.
				g.fillRect(x, y + (h - t) / 2, w, t);
				if (c == '+')
				{
					g.fillRect(x + (w - t) / 2, y, t, h);
				}
			}
		}
	}

	private static void drawGlyph(Graphics g, SpriteObject font, int frame, int x, int y, int scale)
	{
		// The frame is the glyph's index: a digit's value or a letter's place in the alphabet.
		font.setAnimationFrame(frame);
		short[] a = font.getCurrentAnimationData();
		// A frame holds its collision boxes, then its renderables: type, colour, x, y, width, height
		int p = font.mCurrentFramePointer;
		// Skips the count of collision boxes and the boxes it counts, leaving p on the number of
		// renderables.
		p += a[p] * SpriteObject.COLLISION_BOX_LEN + 1;
		for (int n = a[p]; n > 0; n--)
		{
			int type = a[++p];
			if (type == SpriteObject.RENDERABLE_TYPE_IMAGE)
			{
				// An image renderable takes three values after its type and is skipped without
				// drawing.
				p += 3;
				continue;
			}
			p += 6;
			if (type == SpriteObject.RENDERABLE_TYPE_FILLEDRECT)
			{
				// The last four values of a rect, read as x, y, width and height, are scaled by
				// scale / 256. The renderable's own colour is not applied; the caller's current
				// colour is used.
				g.fillRect(x + (a[p - 3] * scale >> 8), y + (a[p - 2] * scale >> 8), Math.Max(1, a[p - 1] * scale >> 8), Math.Max(1, a[p] * scale >> 8));
			}
			else if (type == SpriteObject.RENDERABLE_TYPE_FILLEDTRIANGLE)
			{
				// A triangle has two more values than a rect, so it takes 8 after its type and is
				// skipped.
				p += 2;
			}
		}
	}

	public static int getMilestoneImageWidth()
	{
		// For example, with blocks 6 wide and a margin of 1, the width is 16 * 7 + 1 = 113.
		return MILESTONES * (Statics.MILESTONE_IMAGE_BLOCK_WIDTH + Statics.MILESTONE_IMAGE_MARGIN_X) + Statics.MILESTONE_IMAGE_MARGIN_X;
	}

	public static int getMilestoneImageHeight()
	{
		return MILESTONES * (Statics.MILESTONE_IMAGE_BLOCK_HEIGHT + Statics.MILESTONE_IMAGE_MARGIN_Y) + Statics.MILESTONE_IMAGE_MARGIN_Y;
	}

	/// <summary>
	/// Draws milestone imageIndex's brick pile: a pyramid of imageIndex + 1 rows, filled from the
	/// bottom up to filled / total of its blocks.
	/// </summary>
	public static void drawMilestoneImage(Graphics g, int x, int y, int filled, int total, int imageIndex)
	{
		int w = Statics.MILESTONE_IMAGE_BLOCK_WIDTH + Statics.MILESTONE_IMAGE_MARGIN_X, h = Statics.MILESTONE_IMAGE_BLOCK_HEIGHT + Statics.MILESTONE_IMAGE_MARGIN_Y;
		// For example, imageIndex 2 gives 3 rows and 3 * (32 - 3 + 1) / 2 = 45 blocks, which is 16
		// + 15 + 14.
		int rows = Math.Min(imageIndex + 1, MILESTONES), blocks = rows * (2 * MILESTONES - rows + 1) / 2;
		// With total 0 or below, every block is lit. Otherwise filled is clamped to 0..total and
		// the product is taken as a long so it cannot overflow; for example, 45 blocks with 10 of
		// 40 filled light 11.
		int lit = total <= 0 ? blocks : (int)((long)blocks * Math.Max(0, Math.Min(filled, total)) / total);
		g.setColor(Statics.MILESTONE_SCREEN_COLOR);
		g.fillRect(x, y, getMilestoneImageWidth(), getMilestoneImageHeight());
		g.setColor(Statics.MILESTONE_BORDERCOLOR);
		g.drawRect(x, y, getMilestoneImageWidth() - 1, getMilestoneImageHeight() - 1);
		for (int r = 0, n = 0; r < rows; r++)
		{
			for (int c = 0; c < MILESTONES - r; c++, n++)
			{
				// n counts blocks from left to right, starting at the bottom row, so the pile
				// fills from the bottom up. The colour moves from the gradient's start toward its
				// end by r / 16 for each row.
				g.setColor(n < lit ? blend(Statics.MILESTONE_GRADIENTSTART, Statics.MILESTONE_GRADIENTEND, r * 256 / MILESTONES) : Statics.MILESTONE_NOTFILLED);
				// Each row is moved right by half a block pitch and up by one block pitch from the
				// image's bottom, which makes the pyramid.
				g.fillRect(x + Statics.MILESTONE_IMAGE_MARGIN_X + c * w + r * w / 2, y + getMilestoneImageHeight() - (r + 1) * h, Statics.MILESTONE_IMAGE_BLOCK_WIDTH, Statics.MILESTONE_IMAGE_BLOCK_HEIGHT);
			}
		}
	}

	/// <summary>
	/// Mixes two colours, amount in 256ths of the second.
	/// </summary>
	private static int blend(int from, int to, int amount)
	{
		int result = 0;
		for (int shift = 0; shift < 24; shift += 8)
		{
			// Blends the three low bytes one at a time, and the top byte of the result is 0. For
			// example, blending 0 toward 0xFF8040 at 128 gives 0x7F4020.
			result |= ((from >> shift & 0xFF) * (256 - amount) + (to >> shift & 0xFF) * amount >> 8) << shift;
		}
		return result;
	}

	// Draws a sprite with the top-left corner of its box at x, y
	private static void draw(Graphics g, SpriteObject s, int x, int y)
	{
		if (s != null)
		{
			// Adds the sprite's pivot to the given corner, so the box's top-left lands at x, y
			// whatever its pivot.
			s.draw(g, x + s.getPivotX(), y + s.getPivotY());
		}
	}

	private static void drawCentred(Graphics g, SpriteObject s, int x, int y)
	{
		if (s != null)
		{
			// Halving the width and height centres the box on x, y; null sprites are skipped, so
			// callers may pass unloaded slots.
			draw(g, s, x - s.getWidth() / 2, y - s.getHeight() / 2);
		}
	}
}
