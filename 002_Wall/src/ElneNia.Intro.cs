/*
 * Runs the intro sequence and several screen-rebuild helpers for the game's main class.
 * initializeIntro builds the logo sprite, the background offsets and the particle arrays, which
 * updateIntro then uses every frame. updateIntro moves through states 0 to 3 by comparing an
 * accumulated timer with fixed thresholds. It animates arrows in states 0 and 1, the logo and
 * particles in state 2, and leaves on a key press or a timeout for either the high-score flow or
 * the main menu. insertBricks reports scores. handleScreenSizeChange, reupdateAfterGame and
 * recreateUnlockMenu resize and refill menus to fit the current screen.
 */
using javax.microedition.io;
using javax.microedition.lcdui;
using javax.microedition.midlet;
using java.lang;
//Blue imports begin.
//Blue imports end.
public partial class ElneNia : WelbeTixMIDlet
{
	private static void updateIntro(int deltaTime)
    {
        // smIntroTimer counts milliseconds since the intro began; the state only moves forward,
        // each time its threshold is passed.
        smIntroTimer += deltaTime;
        switch (smIntroState)
        {
            case 0:
                if (smIntroTimer >= INTRO_TIME_COUNTDOWN_BEGIN)
                {
                    smIntroState = 1;
                }

                // Alpha ramps from 0 to INTRO_ARROW_MAX_ALPHA over 2000 ms after
                // INTRO_TIME_BLOCK_APPEARING and is clamped at the maximum; 1000 ms in gives half
                // the maximum.
                if (smIntroTimer >= INTRO_TIME_BLOCK_APPEARING)
                    smIntroMaxAlpha = Math.min(INTRO_ARROW_MAX_ALPHA, (smIntroTimer - INTRO_TIME_BLOCK_APPEARING) * INTRO_ARROW_MAX_ALPHA / 2000);
                else
                    smIntroMaxAlpha = 0;

                break;
            case 1:
                // In state 1 the alpha falls linearly from the maximum, losing the full maximum
                // over 3000 ms counted from INTRO_TIME_COUNTDOWN_BEGIN.
                smIntroMaxAlpha = INTRO_ARROW_MAX_ALPHA - (smIntroTimer - INTRO_TIME_COUNTDOWN_BEGIN) * INTRO_ARROW_MAX_ALPHA / 3000;

                if (smIntroTimer >= INTRO_TIME_LOGO)
                {
                    smIntroState = 2;
                }

                break;
            case 2:
                // State 3 has no case and no arrow or particle update, so from INTRO_TIME_FADE on
                // only the exit check below runs.
                smIntroLogo.logicUpdate(deltaTime);

                if (smIntroTimer >= INTRO_TIME_FADE)
                {
                    smIntroState = 3;
                }

                break;
        }

        if (smIntroState == 0 || smIntroState == 1)
        {
            for (int i = 0; i < 5; i++)
            {
                // Life drains at twice the frame time, so a fresh life of 4000 to 7999 lasts about
                // 2 to 4 seconds.
                smIntroArrowLife[i] -= deltaTime << 1;

                // Positions use 16 fractional bits, and the step is scaled from a 176 by 208
                // reference screen. The integer factor 1 + i*2/5 is 1 for arrows 0 to 2 and 2 for
                // arrows 3 and 4, which therefore move twice as far per frame.
                smIntroArrowX[i] += (GameEngine.getSin(smIntroArrowAngle[i] + 64) * deltaTime * (1 + i * 2 / 5) >> 3) * Toolkit.getScreenWidth() / 176;
                smIntroArrowY[i] += (GameEngine.getSin(smIntroArrowAngle[i]) * deltaTime * (1 + i * 2 / 5) >> 3) * Toolkit.getScreenHeight() / 208;

                if (smIntroArrowLife[i] < 0)
                {
                    smIntroArrowLife[i] = 4000 + Math.abs(GameEngine.rand() % 4000);

                    int range = 24;

                    // Even arrows respawn half a screen width past the left edge with angle rand()
                    // % 24; odd arrows respawn half a width past the right edge with 128 added to
                    // that angle.
                    if ((i & 1) == 0)
                    {
                        smIntroArrowX[i] = -(Toolkit.getScreenWidth() / 2) << 16;
                        smIntroArrowAngle[i] = (GameEngine.rand() % range);
                    }
                    else
                    {
                        smIntroArrowX[i] = (Toolkit.getScreenWidth() * 3 / 2) << 16;
                        smIntroArrowAngle[i] = 128 + (GameEngine.rand() % range);
                    }

                    // The new vertical position is half the screen height (h << 15 in this fixed
                    // point), offset by rand() % (h << 14), which is smaller than a quarter of the
                    // height.
                    smIntroArrowY[i] = (Toolkit.getScreenHeight() << 15) + (GameEngine.rand() % (Toolkit.getScreenHeight() << 14));

                    // Sizes scale with screen height: at 208 pixels, thickness is 10 to 19 and
                    // length 41 to 122.
                    int arrowThicknessMin = Toolkit.getScreenHeight() / 20;
                    int arrowThicknessMax = 2 * arrowThicknessMin;

                    int arrowLengthMin = Toolkit.getScreenHeight() / 5;
                    int arrowLengthMax = arrowLengthMin * 3;
                    
                    smIntroArrowThickness[i] = arrowThicknessMin + Math.abs(GameEngine.rand() % (arrowThicknessMax - arrowThicknessMin));
                    smIntroArrowLength[i] = arrowLengthMin + Math.abs(GameEngine.rand() % (arrowLengthMax - arrowLengthMin));
                }
            }
        }
        else if (smIntroState == 2)
        {
            // Ballistic step: each position moves by its speed times the frame time, then gravity
            // is added to the vertical speed.
            for (int i = 0; i < smParticleX.Length; i++)
            {
                smParticleX[i] += smParticleSpeedX[i] * deltaTime;
                smParticleY[i] += smParticleSpeedY[i] * deltaTime;

                smParticleSpeedY[i] += INTRO_PARTICLE_GRAVITY * deltaTime;
            }
        }

        //break early with key press
        if (smKeys != 0 || smIntroTimer >= INTRO_TIME_FADE + 1000)
        {
            // Any held key, or one second past INTRO_TIME_FADE, ends the intro; music stops before
            // the state changes.
            if (Statics.USE_SOUND)
            {
                Toolkit.stopMusic();
            }

            // With sprint high scores and M7_ENABLED, the intro hands over to the high-score
            // manager with score sending cleared, instead of opening the main menu.
            if (Statics.USE_SPRINT_HIGHSCORES && M7_ENABLED)
            {
                smSendingScores = false;
                m_highScoreState = 16;
                smHighScoreManager.setState(m_highScoreState);
                changeGameState(GS_ML);
            }
            else
            {//go to intro, and start main menu
                changeGameState(GS_INTRO);
                changeGameStateMenu(MENU_MAIN);
            }
        }
    }



