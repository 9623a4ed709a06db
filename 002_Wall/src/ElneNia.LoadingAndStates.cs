/*
 * Runs the game's startup and per-update state machine: logicUpdate recomputes the elapsed time
 * itself, commits any pending game state and menu, then dispatches on smGameState. State changes
 * are deferred, because changeGameState and changeGameStateMenu only record smNextGameState and
 * smNextMenu, and updateGameState and updateMenuState apply them on a later update. Loading is
 * split into short steps: while smGameState is 0, doLoading runs one step per processed update,
 * selected by smLoadingScreen and keyed by the progress value in smVars[1], which climbs to 100.
 * The shared smVars array also carries music status (index 0) and the post-license-manager
 * destination (indices 6 and 7).
 */
using System;
using java.io;

public	partial	class	ElneNia	:	WelbeTixMIDlet
{
    /// <summary>
    /// Performs one step of the loading sequence chosen by smLoadingScreen, using smVars[1] as a 0
    /// to 100 progress value; the step whose case equals the current progress runs, then progress
    /// is advanced so the next call does the next step. Screens 0, 2, 3, 4 and 5 each have their
    /// own step size and end at 100 by scheduling the next state or menu.
    /// </summary>
    private void doLoading()
    {
        // Progress is read once before any step runs, so steps that rewrite smVars[1] only
        // influence which case runs on the next call.
        int i = smVars[1];
        switch( smLoadingScreen )
        {
        // Startup screen: progress goes 0, 20, 40, 60, 80, 100 in steps of 20, so the six cases
        // run on six consecutive calls; once at 100 the Math.Min below keeps it there.
        case 0:
                switch ( i )
				{
					case 0:
						loadFonts();
						break;
					case 20:
						initLogo();
						loadSettings();
						initMenuGraphics();
						initSoftKeys();

						// When this flag is set the game engine initialisation is skipped at this
						// step.
						if (!Statics.MOVE_INIT_TO_CONSTRUCTOR)
						{
							GameEngine.initMathematics();
							GameEngine.init();
						}
						break;
					case 40:
						initMusic();
						initTextBox();
						loadGame();
						break;
					case 60:
						VisualEngine.initialize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
						break;
					case 80:
						initStartupMenus();
						initMenus();
						break;
					case 100:
						// Main menu 2 is scheduled first as the default; later branches override
						// only smNextGameState through changeGameState, so smNextMenu stays 2 and
						// is applied once state 1 is reached.
						changeGameStateMenu(2);
						// The language selection menu 0 is shown first only when several languages
						// exist, smVars[2] is 0 and the build is not an arcade build.
						if (TextIDsVars.MULTI_LANGUAGE_BUILD && (Toolkit.getLanguageDescriptions()).Length > 1 && smVars[2] == 0 && !Statics.ARCADE_BUILD)
						{
							changeGameStateMenu(0);
						}
						else if (Statics.USE_LICENSE_MANAGER && smLicenseManager.setState(2))
						{
							// smVars[6] and smVars[7] record where to go once the license manager
							// in state 8 finishes: logicUpdate treats smVars[6] == 1 as "open menu
							// smVars[7]" and any other value as a game state to enter.
							if (Statics.ARCADE_BUILD)
							{
								smVars[6] = Statics.ENABLE_OPERATOR_SPLASH ? 11 : 2;
							}
							else
							{
								if (Statics.USE_SOUND)
								{
									smVars[7] = 1;
									smVars[6] = 1;
								}
								else
								{
									smVars[6] = Statics.ENABLE_OPERATOR_SPLASH ? 11 : 2;
								}
							}
							changeGameState(8);
							// Marks that the license manager ran during startup, so logicUpdate
							// calls initMenus once it reports a result.
							smLMActivatedDuringStartup = true;
						}
						else if (Statics.USE_SOUND && !Statics.ARCADE_BUILD)
						{
							if (Statics.SHOW_SOUND_QUERY_ONCE && smSoundSettingFetched)
							{
								changeGameState(2);
							}
							else
							{
								changeGameStateMenu(1);
							}
						}
						else if (Statics.ENABLE_OPERATOR_SPLASH)
						{
							changeGameState(11);
						}
						else
						{
							changeGameState(2);
						}
						// Clears key state so a key pressed during loading is not carried into the
						// next screen.
						smKeys = 0;
						break;
				}

				smVars[1] = Math.Min(100, smVars[1] + 20);
				break;

            // Intro loading screen; progress advances by 10 per call, so the cases at 20, 40 and
            // 60 are hit and all other values fall through to default.
            case 4:
                if (Statics.USE_RSK_AS_EXIT)
                {
                    Toolkit.removeAllSoftKeys();
                    Toolkit.setSoftKey(5, 0);
                }

                if (Statics.USE_INTRO)
                {
                    switch (i)
                    {
                        case 20:
                            break;
                        case 40:
                            initializeIntro();
                            break;
                        case 60:
                            if (!Statics.SMOOTHER_VISUAL_ENGINE_LOADING)
                            {
                                VisualEngine.initGraphics(1);
                                break;
                            }
                            // With smoother loading, step 60 is handled by the incremental branch
                            // in default instead of a single initGraphics(1) call.
                            goto default;
                        default:
                            if (Statics.SMOOTHER_VISUAL_ENGINE_LOADING && i >= 50 && i < 100)
                            {
                                // Maps progress 50..99 onto graphics steps 33 and up: 50 gives 33,
                                // 54 gives 34, and 94 gives 44, which forces progress to 100;
                                // progress grows by 4 here, and the early return skips the +10
                                // below.
                                int b = (i - 50) / 4 + 33;
                                VisualEngine.initGraphics2(b);
                                if (b >= 44)
                                {
                                    smVars[1] = 100;
                                }
                                else
                                    smVars[1] = Math.Min(100, smVars[1] + 4);
                                return;
                            }
                            else if (i == 100)
                            {
                                changeGameState(9);
                                smKeys = 0;
                                Toolkit.removeAllSoftKeys();
                                Toolkit.setSoftKey(14, 0);
                                if (Statics.USE_RSK_AS_EXIT)
                                {
                                    Toolkit.setSoftKey(5, 0);
                                }
                                if (smVars[0] == 1)
                                {
                                    Debugger.verbose("playMusic!");
                                    // Music starts either when landscape is supported, or when it
                                    // is unsupported and the device is not in landscape mode.
                                    if (Statics.LANDSCAPE_MODE_NOT_SUPPORTED && !MenuObject.mLandScapeMode)
                                        Toolkit.playMusic(65549, 1);
                                    else if (!Statics.LANDSCAPE_MODE_NOT_SUPPORTED)
                                        Toolkit.playMusic(65549, 1);

                                }
                            }

                            break;
                    }

                    smVars[1] = Math.Min(100, smVars[1] + 10);
                }
                else
                {
                    // Without an intro, the intro screen loads exactly like the game resource
                    // screen 2.
                    goto case 2;
                }
                break;

            // Game resource screen. In the classic path, progress goes in steps of 20: steps 20 to
            // 80 load graphics sets 0 to 3 through i / 20 - 1, and set 1 is skipped when the intro
            // screen already loaded it at its step 60.
            case 2:
                if(!Statics.SMOOTHER_VISUAL_ENGINE_LOADING)
                {
                    switch(i)
                    {
                        case 0:
                            if(Statics.FREE_MENUS_DURING_CLASSIC_MODE)
                                freeMenus();
                        break;
                        case 100:
                            // sm_resourcesLoaded is what updateGameState checks when entering
                            // state 3; without it, entry would redirect back into this loading
                            // screen.
                            sm_resourcesLoaded = true;
                            changeGameState(3);
                            break;
                        default:
                            if (i > 0 && i <= 80)
                            {
                                if (!(i == 40 && Statics.USE_INTRO))
                                    VisualEngine.initGraphics(i / 20 - 1);
                            }
                            break;
                    }

                    smVars[1] = Math.Min(100, smVars[1] + 20);
                }
                else
                {
                    // Smoother path: step 0 jumps to 20, then each call loads one graphics step
                    // initGraphics2(i) and advances progress by 1, until 80 or until VisualEngine
                    // reports it has finished.
                    switch (i)
                    {
                        case 0:
                            if (Statics.FREE_MENUS_DURING_CLASSIC_MODE)
                                freeMenus();

                            smVars[1] = Math.Min(100, smVars[1] + 20);
                            break;

                        case 100:
                    // Clears the finished flag so a later smoother load does not end after its
                    // first step.
                    VisualEngine.finishedLoadStep = false;
                            sm_resourcesLoaded = true;
                            changeGameState(3);

                            break;

                        default:
                            if (i > 0 && i <= 80)
                            {
                                VisualEngine.initGraphics2(i);
                    	        smVars[1]++;
    
                                // With an intro, graphics steps 33 to 44 were already loaded by
                                // the intro screen, so progress jumps from 33 to 45.
                                if (Statics.USE_INTRO && smVars[1] == 33)
                                    smVars[1] = 45;
    
                                if (i >= 80 || VisualEngine.finishedLoadStep)
                                    smVars[1] = 100;
                                return;
                            }
                            break;
                    }
                }
        break;

            // Screen for returning from the game to the menus. It frees game graphics and rebuilds
            // the menus; the NOT_SAVING_SCORE_IN_PAUSE variant also saves the game and calls
            // insertBricks, in steps of 20 instead of 50.
            case 3:
        if(Statics.FREE_MENUS_DURING_CLASSIC_MODE && !Statics.NOT_SAVING_SCORE_IN_PAUSE)
        {
            switch(i)
            {
                case 0:
                    VisualEngine.freeGraphics(true);
                break;
                case 50:
                    initStartupMenus();
            	    initMenus();
                break;
                case 100:
                    // smVars[3] == 1 routes through triggerSaveSettings before the main menu;
                    // otherwise the main menu 2 is opened directly.
                    if(smVars[3] == 1)
                    {
                        triggerSaveSettings(1, 2);
                    }
                    else
                    {
                        changeGameStateMenu(2);
                    }
                break;
            }
            smVars[1] = Math.Min(100, smVars[1] + 50);
        }
        else if(Statics.NOT_SAVING_SCORE_IN_PAUSE)
        {
            switch(i)
            {
                case 20:
                    VisualEngine.freeGraphics(true);
                break;
                case 40:   
            	    initStartupMenus();
            	    initMenus();
                break;
                case 60:
                    saveGame();
                break;
                case 80:
                    insertBricks();
                break;
                case 100:
                    if(smVars[3] == 1)
                    {
                        triggerSaveSettings(1, 2);
                    }
                    else
                    {
                        changeGameStateMenu(2);
                    }
                break;
            }
            smVars[1] = Math.Min(100, smVars[1] + 20);
        }
        break;

            // Save screen: progress goes 0, 25, 50, 75, 100, saving the game, the settings and
            // then calling insertBricks on separate calls before leaving.
            case 5:
        switch(i)
        {
            case 25:
                    saveGame();
                    break;
            case 50:
                    saveSettings();
                    break;
            case 75:
                    insertBricks();
                break;
            case 100:
                    // Save settings before going to last state
                    if(smVars[3] == 1)
                    {
                        triggerSaveSettings(1, 2);
                    }
                    else
                    {
                        changeGameStateMenu(2);
                    }
                break;
        }
        smVars[1] = Math.Min(100, smVars[1] + 25);
        break;
        }
    }

