/*
 * Routes menu input, moves between splash, menu and play states, and saves or loads the player's
 * settings. Each frame updateMenu runs the current menu's logic; a result with kind 1 goes to
 * handleMenuItemEvents and kind 0 goes to handleMenuSoftkeyEvents, and both pick the next game
 * state or menu or start a game. A settings change sets smVars[3] as a dirty flag.
 * triggerSaveSettings stores the target state in smVars[4] and smVars[5] and enters state 7, where
 * updateSaveSettings moves on and calls saveSettings. saveSettings writes fields in the same fixed
 * order that loadSettings reads them back. The file also times the splash screens and draws the
 * high score and milestone screens.
 */
using System;
using java.io;
using javax.microedition.lcdui;

public partial class ElneNia : WelbeTixMIDlet
{
	private static void handleMenuItemEvents( int e )
	{
		// An event value between 1 and NUM_MENUS - 1 is used directly as the index of the menu to
		// open.
		if ( e > 0 && e < NUM_MENUS )
		{
			changeGameStateMenu( e );
		}

		if ( Statics.USE_HIGHSCORES
		  && Statics.USE_HIGH_SCORE_MANAGER
		  && e == EVENT_ML
		)
		{
			// Resets the sprint high score flow to its first step so state 5 starts fresh instead
			// of resuming a half-sent submission.
			if( Statics.USE_SPRINT_HIGHSCORES && ElneNia.M7_ENABLED )
			{
				m_highScoreState         = 0;
				smSendingScores      = false;
			}
			changeGameState( 5 );
		}

		if ( Statics.USE_GMG_MULTI_LINK_FLOW
		  && Toolkit.getToolkitProperty( 5 ) != null
		  && e == EVENT_GMG
		)
		{
			changeGameState( 6 );
		}

		if ( Statics.USE_TELL_A_FRIEND
		  && Toolkit.getToolkitProperty( 6 ) != null
		  && e == EVENT_TAF
		)
		{
			changeGameState( 4 );
		}

		if ( Statics.USE_LICENSE_MANAGER
		  && e == EVENT_LICENSE_MANAGER
		)
		{
			// smVars[6] and smVars[7] hold the game state and menu to return to after license
			// state 8; here that is menu state 1 with menu 2.
			smVars[6] = 1;
			smVars[7] = 2;
			smLicenseManager.setState(4);
			changeGameState( 8 );
		}

		if ( Statics.USE_SOUND )
		{
			if ( e == EVENT_SOUNDS_MUSIC_CHANGED )
			{
				// The item value is read from whichever menu raised the event, so the same code
				// serves both settings menus.
				MenuObject menuObject	= smMenu[smCurrentMenu];
				Toolkit.setMusicVolume( ( Int32 )menuObject.getItemIntValue( 4 ) );

				if (USE_INGAME_VOLUME_CONTROL)
				{
					Toolkit.playMusic( 65548, 1 );
				}

				// Marks the settings as changed; they are written later, when the menu is left by
				// the back softkey or the game resumes.
				smVars[3] = 1;
				refreshSettings();
			}

			if ( Statics.PLAY_SOUND_EFFECTS && e == EVENT_SOUNDS_FX_CHANGED )
			{
				MenuObject menuObject	= smMenu[smCurrentMenu];
				Toolkit.setSoundEffectVolume( ( Int32 )menuObject.getItemIntValue( 5 ) );

				if (USE_INGAME_VOLUME_CONTROL)
				{
					Toolkit.playSoundEffect( 65548, 1 );
				}

				smVars[3] = 1;
				refreshSettings();
			}
		}

		if ( Statics.USE_VIBRA && e == EVENT_VIBRA_CHANGED )
		{
			MenuObject menuObject	= smMenu[smCurrentMenu];
			Toolkit.setVibraEnabled( menuObject.getItemIntValue( 6 ) == 1 ? true : false );

			smVars[3] = 1;
			refreshSettings();
		}

		if ( USE_TUTORIAL && e == EVENT_TUTORIAL_CHANGED )
		{
			MenuObject menuObject	= smMenu[smCurrentMenu];
			// Turning the tutorial option on or off also clears every seen flag, so all tutorials
			// show again.
			sm_useTutorial = menuObject.getItemIntValue( 7 ) == 1;

			for ( Int32 i = 0; i < TUTORIAL_COUNT; i++ )
			{
				smTutorialSeen[i] = false;
			}

			smVars[3] = 1;
			refreshSettings();
		}

		if ( TextIDsVars.MULTI_LANGUAGE_BUILD && Toolkit.getLanguageDescriptions().Length > 1 )
		{
			if ( e == EVENT_LANG_QUERY )
			{
				Toolkit.removeAllSoftKeys();
				activateLoadingBar(true,0);
				// The language list is menu 0 at startup; its selected item index becomes the
				// language index.
				Toolkit.setSelectedLanguage( smMenu[0].getSelectedItem() );
				initSoftKeys();
				// Menus and softkeys are rebuilt after the language changes so their texts load in
				// the new language; the loading bar is shown at 0 and 50 while this runs.
				initStartupMenus();
				
				activateLoadingBar(true,50);
				initMenus();
				VisualEngine.initPowerUpNames();

				activateLoadingBar(false,0);
				// setState(2) returning true sends startup through license state 8. The follow-up
				// is stored in smVars[6]/[7]: the sound query menu 1 when sound is on, otherwise
				// splash 11 or 2.
				if( Statics.USE_LICENSE_MANAGER
				 && smLicenseManager.setState( 2 )
				)
				{
					if ( Statics.USE_SOUND )
					{
						smVars[7] = 1;
						smVars[6] = 1;
					}
					else
					{
						if ( Statics.ENABLE_OPERATOR_SPLASH )
						{
							smVars[6] = 11;
						}
						else
						{
							smVars[6] = 2;
						}
					}
					smLMActivatedDuringStartup = true;
					changeGameState(8);
				}
				else
				{
				if ( Statics.USE_SOUND )
				{
					// Without a license redirect, startup goes on to the sound query menu 1, or
					// with no sound saves the settings and goes to splash 11 or 2.
					changeGameStateMenu( 1 );
						if ( Statics.UPDATE_MENUSTATE_IN_SOUND_QUERY )
						{
							updateGameState();
							updateMenuState();
					}
				}
				else
				{
					if ( Statics.ENABLE_OPERATOR_SPLASH )
					{
						triggerSaveSettings( 11, -1 );
					}
					else
					{
						triggerSaveSettings( 2, -1 );
					}
				}
			}
			}

			if ( e == EVENT_LANG_CHANGED )
			{
				Toolkit.removeAllSoftKeys();
				activateLoadingBar(true,0);
				// A later language change comes from menu 6; after saving, triggerSaveSettings(1,
				// 5) returns to menu 5.
				Toolkit.setSelectedLanguage( smMenu[6].getSelectedItem() );
				initSoftKeys();
				activateLoadingBar(true,50);
				initMenus();
				VisualEngine.initPowerUpNames();
				triggerSaveSettings( 1, 5 );
			}

			// Refreshed on every event in a multi-language build, not only after a language
			// change.
			selectedLanguage = Toolkit.getSelectedLanguageCode();
		}

		if ( e == EVENT_PLAY_CLASSIC
		  || e == EVENT_PLAY_ULTIMATE
		  || e == EVENT_PLAY_TIME_ATTACK
		  || e == EVENT_PLAY_TIME_ATTACK
		  || e == EVENT_PLAY_INFINITE
		)
		{
			// Mode numbers used below: 2 classic, 1 ultimate, 3 time attack, 4 infinite.
			if ( e == EVENT_PLAY_CLASSIC )
			{
				sm_currentGameMode = 2;
				startNewClassicGame(false);
			}
			else if ( Statics.INCLUDE_ULTIMATE_MODE && e == EVENT_PLAY_ULTIMATE)
			{
				sm_currentGameMode = 1;

				if( Statics.USE_LICENSE_MANAGER 
				 && ( Statics.USE_GALROTRO_TRIAL || Statics.ARCADE_BUILD)
				 && sm_freeTrialMode ) 
				{
					resetGameTimer();
				}
			}
			else if ( Statics.INCLUDE_ULTIMATE_MODE && e == EVENT_PLAY_TIME_ATTACK )
			{
				sm_currentGameMode = 3;
			}
			else if ( Statics.INCLUDE_ULTIMATE_MODE && e == EVENT_PLAY_INFINITE )
			{
				sm_currentGameMode = 4;
			}
			// The engine is reset for every play event before the tutorial prompt or difficulty
			// menu, so those menus see a fresh game.
			GameEngine.reset( Toolkit.getScreenWidth(), Toolkit.getScreenHeight() );
			GameEngine.resetGame();

			// Only the first classic or ultimate game asks about the tutorial; menu 19 then starts
			// the game itself.
			if ( USE_TUTORIAL && sm_firstTime && ( sm_currentGameMode == 1 || sm_currentGameMode == 2 ) )
			{
				changeGameStateMenu( 19 );
			}
			else
			{
				if ( Statics.INCLUDE_ULTIMATE_MODE )
				{
					if ( sm_currentGameMode == 1 )
					{
						// Free trial players skip the difficulty menu: setting
						// sm_firstTimeRevolution forces a direct new revolution game.
						if ( sm_freeTrialMode )
						{
							sm_firstTimeRevolution = true;
						}

						if ( sm_firstTimeRevolution || sm_freeTrialMode)
						{
							startNewRevolutionGame(true);
						}
						else
						{
							changeGameStateMenu( 20 );
						}
					}
					else if ( sm_currentGameMode == 3 || sm_currentGameMode == 4 )
					{
						changeGameStateMenu( 20 );
					}
				}
			}

			// If the license manager takes over, the state and menu just chosen are kept in
			// smVars[6] and smVars[7] and state 8 runs first.
			if ( Statics.USE_LICENSE_MANAGER
			  && smLicenseManager.setState( 3 )
			)
			{
				if( smNextGameState == 1)
				{
					smVars[7] = smNextMenu;
				}
				smVars[6] = smNextGameState;
				changeGameState( 8 );
			}
		}

		if ( Statics.INCLUDE_ULTIMATE_MODE && e >= EVENT_START_DIFFICULTY_START && e <= EVENT_START_DIFFICULTY_END )
		{
			Boolean doToolkitInit = false;

			// The old difficulty is kept so that answering no on menu 21 can restore it.
			sm_difficultyBackup = sm_difficulty;
			// The offset from EVENT_START_DIFFICULTY_START chooses the difficulty: 0 resumes the
			// stored ultimate run, and 1 to 4 set that difficulty.
			switch ( e - EVENT_START_DIFFICULTY_START )
			{
				case 0:
						doToolkitInit = true;
						sm_difficulty = sm_difficultyUltimate;
					break;

				case 1:
					sm_difficulty = 1;
					break;

				case 2:
					sm_difficulty = 2;
					break;

				case 3:
					sm_difficulty = 3;
					break;

				case 4:
					sm_difficulty = 4;
					break;
			}



			if ( sm_currentGameMode == 1 )
			{
				if (doToolkitInit)
				{
					// Resuming copies the saved ultimate score, lives and tower base height into
					// the engine before the game starts without a reset.
					GameEngine.smPoints			 = sm_ultimateModeScore;
					GameEngine.smLives			 = sm_ultimateModeLives;
					sm_revolutionTowerBaseHeight = sm_revolutionTowerBaseHeightStoreInUltimate;

					startNewRevolutionGame(false);
				}
				else if ( sm_ultimateModeLives == 0 )
				{
					startNewRevolutionGame(true);
				}
				else
				{
					changeGameStateMenu( 21 );
				}

			}
			else if ( sm_currentGameMode == 3 )
			{
				setTowerHeight();
				startNewTimeAttackGame(true);
			}
			else if ( sm_currentGameMode == 4 )
			{
				setTowerHeight();
				startNewInfiniteGame(true);
			}
		}

		// The game is saved before leaving; with FREE_MENUS_DURING_CLASSIC_MODE the return goes
		// through loading screen 3 in state 0 instead of straight to menu 2.
		if ( e == EVENT_QUIT_AND_SAVE )
		{
			saveGame();

			if (Statics.FREE_MENUS_DURING_CLASSIC_MODE)
			{
				smLoadingScreen = 3;
				changeGameState(0);
			}
			else
			{
			changeGameStateMenu( 2 );
		}
		}

		if ( e == EVENT_CONTINUE )
		{
			continueGame();
		}

		if ( e == EVENT_NEW_CLASSIC_MODE_GAME
		  || e == EVENT_CONTINUE_CLASSIC_MODE_GAME
		)
		{
			if ( e == EVENT_NEW_CLASSIC_MODE_GAME )
			{
				// A new classic run starts at level 0 with 4 continues, score 0 and 5 lives, and
				// adds one to the play count.
				sm_currentLevel	= 0;
				sm_numOfContinues = 4;
				sm_classicModeScore = 0;
				sm_classicModeLives = 5;
				GameEngine.sm_classicModeTimesPlayed++;
			}
			else
			{
				// Continuing copies the stored classic lives and score back into the engine.
				GameEngine.smLives = sm_classicModeLives;
				GameEngine.smPoints = sm_classicModeScore;
			}

			if (Statics.FREE_MENUS_DURING_CLASSIC_MODE)
			{
				smLoadingScreen = 2;
				changeGameState(0);
			}
			else
			{
			changeGameState( 3 );
		}
		}

		if ( e == EVENT_RESUME )
		{
			if( Statics.USE_LICENSE_MANAGER  )
			{
				smLicenseManager.setState(7);
			}
			smResumingFromPauseMenu = true;

			if ( Statics.USE_BALL_BOUNCING_ANIMATION )
			{
				VisualEngine.resetBallHits();
			}

			// Unsaved settings changed in the pause menu are written first; the save state then
			// goes on to play state 3.
			if ( smVars[3] == 1 )
			{
				triggerSaveSettings( 3, -1 );
			}
			else
			{
				changeGameState( 3 );
			}
		}
	}

