/*
 * Holds the achievement, unlock and menu-refresh logic and the software-drawn intro animation for
 * the ElneNia MIDlet. The static constructor fills the shared static tables and flags, and the
 * other methods read them. The achievement checks compare counters from GameEngine against
 * thresholds in smAchievements and record completions in smAchievementState. createUnlockMenu then
 * turns the summed achievement points into sm_unlocked flags, which updateUnlocks copies into menu
 * item states. drawIntro renders the intro from smIntroTimer and smIntroState, drawing its arrows
 * through fillIntroTriangle, which colours each scanline with getIntroHLineColor.
 */
using java.lang;
using javax.microedition.lcdui;

public partial class ElneNia : WelbeTixMIDlet
{
/// <summary>
/// Sets every static default in one place; later methods index the arrays built here, so their
/// lengths must match: NUMBER_OF_UNLOCKABLES sizes sm_unlocked and sm_ssc_unlocked and matches the
/// length of UNLOCK_LIMITS and UNLOCK_TIDS (4 without expert difficulty, 5 with it).
/// </summary>
static ElneNia()
{
	clearLangScreen = false;
	USE_ACHIEVEMENTS = Statics.INCLUDE_ULTIMATE_MODE;
	USE_INGAME_VOLUME_CONTROL = Statics.USE_INGAME_VOLUME_CONTROL && !Statics.VOLUME_CONTROL_PROBLEMS;
	RS_NAME_SETTINGS = "s";
	RS_NAME_GAME = "g";
	bAvoidSaveSettings = false;
	sm_showTextBox = false;
	sm_textBoxX = 0;
	sm_textBoxY = 0;
	smHeavyFont = null;
	smLightFont = null;
	sm_defaultFont = Font.getFont(0, 0, 8);
	EVENT_START_DIFFICULTY_END = EVENT_START_DIFFICULTY_DIFFICULTY4;
	ITEM_SETTING_SIZE = 9;
	// The key masks are distinct powers of two, so several can be OR-ed into one bit set and
	// tested separately.
	KEY_LEFT_MASK = 1;
	KEY_RIGHT_MASK = 2;
	KEY_UP_MASK = 4;
	KEY_DOWN_MASK = 8;
	KEY_ACTION_MASK = 16;
	smFirstTimeRun = true;
	smSendingScores = false;
	smReturnState = -1;
	smChangeToGL = false;
	freeSplashScreen = false;
	DELTA_TIME_LOWER_LIMIT = 25;
	smCumulativeTimer = 0;
	smLogicUpdate = false;
	smVars = new int[8];
	sm_freeTrialMode = false;
	sm_currentGameMode = -1;
	sm_timeAttackTimer = 0;
	sm_infiniteTowerBase = 0;
	sm_firstTime = true;
	sm_firstTimeRevolution = true;
	sm_useTutorial = false;
	sm_segmentCompleted = false;
	sm_currentTowerSegment = 0;
	sm_currentSegmentHeight = 0;
	sm_difficulty = -1;
	sm_difficultyUltimate = 1;
	sm_difficultyBackup = -1;
	sm_menuPauseTimer = 0;
	USE_FULL_PLAYER_PROFILE = Statics.INCLUDE_ULTIMATE_MODE;
	DRAW_MILESTONE_IMAGES = Statics.INCLUDE_ULTIMATE_MODE;
	sm_powerupMenuIndex = 0;
	smSoundSettingFetched = false;
	POWERUP_MENU_TIDS = new int[] {19, 21, -1, 50, 16, 23, 18, 27, 31, 29, 37, 33, 25, TextIDsVars.TID_GEN_POWERUP_GUNS, MENU_WARNING, 41, 43, 45, 47, 52, TextIDsVars.TID_GEN_POWERUP_MIRROR, 39};
	DEBUG_MONITOR_HEAP = Statics.USE_HEAP_MONITORING;
	USE_TUTORIAL = Statics.USE_TUTORIAL;
	TUTORIAL_COUNT = MENU_SPLASH;
	smTutorialSeen = USE_TUTORIAL ? new bool[TUTORIAL_COUNT] : null;
	sm_milestoneScreenIndex = 1;
	sm_milestoneScore = 0;
	sm_brickPileScreenLowerLimit = 0;
	sm_brickPileScreenUpperLimit = 0;
	sm_brickPileIncrease = 0;
	sm_currentBrickPile = 0;
	sm_brickPileImageIndex = 0;
	sm_revolutionTowerBaseHeight = 0;
	sm_revolutionTowerBaseHeightStoreInUltimate = 0;
	sm_highscoreAchieved = false;
	sm_classicModeLives = 5;
	sm_ultimateModeLives = 5;
	sm_cheatEnabled = false;
	CHEAT_CODE = 1952740964;
	INTRO_PARTICLE_MAX_SPEED = 6553;
	// Integer division: 6553 / 500 gives a gravity of 13, with the fraction dropped.
	INTRO_PARTICLE_GRAVITY = INTRO_PARTICLE_MAX_SPEED / 500;
	INTRO_ARROW_MAX_ALPHA = 64;
	smIntroArrowX = new int[5];
	smIntroArrowY = new int[5];
	smIntroArrowThickness = new int[5];
	smIntroArrowLength = new int[5];
	smIntroArrowAngle = new int[5];
	smIntroArrowLife = new int[5];
	NUMBER_OF_UNLOCKABLES = Statics.REMOVE_EXPERT_DIFFICULTY ? 4 : 5;
	UNLOCK_INDEX_INFINITE = Statics.REMOVE_EXPERT_DIFFICULTY ? 3 : 4;
	sm_ssc_unlocked = new bool[NUMBER_OF_UNLOCKABLES];
	resumeMusic = false;
	addTimeAttackTime = false;
	lastDrawTime = 0L;
	smLandscapeWarning = false;
	GMG_stop = false;
	sm_brickIncrease = 0;
	sm_brickPileTimer = 0;
	sm_brickPileTimer2 = 0;
	sm_upperNumber = 0;
	sm_lowerNumber = 0;
	sm_brickPileScale1 = 0;
	sm_brickPileScale2 = 0;
	sm_loadingBarWidth = 0;
	sm_loadingBarHeight = 0;
	sm_loadingBarLeft = 0;
	sm_loadingBarTop = 0;
	smAchievementMenuPage = 0;
	smAfterSegmentAchievementMenuPage = 0;
	// Each achievement row is {type, threshold, title text id, description text id, points};
	// checkSpecificAchiement switches on column 0 and compares against column 1,
	// updateAchievementMenu shows columns 2 to 4, and currentAchievementPoints sums column 4.
	if (USE_ACHIEVEMENTS)
	{
		// Entry 3 uses this threshold, so removing expert difficulty moves that achievement's
		// target from 20 to 40.
		int Score_For_Rank5_Expert = Statics.REMOVE_EXPERT_DIFFICULTY ? 40 : 20;
		smAchievements = new int[50][] { new int[] { 0, 5, 89, 90, 20 }, new int[] { 1, 10, 91, 92, 20 }, new int[] { 2, 15, 93, 94, 20 }, new int[] { 3, Score_For_Rank5_Expert, 95, 96, 20 }, new int[] { 4, 10, 97, 98, 20 }, new int[] { 4, 30, 99, EVENT_LANG_QUERY, 20 }, new int[] { 4, GameEngine.NUM_OF_CLASSIC_MODE_LEVELS, EVENT_LANG_CHANGED, 102, 20 }, new int[] { 5, 100000, EVENT_ML, EVENT_GMG, 20 }, new int[] { 5, 500000, EVENT_TAF, EVENT_SOUNDS_MUSIC_CHANGED, 20 }, new int[] { 5, 1000000, EVENT_SOUNDS_FX_CHANGED, EVENT_RESUME, 20 }, new int[] { 6, 1, EVENT_LOGO, EVENT_VIBRA_CHANGED, 20 }, new int[] { 7, EVENT_LANG_QUERY, EVENT_TUTORIAL_CHANGED, 112, 20 }, new int[] { 8, 1, 113, 114, 20 }, new int[] { 8, 10, 115, 116, 20 }, new int[] { 8, 50, 117, 118, 20 }, new int[] { 8, EVENT_LANG_QUERY, 119, 120, 20 }
			, new int[] { 9, EVENT_LANG_QUERY, 121, 122, 20 }, new int[] { 9, 500, 123, 124, 20 }, new int[] { 9, 999, 125, 126, 20 }, new int[] { 10, EVENT_LANG_QUERY, 127, 128, 20 }, new int[] { 11, 100000, 129, 130, 20 }, new int[] { 11, 500000, 131, 132, 20 }, new int[] { 11, 1000000, 133, 134, 20 }, new int[] { 11, 9999999, 135, 136, 20 }, new int[] { 12, 1, 137, 138, 20 }, new int[] { 12, 2, 139, 140, 20 }, new int[] { 12, 3, 141, 142, 20 }, new int[] { 12, 4, 143, 144, 20 }, new int[] { 12, 5, 145, 146, 20 }, new int[] { 12, 6, 147, 148, 20 }, new int[] { 12, 7, 149, 150, 20 }, new int[] { 12, 8, 151, 152, 20 }, new int[] { 12, 9, 153, 154, 20 }, new int[] { 12, 10, 155, 156, 20 }
			, new int[] { 12, 11, 157, 158, 20 }, new int[] { 12, 12, 159, 160, 20 }, new int[] { 12, 13, 161, 162, 20 }, new int[] { 12, 14, 163, 164, 20 }, new int[] { 12, 15, 165, 166, 20 }, new int[] { 19, EVENT_LANG_QUERY, 167, 168, 20 }, new int[] { 6, 10, 169, 170, 20 }, new int[] { 13, 1000, 171, 172, 20 }, new int[] { 14, DURATION_SPLASH, 173, 174, 20 }, new int[] { 15, 36000000, 175, 176, 20 }, new int[] { 15, 86400000, 177, 178, 20 }, new int[] { 16, EVENT_LANG_QUERY, 179, 180, 20 }, new int[] { 17, 500, 181, 182, 20 }, new int[] { 18, EVENT_LANG_QUERY, 183, 184, 20 }, new int[] { 6, EVENT_LANG_QUERY, 185, 186, 20 }, new int[] { 15, 172800000, 187, 188, 20 } };
		// One state slot per achievement, all starting at 0 (not completed).
		smAchievementState = new int[smAchievements.Length];
	}
	else
	{
		smAchievements = null;
		smAchievementState = null;
	}
	MENU_ICON_RIDS = Statics.USE_MENU_ICONS ? new int[] {
		327707,
		327759,
		327749,
		327711,
		327738,
		327740,
		327723,
		327693,
		327729,
		327774,
		327735,
		327727,
		327733,
		327715,
		327746,
		327748,
		327695,
		327772,
		327691,
		327737,
		328223,
		328223,
		328220,
		328229,
		328218,
		328225,
		328227,
		327711,
		ResourceIDsVars.SPR_ICON_EXIT
	} : null;
	if (Statics.ENABLE_OPERATOR_SPLASH)
	{ NUM_IMAGES = 3; }
	else
	{ NUM_IMAGES = 2; }
	TUTORIAL_TIDS = USE_TUTORIAL ? new int[] {
		2,
		3,
		4,
		16,
		18,
		37,
		27,
		23,
		19,
		21,
		31,
		33,
		12,
		5,
		50,
		86,
		87,
		29,
		25,
		TextIDsVars.TID_GEN_POWERUP_GUNS,
		MENU_WARNING,
		41,
		43,
		45,
		47,
		88,
		52,
		TextIDsVars.TID_GEN_POWERUP_MIRROR,
		39,
		6,
		7,
		10,
		13,
		14
	} : null;
	if (Statics.INCLUDE_ULTIMATE_MODE)
	{
		// The limits have one more entry than the milestone names and end with int.MaxValue, so
		// any brick pile value lies below some limit.
		MILESTONE_LIMITS = new int[] { 0, 200, 400, 600, 800, 1000, 2000, 4000, 6000, 8000, 10000, 20000, 40000, 60000, 80000, 100000, int.MaxValue };
		MILESTONE_NAME_TIDS = new int[] { 70, 71, 72, 73, 74, 75, 76, 77, 78, 79, 80, 81, 82, 83, 84, 85 };
	}
	else
	{
		MILESTONE_NAME_TIDS = null;
		MILESTONE_LIMITS = null;
	}
	INTRO_COLORS = Statics.USE_INTRO ? new int[] { 31904, 39110, 572917, 9233663, 572917, 39110 } : null;
	INTRO_BG_Y = Statics.USE_INTRO ? new int[] { 16, MENU_SPLASH, 13, 1, 24, 12 } : null;
	if (USE_ACHIEVEMENTS)
	{
		// Unlock i becomes available once the achievement points reach UNLOCK_LIMITS[i];
		// UNLOCK_TIDS[i] is the text shown for it in the unlock menu.
		UNLOCK_LIMITS = Statics.REMOVE_EXPERT_DIFFICULTY ? new int[] { 20, 60, EVENT_LANG_QUERY, 180 } : new int[] { 20, 60, EVENT_LANG_QUERY, 140, 180 };
		UNLOCK_TIDS = Statics.REMOVE_EXPERT_DIFFICULTY ? new int[] { 281, 282, 284, 285 } : new int[] { 281, 282, 284, 283, 285 };
		sm_unlocked = new bool[NUMBER_OF_UNLOCKABLES];
	}
	else
	{
		UNLOCK_LIMITS = null;
		UNLOCK_TIDS = null;
		sm_unlocked = null;
	}
}
/// <summary>
/// Returns true only on the call that first completes the achievement; an entry whose state is
/// already above 0 returns false without being re-evaluated.
/// </summary>
public static bool checkSpecificAchiement(int achievement)
{
	if (smAchievementState[achievement] > 0)
	{
		return false;
	}
	int data = smAchievements[achievement][1];
	bool res = false;
	// While smGameState is 3, GameEngine.smSOI is added to the stored revolution tower base height
	// before the height thresholds are compared.
	int tmpBaseTowerHeight = smGameState == 3 ? sm_revolutionTowerBaseHeight + GameEngine.smSOI : sm_revolutionTowerBaseHeight;
	switch (smAchievements[achievement][0])
	{
		case 0:
		{
			// Example for entry 0 {0, 5, ...}: with game mode 1 and difficulty 1, a base height of
			// 4 gives 4 + 1 >= 5, so it completes.
			res = (sm_currentGameMode == 1) && (sm_difficulty == 1) && (tmpBaseTowerHeight + 1 >= data);
			break;
		}

		case 1:
		{
			// Types 1 to 3 measure height gained since sm_lastFailedLevel, not the absolute
			// height.
			res = (sm_currentGameMode == 1) && (sm_difficulty == 2) && (tmpBaseTowerHeight - sm_lastFailedLevel >= data);
			break;
		}

		case 2:
		{
			res = (sm_currentGameMode == 1) && (sm_difficulty == 3) && (tmpBaseTowerHeight - sm_lastFailedLevel >= data);
			break;
		}

		case 3:
		{
			// Without expert difficulty, type 3 is checked at difficulty 3, like type 2.
			res = Statics.REMOVE_EXPERT_DIFFICULTY ? (sm_currentGameMode == 1) && (sm_difficulty == 3) && (tmpBaseTowerHeight - sm_lastFailedLevel >= data) : (sm_currentGameMode == 1) && (sm_difficulty == 4) && (tmpBaseTowerHeight - sm_lastFailedLevel >= data);
			break;
		}

		case 4:
		{
			res = sm_currentLevel >= data;
			break;
		}

		case 5:
		{
			res = (sm_currentGameMode == 2) && (GameEngine.smPoints >= data);
			break;
		}

		case 6:
		{
			res = GameEngine.sm_bonusLevelsCompleted >= data;
			break;
		}

		case 7:
		{
			res = GameEngine.sm_extraPaddles >= data;
			break;
		}

		case 8:
		{
			res = GameEngine.sm_bossesDestroyed >= data;
			break;
		}

		case 9:
		{
			res = tmpBaseTowerHeight + 1 >= data;
			break;
		}

		case 10:
		{
			res = GameEngine.sm_timesNuked >= data;
			break;
		}

		case 11:
		{
			res = (sm_currentGameMode == 1) && (GameEngine.smPoints >= data);
			break;
		}

		case 12:
		{
			// Compares the milestone index of the current brick pile, as found by
			// getMilestoneIndex, with thresholds 1 to 15.
			res = getMilestoneIndex(GameEngine.getBrickPile()) >= data;
			break;
		}

		case 13:
		{
			res = GameEngine.sm_rockBricksDestroyed >= data;
			break;
		}

		case 14:
		{
			res = GameEngine.sm_basicBricksDestroyed >= data;
			break;
		}

		case 15:
		{
			res = sm_playTime >= data;
			break;
		}

		case 16:
		{
			res = GameEngine.sm_paddlesLost >= data;
			break;
		}

		case 17:
		{
			res = GameEngine.sm_metalBricksDestroyed >= data;
			break;
		}

		case 18:
		{
			res = GameEngine.sm_unbreakableBricksDestroyed >= data;
			break;
		}

		case 19:
		{
			res = GameEngine.sm_classicModeTimesPlayed >= data;
			break;
		}
	}

	if (res)
	{
		// State 1 marks a fresh completion; getNextUnawardedAchievement searches for this value.
		smAchievementState[achievement] = 1;
		Debugger.verbose("Completed achievement " + achievement + " " + Toolkit.getText(smAchievements[achievement][3]));
	}

	return res;
}

/// <summary>
/// Passing -1 checks every achievement. Each matching entry is evaluated, so several can complete
/// in one call, but only the highest completed index is returned; -1 means none completed.
/// </summary>
public static int checkAchievementsPerType(int type)
{
	int ret = -1;
	for (int i = 0; i < smAchievements.Length; i++)
	{
		if ((smAchievements[i][0] == type) || (type == -1))
		{
			if (checkSpecificAchiement(i))
			{
				ret = i;
			}
		}

	}

	return ret;
}

/// <summary>
/// Returns the first index at or after start whose state is 1, or smAchievements.Length if there is
/// none, so callers must bounds-check the result.
/// </summary>
public static int getNextUnawardedAchievement(int start)
{
	int i = 0;
	for (i = start; i < smAchievements.Length; i++)
	{
		if (smAchievementState[i] == 1)
		{
			break;
		}
	}

	return i;
}

/// <summary>
/// Adds column 4 of each completed entry; every row in the table gives 20, so 50 entries give at
/// most 1000 points.
/// </summary>
public static int currentAchievementPoints()
{
	int sum = 0;
	for (int i = 0; i < smAchievements.Length; i++)
	{
		if (smAchievementState[i] > 0)
		{
			sum += smAchievements[i][4];
		}

	}

	return sum;
}

public static int numOfAccomplishedAchievements()
{
	int ret = 0;
	for (int i = 0; i < smAchievements.Length; i++)
	{
		if (smAchievementState[i] > 0)
		{
			ret++;
		}
	}

	return ret;
}

/// <summary>
/// currentPage is an achievement index. Menu 31 shows its title, and menu 16 shows its description
/// followed by the points in brackets with text 277.
/// </summary>
private static void updateAchievementMenu(int currentPage)
{
	smMenu[31].setTitleBar(Toolkit.getText(smAchievements[currentPage][2]), null, -1);
	smMenu[16].setItem(0, 1, Toolkit.getText(smAchievements[currentPage][3]) + " (" + smAchievements[currentPage][4] + " " + Toolkit.getText(277) + ")", null, -1);
	// The title bar leaves room for four small arrow widths and takes a quarter of the screen
	// height; the body takes half.
	smMenu[31].setSize(Toolkit.getScreenWidth() - 4 * smLeftArrowSmall.getWidth(), Toolkit.getScreenHeight() >> 2);
	smMenu[16].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight() >> 1);
}