    private static void initializeIntro()
    {
        int[] s = { ResourceIDsVars.ANM_LOGO_SPLASH };
        // The logo sprite is built here, so this must run before updateIntro reaches state 2.
        smIntroLogo = new SpriteObject(SpriteObject.loadAnimations(s), false);

        smIntroBGY = new int[INTRO_BG_Y.Length];
        int newY = 0;

        // smIntroBGY holds running totals: each entry is the sum of all earlier INTRO_BG_Y values
        // scaled by screen height over EVENT_LANG_QUERY, and the first entry is 0.
        for (int i = 0; i < INTRO_BG_Y.Length; i++)
        {
            smIntroBGY[i] = newY;
            newY += Toolkit.getScreenHeight() * INTRO_BG_Y[i] / EVENT_LANG_QUERY;
        }

        smParticleX = new int[54];
        smParticleY = new int[54];
        smParticleSpeedX = new int[54];
        smParticleSpeedY = new int[54];


        // Only the first 27 of the 54 slots get random speeds here, scaled from the 176 by 208
        // reference screen; every particle starts at 0,0.
        for (int i = 0; i < 27; i++)
        {
            smParticleX[i] = smParticleY[i] = 0;
            smParticleSpeedX[i] = (GameEngine.rand() % INTRO_PARTICLE_MAX_SPEED) * Toolkit.getScreenWidth() / 176;
            smParticleSpeedY[i] = (GameEngine.rand() % INTRO_PARTICLE_MAX_SPEED) * Toolkit.getScreenHeight() / 208;
        }
    }
    private static void insertBricks()
    {
        int bricks = GameEngine.getBrickPile();

        if (Statics.USE_MOBILE_LEAGUE && Statics.USE_HIGH_SCORE_MANAGER && Toolkit.getToolkitProperty(
				Toolkit.PROPERTY_ID_USE_HYBRID_ML) != null)
        {
            // Only the bricks gained since the last report are submitted, then smChipCounter
            // catches up: with 120 recorded and 150 now, 30 is sent.
            int delta = (bricks - smChipCounter) * 100 / 100;
            smHighScoreManager.insertScore(-1, new int[]{ delta }, null);
            smChipCounter = bricks;
        }

        if (Statics.USE_HIGHSCORES && Statics.USE_HIGH_SCORE_MANAGER )
        {
            // The brick pile total is inserted whenever high scores are enabled; arcade points are
            // added only in game mode 1.
            smHighScoreManager.insertScore(IHighScoreVars.CATEGORY_BRICKPILE, new int[]{ bricks }, null);

            if (sm_currentGameMode == 1)
                smHighScoreManager.insertScore(IHighScoreVars.CATEGORY_ARCADE_POINTS, new int[]{ GameEngine.smPoints }, null);
        }
    }
    private static void handleScreenSizeChange()
    {

        if (Statics.USE_CHANGING_SCREEN_SIZE)
        {
            // The game is paused before anything is resized.
            setPaused();
            int screenWidth = Toolkit.getScreenWidth();
            int screenHeight = Toolkit.getScreenHeight();
            for (int i = 0; i < NUM_MENUS; i++)
            {
                int itemWidth = screenWidth;
                int itemHeight = screenHeight;

                // The achievements screens take slices of the new screen: the list gets half the
                // height, the header a quarter of the height and four small-arrow widths less
                // width, the title bar a sixth of the height. At 240 by 320 this gives 240x160,
                // (240 - 4 * arrow width)x80 and 240x53.
                if (i == MENU_ACHIEVEMENTS)
                {
                    itemHeight /= 2;
                }
                else if (i == MENU_ACHIEVEMENTS_HEADER)
                {
                    itemWidth -= 4 * smLeftArrowSmall.getWidth();
                    itemHeight /= 4;
                }
                else if (i == MENU_ACHIEVEMENTS_TITLEBAR)
                {
                    itemHeight /= 6;
                }

                //redefine menu sizes
                if (smMenu[i] != null)
                {
                    // Menus that have not been built yet are skipped.
                    smMenu[i].setSize(itemWidth, itemHeight);
                }
            }

            if (sm_milestoneText != null)
            {
                sm_milestoneText.setSize(screenWidth, screenHeight);
            }

            resizeTextBox();

            if (sm_showTextBox) {
			    Toolkit.setSoftKey(1, 0);
            }


		    // Rebuilds the menus of the current game state only, each one gated by its feature
		    // switch.
		    if (smGameState == GS_TAF && Statics.USE_TELL_A_FRIEND)
            {
                /** Reinitialize Tell A Friend menu */
                TellAFriend.initMenus();
		    }
            else if (smGameState == GS_LICENSE_MANAGER && Statics.USE_LICENSE_MANAGER)
            {
			    smLicenseManager.initMenus();
		    }        
		    else if (smGameState == ElneNia.GS_GMG && Statics.USE_GMG_MULTI_LINK_FLOW) 
		    {
			    initGMG();
		    } 
		    else if (smGameState == GS_ML && Statics.USE_HIGHSCORES && Statics.USE_HIGH_SCORE_MANAGER)
		    {
		    	smHighScoreManager.initMenus();
		    }


		    // With SCREEN_SIZE_CHANGES the transpose is recalculated and the visual engine is
		    // reinitialized; otherwise initialize runs with the new size.
		    if (Statics.SCREEN_SIZE_CHANGES)
            {
			    GameEngine.recalculateTranspose();

			    VisualEngine.reinitialize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
		    } else
            {

			    /* If the screen size changes, any offsets on the screen height and width
			     * calculated prior to the intialization of VisualEngine would have to be 
			     * recalculated. */

			    VisualEngine.initialize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
		    }

            // Sets the visual engine's redraw flag after all the changes.
            VisualEngine.sm_redraw = true;
	    }
    }
    private static void reupdateAfterGame()
    {
        // Runs only with SCREEN_SIZE_CHANGES; it refills the after-game score and continue menus
        // with current text, then sizes them to the screen.
        if (Statics.SCREEN_SIZE_CHANGES)
        {
            if (sm_currentGameMode == GAME_MODE_ULTIMATE || sm_currentGameMode == GAME_MODE_CLASSIC)
            {
                // The score title for ultimate and classic modes depends on whether a new high
                // score was reached.
                if (sm_highscoreAchieved)
                {
                    smMenu[MENU_AFTER_SEGMENT_SCORE].setTitleBar(Toolkit.getText(TextIDsVars.TID_HIGHSCORE_NOW_HIGHEST), null, IMenuVars.ALIGNMENT_HCENTER);
                }
                else
                {
                    smMenu[MENU_AFTER_SEGMENT_SCORE].setTitleBar(Toolkit.getText(TextIDsVars.TID_HIGHSCORE_BEATEN_BY_X), null, IMenuVars.ALIGNMENT_HCENTER);
                }

                smMenu[MENU_AFTER_SEGMENT_SCORE].setItem(0, IMenuVars.ITEM_TYPE_TEXT, "", null, EVENT_NONE);
            }
            else if (Statics.INCLUDE_ULTIMATE_MODE && sm_currentGameMode == GAME_MODE_TIME_ATTACK)
            {
                smMenu[MENU_AFTER_SEGMENT_SCORE].setTitleBar(Toolkit.getText(TextIDsVars.TID_TIMEATTACK_COMPLETE), null, IMenuVars.ALIGNMENT_HCENTER);
                // Time attack shows whole seconds: 83500 ms becomes 83.
                smMenu[MENU_AFTER_SEGMENT_SCORE].setItem(0, IMenuVars.ITEM_TYPE_TEXT, Toolkit.replaceParameters(Toolkit.getText(TextIDsVars.TID_TIMEATTACK_TIME), new String[] { "" + (sm_timeAttackTimer / 1000) }), null, EVENT_NONE);
            }
            else if (Statics.INCLUDE_ULTIMATE_MODE && sm_currentGameMode == GAME_MODE_INFINITE)
            {
                smMenu[MENU_AFTER_SEGMENT_SCORE].setTitleBar(Toolkit.getText(TextIDsVars.TID_INFINITETOWER_COMPLETE), null, IMenuVars.ALIGNMENT_HCENTER);
                // Rounds completed is sm_infiniteTowerBase plus GameEngine.smSOI plus 1.
                smMenu[MENU_AFTER_SEGMENT_SCORE].setItem(0, IMenuVars.ITEM_TYPE_TEXT, Toolkit.replaceParameters(Toolkit.getText(TextIDsVars.TID_INFINITETOWER_ROUNDSCOMPLETED), new String[] { "" + (sm_infiniteTowerBase + GameEngine.smSOI + 1) }), null, EVENT_NONE);
            }

            //resize game over screen
            smMenu[MENU_AFTER_SEGMENT_SCORE].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());


            // Time attack and infinite modes get one text item answered with yes and no softkeys;
            // the other modes get two selectable items, continue and new game.
            if (Statics.INCLUDE_ULTIMATE_MODE &&
                (sm_currentGameMode == GAME_MODE_TIME_ATTACK ||
                 sm_currentGameMode == GAME_MODE_INFINITE))
            {

				smMenu[MENU_AFTER_SEGMENT_CONTINUE].setScreen(1, MenuObject.MENU_TYPE_PAUSE, 1);
				smMenu[MENU_AFTER_SEGMENT_CONTINUE].setTitleBar(sm_currentGameMode == GAME_MODE_INFINITE ? Toolkit.getText(TextIDsVars.TID_INFINITETOWER) : Toolkit.getText(TextIDsVars.TID_TIMEATTACK), null, IMenuVars.ALIGNMENT_HCENTER);
				smMenu[MENU_AFTER_SEGMENT_CONTINUE].setItem(0, IMenuVars.ITEM_TYPE_TEXT, Toolkit.getText(TextIDsVars.TID_TIMEATTACK_BACK), null, EVENT_NONE);
				smMenu[MENU_AFTER_SEGMENT_CONTINUE].setSoftkey(Toolkit.SK_ID_YES, 0);
				smMenu[MENU_AFTER_SEGMENT_CONTINUE].setSoftkey(Toolkit.SK_ID_NO, 1);
            }
            else
            {
				smMenu[MENU_AFTER_SEGMENT_CONTINUE].setScreen(0, MenuObject.MENU_TYPE_PAUSE, 0);
				smMenu[MENU_AFTER_SEGMENT_CONTINUE].setTitleBar(Toolkit.getText(TextIDsVars.TID_CLASSICMODE_COMPLETE), null, IMenuVars.ALIGNMENT_HCENTER);

            	// In mode 2 the continue label includes sm_numOfContinues.
            	if(sm_currentGameMode == 2)
            	{
					smMenu[MENU_AFTER_SEGMENT_CONTINUE].setItemDvc(0, 0, Toolkit.replaceParameters(
						Toolkit.getText(TextIDsVars.TID_CLASSICMODE_CONTINUE), 
						new String[] {"" + sm_numOfContinues}), 
						sm_menuIcons[ICON_INDEX_PLAY], EVENT_CONTINUE);
            	}
            	else
            	{
					smMenu[MENU_AFTER_SEGMENT_CONTINUE].setItemDvc(0, 0, Toolkit.getText(EVENT_LICENSE_MANAGER),
										           sm_menuIcons[ICON_INDEX_PLAY], EVENT_CONTINUE);
				}

				// In free-trial mode the second item shows the trial text, but it fires the same
				// event as the new-game item.
				if (Statics.USE_FREE_TRIAL && sm_freeTrialMode) {
					smMenu[MENU_AFTER_SEGMENT_CONTINUE].setItemDvc(1, 0, Toolkit.getText(TextIDsVars.TID_CLASSICMODE_CONTINUE_TRIAL),
										           sm_menuIcons[ICON_INDEX_PLAY], EVENT_QUIT_AND_SAVE);
				} else {
					smMenu[MENU_AFTER_SEGMENT_CONTINUE].setItemDvc(1, 0, Toolkit.getText(TextIDsVars.TID_CLASSICMODE_NEW_GAME),
										           sm_menuIcons[ICON_INDEX_PLAY], EVENT_QUIT_AND_SAVE);
				}

				// The select softkey is added unless REMOVE_SELECT_SOFTKEY is set.
				if (!Statics.REMOVE_SELECT_SOFTKEY)
				{
				    smMenu[MENU_AFTER_SEGMENT_CONTINUE].setSoftkey(Toolkit.SK_ID_SELECT, 0);
			    }
            }

            //resize pause continue screen
            smMenu[MENU_AFTER_SEGMENT_CONTINUE].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
        }
    }


    private static void recreateUnlockMenu()
    {
        if (Statics.SCREEN_SIZE_CHANGES)
        {
            smMenu[MENU_AFTER_SEGMENT_UNLOCK].setScreen(1, NUMBER_OF_UNLOCKABLES, IMenuVars.ALIGNMENT_HCENTER);
            smMenu[MENU_AFTER_SEGMENT_UNLOCK].setTitleBar(Toolkit.getText(TextIDsVars.TEXT_UNLOCKED), null, IMenuVars.ALIGNMENT_HCENTER);

            int itemIndex = 0;

            // Only unlocked entries are listed, packed from item 0: with flags false, true, true,
            // items 0 and 1 show UNLOCK_TIDS[1] and UNLOCK_TIDS[2].
            for (int i = 0; i < NUMBER_OF_UNLOCKABLES; i++)
            {
                if (sm_ssc_unlocked[i])
                {
                    smMenu[MENU_AFTER_SEGMENT_UNLOCK].setItem(itemIndex++, IMenuVars.ITEM_TYPE_TEXT, Toolkit.getText(UNLOCK_TIDS[i]), null, EVENT_NONE);
                }
            }

            smMenu[MENU_AFTER_SEGMENT_UNLOCK].setSoftkey(Toolkit.SK_ID_OK, 0);

            smMenu[MENU_AFTER_SEGMENT_UNLOCK].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
        }
    }

}