	/// <summary>
	/// MILESTONE_LIMITS[i + 1] is read for every i, so the loop stops before the last limit;
	/// scores in no band return Int32.MaxValue.
	/// </summary>
	private static Int32 getMilestoneIndex( Int32 score )
	{
		for ( Int32 i = 0; i < MILESTONE_LIMITS.Length - 1; i++ )
		{
			// With limits {0, 100, 500}, a score of 250 gives i = 1, while 500 matches no band and
			// gives Int32.MaxValue.
			if ( score >= MILESTONE_LIMITS[i] && score < MILESTONE_LIMITS[i + 1] )
			{
				return i;
			}
		}

		return Int32.MaxValue;
	}

	private static void handleMenuSoftkeyEvents( int e )
	{
		// Back softkey: settings menus 4 and 5 save first if smVars[3] shows a change, then open
		// the menu recorded in smPreviousMenu.
		if ( e == 5 )
		{
			if ( smCurrentMenu == 4 || smCurrentMenu == 5 )
			{
				if ( smVars[3] == 1 )
				{
					triggerSaveSettings( 1, smPreviousMenu[smCurrentMenu] );
				}
				else
				{
					changeGameStateMenu( smPreviousMenu[smCurrentMenu], false );
				}
			}
			else
			{
				changeGameStateMenu( smPreviousMenu[smCurrentMenu], false );
			}
		}

		if ( e == 13 ) // SOFT_RIGHT
		{
			// In time attack and infinite mode the right softkey opens confirmation menu 35
			// instead of leaving at once.
			if ( Statics.INCLUDE_ULTIMATE_MODE && ( sm_currentGameMode == 4 || sm_currentGameMode == 3 ) )
			{
				changeGameStateMenu( 35 );
			}
			else
			{
				backToMainMenu();
			}
		}

		switch ( smCurrentMenu )
		{
			case 21:
			{
				if ( Statics.INCLUDE_ULTIMATE_MODE )
				{
					if ( e == 2 ) // yes
					{
						startNewRevolutionGame(true);
					}

					if ( e == 7) // no
					{
						// Declining the overwrite restores the difficulty saved before the choice
						// and goes back to the difficulty menu.
						sm_difficulty = sm_difficultyBackup;
						changeGameStateMenu( 20 );
					}
				}
			}
			break;
			
			
			case 23:
			case 24:
			case 29:
			case 32:
			{
				// Result screens 23, 24, 29 and 32 move on with softkey 1; menu 23 goes to 24,
				// then achievement pages 29, then unlock menu 32, then the normal end-of-round
				// flow.
				if ( e == 1 )
				{
					Boolean doNormal = false;
					if ( USE_FULL_PLAYER_PROFILE && smCurrentMenu == 24 )
					{
						// Entering the next screen after 24 adds the round's bricks to the pile
						// total.
						sm_currentBrickPile += sm_brickPileIncrease;

						if ( USE_ACHIEVEMENTS )
						{
							checkAchievementsPerType(-1);
							smAfterSegmentAchievementMenuPage = 0;	// always start from 0, because we are shoving the achievements by pages
						}
					}

					if ( USE_FULL_PLAYER_PROFILE && smCurrentMenu == 23) 
					{
						sm_highscoreAchieved = false;
						changeGameStateMenu( 24) ;
						startBrickPileAnimation();
					}
					else
					{

					if ( USE_ACHIEVEMENTS )
					{
						if ( smCurrentMenu == 24 || smCurrentMenu == 29 )
						{
							// A value below smAchievements.Length means another unawarded
							// achievement is left to show from the current page.
							if ( getNextUnawardedAchievement( smAfterSegmentAchievementMenuPage ) < smAchievements.Length )
							{
								// Go show achievement menu
								changeGameStateMenu( 29 );
							}
							else
							{
								// createUnlockMenu returning true means something was unlocked, so
								// menu 32 is shown and the normal flow waits.
								doNormal = !createUnlockMenu();

								if ( doNormal == false )
								{		
									// Go show unlock menu
									changeGameStateMenu( 32 );
								}
							}
						}
						else
						{
							doNormal = true;
						}
					}
					else
					{
						doNormal = true;
					}

					}

					if ( doNormal )
					{
						// A true result from setState(20) flags smChangeToGL.
						if ( Statics.USE_SPRINT_HIGHSCORES && ElneNia.M7_ENABLED
							&& smHighScoreManager.setState(
							20
							) == true )
						{
							smChangeToGL         = true;
						}

						if ( Statics.INCLUDE_ULTIMATE_MODE
							&& sm_currentGameMode == 1
							&& GameEngine.smIsGameOver
							&& Statics.USE_GALROTRO_TRIAL == false )
						{
							changeGameStateMenu( 25 );
							// These breaks leave the whole switch, so the level and continue reset
							// and saveGame below are skipped and the current run is kept for the
							// continue prompt.
							break;
						}

						if ( Statics.INCLUDE_ULTIMATE_MODE
							&& (sm_currentGameMode == 3
								|| sm_currentGameMode == 4)
							&& !Statics.USE_GALROTRO_TRIAL )
						{
							changeGameStateMenu( 25 );
							break;
						}

						if ( Statics.INCLUDE_ULTIMATE_MODE 
							&& sm_currentGameMode == 1 
							&& Statics.USE_GALROTRO_TRIAL == false )
						{
							if( Statics.USE_SPRINT_HIGHSCORES && ElneNia.M7_ENABLED)
							{
								smChangeToGL          = false;
							}
							// An ultimate game still in progress goes straight back to play.
							continueGame();
							break;
						}

						// Classic mode: with continues left and levels remaining, menu 25 offers
						// to continue.
						if ( sm_numOfContinues > 0
							&& sm_currentLevel < GameEngine.NUM_OF_CLASSIC_MODE_LEVELS && !Statics.USE_GALROTRO_TRIAL )
						{
							changeGameStateMenu( 25 );
							break;
						}

						if ( sm_currentLevel < GameEngine.NUM_OF_CLASSIC_MODE_LEVELS )
						{
							// license check
							if( Statics.USE_GALROTRO_TRIAL
					   && Statics.USE_LICENSE_MANAGER
					   && sm_freeTrialMode 
					   && smLicenseManager.setState( 5 ))
							{
								if ( Statics.FREE_MENUS_DURING_CLASSIC_MODE)
								{
									smLoadingScreen = 3;
									smVars[6] = 0;
								}
								else
								{
									smVars[6] = 1;
									smVars[7] = 2;
								}
								changeGameState(8);
						}
							else
							{
								changeGameStateMenu( 26 );
							}
						}
						// Fail or survive of whole game
						else
						{
							// Menu 27 is reached only once sm_currentLevel has reached
							// NUM_OF_CLASSIC_MODE_LEVELS.
							changeGameStateMenu( 27 );
						}

						// Reached only when no continue prompt was chosen above, so the classic
						// run is ended and saved.
						sm_currentLevel = 0;
						sm_numOfContinues = 0;
						saveGame();
					}
				}
			}
			break;

			case 26:
			case 27:
			{
				if ( e == 1 )
				{
					if ( Statics.FREE_MENUS_DURING_CLASSIC_MODE)
					{
						smLoadingScreen = 3;
						changeGameState( 0 );
					}
					else
					{
					changeGameStateMenu( 2 );
				}
				}
			}
			break;

			case 19:
			{
				if ( USE_TUTORIAL )
				{
					if ( e == 2 ) // Yes
					{
						sm_useTutorial				= true;
					}

					if ( e == 7 ) // No
					{
						sm_useTutorial				= false;
					}
					
					if (Statics.INCLUDE_ULTIMATE_MODE && sm_currentGameMode == 1)
					{
						startNewRevolutionGame(true);
					}
					else
					{
					startNewClassicGame(true);
					}
				}
				// Cleared even when USE_TUTORIAL is off, so the prompt is never reached again.
				sm_firstTime				= false;
			}
			break;

			case 1:
			{
				if ( Statics.USE_SOUND )
				{
					if ( e == 2 ) // On
					{
						// Turning sound on raises a muted channel to level 3 and leaves other
						// levels as they are.
						if ( Toolkit.getMusicVolume() == 0 )
						{
							Toolkit.setMusicVolume( 3 );
						}

						if ( Toolkit.getSoundEffectVolume() == 0 )
						{
							Toolkit.setSoundEffectVolume( 3 );
						}

						// After the sound query, startup saves the settings and goes on to
						// operator splash 11 or help splash 2.
						if ( Statics.ENABLE_OPERATOR_SPLASH )
						{
							triggerSaveSettings( 11, -1 );
						}
						else
						{
							triggerSaveSettings( 2, -1 );
						}

						// Menus are rebuilt after sound is chosen only when
						// LANDSCAPE_MODE_NOT_SUPPORTED is set.
						if ( Statics.LANDSCAPE_MODE_NOT_SUPPORTED )
						{
							initMenus();
						}
					}
					else // Off
					{
						if ( Toolkit.getMusicVolume() != 0 || Toolkit.getSoundEffectVolume() != 0 )
						{
							Toolkit.setMusicVolume( 0 );
							Toolkit.setSoundEffectVolume( 0 );
						}

						if ( Statics.ENABLE_OPERATOR_SPLASH )
						{
							triggerSaveSettings( 11, -1 );
						}
						else
						{
							triggerSaveSettings( 2, -1 );
						}
					}

					refreshSettings();
				}
			}
			break;

			case 2:
			{
				// Exit from menu 2: either the application exits at once or confirmation menu 3 is
				// shown.
				if ( e == 6 ) // Yes
				{
					if( Statics.USE_RSK_AS_EXIT )
					{
						((WelbeTixMIDlet)WelbeTixMIDlet.getInstance()).m_exitApplication = true;
					}
					else
					{
					changeGameStateMenu( 3 );
				}
				}
			}
			break;

			case 3:
			{
				if ( e == 2 )
				{
					((WelbeTixMIDlet)WelbeTixMIDlet.getInstance()).m_exitApplication = true;
				}
				else
				{
					changeGameStateMenu( 2 );
				}
			}
			break;

			case 7:
			{
				if ( e == 1 ) // OK
				{
					changeGameStateMenu( 5 );
				}
			}
			break;

			case 18:
			{
				if ( e == 2 ) // Yes
				{
					// Confirming the reset clears progress and saves it at once before returning
					// to menu 5.
					resetGame();
					saveGame();
					changeGameStateMenu( 5 );
				}

				if ( e == 7 ) // No
				{
					changeGameStateMenu( 5 );
				}
			}
			break;

			case 35:
			{
				if ( Statics.INCLUDE_ULTIMATE_MODE )
				{
					if ( e == 2 ) // Yes
					{
						backToMainMenu();
					}

					if ( e == 7 ) // No
					{
						changeGameStateMenu( 4 );
					}
				}
			}
			break;

			case 25:
			{
				if ( Statics.INCLUDE_ULTIMATE_MODE )
				{
					if ( e == 2 ) // Yes
					{
						continueGame();
					}
					else if ( e == 7 ) // No
					{
						// Declining to continue saves the game and returns to the main menu.
						saveGame();
						changeGameStateMenu( 2 );
					}
				}

			}
			break;
		}
	}