    /// <summary>
    /// Creates the heavy and light fonts. With graphical fonts, each is built from an image plus a
    /// resource stream, then registered with MenuObject and, if enabled, with the soft keys.
    /// Otherwise only a heavy font wrapping the title bar font is made. An IOException is only
    /// reported in debug builds, and a field whose constructor threw keeps its earlier value.
    /// </summary>
    private static void loadFonts()
    {
        if(Statics.USE_GRAPHICAL_FONT)
        {
            // Load font
            try
            {
                // One stream variable is reused: it is reassigned for the second font after the
                // first constructor has consumed it.
                DataInputStream strm = null;
                strm = Toolkit.getResourceStream(65536);
                smHeavyFont = new ImageFont(Toolkit.getImage(65545), strm, sm_defaultFont, 0, 0xFFFFFF);
                strm = Toolkit.getResourceStream(65537);
                smLightFont = new ImageFont(Toolkit.getImage(65546), strm, sm_defaultFont, 0, -1);
            }
            catch (IOException ioe)
            {
                if (Debugger.EXCEPTION_ON)
                {
                    Debugger.exceptionCaught(ioe, "ImageFont init");
                }
            }

            MenuObject.setDefaultImageFonts(smHeavyFont, smLightFont);
            if(Statics.USE_GRAPHICAL_FONT_FOR_SOFTKEYS)
                Toolkit.setSoftkeyImageFont(smHeavyFont);
        }
        else
        {
            try
            {
                smHeavyFont = new ImageFont(null, null, MenuObject.smTitleBarFont, 0, 0xFFFFFF);
            }
            catch (IOException ioe)
            {
                if (Debugger.EXCEPTION_ON)
                {
                    Debugger.exceptionCaught(ioe, "ImageFont init");
                }
            }
        }
    }