/// <summary>
/// sm_powerupMenuIndex selects both the text id and, when power-up icons are drawn, the icon at the
/// same index.
/// </summary>
private static void updatePowerUpsMenu()
{
	smMenu[11].setItemDvc(0, 1, Toolkit.getText(POWERUP_MENU_TIDS[sm_powerupMenuIndex]), Statics.DRAW_POWERUP_ICONS ? VisualEngine.sm_powerUpIcons[sm_powerupMenuIndex] : null, -1);
	smMenu[11].setSize(Toolkit.getScreenWidth() - (smRightArrowSmall.getWidth() << 1), Toolkit.getScreenHeight());
}

/// <summary>
/// Builds menu 32 with only the unlocks newly earned on this call, marks them in sm_unlocked and
/// returns whether any were added. The game is saved only in that case.
/// </summary>
private static bool createUnlockMenu()
{
	int ap = currentAchievementPoints();
	bool ret = false;
	smMenu[32].setScreen(1, 5, 1);
	smMenu[32].setTitleBar(Toolkit.getText(280), null, 1);
	int numofItems = 0;
	for (int i = 0; i < NUMBER_OF_UNLOCKABLES; i++)
	{
		if (Statics.SCREEN_SIZE_CHANGES)
		{
			// Each call clears sm_ssc_unlocked, so afterwards it flags only the unlocks granted by
			// this call.
			sm_ssc_unlocked[i] = false;
		}

		// Example: with 60 points and nothing unlocked yet, entries 0 and 1 (limits 20 and 60) are
		// added; later calls skip them because sm_unlocked is now set.
		if (!sm_unlocked[i] && (ap >= UNLOCK_LIMITS[i]))
		{
			smMenu[32].setItem(numofItems++, 1, Toolkit.getText(UNLOCK_TIDS[i]), null, -1);
			ret = true;
			sm_unlocked[i] = true;
			if (Statics.SCREEN_SIZE_CHANGES)
			{
				sm_ssc_unlocked[i] = true;
			}

		}

	}

	smMenu[32].setSoftkey(1, 0);
	smMenu[32].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
	if (ret)
	{
		saveGame();
	}

	return ret;
}