	private static void updateMenu()
	{
		// Menu music starts once, in menu state 1, outside the listed menus, with no menu change
		// pending and smVars[0] at 1. Setting smVars[0] to 2 stops it from restarting on every
		// frame.
		if ( Statics.USE_SOUND && smGameState == 1 &&
				smCurrentMenu != 1 &&
				smCurrentMenu != 0 &&
				smCurrentMenu != 4 && 
				smCurrentMenu != 5 &&
				smCurrentMenu != 6 &&
				smCurrentMenu != 18 &&
			smNextMenu == -1 && 
			smVars[0] == 1 )
		{
			Toolkit.playMusic( 65549, -1 );
			smVars[0] = 2;
		}

		// A null result means no input this frame; otherwise result[0] is the kind of event and
		// result[1] its value.
		Int32[] result = smMenu[smCurrentMenu].logicUpdate( ( ( WelbeTixMIDlet )( WelbeTixMIDlet.getInstance() ) ).getRealDeltaTime() );
		if ( result != null )
		{
			if (Statics.FIX_LANGUAGE_MENU_GRAPHICAL_BUG && smCurrentMenu == 0 )
			{
				clearLangScreen = true;
			}

			if ( result[0] == 1 )
			{
				handleMenuItemEvents( result[1] );
			}

			if ( result[0] == 0 )
			{
				handleMenuSoftkeyEvents( result[1] );
			}
		}
	}