    /// <summary>
    /// Releases the small arrow images and drops references to every menu except indices 4, 23, 25,
    /// 26 and 27, which stay alive while the game runs. The arrows must be non-null when this is
    /// called.
    /// </summary>
    private static void freeMenus()
    {
        smRightArrowSmall.freeResources();
        smRightArrowSmall = null;

        smLeftArrowSmall.freeResources();
        smLeftArrowSmall = null;

        for (int i = 0; i < NUM_MENUS; ++i)
        {
            switch (i)
            {
                case 4:
                    break;
                case 23:
                    break; 
                case 25:
                    break;
                default:
                    if (i != 26 && i != 27)
                        smMenu[i] = null;
                    break;
            }
        }
    }

    /// <summary>
    /// Only in arcade builds: frees graphics, the engine, the generator and sprite images, then
    /// clears the static fields so a later start goes through loading again from an unloaded state.
    /// Other builds do nothing here.
    /// </summary>
    public virtual void cleanUpAfterExit()
    {
        if (Statics.ARCADE_BUILD)
        {
            VisualEngine.freeGraphics(true);

            GameEngine.releaseGameEngine();
            Generator.releaseGenerator();

            SpriteObject.freeImageResources();

            // Release static resources
            smMenu = null;
            smPreviousMenu = null;

            sm_brickPileHeader = null;
            sm_milestoneText = null;

            sm_textBox = null;

            smHeavyFont = null;
            smLightFont = null;

            sm_menuIcons = null;

            smImage = null;
            smImagePreview = null;

            // A new zeroed array resets loading progress, music status and the smVars[6]/smVars[7]
            // destination together.
            smVars = new int[8];

            smImageGMG = null;
            // Tutorial progress is cleared to all false when tutorials exist, otherwise left null.
            smTutorialSeen = (USE_TUTORIAL ? new bool[TUTORIAL_COUNT] : null);
            sm_resourcesLoaded = false;

            sm_menuTitle = null;
            sm_menuSoundIcon = null;
            smLeftArrowSmall = null;
            smRightArrowSmall = null;
            smAchievement = null;
            smAchievementEmpty = null;
            smParticleX = null;
            smParticleY = null;
            smParticleSpeedX = null;
            smParticleSpeedY = null;

            smIntroLogo = null;
            smIntroState = 0;
            smIntroTimer = 0;
        }
    }
    
