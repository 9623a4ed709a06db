#define USE_ENGINES
#define OVI_STORE
#define USE_HIGH_SCORE_MANAGER
#pragma warning disable 109

using System;
using java.lang;
using java.io;
using java.util;
using javax.microedition.lcdui;
using javax.microedition.midlet;

public partial class ElneNia 
	: WelbeTixMIDlet
{
	#region stuff to do when the MIDlet is loaded

	// implement this in every game
	public static void loadGame()
	{
		// Fields are read in a fixed order with no tags or version, so the writer must use this
		// exact order and the same INCLUDE_ULTIMATE_MODE and USE_ACHIEVEMENTS settings, or every
		// later field is shifted.
		Debugger.verbose("ElneNia::loadGame()");

		sbyte[] userRecord = Toolkit.readRecord(RS_NAME_GAME);
		// With no stored record nothing is read, and every static keeps its current value.
		if (userRecord != null)
		{			
			// A short record throws EOFException, an IOException, part way through; fields read
			// before that keep their new values and later ones keep their old values.
			try
			{				
				ByteArrayInputStream bais = new ByteArrayInputStream(userRecord);
				DataInputStream dis = new DataInputStream(bais);

				#region classic mode statistics
				GameEngine.sm_powerUpsAcquired = dis.readInt();
				GameEngine.sm_basicBricksDestroyed = dis.readInt();
				GameEngine.sm_rockBricksDestroyed = dis.readInt();
				GameEngine.sm_metalBricksDestroyed = dis.readInt();
				GameEngine.sm_unbreakableBricksDestroyed = dis.readInt();
				GameEngine.sm_paddlesLost = dis.readInt();
				GameEngine.sm_bossesDestroyed = dis.readInt();
				GameEngine.sm_timesNuked = dis.readInt();
				GameEngine.sm_extraPaddles = dis.readInt();
				if (Statics.INCLUDE_ULTIMATE_MODE) {
					GameEngine.sm_bonusLevelsPlayed = dis.readInt();
					GameEngine.sm_bonusLevelsCompleted = dis.readInt();
					GameEngine.sm_bossLevelsPlayed = dis.readInt();
					sm_currentMilestone = dis.readInt();		// monitors progress 
					sm_currentBrickPile = dis.readInt();		// monitors progress
					sm_brickPileImageIndex = dis.readInt();		// monitors progress
					sm_currentTowerSegment = dis.readInt();
					sm_lastFailedLevel = dis.readInt();
				}
				GameEngine.sm_classicModeLevelsPlayed = dis.readInt();
				GameEngine.sm_classicModeTimesPlayed = dis.readInt();
				sm_playTime = dis.readInt();
				sm_classicHighScore = dis.readInt();
				// Any stored byte other than 1 reads as false.
				sm_firstTime = dis.readByte() == 1 ? true : false;
				sm_difficultyUltimate = dis.readInt();
				sm_currentLevel = dis.readInt();
				sm_numOfContinues = dis.readInt();

				sm_classicModeScore = dis.readInt();
				sm_classicModeLives = dis.readInt();
				if (Statics.INCLUDE_ULTIMATE_MODE) {
					sm_ultimateModeScore = dis.readInt();
					sm_ultimateModeLives = dis.readInt();
				}

				if (Statics.INCLUDE_ULTIMATE_MODE) {
					sm_firstTimeRevolution = dis.readByte() == 1 ? true : false;
					sm_revolutionTowerBaseHeight = dis.readInt();
					// The stored copy for ultimate mode starts equal to the value just read.
					sm_revolutionTowerBaseHeightStoreInUltimate = sm_revolutionTowerBaseHeight;
					sm_highestTowerLevel = dis.readInt();
				}
				#endregion classic mode statistics

				// read achievements
				if(USE_ACHIEVEMENTS){
					// One byte per achievement, counted from smAchievements.Length, so resizing
					// that array changes the record layout; smAchievementState must be at least as
					// long.
					for(int i = 0; i < smAchievements.Length; i++){
						smAchievementState[i] = dis.readByte();
					}
					for(int i = 0; i < NUMBER_OF_UNLOCKABLES; i++){
						sm_unlocked[i] = dis.readByte() == 1 ? true : false;
					}
				}

				{
					#region analyse "power ups collected"
					if (Statics.USE_MOBILE_LEAGUE && Toolkit.getToolkitProperty(3) != null) {
						// The chip counter starts at the loaded brick pile, so the next league
						// submission in insertBricks sends only bricks gained after this load.
						smChipCounter = GameEngine.getBrickPile();
					}
					#endregion

				}
			}
			catch (IOException e)
			{
				if (Debugger.DEBUG)
				{
					e.printStackTrace();
				}
			}
		} 		
	}

	/// <summary>
	/// Fills menu 15 with one statistic per fixed row; rows for disabled features are left unset
	/// rather than renumbered, so row indices stay the same in every build.
	/// </summary>
	private static void updateProfileMenus()
	{
		// sm_playTime is in milliseconds: 3723500 gives 3723 s, which shows as 1 h, 2 min and 3 s.
		int ltime = sm_playTime / 1000;
		int hours = ltime / 3600;
		ltime -= (int)hours * (3600);
		int mins = ltime / 60;
		ltime -= mins * 60;
		int secs = ltime;
		smMenu[(int) 15].setItem(0, (int) 1, //display as a single column
				Toolkit.replaceParameters(Toolkit.getText((int) 260), 
				new java.lang.String[]{"" + hours, "" + mins, "" + secs}), null, -1);
		smMenu[(int) 15].setItem(1, (int) 1, //display as a single column
				Toolkit.replaceParameters(Toolkit.getText((int) 259), new java.lang.String[]{"" + GameEngine.sm_powerUpsAcquired}), null, -1);
		if (Statics.INCLUDE_ULTIMATE_MODE) {
			smMenu[(int) 15].setItem(2, (int) 1, //display as a single column
					Toolkit.replaceParameters(Toolkit.getText((int) 261), new java.lang.String[]{"" + (sm_highestTowerLevel + 1)}), null, -1);
		}
		// Without the high score manager the classic row falls back to the saved
		// sm_classicHighScore, while rows 4 to 6 fall back to 0.
		smMenu[(int) 15].setItem(3, (int) 1, //display as a single column
				Toolkit.replaceParameters(Toolkit.getText((int) 262), new java.lang.String[]{"" + (Statics.USE_HIGHSCORES && Statics.USE_HIGH_SCORE_MANAGER ?
						smHighScoreManager.getScore(1, 1)[0] :
						sm_classicHighScore)}), null, -1);
		if (Statics.INCLUDE_ULTIMATE_MODE) {
			smMenu[(int) 15].setItem(4, (int) 1, //display as a single column
					Toolkit.replaceParameters(Toolkit.getText((int) 263), new java.lang.String[]{"" + (Statics.USE_HIGHSCORES && Statics.USE_HIGH_SCORE_MANAGER ?
							smHighScoreManager.getScore(2, 1)[0] :
							0)}), null, -1);
		}
		if (Statics.INCLUDE_ULTIMATE_MODE) {
			smMenu[(int) 15].setItem(5, (int) 1, //display as a single column
					Toolkit.replaceParameters(Toolkit.getText((int) 272), new java.lang.String[]{"" + (Statics.USE_HIGHSCORES && Statics.USE_HIGH_SCORE_MANAGER ?
							smHighScoreManager.getScore(3, 1)[0] :
							0)}), null, -1);
		}
		if (Statics.INCLUDE_ULTIMATE_MODE) {
			smMenu[(int) 15].setItem(6, (int) 1, //display as a single column
					Toolkit.replaceParameters(Toolkit.getText((int) 273), new java.lang.String[]{"" + (Statics.USE_HIGHSCORES && Statics.USE_HIGH_SCORE_MANAGER ?
							smHighScoreManager.getScore(4, 1)[0] :
							0)}), null, -1);
		}
		if (Statics.INCLUDE_ULTIMATE_MODE) {
			smMenu[(int) 15].setItem(7, (int) 1, //display as a single column
					Toolkit.replaceParameters(Toolkit.getText((int) 269), new java.lang.String[]{"" + GameEngine.sm_bonusLevelsPlayed}), null, -1);
		}
		if (Statics.INCLUDE_ULTIMATE_MODE) {
			smMenu[(int) 15].setItem(8, (int) 1, //display as a single column
					Toolkit.replaceParameters(Toolkit.getText((int) 270), new java.lang.String[]{"" + GameEngine.sm_bossLevelsPlayed}), null, -1);
		}
		smMenu[(int) 15].setItem(9, (int) 1, //display as a single column
				Toolkit.replaceParameters(Toolkit.getText((int) 271), new java.lang.String[]{"" + GameEngine.sm_classicModeLevelsPlayed}), null, -1);
		smMenu[(int) 15].setItem(10, (int) 1, //display as a single column
				Toolkit.replaceParameters(Toolkit.getText((int) 265), new java.lang.String[]{"" + GameEngine.sm_basicBricksDestroyed,
						"" + GameEngine.sm_rockBricksDestroyed, "" + GameEngine.sm_metalBricksDestroyed, "" + GameEngine.sm_unbreakableBricksDestroyed}), null, -1);
		smMenu[(int) 15].setItem(11, (int) 1, //display as a single column
				Toolkit.replaceParameters(Toolkit.getText((int) 266), new java.lang.String[]{"" + GameEngine.sm_paddlesLost}), null, -1);
		if (Statics.USE_SNAKE) {
			smMenu[(int) 15].setItem(12, (int) 1, //display as a single column
					Toolkit.replaceParameters(Toolkit.getText((int) 267), new java.lang.String[]{"" + GameEngine.sm_bossesDestroyed}), null, -1);
		}
		smMenu[(int) 15].setItem(13, (int) 1, //display as a single column
				Toolkit.replaceParameters(Toolkit.getText((int) 268), new java.lang.String[]{"" + GameEngine.sm_timesNuked}), null, -1);
		if(USE_ACHIEVEMENTS){
			smMenu[(int) 15].setItem(14, (int) 1, //display as a single column
					Toolkit.replaceParameters(Toolkit.getText((int) 274), new java.lang.String[]{"" + numOfAccomplishedAchievements()}), null, -1);
		}
		smMenu[(int) 15].setVerticalScrollingSpeed(150);
		smMenu[(int) 15].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
	}

	private static void setSettingsItems(IMenu aMenu)
	{
		// Switch items use value 1 for on and 0 for off; index 0 is labelled with text 297 and
		// index 1 with text 296.
		MenuObject menu = (MenuObject)aMenu;
		// set values from toolkit settings

		// add submenu entry "sound settings"
		if (Statics.USE_SOUND)
		{
			if (!USE_INGAME_VOLUME_CONTROL) {
				menu.setSwitchItemDvc((int) 4,
						Statics.PLAY_SOUND_EFFECTS ? Toolkit.getText((int) 299) : Toolkit.getText((int) 299),
						sm_menuIcons[(int) 9],
						new java.lang.String[]{Toolkit.getText((int) 297), Toolkit.getText((int) 296)}, null,
						EVENT_SOUNDS_MUSIC_CHANGED);
				// Any non-zero music volume shows as on.
				menu.setItemIntValue((int) 4, Toolkit.getMusicVolume() == 0 ? 0 : 1);
			} else {
				menu.setSliderItemDvc((int) 4,
						Statics.PLAY_SOUND_EFFECTS ? Toolkit.getText((int) 299) :
						Toolkit.getText((int) 300),
						sm_menuIcons[(int) 9], Toolkit.getMusicVolume(), 5, 
						EVENT_SOUNDS_MUSIC_CHANGED);				
			}
		}
		// The effects entry depends only on PLAY_SOUND_EFFECTS, not on USE_SOUND.
		if (Statics.PLAY_SOUND_EFFECTS)
		{
			if (!USE_INGAME_VOLUME_CONTROL) {
				menu.setSwitchItemDvc((int) 5,
						Toolkit.getText((int) 298),
						sm_menuIcons[(int) 15], new java.lang.String[]
						{Toolkit.getText((int) 297), Toolkit.getText((int) 296)}, null,
						EVENT_SOUNDS_FX_CHANGED);
				menu.setItemIntValue((int) 5, Toolkit.getSoundEffectVolume() == 0 ? 0 : 1);				
			} else {
				menu.setSliderItemDvc((int) 5,
						Toolkit.getText((int) 298),
						sm_menuIcons[(int) 15], Toolkit.getSoundEffectVolume(), 5, 
						EVENT_SOUNDS_FX_CHANGED);
			}
		}


		// add entry "vibra settings"
		if (Statics.USE_VIBRA &&
				!Statics.ARCADE_BUILD)
		{
			menu.setSwitchItemDvc((int) 6,
					Toolkit.getText((int) 302), sm_menuIcons[(int) 18],
					new java.lang.String[]
					{Toolkit.getText((int) 297), Toolkit.getText((int) 296)}, null,
					EVENT_VIBRA_CHANGED);
			if (Toolkit.getVibraEnabled())
			{
				menu.setItemIntValue((int) 6, 1);
			}
			else
			{
				menu.setItemIntValue((int) 6, 0);
			}
		}

		if (USE_TUTORIAL)
		{
			menu.setSwitchItemDvc((int) 7,
					Toolkit.getText((int) 253), sm_menuIcons[(int) 27],
					new java.lang.String[]
					{Toolkit.getText((int) 297), Toolkit.getText((int) 296)}, null,
					EVENT_TUTORIAL_CHANGED);
			if (sm_useTutorial)
			{
				menu.setItemIntValue((int) 7, 1);
			}
			else
			{
				menu.setItemIntValue((int) 7, 0);
			}
		}
	}

	// this method initializes the static menus only
	// (language selection, splash and sound menus)
	private static void initStartupMenus()
	{
		// Create menu array
		// initialize menu array
		if (smMenu == null)
		{
			// Arrays are created only when null, so calling this again keeps menus that were
			// already built.
			smMenu = new MenuObject[NUM_MENUS];
		}
		// create menu array for saving the previous menu ID
		if (smPreviousMenu == null)
		{
			smPreviousMenu = new int[NUM_MENUS];
		}

		// if multilanguage-option is on, create the language selection menu which also should be the first menu in the game
		if (TextIDsVars.MULTI_LANGUAGE_BUILD &&
				Toolkit.getLanguageDescriptions().Length > 1 &&
				!Statics.ARCADE_BUILD)
		{
			java.lang.String[][] availableLanguages = Toolkit.getLanguageDescriptions();
			smMenu[(int) 0] = new MenuObject();
			smMenu[(int) 0].setScreen((int) 0, (int) availableLanguages.Length, (int) 3);
			if (!Statics.REMOVE_SELECT_SOFTKEY)
				smMenu[(int) 0].setSoftkey((int) 0, (int) 0);
			if (Statics.USE_RSK_AS_EXIT)
				smMenu[(int) 0].setSoftkey((int) 5, 1);

			smMenu[(int) 0].setBackground(MenuObject.BACKGROUND_WHITE);

			// fill menu items with all language names (fetched from text archive)
			for (sbyte count = 0; count < availableLanguages.Length; count++)
			{
				// Each item is labelled with the first string of its language description, and
				// every item raises EVENT_LANG_QUERY.
				smMenu[(int) 0].setItemDvc((int) count, (int) 0, availableLanguages[(int) count][(int) 0], null, EVENT_LANG_QUERY);
			}
			
			smMenu[(int) 0].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
		}
		// Create and set startup splash screen
		if (!Statics.USE_GRAPHICAL_SPLASH_SCREEN)
		{
			smMenu[(int) MENU_SPLASH] = new MenuObject();
			smMenu[(int) MENU_SPLASH].setScreen((int) 1, (int) 1, (int) 3);
			smMenu[(int) MENU_SPLASH].setItem((int) 0, (int) 1, Toolkit.getText((int) 189), null, -1);
			Font splashFont = Font.getFont((int) Font.FACE_MONOSPACE,
					(int) Font.STYLE_BOLD, (int) Font.SIZE_MEDIUM);
			smMenu[(int) MENU_SPLASH].setTextFont(splashFont);
			smMenu[(int) MENU_SPLASH].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
		}

		// initialize sound menu
		if (Statics.USE_SOUND &&
				!Statics.ARCADE_BUILD)
		{
			smMenu[(int) 1] = new MenuObject();
			smMenu[(int) 1].setScreen((int) 1, (int) 2, (int) 3);
			smMenu[(int) 1].setSoftkey((int) 2, 0);
			if (Statics.USE_RSK_AS_EXIT)
			{
				smMenu[(int) 1].setSoftkey((int) 5, 1);
				// With the exit key on softkey slot 1, softkey 7 moves to slot 2.
				smMenu[(int) 1].setSoftkey((int) 7, 2);
			}
			else
				smMenu[(int) 1].setSoftkey((int) 7, 1);

			// Row 0 holds the sound icon only when both flags are set; the prompt text is always
			// in row 1.
			if (Statics.USE_SOUND_ICON && Statics.ENABLE_DAVINCI_ICONS)
			{
				Image[] icons = new Image[]{sm_menuSoundIcon};
				smMenu[(int) 1].setItem((int) 0, (int) 1, null, icons, -1);
			}

			smMenu[(int) 1].setItem((int) 1, (int) 1, Toolkit.getText((int) 303), null, -1);
			smMenu[(int) 1].setBackground(MenuObject.BACKGROUND_WHITE);
			smMenu[(int) 1].setTextColor(0);
			smMenu[(int) 1].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
		}
	}

	private static void startNewClassicGame(bool skipContinue)
	{
		Debugger.verbose("startNewClassicGame()");
		Debugger.verbose("sm_currentLevel = " + sm_currentLevel);
		Debugger.verbose("sm_numOfContinues = " + sm_numOfContinues);
		Debugger.verbose("sm_firstTime = " + sm_firstTime);

		GameEngine.smMinigameType = 0;
		GameEngine.smMinigameState = 1;

		// There is an issue when you lose in the first level and re-attempt playing:
		// There is an additional life lose.. resuming with 4 instead of 5 lives.
		// This is the fix
		if(sm_classicModeLives == 0){
			sm_numOfContinues--;
			sm_classicModeLives = 5;
		}
		// unless skipped, ask either to continue or start new game
		if (sm_numOfContinues > 0 && !skipContinue && !sm_freeTrialMode)
		{
			changeGameStateMenu(28);
			// Returning here leaves level, score and continues as saved, so the
			// continue-or-new-game choice can still resume them.
			return;
		}

		// A new game always starts at level 0 with 4 continues and 5 lives; times played is
		// counted only on this path, not when the prompt is shown.
		sm_currentLevel = 0;
		sm_numOfContinues = 4;
		sm_classicModeScore = 0;
		sm_classicModeLives = 5;

		GameEngine.sm_classicModeTimesPlayed++;

		// Change state to Game (from menu or elsewhere)
		if (Statics.FREE_MENUS_DURING_CLASSIC_MODE)
		{
			smLoadingScreen = 2;
			changeGameState(0);
		}
		else
		{
			changeGameState(3);
		}
	}

	private static void startNewRevolutionGame(bool newGame)
	{
		// Unstoppable power is reset and difficulty forced to 1 only on the first revolution
		// start; clearing the flag lets later starts keep the chosen difficulty.
		if (sm_firstTimeRevolution)
		{
			// initialize unstoppable power
			GameEngine.smUnstoppableUsed = false;
			sm_firstTimeRevolution = false;
			sm_difficulty = 1;
		}

		// When newGame is false, score, lives, last failed level and tower base carry over.
		if (newGame) {
			sm_ultimateModeScore = 0;
			sm_ultimateModeLives = 5;
			sm_lastFailedLevel = 0;
			sm_revolutionTowerBaseHeight = sm_revolutionTowerBaseHeightStoreInUltimate = 0;
		}
		// store original difficulty
		sm_difficultyUltimate = sm_difficulty;
		setTowerHeight();

		GameEngine.smMinigameIntro = newGame && Statics.USE_INGAME_INTRO;
		GameEngine.smMinigameIntroSkip = false;
		// Each start method sets its own minigame type: 0 classic, 1 revolution, 2 time attack, 3
		// infinite.
		GameEngine.smMinigameType = 1;
		GameEngine.smMinigameState = 1;

		// Change state to Game (from menu or elsewhere)
		changeGameState(3);
	}

	private static void startNewTimeAttackGame(bool a_intro) {
		GameEngine.smMinigameIntro = a_intro && Statics.USE_INGAME_INTRO;
		GameEngine.smMinigameIntroSkip = false;
		GameEngine.smMinigameType = 2;
		GameEngine.smMinigameState = 1;

		// Change state to Game (from menu or elsewhere)
		changeGameState(3);

		sm_timeAttackTimer = 0;
	}

	private static void startNewInfiniteGame(bool a_intro) {
		GameEngine.smMinigameIntro = a_intro && Statics.USE_INGAME_INTRO;
		GameEngine.smMinigameIntroSkip = false;
		GameEngine.smMinigameType = 3;
		GameEngine.smMinigameState = 1;

		// Change state to Game (from menu or elsewhere)
		changeGameState(3);

		// The base starts one segment below zero, -5 for difficulty 1 to 4; for any other
		// difficulty getInfiniteSegmentHeight returns -1, so the base starts at +1.
		sm_infiniteTowerBase = - getInfiniteSegmentHeight();

		// Ten random swaps among the first 17 colour profiles; INFINITE_COLOR_PROFILES needs at
		// least 17 entries, abs keeps negative remainders in range, and the order carries over
		// between games because the static array is changed in place.
		for (int i = 0; i < 10; i++) {
			int lr1 = java.lang.Math.abs(GameEngine.smRand.nextInt() % 17);
			int lr2 = java.lang.Math.abs(GameEngine.smRand.nextInt() % 17);
			int temp = VisualEngine.INFINITE_COLOR_PROFILES[lr1];
			VisualEngine.INFINITE_COLOR_PROFILES[lr1] = VisualEngine.INFINITE_COLOR_PROFILES[lr2];
			VisualEngine.INFINITE_COLOR_PROFILES[lr2] = temp;
		}
	}

	/// <summary>
	/// Returns 5 for difficulty 1 to 4 and -1 for any other value.
	/// </summary>
	public static int getInfiniteSegmentHeight() {
		int res = -1;
		switch (sm_difficulty) {
			case 1:
				res = 5;
				break;
			case 2:
				res = 5;
				break;
			case 3:
				res = 5;
				break;
			case 4:
				res = 5;
				break;
		}
		return res;
	}


	private static void continueGame()
	{
		if (Statics.USE_LICENSE_MANAGER)
		{
			smLicenseManager.setState(7);
		}

		// Saved lives and score are applied only after both resets have run.
		GameEngine.reset(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());

		GameEngine.resetGame();

		// Without ultimate mode nothing is restored from saved mode state; only mode 1 restores
		// lives and score, while modes 3 and 4 restart their timer or tower base.
		if (Statics.INCLUDE_ULTIMATE_MODE) {
			if (sm_currentGameMode == 1) {
				GameEngine.smLives = sm_ultimateModeLives;
				GameEngine.smPoints = sm_ultimateModeScore;
			}
			else if (sm_currentGameMode == 3) {
				sm_timeAttackTimer = 0;
			}
			else if (sm_currentGameMode == 4) {
				sm_infiniteTowerBase = - getInfiniteSegmentHeight();
			}
		}
		// Change state to Game (from menu or elsewhere)
		changeGameState(3);
	}

	/// <summary>
	/// Exactly one of three paths runs: the loading screen via state 0, the same with saving
	/// suppressed, or the normal return to the main menu.
	/// </summary>
	private static void backToMainMenu()
	{
		if (Statics.USE_LICENSE_MANAGER)
		{
			smLicenseManager.setState(5);
		}
		if (Statics.FREE_MENUS_DURING_CLASSIC_MODE)
		{
			smLoadingScreen = 3;
			changeGameState(0);
		}
		else if (Statics.NOT_SAVING_SCORE_IN_PAUSE)
		{
			// avoid save settings if we came from pause menu
			bAvoidSaveSettings = true;
			smLoadingScreen = 5;
			changeGameState(0);
		}
		else
		{
			// if we came back from pause menu, save settings before
			if (smVars[3] == 1)
			{
				triggerSaveSettings(1, 2);
			}
			else
			{
				changeGameStateMenu(2);
			}
		}
	}
	#endregion
}