	private static void updateSplash( int gameState )
	{
		// smTimer is only increased here, by the real frame time; a pressed key (smKeys not 0)
		// ends the splash early.
		smTimer += ( ( WelbeTixMIDlet )WelbeTixMIDlet.getInstance() ).getRealDeltaTime();

		Int32 duration = 0;
		// Help splash 2 and operator splash 11 last 3000 time units; other splashes use
		// DURATION_SPLASH.
		if ( gameState == 2 ) // Help screen splash
		{
			duration = 3000;
		}
		else if ( Statics.ENABLE_OPERATOR_SPLASH && gameState == 11 ) // operator splash
		{
			duration = 3000;
		}
		else
		{
			duration = DURATION_SPLASH;
		}

		if ( smTimer >= duration || smKeys != 0 )
		{
			// Splashes chain: operator splash 11, then help splash 2, then the intro loading
			// screen 4 or state 10. Each one frees its image resource and clears the slot in
			// smImage.
			if ( Statics.ENABLE_OPERATOR_SPLASH && gameState == 11 )
			{
				Toolkit.freeResource( ResourceIDsVars.RID_GFX_OPERATOR_LOGO );
				smImage[2]			= null;
				changeGameState( 2 );
			}
			else if ( gameState == 2 )
			{
				Toolkit.freeResource( 65540 );
				smImage[0]			= null;
				if (Statics.USE_INTRO)
				{
					smLoadingScreen = 4;
					changeGameState(0);
				}
				else
				{
				changeGameState( 10 );
			}
			}
			else
			{
				if ( Statics.USE_GRAPHICAL_SPLASH_SCREEN )
				{
					if ( Statics.FREE_SPLASH_SCREEN_IN_MENU )
					{
						// With FREE_SPLASH_SCREEN_IN_MENU the splash image is kept and
						// freeSplashScreen is set instead of freeing it now.
						freeSplashScreen = true;
					}
					else
					{
						Toolkit.freeResource( 65547 );
						smImage[1]		= null;
					}
				}

				if ( Statics.USE_SPRINT_HIGHSCORES && ElneNia.M7_ENABLED )
				{
					smSendingScores		= false;
					// With sprint high scores enabled, the splash goes to high score state 5 at
					// step 16 instead of the main menu.
					m_highScoreState        = 16;
					smHighScoreManager.setState( m_highScoreState );
					changeGameState( 5 );
				}
				else
				{
					changeGameStateMenu( 2 );
				}
			}
		}
	}