    /// <summary>
    /// Sets sm_highscoreAchieved and records the score for the finished game. Mode 1 (with ultimate
    /// mode) is compared against slot 2, and mode 2 against slot 1 or sm_classicHighScore. The
    /// comparison is strict: a best of 500 and 500 points gives false. With cheats on, or in other
    /// modes, the flag keeps its previous value and nothing is stored.
    /// </summary>
    private static void checkHighScore()
    {
        if(!sm_cheatEnabled)
        {
            if(Statics.INCLUDE_ULTIMATE_MODE && sm_currentGameMode == 1 && Statics.USE_HIGHSCORES && Statics.USE_HIGH_SCORE_MANAGER)
            {
                // The first entry returned by getScore is the one compared against.
                if(GameEngine.smPoints > smHighScoreManager.getScore(2, 1)[0])
                {
                    sm_highscoreAchieved = true;
                }
                else
                {
                    sm_highscoreAchieved = false;
                }

                // Inserted after the comparison, so the comparison still sees the previous best.
                smHighScoreManager.insertScore(2, new int[] {GameEngine.smPoints}, null);
            }
            else if(sm_currentGameMode == 2)
            {
                int highscore = ((Statics.USE_HIGHSCORES && Statics.USE_HIGH_SCORE_MANAGER) ? smHighScoreManager.getScore(1, 1)[0] : sm_classicHighScore);
                if(GameEngine.smPoints > highscore)
                {
                    sm_highscoreAchieved = true;
                }
                else
                {
                    sm_highscoreAchieved = false;
                }

                if(Statics.USE_HIGHSCORES && Statics.USE_HIGH_SCORE_MANAGER)
                {
                    smHighScoreManager.insertScore(1, new int[] {GameEngine.smPoints}, null);
                }
                else
                {
                    // Without a high score manager, only the best classic score is kept, and
                    // Math.Max never lowers it.
                    sm_classicHighScore = Math.Max(sm_classicHighScore, GameEngine.smPoints);
                }
            }
        }

        Debugger.verbose("sm_highScoreAchieved = " + sm_highscoreAchieved);
    }