/// <summary>
/// An item state of 0 means unlocked and 1 means locked. Menu 20 takes items 2 and 3 from unlocks 0
/// and 1, and item 4 from unlock 3 only when expert difficulty exists; menu 2 takes items 3 and 4
/// from unlock 2 and the infinite-mode unlock.
/// </summary>
private static void updateUnlocks()
{
	smMenu[20].setSelectionItemState(2, sm_unlocked[0] ? 0 : 1);
	smMenu[20].setSelectionItemState(3, sm_unlocked[1] ? 0 : 1);
	if (!Statics.REMOVE_EXPERT_DIFFICULTY)
	{
		smMenu[20].setSelectionItemState(4, sm_unlocked[3] ? 0 : 1);
	}

	smMenu[2].setSelectionItemState(3, sm_unlocked[2] ? 0 : 1);
	smMenu[2].setSelectionItemState(4, sm_unlocked[UNLOCK_INDEX_INFINITE] ? 0 : 1);
}

/// <summary>
/// Draws one intro frame in layers: coloured bands, arrows, an optional expanding frame, the brick
/// grid, the logo or countdown, and a final white fade. The layers drawn depend on smIntroState.
/// </summary>
private static void drawIntro(Graphics g)
{
	int x = 0;
	int y = 0;
	int screenW = Toolkit.getScreenWidth();
	int screenH = Toolkit.getScreenHeight();
	// alphaRatio climbs from 0 to 256 over the first 1000 timer units; for example, at 500 it is
	// 128, so the bands cover half the screen width.
	int alphaRatio = Math.min(256, (smIntroTimer * 256) / 1000);
	if (alphaRatio < 256)
	{
		g.setColor(16777215);
		g.fillRect(0, 0, screenW, screenH);
	}

	int swipe = (screenW * alphaRatio) >> 8;
	// swipeOffset starts at half the screen width and reaches 0 at timer 500, moving the bands
	// inward as they grow.
	int swipeOffset = Math.max(0, (screenW >> 1) - ((smIntroTimer * (screenW >> 1)) / 500));
	for (x = 0; x < INTRO_BG_Y.Length; x++)
	{
		g.setColor(INTRO_COLORS[x]);
		// Each band runs from its start in smIntroBGY to the next start, and the last band runs to
		// the bottom of the screen; smIntroBGY must hold at least INTRO_BG_Y.Length entries.
		int h = 0;
		if (x == (INTRO_BG_Y.Length - 1))
		{
			h = screenH - smIntroBGY[x];
		}
		else
		{
			h = smIntroBGY[x + 1] - smIntroBGY[x];
		}

		// Even bands grow in from the right edge and odd bands from the left.
		if ((x & 1) == 0)
		{
			g.fillRect((swipeOffset + screenW) - swipe, smIntroBGY[x], swipe, h);
			if (smIntroTimer < 1000)
			{
				// For the first second, a pointed tip is drawn on the leading edge: A = 1.5 × band
				// height rows, each one pixel high and A - y wide, mirrored above and below a line
				// A/2 below the band top.
				int A = (h * 3) / 2;
				for (y = 0; y < A; y++)
				{
					int tY = smIntroBGY[x] + (A >> 1) + y;
					int bY = smIntroBGY[x] + (A >> 1) - y;
					g.fillRect((swipeOffset + screenW) - swipe - (A - y), tY, A - y, 1);
					g.fillRect((swipeOffset + screenW) - swipe - (A - y), bY, A - y, 1);
				}

			}

		}
		else
		{
			g.fillRect(-swipeOffset, smIntroBGY[x], swipe, h);
			if (smIntroTimer < 1000)
			{
				int A = (h * 3) / 2;
				for (y = 0; y < A; y++)
				{
					int tY = smIntroBGY[x] + (A >> 1) + y;
					int bY = smIntroBGY[x] + (A >> 1) - y;
					g.fillRect((-swipeOffset) + swipe, tY, A - y, 1);
					g.fillRect((-swipeOffset) + swipe, bY, A - y, 1);
				}

			}

		}

	}

	int primX = 26;
	int primY = 32;
	int iPrimX = 17;
	int shakeY = 0;
	// wobble falls linearly to 0 as the timer reaches INTRO_TIME_COUNTDOWN_BEGIN, scaled so it
	// equals 24 when the timer is INTRO_TIME_LOGO units earlier, and stays 0 afterwards.
	int wobble = Math.max(((INTRO_TIME_COUNTDOWN_BEGIN - smIntroTimer) * 24) / INTRO_TIME_LOGO, 0);
	int i = 0;
	if ((smIntroState == 0) || (smIntroState == 1))
	{
		if (smIntroTimer >= INTRO_TIME_BLOCK_APPEARING)
		{
			for (i = 0; i < 5; i++)
			{
				// Arrow positions are 16.16 fixed point. (dx, dy) is a perpendicular
				// half-thickness taken from getSin of the angle and of the angle plus 64; (bx, by)
				// is the tail end, set back by the arrow length.
				int ax = smIntroArrowX[i] >> 16;
				int ay = smIntroArrowY[i] >> 16;
				int dx = (GameEngine.getSin(smIntroArrowAngle[i]) * smIntroArrowThickness[i]) >> 16;
				int dy = (-GameEngine.getSin(smIntroArrowAngle[i] + 64) * smIntroArrowThickness[i]) >> 16;
				int bx = ax - ((GameEngine.getSin(smIntroArrowAngle[i] + 64) * smIntroArrowLength[i]) >> 16);
				int by = ay - ((GameEngine.getSin(smIntroArrowAngle[i]) * smIntroArrowLength[i]) >> 16);
				// The first two triangles form the arrow's shaft as a quad; the third, at 1.5
				// times the thickness, forms the wider head at (ax, ay).
				fillIntroTriangle(g, ax + dx, ay + dy, ax - dx, ay - dy, bx + dx, by + dy, 1);
				fillIntroTriangle(g, ax - dx, ay - dy, bx - dx, by - dy, bx + dx, by + dy, 1);
				fillIntroTriangle(g, ax + ((dx * 3) / 2), ay + ((dy * 3) / 2), ax - ((dx * 3) / 2), ay - ((dy * 3) / 2), ax - ((dy * 3) / 2), ay + ((dx * 3) / 2), 1);
			}

		}

	}

	if (Statics.USE_NOKIA_UI_API)
	{
		if (((smIntroState == 0) && (smIntroTimer >= INTRO_TIME_BLOCK_APPEARING)) || (smIntroState == 1))
		{
			com.nokia.mid.ui.DirectGraphics dg = com.nokia.mid.ui.DirectUtils.getDirectGraphics(g);
			// On the Nokia API, alpha falls from 255 to 0 during each 1000-unit cycle while a
			// square frame grows from the centre, so the frame fades as it expands.
			int A = 255 - (((smIntroTimer) % 1000) * 255) / 1000;
			dg.setARGBColor((A << 24) | 16777215);
			int anim = (screenW > screenH ? screenW : screenH) >> 1;
			int border = screenH / 10;
			int size = ((smIntroTimer) % 1000) * anim / 1000;
			g.fillRect(screenW / 2 - size - border, screenH / 2 - size - border, 2 * size + 2 * border, border);
			g.fillRect(screenW / 2 - size - border, screenH / 2 + size, 2 * size + 2 * border, border);
			g.fillRect(screenW / 2 - size - border, screenH / 2 - size, border, 2 * size);
			g.fillRect(screenW / 2 + size, screenH / 2 - size, border, 2 * size);
		}

	}

	int alpha = 0;
	if ((smIntroState == 1) || ((smIntroState == 2) && (smIntroTimer < 11000)))
	{
		// alpha is 500 at the start of each countdown second and is clamped to 0 in its second
		// half, so the bricks shake only in the first half of each second.
		alpha = 500 - ((smIntroTimer - INTRO_TIME_COUNTDOWN_BEGIN)) % 1000;
		if (alpha < 0)
		{
			alpha = 0;
		}

		shakeY = ((GameEngine.rand() % primY) * alpha) / 1000;
	}

	int p = 0;
	if (smIntroState != 3)
	{
		if (smIntroTimer >= INTRO_TIME_BLOCK_APPEARING)
		{
			// The grid has 4 rows (y from -2 to 1) and 9 columns (x from -4 to 4), giving 36
			// bricks. In state 2, p walks smParticleX and smParticleY in this order, so those
			// arrays need at least 36 entries.
			for (y = -2; y < 2; y++)
			{
				for (x = -4; x < 5; x++)
				{
					int brickX = (screenW >> 1) - 12 + (x * primX);
					int brickY = (screenH >> 1) + (y * primY);
					// xOffset grows with the square of xDiff and reaches 0 once half the timer
					// passes INTRO_TIME_BLOCK_APPEARING + |x| × INTRO_TIME_BLOCK_TIME_DIFFERENCE,
					// so outer columns arrive later; left columns are mirrored to move in from the
					// left.
					int xDiff = Math.max(0, INTRO_TIME_BLOCK_APPEARING + (Math.abs(x) * INTRO_TIME_BLOCK_TIME_DIFFERENCE) - (smIntroTimer >> 1));
					int xOffset = Math.max(0, (xDiff * xDiff * screenW) / (400 * 400));
					if (x < 0)
					{
						xOffset = -xOffset;
					}

					brickX += xOffset;
					brickY += shakeY;
					if (smIntroState == 2)
					{
						// Particle offsets are 16.16 fixed point, so the brick position is shifted
						// up by 16, the offset added, and the sum shifted back.
						brickX <<= 16;
						brickY <<= 16;
						brickX += smParticleX[p];
						brickY += smParticleY[p];
						brickX >>= 16;
						brickY >>= 16;
						p++;
					}
					else
					{
						int shift = 4;
						brickX += (GameEngine.getSin((smIntroTimer >> 2) + (x << shift) + (y << shift)) * wobble) >> 16;
						brickY += (GameEngine.getSin((smIntroTimer >> 2) + (x << shift) + (y << shift) + 64) * wobble) >> 16;
					}

					// The three centre columns each draw one brick; outer columns stack two brick
					// images iPrimX pixels apart.
					if (Math.abs(x) > 1)
					{
						VisualEngine.sm_basicBricks[1].draw(g, brickX, brickY);
						VisualEngine.sm_basicBricks[1].draw(g, brickX, brickY + iPrimX);
					}
					else
					{
						VisualEngine.sm_basicBricks[0].draw(g, brickX, brickY);
					}

				}

			}

		}

	}

	if (smIntroState == 2)
	{
		smIntroLogo.draw(g, screenW >> 1, screenH >> 1);
	}

	if (smIntroState == 1)
	{
		// A shows 3, 2 and then 1 during successive seconds after the countdown begins, while B
		// grows from 256 to 768 within each second.
		int A = 3 - (smIntroTimer - INTRO_TIME_COUNTDOWN_BEGIN) / 1000;
		int B = 256 + ((((smIntroTimer) % 1000) * 256 * 2) / 1000);
		g.setColor(16777215);
		VisualEngine.sm_rectFontLarge.setAnimationFrame(A);
		VisualEngine.drawScore(g, VisualEngine.sm_rectFontLarge, screenW >> 1, screenH >> 1, A, B, false, true);
	}

	if (Statics.USE_NOKIA_UI_API && smIntroState == 3)
	{
		 {
			 {
				 int[] xPoints = new int[] {
					0,
					screenW,
					screenW,
					0 };
				 int[] yPoints = new int[] {
					0,
					0,
					screenH,
					screenH };
				 int A = 0;
				 // The white overlay's alpha rises from 0 to 255 over 1000 units after
				 // INTRO_TIME_FADE and then holds at 255.
				 A = Math.min(255, ((smIntroTimer - INTRO_TIME_FADE) * 255) / 1000);
				com.nokia.mid.ui.DirectUtils.getDirectGraphics(g).fillPolygon(xPoints, 0, yPoints, 0, 4, (A << 24) | 16777215);
			}
		}

	}

}