	private static void triggerSaveSettings( int aGameState, int aMenuState )
	{
		smVars[4] = aGameState; // Next state after save operation
		smVars[5] = aMenuState; // Next state after save operation

		// Resetting smVars[1] to 0 makes updateSaveSettings wait one update before it acts.
		smVars[1] = 0;
		changeGameState( 7 );
	}

	private static void updateSaveSettings()
	{
		// The first update in state 7 only sets smVars[1] to 50 and returns; the next one changes
		// state and saves.
		if ( smVars[1] == 0 )
		{
			smVars[1] = 50;
			return;
		}

		// A target state of 1 is menu state, so smVars[5] picks the menu to open; any other value
		// is used as a game state.
		if ( smVars[4] == 1 )
		{
			changeGameStateMenu( smVars[5] );
		}
		else
		{
			changeGameState( smVars[4] );
		}
		saveSettings();
	}

	private static void refreshSettings()
	{
		if ( Statics.USE_SOUND )
		{
			Int32 musicVolume = 0;
			Int32 soundEffectVolume = 0;
			// With in-game volume control the menus show the real level; otherwise any level above
			// 0 shows as 1, for example volume 3 shows as on.
			if ( Statics.USE_INGAME_VOLUME_CONTROL )
			{
				musicVolume = Toolkit.getMusicVolume();

				if ( Statics.PLAY_SOUND_EFFECTS )
				{
					soundEffectVolume = Toolkit.getSoundEffectVolume();
				}
			}
			else
			{
				musicVolume = Toolkit.getMusicVolume() == 0 ? 0 : 1;

				if ( Statics.PLAY_SOUND_EFFECTS )
				{
					soundEffectVolume = Toolkit.getSoundEffectVolume() == 0 ? 0 : 1;
				}
			}

			MenuObject menuObject = smMenu[5];
			// smMenu[5] is null-checked before use, while smMenu[4] is written without a check, so
			// menu 4 must exist when this runs.
			if ( menuObject != null ) // Relax mode options
			{
				menuObject.setItemIntValue( 4, musicVolume );

				if ( Statics.PLAY_SOUND_EFFECTS )
				{
					menuObject.setItemIntValue( 5, soundEffectVolume );
				}
			}

			menuObject = smMenu[4];
			menuObject.setItemIntValue( 4, musicVolume );

			if ( Statics.PLAY_SOUND_EFFECTS )
			{
				menuObject.setItemIntValue( 5, soundEffectVolume );
			}
		}

		if ( Statics.USE_VIBRA )
		{
			MenuObject menuObject = smMenu[5];
			menuObject.setItemIntValue( 6, Toolkit.getVibraEnabled() ? 1 : 0 );

			menuObject = smMenu[4];
			menuObject.setItemIntValue( 6, Toolkit.getVibraEnabled() ? 1 : 0 );
		}
	}