    /// <summary>
    /// Per-update driver. The aDeltaTime argument is replaced by a delta measured from the system
    /// clock. Pending pause and screen size changes are handled first, then timing, then pending
    /// state and menu changes, then the behaviour of the current state. Key state may be cleared at
    /// the end.
    /// </summary>
    public override void logicUpdate(int aDeltaTime)
    {
        if (Statics.USE_LICENSE_MANAGER && Statics.USE_TIMER_FOR_LICENSE_MANAGER && smGameState != 3)
        {
            skipTimer();
        }

		// Pausing and resize handling wait until the game is out of loading and no loading bar is
		// active.
		if(smPauseOnNextCycle && smGameState != 0 && !smLoadingBarActive)
        {
			setPaused();
			smPauseOnNextCycle = false;
		}
		else if(Statics.USE_CHANGING_SCREEN_SIZE && smScreenSizeChanged && smGameState != 0 && !smLoadingBarActive)
		{
            // While the landscape warning is shown, the whole update returns here, so timing and
            // state dispatch are suspended too.
            if (Statics.USE_CHANGING_SCREEN_SIZE && smLandscapeWarning)
            {
                return;
            }

			handleScreenSizeChange();
			smScreenSizeChanged = false;
		}
        smCurrentTime = java.lang.System.currentTimeMillis();

        aDeltaTime = (int)(smCurrentTime - smPrevTime);

        // Too little elapsed time returns without updating smPrevTime, so time accumulates until a
        // later call crosses DELTA_TIME_LOWER_LIMIT.
        if (aDeltaTime < DELTA_TIME_LOWER_LIMIT)
        {
            return;
        }

        smPrevTime = smCurrentTime;

        if(Statics.INCLUDE_ULTIMATE_MODE)
        {
            // Draws and discards a value, so the random sequence advances once per processed
            // update.
            GameEngine.smRand.nextInt();
        }

        // While a text box is shown, only the text box updates, and pending state and menu changes
        // wait.
        if(sm_showTextBox)
        {
            sm_textBox.logicUpdate(aDeltaTime);
        }
        else
        {
            sm_menuPauseTimer -= aDeltaTime;

            sm_menuEffectTimer += aDeltaTime;

            // Game state is committed before the menu, because updateMenuState only applies a
            // pending menu once smGameState is 1.
            updateGameState();
            updateMenuState();

            if(Statics.USE_CHEAT_CODE)
            {
                checkCheatCode();
            }

            switch (smGameState)
            {
                case 3:
                    if (GameEngine.TEST_MODE_ON && !GameEngine.smTestModeManualOverride)
                    {
                        // In test mode without manual override, recorded play time runs 25 times
                        // faster than real time.
                        sm_playTime += 25 * aDeltaTime;
                    }
                    else
                    {
                        sm_playTime += aDeltaTime;
                    }

                    // The game engine runs only once sm_menuPauseTimer, decremented by elapsed
                    // time above, has reached zero or below.
                    if (sm_menuPauseTimer <= 0 && !sm_showTextBox)
                    {
                        if (Statics.INCLUDE_ULTIMATE_MODE && sm_currentGameMode == 3)
                        {
                            // With TIME_ATTACK_SCORE_FIX, the time attack timer counts only while
                            // addTimeAttackTime is set; without it, it always counts in mode 3.
                            if (Statics.TIME_ATTACK_SCORE_FIX && addTimeAttackTime)
                            {
                                sm_timeAttackTimer += aDeltaTime;
                            }
                            else if (!Statics.TIME_ATTACK_SCORE_FIX)
                            {
                                sm_timeAttackTimer += aDeltaTime;
                            }
                        }

                        // Caps the step passed to the engine, so a long stall of several seconds
                        // advances gameplay by at most DELTA_TIME_UPPER_LIMIT.
                        int actualDelta = Math.Min(aDeltaTime, DELTA_TIME_UPPER_LIMIT);
                        GameEngine.logicUpdate(actualDelta);
                        if (GameEngine.smMinigameIntroSkip && GameEngine.smMinigameState == 4)
                        {
                            GameEngine.smMinigameIntroSkip = false;
                            Toolkit.removeAllSoftKeys();
                            Toolkit.setSoftKey(9, 0);
                        }
                    }

                    // A finished segment either raises the tower in modes 1, 3 and 4, or in other
                    // modes advances the classic level with a 1000 point bonus.
                    if (GameEngine.smIsTowerSegmentAccomplished)
                    {
                        if (Statics.INCLUDE_ULTIMATE_MODE && (sm_currentGameMode == 1 || sm_currentGameMode == 3 || sm_currentGameMode == 4))
                        {
                            sm_revolutionTowerBaseHeight += sm_currentSegmentHeight;

                            // Progress is recorded only in minigame state 1; in any other minigame
                            // state the flag is just cleared.
                            if (GameEngine.smMinigameState == 1)
                            {
                                sm_revolutionTowerBaseHeightStoreInUltimate = sm_revolutionTowerBaseHeight;
                                if (sm_highestTowerLevel < sm_revolutionTowerBaseHeight)
                                    sm_highestTowerLevel = sm_revolutionTowerBaseHeight;

                                sm_segmentCompleted = true;
                                // The increase is the brick pile now minus the pile at segment
                                // start, which is used by the brick pile animation on menu 24.
                                sm_brickPileIncrease = GameEngine.getBrickPile() - sm_currentBrickPile;
                                updateAfterGame();

                                startBrickPileAnimation();

                                changeGameStateMenu(24);

                                GameEngine.smMinigameIntro = Statics.USE_INGAME_INTRO;
                                GameEngine.smMinigameIntroSkip = false;
                            }
                            else
                            {
                                GameEngine.smIsTowerSegmentAccomplished = false;
                            }
                        }

                        else
                        {
                            sm_currentLevel++;
                            GameEngine.sm_classicModeLevelsPlayed++;

                            GameEngine.addPoints(1000);
                            // Below the level count, state 3 is re-entered, which sets up
                            // sm_currentLevel in classic mode; after the last level the run ends
                            // as game over.
                            if (sm_currentLevel < GameEngine.NUM_OF_CLASSIC_MODE_LEVELS)
                            {
                                changeGameState(3);
                            }
                            else
                            {
                                GameEngine.smIsGameOver = true;
                            }
                        }
                    }

                    // Game over: the high score is checked before updateAfterGame, then the game
                    // over menu 23 is scheduled.
                    if (GameEngine.smIsGameOver)
                    {
                        if (Statics.USE_LICENSE_MANAGER)
                            smLicenseManager.setState(5);

                        sm_segmentCompleted =false;

                        if (Statics.INCLUDE_ULTIMATE_MODE)
                        {
                            sm_brickPileIncrease = GameEngine.getBrickPile() - sm_currentBrickPile;
                            if (sm_currentGameMode == 1)
                            {
                                // Mode 1 remembers the tower height reached when the run ended.
                                sm_lastFailedLevel = sm_revolutionTowerBaseHeight;
                            }
                        }

                        checkHighScore();
                        updateAfterGame();

                        changeGameStateMenu(23);
                    }

                    break;
                case 7:
                    updateSaveSettings();
                    break;
                case 5:
                    // A result of 1 from the high score manager means its flow has ended and the
                    // game should leave state 5.
                    if (Statics.USE_HIGHSCORES && Statics.USE_HIGH_SCORE_MANAGER && smHighScoreManager.logicUpdate(aDeltaTime) == 1)
                    {
                        // First run
                        if (Statics.USE_SPRINT_HIGHSCORES && M7_ENABLED && smFirstTimeRun)
                        {
                            smFirstTimeRun = false;
                            m_highScoreState = 0;
                            smSendingScores=false;
                            if (Statics.USE_INTRO)
                            {
                                changeGameState(1);
                                changeGameStateMenu(2);
                            }
                            else
                            {
                                changeGameStateMenu(2);
                            }
                        }
                        else if (Statics.USE_SPRINT_HIGHSCORES && M7_ENABLED && smSendingScores )
                        {
                            smSendingScores = false;
                            // A return state of -1 means none was recorded, so the main menu 2 is
                            // used.
                            if(smReturnState == -1)
                               smReturnState = 2;
                            changeGameStateMenu(smReturnState);
                        }
                        else
                        {
                            // Passing false keeps the main menu's current selection.
                            changeGameStateMenu(2, false);
                        }
                    }
                    break;
                case 6:
                    // The get-more-games flow reports a nonzero result when it is done; GMG_stop
                    // then affects music restart in updateMenuState.
                    if (Statics.USE_GMG_MULTI_LINK_FLOW && Toolkit.getToolkitProperty(5) != null && GetMoreGamesMultiLink.logicUpdate(aDeltaTime) != 0)
                    {
                        GMG_stop = true;
                        changeGameStateMenu(2, false);
                    }
                    break;
                case 4:
                    if (Statics.USE_TELL_A_FRIEND && Toolkit.getToolkitProperty(6) != null && TellAFriend.logicUpdate(aDeltaTime) != 0)
                    {
                        changeGameStateMenu(2, false);
                    }
                    break;
                case 1:
                    if (Statics.FREE_SPLASH_SCREEN_IN_MENU)
                    {
                        // The splash image is freed once on the first menu update after
                        // freeSplashScreen is set.
                        if (Statics.USE_GRAPHICAL_SPLASH_SCREEN && freeSplashScreen)
                        {
                            freeSplashScreen = false;

                            Toolkit.freeResource(65547);
                            smImage[1] = null;
                        }
                    }

                    updateMenu();

                    if (smCurrentMenu == 24 && USE_FULL_PLAYER_PROFILE)
                    {
                        updateBrickPileScreen(aDeltaTime);
                    }

                    if (smCurrentMenu == 2 && Statics.USE_MENU_LOGO)
                    {
                        sm_menuTitle.logicUpdate(aDeltaTime);
                    }

                    // On achievement menus 29 and 16, menus 30 and 31 are updated as well, and
                    // menu 16 is also updated beneath 29.
                    if (USE_ACHIEVEMENTS && (smCurrentMenu == 29 || smCurrentMenu == 16))
                    {
                        smMenu[30].logicUpdate(aDeltaTime);
                        smMenu[31].logicUpdate(aDeltaTime);

                        if (smCurrentMenu == 29)
                        {
                            smMenu[16].logicUpdate(aDeltaTime);
                        }
                    }

                    break;
                    

                case 0:
                    doLoading();
                    break;

                case 2:
                case 10:
                case 11:
                    updateSplash(smGameState);
                    break;
                // Without an intro, state 9 behaves like the license manager state 8.
                case 9:
                    if (Statics.USE_INTRO)
                    {
                        updateIntro(aDeltaTime);
                        break;
                    }
                    goto case 8;
                    
                case 8:
                    if(Statics.USE_LICENSE_MANAGER)
                    {
                        int res = smLicenseManager.logicUpdate(aDeltaTime);
                        // A nonzero result ends the license flow; result 4 switches the game into
                        // free trial mode.
                        if(res != 0)
                        {
                            sm_freeTrialMode = (res == 4);
                            if(smLMActivatedDuringStartup)
                            {
                                initMenus();
                            }
                            smLMActivatedDuringStartup = false;
                            // Applies the destination stored in smVars[6] and smVars[7] by
                            // doLoading, then clears both to -1.
                            if(smVars[6] == 1)
                            {
                                changeGameStateMenu(smVars[7]);
                            }
                            else
                            {
                                changeGameState(smVars[6]);
                            }

                            smVars[7] = -1;
                            smVars[6] = -1;
                        }
                    }
                break;
            }
        }

        // With this flag, each key press is seen by only one logic update.
        if (Statics.ONE_KEYEVENT_EACH_LOGICUPDATE)
        {
            keyIsPressed = false;
            smKeys = 0;
        }
    }