/// <summary>
/// Picks the colour of the band containing row y: the last band whose start is at or above y, with
/// rows above the first band using band 0. It then brightens every channel by the same sine-based
/// amount around smIntroMaxAlpha that moves with y and the timer, capping each channel at 255.
/// </summary>
private static int getIntroHLineColor(int y)
{
	int color_index = 0;
	for (color_index = 0; color_index < smIntroBGY.Length; color_index++)
	{
		if (y < smIntroBGY[color_index])
		{
			break;
		}

	}

	int ret = 0;
	color_index--;
	if (color_index < 0)
	{
		color_index = 0;
	}

	ret = INTRO_COLORS[color_index];
	// R is taken with a plain shift, so the band colours must have no bits above the red byte.
	int R = ret >> 16;
	int G = (ret & 65280) >> 8;
	int B = ret & 255;
	R += (GameEngine.getSin(y + (smIntroTimer >> 3)) * smIntroMaxAlpha >> 16) + smIntroMaxAlpha;
	G += (GameEngine.getSin(y + (smIntroTimer >> 3)) * smIntroMaxAlpha >> 16) + smIntroMaxAlpha;
	B += (GameEngine.getSin(y + (smIntroTimer >> 3)) * smIntroMaxAlpha >> 16) + smIntroMaxAlpha;
	R = Math.min(255, R);
	G = Math.min(255, G);
	B = Math.min(255, B);
	return (R << 16) | (G << 8) | B;
}