	private static void saveSettings()
	{
		if ( Statics.ARCADE_BUILD )
		{
			return;
		}

		// Record store writes are enabled for this save, then set back to the free trial rule at
		// the end.
		Toolkit.enableWritingToRecordStore( true );
		ByteArrayOutputStream bytes = new ByteArrayOutputStream();
		DataOutputStream data = new DataOutputStream( bytes );
		try
		{
			// Field order is music, effects, vibra, language index, tutorial flag, then
			// TUTORIAL_COUNT seen flags; loadSettings reads the same order, so add fields only at
			// the end.
			if ( Statics.USE_SOUND )
			{
				data.writeInt( Toolkit.getMusicVolume() );
			}

			if ( Statics.PLAY_SOUND_EFFECTS )
			{
				data.writeInt( Toolkit.getSoundEffectVolume() );
			}

			if ( Statics.USE_VIBRA )
			{
				data.writeInt( Toolkit.getVibraEnabled() ? 1 : 0 );
			}

			if ( TextIDsVars.MULTI_LANGUAGE_BUILD && Toolkit.getLanguageDescriptions().Length > 1 )
			{
				data.writeInt( Toolkit.getSelectedLanguageIndex() );
			}

			if ( USE_TUTORIAL )
			{
				data.writeByte( ( sbyte )( sm_useTutorial ? 1 : 0 ) );

				for ( Int32 i = 0; i < TUTORIAL_COUNT; i++ )
				{
					data.writeByte( ( sbyte )( smTutorialSeen[i] ? 1 : 0 ) );
				}
			}
		}
		catch ( java.lang.Exception e )
		{
			if ( Debugger.DEBUG )
			{
				e.printStackTrace();
			}
		}
		// The record is written even after an exception, holding whatever fields were written
		// before it.
		Toolkit.writeRecord( RS_NAME_SETTINGS, bytes.toByteArray() );

		// Clears the dirty flag that menus 4, 5 and resume check.
		smVars[3] = 0;

		Boolean writeToRMS;
		if( Statics.USE_FREE_TRIAL )
		{
			// A free trial session leaves record store writes off after the save.
			writeToRMS    = (sm_freeTrialMode == false) ? true : false;
		} 
		else
		{
			writeToRMS	= true;
		}
		Toolkit.enableWritingToRecordStore( writeToRMS );
	}