    // Used when coming back to the game from resource intensive operations
    public static void resetGameTimer()
    {
        // Resetting smPrevTime makes the next delta start from now, so time spent in the operation
        // is not fed to the game.
        getInstance().resetTimer();
        smPrevTime = java.lang.System.currentTimeMillis();
    }
    
    /// <summary>
    /// Only records the request; updateGameState applies it on the next processed update.
    /// </summary>
    private static void changeGameState(int aGameState)
    {
        smNextGameState = aGameState;
    }
    
    /// <summary>
    /// When sprint high scores are pending (smChangeToGL), the requested menu is postponed: state 5
    /// runs the score flow and logicUpdate then opens smReturnState.
    /// </summary>
    private static void changeGameStateMenu(int aMenu)
    {
        if(Statics.USE_SPRINT_HIGHSCORES && M7_ENABLED && smChangeToGL)
        {
            smChangeToGL = false;
            m_highScoreState = 20;
            smSendingScores = true;
            smReturnState = aMenu;
            changeGameState(5);
        }
        else
        {
            changeGameStateMenu(aMenu, true);
        }
    }
    
    /// <summary>
    /// Requests the menu state 1 with menu aMenu. When resetSelection is true and the menu exists,
    /// its selection is reset; aMenu of -1 leaves the current menu unchanged.
    /// </summary>
    private static void changeGameStateMenu(int aMenu, bool resetSelection)
    {
        smNextGameState = 1;
        smNextMenu = aMenu;
        if(smNextMenu != -1)
        {
            if(resetSelection && smMenu != null && smMenu[smNextMenu] != null)
            {
                smMenu[smNextMenu].resetSelection();
            }
        }
    }