/// <summary>
/// Fills a triangle by scanlines, colouring each row with getIntroHLineColor so the shape takes on
/// the band colours. accuracy is the row step and the height of each filled strip.
/// </summary>
public static void fillIntroTriangle(Graphics g, int x0, int y0, int x1, int y1, int x2, int y2, int accuracy)
{
	int SHIFT = 16;
	int tmpy = y0;
	// Three compare-and-swap steps sort the vertices so that y0 <= y1 <= y2, swapping each x with
	// its y.
	if (tmpy > y2)
	{
		y0 = y2;
		y2 = tmpy;
		tmpy = x0;
		x0 = x2;
		x2 = tmpy;
	}

	if (y0 > y1)
	{
		tmpy = y1;
		y1 = y0;
		y0 = tmpy;
		tmpy = x1;
		x1 = x0;
		x0 = tmpy;
	}

	if (y1 > y2)
	{
		tmpy = y1;
		y1 = y2;
		y2 = tmpy;
		tmpy = x1;
		x1 = x2;
		x2 = tmpy;
	}

	// Edge x values are kept in 16.16 fixed point. dx0 is the slope of the long edge from vertex 0
	// to vertex 2, and dx1 and dx1b are the slopes of the two short edges. Math.max(..., 1)
	// prevents division by zero on flat edges.
	x0 <<= SHIFT;
	x1 <<= SHIFT;
	x2 <<= SHIFT;
	int dx0 = ((x2 - x0) * accuracy) / Math.max((y2 - y0), 1);
	int dx1 = ((x1 - x0) * accuracy) / Math.max((y1 - y0), 1);
	int dx1b = ((x2 - x1) * accuracy) / Math.max((y2 - y1), 1);
	int sa = x0;
	int sb = sa;
	int y = y0;
	int ymax = y1;
	// Comparing slopes decides whether the long edge lies left or right, so each fillRect gets a
	// non-negative width.
	if (dx0 <= dx1)
	{
		for (; y < ymax; y += accuracy)
		{
			g.setColor(getIntroHLineColor(y));
			g.fillRect(sa >> SHIFT, y, (sb >> SHIFT) - (sa >> SHIFT), accuracy);
			sa += dx0;
			sb += dx1;
		}

	}
	else
	{
		while (y < ymax)
		{
			g.setColor(getIntroHLineColor(y));
			g.fillRect(sb >> SHIFT, y, (sa >> SHIFT) - (sb >> SHIFT), accuracy);
			sa += dx0;
			sb += dx1;
			y += accuracy;
		}

	}

	// For the lower half, the short edge restarts at x1 while the long edge keeps its current x,
	// and y carries on from where the upper half stopped.
	ymax = y2;
	sb = x1;
	if (sb >= sa)
	{
		for (; y < ymax; y += accuracy)
		{
			g.setColor(getIntroHLineColor(y));
			g.fillRect(sa >> SHIFT, y, (sb >> SHIFT) - (sa >> SHIFT), accuracy);
			sa += dx0;
			sb += dx1b;
		}

	}
	else
	{
		while (y < ymax)
		{
			g.setColor(getIntroHLineColor(y));
			g.fillRect(sb >> SHIFT, y, (sa >> SHIFT) - (sb >> SHIFT), accuracy);
			sa += dx0;
			sb += dx1b;
			y += accuracy;
		}

	}

}

}