	private static void loadSettings()
	{
		if ( Statics.ARCADE_BUILD )
		{
			return;
		}

		sbyte[] bytes = Toolkit.readRecord( RS_NAME_SETTINGS );

		if ( Statics.USE_SOUND )
		{
			// Defaults are set first (volume 3, vibra on), so with no record, or a read that fails
			// partway, the fields not read keep them.
			Toolkit.setMusicVolume( 3 );
		}

		if ( Statics.PLAY_SOUND_EFFECTS )
		{
			Toolkit.setSoundEffectVolume( 3 );
		}

		if ( Statics.USE_VIBRA )
		{
			Toolkit.setVibraEnabled( true );
		}

		if ( bytes != null )
		{
			try
			{
				ByteArrayInputStream bais = new ByteArrayInputStream( bytes );
				DataInputStream dIn = new DataInputStream( bais );
				if ( Statics.USE_SOUND )
				{
					Toolkit.setMusicVolume( dIn.readInt() );
					smSoundSettingFetched = true;
				}

				if ( Statics.PLAY_SOUND_EFFECTS )
				{
					Toolkit.setSoundEffectVolume( dIn.readInt() );
				}

				if ( Statics.USE_VIBRA )
				{
					Toolkit.setVibraEnabled( dIn.readInt() == 1 ? true : false );
				}

				if ( TextIDsVars.MULTI_LANGUAGE_BUILD && Toolkit.getLanguageDescriptions().Length > 1 )
				{
					Toolkit.setSelectedLanguage( dIn.readInt() );
				}

				if ( USE_TUTORIAL )
				{
					// Only a stored byte of 1 counts as true; any other value reads as false.
					sm_useTutorial = ( dIn.readByte() == 1 ? 1 : 0 ) != 0;

					for ( Int32 i = 0; i < TUTORIAL_COUNT; i++ )
					{
						smTutorialSeen[i] = ( dIn.readByte() == 1 ? 1 : 0 ) != 0;
					}
				}
			}
			catch ( java.lang.Exception e )
			{
				if ( Debugger.DEBUG )
				{
					e.printStackTrace();
				}
			}

			// smVars[2] is set to 1 when a settings record existed or toolkit property 7 is
			// present.
			smVars[2] = 1;
		}

		if ( Toolkit.getToolkitProperty( 7 ) != null )
		{
			smVars[2] = 1;
		}
	}
	