    /// <summary>
    /// Applies a pending menu once the game is in state 1: it makes the menu visible and runs that
    /// menu's setup. It then adjusts music, with smVars[0] == 1 meaning menu music should be
    /// started and 2 meaning it has been started.
    /// </summary>
    private static void updateMenuState()
    {
        if(smNextMenu != -1 && smGameState == 1)
        {
            if (USE_ACHIEVEMENTS)
            {
                updateUnlocks();
            }
            smCurrentMenu = smNextMenu;
            smMenu[smCurrentMenu].setVisible();
            smNextMenu = -1;

            switch(smCurrentMenu) // that creates cyclomatic complexity, look for a better structure
            {
            case 2:
                if(Statics.FORCE_MAIN_MENU_MUSIC_AT_STARTUP && resumeMusic)
                {
                    resumeMusic = false;
                    Toolkit.playMusic(65549, -1);
                }
                break;
            case 15:
                updateProfileMenus();
                break;
            case 16:
                if(USE_ACHIEVEMENTS)
                {
                    updateAchievementMenu(smAchievementMenuPage);
                }
                break;
            case 11:
                updatePowerUpsMenu();
                break;
            case 17:
                if(USE_FULL_PLAYER_PROFILE)
                {
                    sm_milestoneScreenIndex = getMilestoneIndex(GameEngine.getBrickPile());
                    smMenu[17].setTitleBar(Toolkit.getText(MILESTONE_NAME_TIDS[sm_milestoneScreenIndex]), null, 1);
                    smMenu[17].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
                }
                break;
            case 5:
                activateLoadingBar(false, 0);
                // Menu 5 hides the loading bar and then gets the same setup as menu 4.
                goto case 4;
            case 4:
                if (Statics.USE_LICENSE_MANAGER)
                    smLicenseManager.setState(6);
                if (USE_TUTORIAL)
                {
                    if (sm_useTutorial)
                    {
                        // Item 7 mirrors sm_useTutorial as 1 or 0.
                        smMenu[smCurrentMenu].setItemIntValue(7, 1);
                    }
                    else
                    {
                        smMenu[smCurrentMenu].setItemIntValue(7, 0);
                    }
                }
                break;
            case 29:
                if(USE_ACHIEVEMENTS)
                {
                    // Moves to the next unawarded achievement and marks it with state 2 before
                    // showing its page.
                    smAfterSegmentAchievementMenuPage = getNextUnawardedAchievement(smAfterSegmentAchievementMenuPage);
                    smAchievementState[smAfterSegmentAchievementMenuPage] = 2;
                    updateAchievementMenu(smAfterSegmentAchievementMenuPage);

                    setTutorialTextBox(25);
                }
                break;
            case 28:
                createClassicModeContinueMenu();
                break;
            case 20:
                createDifficultySelectionMenu();
                updateUnlocks();
                break;
            case 24:
                if(USE_FULL_PLAYER_PROFILE)
                {
                    sm_brickPileImageIndex = getMilestoneIndex(sm_currentBrickPile);
                    setTutorialTextBox(16);
                }
                break;
            }
        
            if(Statics.USE_SOUND)
            {
                // Menus 0 and 1 never change the music.
                if(smCurrentMenu != 1 && smCurrentMenu != 0)
                {
                    // These menus stop the music and set the flag so the next other menu restarts
                    // it.
                    if(smCurrentMenu == 4 || smCurrentMenu == 5 || smCurrentMenu == 6 || smCurrentMenu == 18 || smCurrentMenu == MENU_WARNING)
                    {
                        Toolkit.stopMusic();
                        GMG_stop = false;
                        smVars[0] = 1;
                    }
                    else if(smVars[0] == 1)
                    {
                        if (Statics.FORCE_STOP_SOUND_ON_PLATFORM_REQUEST)
                        {
                            // When the platform asked for sound to stop (GMG_stop set), the music
                            // is not restarted, but the flag is still moved to 2.
                            if (!GMG_stop)
                                Toolkit.playMusic(65549, -1);
                        }
                        else
                            Toolkit.playMusic(65549, -1);
                        smVars[0] = 2;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs the entry actions for the pending state, then commits it by copying smNextGameState to
    /// smGameState and resetting it to -1. No pending change (-1) returns early. Entering state 3
    /// without loaded resources is redirected to loading screen 2 in state 0.
    /// </summary>
    private static void updateGameState()
    {
        switch(smNextGameState)
        {
            case -1:
                return;
                
            case 1:
                // Leaving gameplay for the menus saves the game first, unless saving on pause is
                // disabled.
                if(smGameState == 3 && !Statics.NOT_SAVING_SCORE_IN_PAUSE)
                {
                    saveGame();
                    if (Statics.USE_HIGHSCORES && Statics.USE_HIGH_SCORE_MANAGER)
                    {
                        insertBricks();
                    }
                }
                
                break;
                
            case 3:
                if(sm_resourcesLoaded)
                {
                    // The visual engine is reinitialised for the current screen size and forced to
                    // redraw both the scene and the HUD.
                    GameEngine.recalculateTranspose();

                    VisualEngine.reinitialize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
                    VisualEngine.sm_redraw = true;
                    VisualEngine.sm_redrawHud = true;

                    if(smResumingFromPauseMenu)
                    {
                        setPause(3000);
                        GameEngine.resetKeys();
                        if (Statics.USE_TOUCH_SCREEN && Statics.USE_GAME_TOUCH_SCREEN_IMPLEMENTATION)
                        {
                            GameEngine.resetPointer();
                        }
                    }

                    sm_segmentCompleted =false;

                    Debugger.verbose("..:: Starting the game ::.. ");
                    Debugger.verbose(".       difficulty = " + sm_difficulty);
                    Debugger.verbose(".       game mode = " + sm_currentGameMode);

                    Toolkit.removeAllSoftKeys();

                    if (Statics.USE_SOUND)
                    {
                        smVars[0] = 1;
                        if (Statics.PLAY_INGAME_MUSIC && smResumingFromPauseMenu)
                        {
                            Toolkit.playMusic(GameEngine.smCurrentIngameMusic, -1);
                        }
                        else
                        {
                            Toolkit.stopMusic();
                        }
                    }


                    // Starting a fresh classic level, not a resume, rebuilds the level, showing a
                    // loading bar except when coming from the loading state.
                    if (sm_currentGameMode == 2 && !smResumingFromPauseMenu)
                    {
                        if (smGameState != 0)
                        {
                            activateLoadingBar(true, 50);
                        }
                	
                        // free resources before loading level in classic mode
                	
                        if(Statics.FREE_RESOURCES_BEFORE_LOADING_LEVEL)
                        {
                            VisualEngine.freeGraphics(false);
                        }
					
                        GameEngine.setupClassicModeLevel(sm_currentLevel);
                    	GameEngine.reset(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
    
                        Debugger.verbose(".       current level = " + sm_currentLevel +  "/" + GameEngine.NUM_OF_CLASSIC_MODE_LEVELS);
    
                        if (Statics.FREE_RESOURCES_BEFORE_LOADING_LEVEL)
                        {
                            Toolkit.getResourceStream(-1);
                            VisualEngine.initGraphics(0);	
                        }
    
                        activateLoadingBar(false, 0);
                    
                        // Lives and score are recorded as they stand after the level reset.
                        sm_classicModeLives = GameEngine.smLives;
                        sm_classicModeScore = GameEngine.smPoints;
                    }

                    Toolkit.setSoftKey(9, 0);
                    if (GameEngine.smMinigameIntro && sm_currentGameMode != 2)
                    {
                        // A second soft key is added while the minigame intro is active outside
                        // classic mode.
                        Toolkit.setSoftKey(14, 0);
                    }

                    smResumingFromPauseMenu = false;
                }
                else
                {
                    // The pending state becomes loading with screen 2; the goto then runs the
                    // loading entry actions so progress starts at 0.
                    smLoadingScreen = 2;
                    smNextGameState = 0;
                    goto case 2;
                }
                break;
                
            case 2:
            case 10:
            case 11:
                // Splash states reset their timer and keys, then share the loading entry actions
                // below.
                smTimer = 0;
                smKeys = 0;
                goto case 0;
                
            case 0:
                // Progress restarts at 0 on every entry into states 0, 2, 10 and 11.
                smVars[1] = 0;
                
                Toolkit.removeAllSoftKeys();
                
                if(Statics.USE_SOUND)
                {
                    Toolkit.stopMusic();
                    smVars[0] = 1;
                }
                break;

            case 6:
                if(Statics.USE_GMG_MULTI_LINK_FLOW && Toolkit.getToolkitProperty(5) != null)
                {
                    Toolkit.stopMusic();
                    smVars[0] = 1;
                    Toolkit.removeAllSoftKeys();

                    activateLoadingBar(true, 50);
                    initGMG();
                    activateLoadingBar(false, 0);                    
                }
                break;
                
            case 4:
                if (Statics.USE_TELL_A_FRIEND && Toolkit.getToolkitProperty(6) != null)
                {
                    Toolkit.stopMusic();
                    smVars[0] = 1;
                    Toolkit.removeAllSoftKeys();
                    TellAFriend.setSMSMessage(Toolkit.getText(TextIDsVars.TID_TAF_SMS_MESSAGE));
                }
                break;

            case 5:
                if(Statics.USE_HIGHSCORES && Statics.USE_HIGH_SCORE_MANAGER)
                {
                    Toolkit.removeAllSoftKeys();
                
                    activateLoadingBar(true, 50);
                
                    if (Statics.USE_SPRINT_HIGHSCORES && M7_ENABLED)
                    {
                        smHighScoreManager.setState(m_highScoreState);
                    }
                    else
                    {
                        smHighScoreManager.setState(0);
                    }
                    
                    activateLoadingBar(false, 0);
                }
                break;
     
            case 8:
                if(Statics.USE_LICENSE_MANAGER)
                {
                    Toolkit.stopMusic();
                    smVars[0] = 1;
                }
        	break;
        }
        
        // On the language menu 0 in state 1, the select soft key label is restored to the selected
        // language's entry.
        if(TextIDsVars.MULTI_LANGUAGE_BUILD && Toolkit.getLanguageDescriptions().Length > 1 && smGameState == 1 && smCurrentMenu == 0)
        {
            Debugger.verbose("restore sk to " + (Toolkit.getLanguageDescriptions())[Toolkit.getSelectedLanguageIndex()][1]);
            if (!Statics.REMOVE_SELECT_SOFTKEY)
            {
                Toolkit.setSoftKeyLabel(0, (Toolkit.getLanguageDescriptions())[Toolkit.getSelectedLanguageIndex()][1]);
            }
        }
        
            if(smGameState == 0)
            {
                // The loading bar width is cleared whenever the state being left is loading.
                sm_loadingBarWidth = 0;
            }
            
            smGameState = smNextGameState;
            smNextGameState = -1;

            // A garbage collection and timer reset follow every committed change, so the time
            // spent changing state is not counted in the next delta.
            java.lang.System.gc();
resetGameTimer();
    }
    
    /// <summary>
    /// Sets sm_currentSegmentHeight to 5 for difficulties 1 to 4; any other difficulty leaves it
    /// unchanged.
    /// </summary>
    private static void setTowerHeight()
    {
        // Classic mode stuff
        switch(sm_difficulty)
        {
        case 1:
            sm_currentSegmentHeight = 5;
            break;
            
        case 2:
            sm_currentSegmentHeight = 5;
            break;
            
        case 3:
            sm_currentSegmentHeight = 5;
            break;
            
        case 4:
            sm_currentSegmentHeight = 5;
            break;
        }
    }
}