	private static void drawHighscoreScreen( Graphics a_graphics )
	{
		if ( sm_currentGameMode == 2 || sm_currentGameMode == 1 )
		{
			a_graphics.setColor( 0 );

			Int32 scale		= 256;
			if( sm_highscoreAchieved  )
			{
				// The pulse index wraps every 128 steps, which is every 2048 timer units: at timer
				// 2048 it is (2048 >> 4) & 127 = 0.
				scale					+= GameEngine.getSin( ( sm_menuEffectTimer >> 4 ) & 127 ) >> 6;
				scale					/= 1;
			}

			VisualEngine.drawScore( 
				  a_graphics
				, VisualEngine.sm_rectFontSmall
				, Toolkit.getScreenWidth() / 2
				, Toolkit.getScreenHeight() / 2
				, GameEngine.smPoints
				, scale
				, false
				, true 
				);
		}
	}

	private static void drawMilestoneScreen( Graphics aGraphics )
	{
		if ( sm_currentMilestone >= 0 )
		{
			Int32 screenWidth						= Toolkit.getScreenWidth();
			Int32 screenHeight						= Toolkit.getScreenHeight();

			sm_currentBrickPile = GameEngine.getBrickPile();

			if ( DRAW_MILESTONE_IMAGES )
			{
				Int32 alpha								= 100;
				// Alpha is the pile's progress through the current band, in percent: limits 1000
				// and 2000 with a pile of 1500 give 500 * 100 / 1000 = 50. Below the band it is 0;
				// at or above its top it stays 100.
				Int32 maxScore							= MILESTONE_LIMITS[sm_milestoneScreenIndex + 1];
				Int32 minScore							= MILESTONE_LIMITS[sm_milestoneScreenIndex];
				if( sm_currentBrickPile < maxScore )
				{
					if( sm_currentBrickPile >= minScore )
					{
						alpha = ( sm_currentBrickPile - minScore ) * 100 / ( maxScore - minScore );
					}
					else
					{
						alpha = 0;
					}
				}

				// Shift binds looser than subtraction, so this is (screenWidth - width) / 2.
				Int32 imageCenteredX					= screenWidth - VisualEngine.getMilestoneImageWidth() >> 1;
				// The image height is scaled to 115% before centering, which moves the image up
				// from the true center.
				Int32 imageCenteredY					= (screenHeight - VisualEngine.getMilestoneImageHeight() * 115 / 100) / 2;

				VisualEngine.drawMilestoneImage(
					  aGraphics
					, imageCenteredX
					, imageCenteredY
					, alpha
					, 100
					, sm_milestoneScreenIndex
					);
			}

			aGraphics.setColor( 0 );

			Int32 scorePointY						= screenHeight * 80 / 100;

			// Piles of 100000 or more switch to the small font.
			if ( sm_currentBrickPile < 100000 )
			{
				VisualEngine.drawScore( 
					  aGraphics
					, VisualEngine.sm_rectFontLarge
					, screenWidth
					, screenHeight / 7
					, sm_currentBrickPile
					, 256
					, false
					, true 
					);
				}
			else
			{
				VisualEngine.drawScore( 
					  aGraphics
					, VisualEngine.sm_rectFontSmall
					, screenWidth
					, screenHeight / 7
					, sm_currentBrickPile
					, 256
					, false
					, true 
					);
			}

			// The top of the current band, the next milestone target, is drawn at 80% of the
			// screen height.
			VisualEngine.drawScore( 
					  aGraphics
					, VisualEngine.sm_rectFontSmall
					, screenWidth
					, scorePointY
					, MILESTONE_LIMITS[sm_milestoneScreenIndex + 1]
					, 256
					, false
					, true 
					);

			Int32 arrowCenteredY					= Toolkit.getScreenHeight() >> 1;
			smLeftArrowSmall.draw( 
				aGraphics, 
				smLeftArrowSmall.getWidth(), 
				arrowCenteredY );
				
			smRightArrowSmall.draw(
				aGraphics, 
				Toolkit.getScreenWidth() - smRightArrowSmall.getWidth(), 
				arrowCenteredY );
		}
	}

	private static void startBrickPileAnimation()
	{
		Debugger.verbose( "startBrickPileAnimation()" );
		// Zeroing the state, timer and increase restarts the pile animation whenever menu 24 opens
		// from menu 23.
		sm_brickPileAnimationState	= 0;
		sm_brickPileTimer			= 0;
		sm_brickIncrease			= 0;
	}
}
