/*
 * Builds the game's menu screens into the shared smMenu table, records each screen's back target
 * in smPreviousMenu, and resets and stores the player's progress. initMenus reads build flags from
 * Statics, the license and high score managers and toolkit properties to choose each screen's
 * items, titles and softkeys. It indexes sm_menuIcons and sm_menuTitle throughout, so those must
 * be ready before it runs. initGMG prepares the more-games link screens on its own. resetGame puts
 * the progress fields back to their starting values, and saveGame writes them in a fixed order
 * into the RS_NAME_GAME record and then may save settings.
 */
using java.io;
using java.lang;
using javax.microedition.lcdui;

public partial class ElneNia : WelbeTixMIDlet
{
    /// <summary>
    /// Fills smMenu slots by index and sets smPreviousMenu[n] to the slot that the back action of
    /// screen n returns to. Many screens exist only under a build flag, so their slots stay unset
    /// otherwise and code that opens them has to check the same flag.
    /// </summary>
    private static void initMenus()
    {
		if (Statics.USE_LICENSE_MANAGER)
		{
		    smLicenseManager = Toolkit.getLicenseManager();
		    // sm_freeTrialMode is assigned only when the license manager is in use; otherwise it
		    // keeps whatever value it already had, and every trial check below pairs it with
		    // USE_LICENSE_MANAGER.
		    sm_freeTrialMode = (smLicenseManager.getLicenseMode() == 4);
		}

		// The manager is fetched once: the null check keeps an existing instance on a later call,
		// and no fetch happens while smGameState is 5.
		if (Statics.USE_HIGHSCORES && Statics.USE_HIGH_SCORE_MANAGER && smGameState != 5 && smHighScoreManager == null)
		{
			smHighScoreManager = Toolkit.getHighScoreManager();
		}

		smLeftArrowSmall = new SpriteObject(SpriteObject.loadAnimation(327717),true);
		smRightArrowSmall = new SpriteObject(SpriteObject.loadAnimation(327705),true);
		
		//////////////////////////////////////////////////////////////////////////
		// main menu
		//////////////////////////////////////////////////////////////////////////
		smMenu[2] = new MenuObject();
		// The second setScreen argument matches the number of item slots: 14 here covers indices 0
		// to 13 used below, and menu 8's 5 covers its items 0 to 4.
		smMenu[2].setScreen(0,14,0);
		// The title bar is either the logo from sm_menuTitle or text 189; only the trial build
		// with USE_GALROTRO_TRIAL appends the demo text, joined with " - ".
		if (Statics.USE_LICENSE_MANAGER && sm_freeTrialMode)
		{
			if (Statics.USE_GALROTRO_TRIAL)
			{	smMenu[2].setTitleBar(Toolkit.getText(189)+" - "+Toolkit.getText(TextIDsVars.TID_DEMO_FREE_TRIAL),null,1);
			}
			else 
			{
				if (Statics.USE_MENU_LOGO)
				{
					smMenu[2].setTitleBarDvc(null,sm_menuTitle,1);
				}
				else
				{
					smMenu[2].setTitleBar(Toolkit.getText(189),null,1);
				}	
			}
		}
		else 
		{
			if (Statics.USE_MENU_LOGO)
			{
				smMenu[2].setTitleBarDvc(null,sm_menuTitle,1);
			}
			else
			{
				smMenu[2].setTitleBar(Toolkit.getText(189),null,1);
			}
		}
		
		if (!Statics.REMOVE_SELECT_SOFTKEY)
		{
			smMenu[2].setSoftkey(0,0);
		}
		// Exit is either the reserved last item at slot 12 or the right softkey, never both, which
		// decides where a bottom license manager item goes below.
		if (Statics.USE_EXIT_AS_MENU_ITEM)
		{
			smMenu[2].setItemDvc(12,0,Toolkit.getText(310),sm_menuIcons[28],3);
		}
		else
		{
			smMenu[2].setSoftkey(6,1);
		}

		// A license manager item at position 0 takes slot 0, above the play entries.
		if (Statics.USE_LICENSE_MANAGER && Statics.USE_MENU_ITEM_FOR_LICENSE_MANAGER && smLicenseManager.getLicenseManagerMenuItemPosition() == 0)
		{
		    String lmTitle = smLicenseManager.getLicenseManagerMenuItemLabel();
		    if (lmTitle != null)
		    {
			smMenu[2].setItemDvc(0,0,lmTitle,sm_menuIcons[2],EVENT_LICENSE_MANAGER);
		    }
		}

		// In this trial mode the play list shrinks to a single start-trial item in slot 1 or slot
		// 2, and time attack and infinite are not offered.
		if ((Statics.USE_LICENSE_MANAGER) && (Statics.USE_GALROTRO_TRIAL) && (sm_freeTrialMode))
		{
			if (Statics.INCLUDE_ULTIMATE_MODE)
			{
				smMenu[2].setItemDvc(1,0,Toolkit.getText(TextIDsVars.TID_TRIAL_START_TRIAL),sm_menuIcons[11],EVENT_PLAY_ULTIMATE);
			}
			else
			{
				smMenu[2].setItemDvc(2,0,Toolkit.getText(TextIDsVars.TID_TRIAL_START_TRIAL),sm_menuIcons[22],EVENT_PLAY_CLASSIC);
			}
		}
		else
		{
			if (Statics.INCLUDE_ULTIMATE_MODE)
			{
				smMenu[2].setItemDvc(1,0,Toolkit.getText(191),sm_menuIcons[11],EVENT_PLAY_ULTIMATE);
			}
			smMenu[2].setItemDvc(2,0,Toolkit.getText(192),sm_menuIcons[22],EVENT_PLAY_CLASSIC);
			if (Statics.INCLUDE_ULTIMATE_MODE)
			{
				smMenu[2].setItemDvc(3,0,Toolkit.getText(193),sm_menuIcons[23],EVENT_PLAY_TIME_ATTACK);
				smMenu[2].setItemDvc(4,0,Toolkit.getText(194),sm_menuIcons[24],EVENT_PLAY_INFINITE);
			}
		}

		// Slot 5 opens the profile hub (event 14) when the full profile is on, or the statistics
		// screen (event 15) directly; those are the same numbers as the menu slots 14 and 15 built
		// below.
		if (!Statics.ARCADE_BUILD && !Statics.USE_ORANGE_SPECIFIC_DEMO)
		{
			if (USE_FULL_PLAYER_PROFILE)
			{
				smMenu[2].setItemDvc(5,0,Toolkit.getText(234),sm_menuIcons[20],14);
			}
			else
			{
				smMenu[2].setItemDvc(5,0,Toolkit.getText(235),sm_menuIcons[21],15);
			}
		}
		if (Statics.USE_HIGHSCORES && Statics.USE_HIGH_SCORE_MANAGER)
		{
			// The leaderboard entry is hidden in the USE_GALROTRO_TRIAL free trial; its label is
			// picked from the game lobby, mobile league or plain high score text, all sending
			// EVENT_ML.
			if (!Statics.USE_GALROTRO_TRIAL || !sm_freeTrialMode)
			{
				if (Statics.USE_SPRINT_HIGHSCORES && M7_ENABLED)
				{
					smMenu[2].setItemDvc(6,0,Toolkit.getText(TextIDsVars.TID_GL_GAME_LOBBY),sm_menuIcons[7],EVENT_ML);
				}
				else if (Statics.USE_MOBILE_LEAGUE && Toolkit.getToolkitProperty(3) != null)
				{
					smMenu[2].setItemDvc(6,0,Toolkit.getText(322),sm_menuIcons[7],EVENT_ML);
				}
				else
				{
					smMenu[2].setItemDvc(6,0,Toolkit.getText(190),sm_menuIcons[7],EVENT_ML);
				}
			}
		}

		smMenu[2].setItemDvc(7,0,Toolkit.getText(217),sm_menuIcons[14],5);

		// Optional entries appear only when their toolkit property is non-null, so a device
		// without the property simply has a gap at that slot.
		if (Statics.USE_GMG_MULTI_LINK_FLOW && Toolkit.getToolkitProperty(5) !=  null)
		{
			smMenu[2].setItemDvc(8,0,Toolkit.getText(321),sm_menuIcons[2],EVENT_GMG);
		}
		if (Statics.USE_TELL_A_FRIEND && Toolkit.getToolkitProperty(6) !=  null)
		{
			smMenu[2].setItemDvc(9,0,Toolkit.getText(TextIDsVars.TID_TAF_TELL_A_FRIEND),sm_menuIcons[17],EVENT_TAF);
		}
		
		smMenu[2].setItemDvc(10,0,Toolkit.getText(223),sm_menuIcons[3],8);
		if (!Statics.NO_ABOUT_SCREEN)
		{
			smMenu[2].setItemDvc(11,0,Toolkit.getText(238),sm_menuIcons[0],13);
		}

		// A license item at position 1 goes after the exit item: slot 13 when exit sits at slot
		// 12, otherwise slot 12 itself.
		if (Statics.USE_LICENSE_MANAGER && Statics.USE_MENU_ITEM_FOR_LICENSE_MANAGER && smLicenseManager.getLicenseManagerMenuItemPosition() == 1)
		{
		    String lmTitle = smLicenseManager.getLicenseManagerMenuItemLabel();
		    if (lmTitle != null)
		    {
			if (Statics.USE_EXIT_AS_MENU_ITEM)
			{
			    smMenu[2].setItemDvc(13,0,lmTitle,sm_menuIcons[2],EVENT_LICENSE_MANAGER);
			}
			else
			{
			    smMenu[2].setItemDvc(12,0,lmTitle,sm_menuIcons[2],EVENT_LICENSE_MANAGER);
			}
		    }
		}
			
		smMenu[2].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());
		
		// Several text screens, such as this one, get a single empty text item that is presumably
		// filled in later, before the screen is shown.
		smMenu[23] = new MenuObject();
		smPreviousMenu[23] = 2;
		smMenu[23].setScreen(1,1,0);
		smMenu[23].setItem(0,1,"",null,-1);
		smMenu[23].setSoftkey(1,0);
		smMenu[23].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());
		
		if (USE_FULL_PLAYER_PROFILE)
		{
			smMenu[24] = new MenuObject();
			smPreviousMenu[24] = 2;
			smMenu[24].setScreen(1,1,0);
			smMenu[24].setTitleBar(Toolkit.getText(207),null,1);
			smMenu[24].setItem(0,1,"",null,-1);
			smMenu[24].setSoftkey(1,0);
			smMenu[24].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());

			// These two objects are not stored in smMenu and have no back target, and the
			// milestone text gets no setSize here.
			sm_brickPileHeader = new MenuObject();
			sm_brickPileHeader.setScreen(0,1,0);
			sm_brickPileHeader.setBackground(MenuObject.BACKGROUND_NONE);
			sm_brickPileHeader.setTitleBar(Toolkit.getText(208),null,1);
			sm_brickPileHeader.setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());

			sm_milestoneText = new MenuObject();
			sm_milestoneText.setScreen(1,1,0);
			sm_milestoneText.setBackground(MenuObject.BACKGROUND_NONE);
		}
		
		smMenu[25] = new MenuObject();
		smPreviousMenu[25] = 2;
		// Slot 25 gets only a screen layout here, with no items or size.
		smMenu[25].setScreen(1,2,1);
		
		if (USE_ACHIEVEMENTS)
		{
			smMenu[29] = new MenuObject();
			smMenu[29].setScreen(1,1,1);
			smMenu[29].setItem(0,1,"",null,-1);
			smMenu[29].setSoftkey(1,0);
			smMenu[29].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());
		}

		// The difficulty menu object must exist before createDifficultySelectionMenu is called,
		// since that method is handed no menu reference.
		if (Statics.INCLUDE_ULTIMATE_MODE)
		{
			smMenu[20] = new MenuObject();
			smPreviousMenu[20] = 2;
			createDifficultySelectionMenu();
		}
        
		if (Statics.INCLUDE_ULTIMATE_MODE)
		{
			smMenu[21] = new MenuObject();
			smPreviousMenu[21] = 2;
			smMenu[21].setScreen(1,1,0);
			smMenu[21].setTitleBar(Toolkit.getText(204),null,1);
			smMenu[21].setItem(0,1,Toolkit.getText(205),null,-1);
			smMenu[21].setSoftkey(2,0);
			smMenu[21].setSoftkey(7,1);
			smMenu[21].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());
		}

		//////////////////////////////////////////////////////////////////////////
		// tutorial
		//////////////////////////////////////////////////////////////////////////
		if (USE_TUTORIAL)
		{
			smMenu[19] = new MenuObject();
			smPreviousMenu[19] = 2;
			smMenu[19].setScreen(1,1,0);
			smMenu[19].setTitleBar(Toolkit.getText(196),null,1);
			smMenu[19].setItem(0,1,Toolkit.getText(197),null,-1);
			smMenu[19].setSoftkey(2,0);
			smMenu[19].setSoftkey(7,1);	
			smMenu[19].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());
		}
		
		//////////////////////////////////////////////////////////////////////////
		// profile
		//////////////////////////////////////////////////////////////////////////
		if (USE_FULL_PLAYER_PROFILE)
		{
			smMenu[14] = new MenuObject();
			smPreviousMenu[14] = 2;
			smMenu[14].setScreen(0,3,0);
			smMenu[14].setTitleBar(Toolkit.getText(234),null,1);
			smMenu[14].setItemDvc(0,0,Toolkit.getText(235),sm_menuIcons[20],15);
			if (USE_ACHIEVEMENTS)
			{
				smMenu[14].setItemDvc(1,0,Toolkit.getText(236),sm_menuIcons[25],16);
			}
			smMenu[14].setItemDvc(2,0,Toolkit.getText(237),sm_menuIcons[26],17);
			if (!Statics.REMOVE_SELECT_SOFTKEY)
			{
				smMenu[14].setSoftkey(0,0);
			}
			smMenu[14].setSoftkey(5,1);
			smMenu[14].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());
		}

		smMenu[15] = new MenuObject();
		// Statistics returns to the profile hub when that hub exists, otherwise straight to the
		// main menu.
		smPreviousMenu[15] = USE_FULL_PLAYER_PROFILE?14:2;
		smMenu[15].setScreen(1,15,0);
		smMenu[15].setTitleBar(Toolkit.getText(235),null,1);
		smMenu[15].setItem(0,1,"",null,-1);
		smMenu[15].setSoftkey(5,1);
		smMenu[15].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());

		//////////////////////////////////////////////////////////////////////////
		// achievements
		//////////////////////////////////////////////////////////////////////////
		if (USE_ACHIEVEMENTS)
		{
			smMenu[30] = new MenuObject();
			smMenu[30].setScreen(1,1,1);
			smMenu[30].setTitleBar(Toolkit.getText(236),null,1);
			smMenu[30].setItem(0,1,"",null,-1);
			// This header gets one sixth of the screen height, for example 320 / 6 = 53 pixels in
			// integer division.
			smMenu[30].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight()/6);

			smMenu[31] = new MenuObject();
			smMenu[31].setScreen(0,1,1);
			smMenu[31].setBackground(MenuObject.BACKGROUND_NONE);

			smMenu[16] = new MenuObject();
			// The achievement list returns to the profile hub slot 14, although that hub is built
			// only under USE_FULL_PLAYER_PROFILE.
			smPreviousMenu[16] = 14;
			smMenu[16].setScreen(1,1,1);
			smMenu[16].setItem(0,1,"",null,-1);
			smMenu[16].setBackground(MenuObject.BACKGROUND_NONE);
			smMenu[16].setSoftkey(5,1);
		}

		if (USE_FULL_PLAYER_PROFILE)
		{
			smMenu[17] = new MenuObject();
			smPreviousMenu[17] = 14;
			smMenu[17].setScreen(1,1,0);
			smMenu[17].setTitleBar(Toolkit.getText(237),null,1);
			smMenu[17].setSoftkey(5,1);
			smMenu[17].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());
		}

		//////////////////////////////////////////////////////////////////////////
		// help
		//////////////////////////////////////////////////////////////////////////
		smMenu[8] = new MenuObject();
		smPreviousMenu[8] = 2;
		smMenu[8].setScreen(0,5,0);
		smMenu[8].setTitleBar(Toolkit.getText(223),null,1);
		smMenu[8].setItemDvc(0,0,Toolkit.getText(224),sm_menuIcons[3],9);
		smMenu[8].setItemDvc(1,0,Toolkit.getText(228),sm_menuIcons[3],10);
		smMenu[8].setItemDvc(2,0,Toolkit.getText(230),sm_menuIcons[3],11);
		smMenu[8].setItemDvc(3,0,Toolkit.getText(232),sm_menuIcons[3],12);
		if (Statics.INCLUDE_ULTIMATE_MODE)
		{
			smMenu[8].setItemDvc(4,0,Toolkit.getText(226),sm_menuIcons[3],33);
		}
		if (!Statics.REMOVE_SELECT_SOFTKEY)
		{
			smMenu[8].setSoftkey(0,0);
		}
		smMenu[8].setSoftkey(5,1);
		smMenu[8].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());

		smMenu[9] = new MenuObject();
		smPreviousMenu[9] = 8;
		smMenu[9].setScreen(1,1,0);
		smMenu[9].setTitleBar(Toolkit.getText(224),null,1);
		smMenu[9].setItem(0,1,Toolkit.getText(225),null,-1);
		smMenu[9].setSoftkey(5,1);
		smMenu[9].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());
		
		smMenu[10] = new MenuObject();
		smPreviousMenu[10] = 8;
		smMenu[10].setScreen(1,1,0);
		smMenu[10].setTitleBar(Toolkit.getText(228),null,1);
		smMenu[10].setItem(0,1,Toolkit.getText(229),null,-1);
		smMenu[10].setSoftkey(5,1);
		smMenu[10].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());

		smMenu[11] = new MenuObject();
		smPreviousMenu[11] = 8;
		smMenu[11].setScreen(1,1,0);
		smMenu[11].setTitleBar(Toolkit.getText(230),null,1);
		smMenu[11].setSoftkey(5,1);
		// Moves sm_powerupMenuIndex forward from its current value to the first index whose
		// POWERUP_AVAILABLE entry is true; an already available index is left unchanged.
		while(GameEngine.POWERUP_AVAILABLE[sm_powerupMenuIndex] == false)
			{
				sm_powerupMenuIndex++;
			}

		smMenu[12] = new MenuObject();
		smPreviousMenu[12] = 8;
		smMenu[12].setScreen(1,1,0);
		smMenu[12].setTitleBar(Toolkit.getText(232),null,1);
		smMenu[12].setItem(0,1,Toolkit.getText(233),null,-1);
		smMenu[12].setSoftkey(5,1);
		smMenu[12].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());

		if (Statics.INCLUDE_ULTIMATE_MODE)
		{
			smMenu[33] = new MenuObject();
			smPreviousMenu[33] = 8;
			smMenu[33].setScreen(1,1,0);
			smMenu[33].setTitleBar(Toolkit.getText(226),null,1);
			smMenu[33].setItem(0,1,Toolkit.getText(227),null,-1);
			smMenu[33].setSoftkey(5,1);
			smMenu[33].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());
		}

		if (Statics.INCLUDE_ULTIMATE_MODE)
		{
			smMenu[32] = new MenuObject();
			smPreviousMenu[32] = 2;
			smMenu[32].setScreen(1,5,1);
		}

		//////////////////////////////////////////////////////////////////////////
		// about
		//////////////////////////////////////////////////////////////////////////
		smMenu[13] = new MenuObject();
		smPreviousMenu[13] = 2;
		smMenu[13].setScreen(1,4,0);
		smMenu[13].setTitleBar(Toolkit.getText(238),null,1);
		// Both trial cases show text 240 in place of 239: a license-manager trial, or a free-trial
		// build that is not the hybrid kind.
		if (Statics.USE_LICENSE_MANAGER && sm_freeTrialMode || Statics.USE_FREE_TRIAL && !Statics.USE_HYBRID_FREE_TRIAL)
		{
			smMenu[13].setItem(0,1,Toolkit.getText(240),null,-1);
		}
		else
		{
			smMenu[13].setItem(0,1,Toolkit.getText(239),null,-1);
		}
		// The same image fills all three states of the image item, so it looks the same whether
		// focused or not.
		Image tmpi = Toolkit.getImage(65542); 
		smMenu[13].setItem(2,IMenuVars.ITEM_TYPE_IMAGE,null,new Image[] { tmpi,tmpi,tmpi},-1);
		smMenu[13].setItem(3,1,Toolkit.getText(241),null,-1);
		// The about text scrolls vertically at a set speed of 150.
		smMenu[13].setVerticalScrollingSpeed(150);
		smMenu[13].setSoftkey(5,1);
		smMenu[13].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());

		smMenu[3] = new MenuObject();
		smMenu[3].setScreen(1,1,0);
		smMenu[3].setSoftkey(2,0);
		smMenu[3].setSoftkey(7,1);
		smMenu[3].setItem(0,1,Toolkit.getText(243),null,-1);
		smMenu[3].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());
		
		//////////////////////////////////////////////////////////////////////////
		// settings
		//////////////////////////////////////////////////////////////////////////
		smMenu[4] = new MenuObject();
		smPreviousMenu[4] = 2;
		// Slot 0 holds the resume item and setSettingsItems then adds the shared settings entries
		// to the same object, so both settings screens share those entries.
		smMenu[4].setScreen(0,ITEM_SETTING_SIZE,0);
		smMenu[4].setTitleBar(Toolkit.getText(215),null,1);
		if (!Statics.REMOVE_SELECT_SOFTKEY)
		{
			smMenu[4].setSoftkey(0,0);
		}
		smMenu[4].setSoftkey(13,1);
		smMenu[4].setItemDvc(0,0,Toolkit.getText(216),sm_menuIcons[11],EVENT_RESUME);
		setSettingsItems(smMenu[4]);
		smMenu[4].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());
		
		smMenu[5] = new MenuObject();
		smPreviousMenu[5] = 2;
		// One slot more than the in-game settings, kept for the language entry at index
		// ITEM_SETTING_SIZE.
		smMenu[5].setScreen(0,ITEM_SETTING_SIZE+1,0);
		smMenu[5].setTitleBar(Toolkit.getText(217),null,1);
		if (!Statics.REMOVE_SELECT_SOFTKEY)
		{
			smMenu[5].setSoftkey(0,0);
		}
		smMenu[5].setSoftkey(5,1);

		setSettingsItems(smMenu[5]);
		
		// The slot 8 entry opening event 18 is added only outside a license-manager trial.
		if(!Statics.USE_LICENSE_MANAGER || !sm_freeTrialMode)smMenu[5].setItemDvc(8,0,Toolkit.getText(218),sm_menuIcons[12],18);
		// This is the same condition that guards menus 6 and 7 below, so the language entry and
		// the screen it opens are created together.
		if (TextIDsVars.MULTI_LANGUAGE_BUILD && Toolkit.getLanguageDescriptions().Length>1 && !Statics.ARCADE_BUILD)
		{
			smMenu[5].setItemDvc(ITEM_SETTING_SIZE,0,Toolkit.getText(222),sm_menuIcons[4],6);
		}
		smMenu[5].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());
				
		smMenu[18] = new MenuObject();
		smMenu[18].setScreen(1,1,0);
		smMenu[18].setTitleBar(Toolkit.getText(218),null,1);
		smMenu[18].setSoftkey(2,0);
		smMenu[18].setSoftkey(7,1);
		smMenu[18].setItem(0,1,Toolkit.getText(219),null,-1);
		smMenu[18].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());
		
		//////////////////////////////////////////////////////////////////////////
		// language
		//////////////////////////////////////////////////////////////////////////
		if (TextIDsVars.MULTI_LANGUAGE_BUILD && Toolkit.getLanguageDescriptions().Length>1 && !Statics.ARCADE_BUILD)
		{
			String[][] langs = Toolkit.getLanguageDescriptions();
			smMenu[6] = new MenuObject();
			smPreviousMenu[6] = 5;
			smMenu[6].setScreen(0,langs.Length,0);
			smMenu[6].setTitleBar(Toolkit.getText(222),null,1);
			if (!Statics.REMOVE_SELECT_SOFTKEY)
			{
				smMenu[6].setSoftkey(0,0);
			}
			smMenu[6].setSoftkey(5,1);
            
            // Each row shows column 0 of its language description, and every row sends
            // EVENT_LANG_CHANGED, so the handler must tell languages apart by the selected row.
            for(int i=0;i<langs.Length;++i)
            {
			    smMenu[6].setItemDvc(i,0,langs[i][0],sm_menuIcons[4],EVENT_LANG_CHANGED);
            }

			smMenu[6].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());
	
			//////////////////////////////////////////////////////////////////////////
			// language information
			//////////////////////////////////////////////////////////////////////////
			smMenu[7] = new MenuObject();
			// The language information screen gets as many slots as there are languages but fills
			// only item 0 here.
			smMenu[7].setScreen(1,langs.Length,0);
			smMenu[7].setSoftkey(1,0);
			smMenu[7].setItem(0,1,Toolkit.getText(242),null,-1);
			smMenu[7].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());
		}

		smMenu[26] = new MenuObject();
		smMenu[26].setScreen(1,1,3);
		smMenu[26].setTitleBar(Toolkit.getText(248),null,1);
		smMenu[26].setItem(0,1,Toolkit.getText(249),null,-1);
		smMenu[26].setSoftkey(1,0);
		smMenu[26].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());
		
		smMenu[27] = new MenuObject();
		smMenu[27].setScreen(1,1,3);
		smMenu[27].setTitleBar(Toolkit.getText(250),null,1);
		smMenu[27].setItem(0,1,Toolkit.getText(251),null,-1);
		smMenu[27].setSoftkey(1,0);
		smMenu[27].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());

		smMenu[28] = new MenuObject();
		smPreviousMenu[28] = 2;
		smMenu[28].setScreen(0,2,0);
		smMenu[28].setTitleBar(Toolkit.getText(192),null,1);
		if (!Statics.REMOVE_SELECT_SOFTKEY)
		{
			smMenu[28].setSoftkey(0,0);
		}
		smMenu[28].setSoftkey(5,1);

		if (Statics.INCLUDE_ULTIMATE_MODE)
		{
			smMenu[MENU_WARNING] = new MenuObject();
			smMenu[MENU_WARNING].setScreen(1,1,0);
			smMenu[MENU_WARNING].setTitleBar(Toolkit.getText(220),null,1);
			smMenu[MENU_WARNING].setSoftkey(2,0);
			smMenu[MENU_WARNING].setSoftkey(7,1);
			smMenu[MENU_WARNING].setItem(0,1,Toolkit.getText(221),null,-1);
			smMenu[MENU_WARNING].setSize(Toolkit.getScreenWidth(),Toolkit.getScreenHeight());
		}

		// Softkeys are cleared unless screen size changes are enabled and a change has happened,
		// which leaves the current softkeys in place during a resize rebuild.
		if (!Statics.SCREEN_SIZE_CHANGES || Statics.SCREEN_SIZE_CHANGES && !smScreenSizeChanged)
		{
			Toolkit.removeAllSoftKeys();
		}
    }
	/// <summary>
	/// Uses four parallel entries: three games plus a final multi-link entry whose image is null.
	/// Images load only once, because smImageGMG is reused when it is already set.
	/// </summary>
	private static void initGMG()
	{
		if(Statics.USE_GMG_MULTI_LINK_FLOW)
		{
			String[] gmgTitles = {Toolkit.getText(TextIDsVars.TID_GMG_GAME1_TITLE),Toolkit.getText(TextIDsVars.TID_GMG_GAME2_TITLE),Toolkit.getText(TextIDsVars.TID_GMG_GAME3_TITLE), Toolkit.getText(321)};
			String[] gmgTexts = {Toolkit.getText(TextIDsVars.TID_GMG_GAME1_TEXT),Toolkit.getText(TextIDsVars.TID_GMG_GAME2_TEXT),Toolkit.getText(TextIDsVars.TID_GMG_GAME3_TEXT), Toolkit.getText(TextIDsVars.TID_GMG_MULTI_LINK_CONFIRMATION)};
			if (Statics.USE_LINK_IMAGES_IN_GMG && smImageGMG == null)
			{
				Image[] tmpImageGMG =
				   {
						Toolkit.getImage(ResourceIDsVars.RID_GFX_GMG_GAME1),
						Toolkit.getImage(ResourceIDsVars.RID_GFX_GMG_GAME2),
						Toolkit.getImage(ResourceIDsVars.RID_GFX_GMG_GAME3),
						null
				   };
				smImageGMG = tmpImageGMG;
			}
		    GetMoreGamesMultiLink.initMenus(gmgTitles,null,gmgTexts,smImageGMG);
		}
	}

	/// <summary>
	/// Restores the starting values for the fields that saveGame writes, plus flags such as
	/// tutorial progress and sm_difficulty, which it sets to -1.
	/// </summary>
	public static void resetGame()
    {
		GameEngine.resetStatistics();
		sm_playTime = 0;
		sm_highestTowerLevel = 0;
		sm_firstTime = true;
		sm_difficulty = -1;
		sm_difficultyUltimate = 1;
		if (Statics.INCLUDE_ULTIMATE_MODE)
		{
			sm_currentTowerSegment = 0;
			sm_currentMilestone = 0;
			sm_currentBrickPile = 0;
			sm_brickPileImageIndex = 0;
			sm_revolutionTowerBaseHeight = 0;
			sm_revolutionTowerBaseHeightStoreInUltimate = 0;
			sm_infiniteTowerBase = 0;
		}

		if (USE_TUTORIAL)
		{
			sm_useTutorial = false;
			for (int i=0;i<TUTORIAL_COUNT;i++)
			{
				smTutorialSeen[i] = false;
			}
		}

		sm_currentLevel = 0;
		sm_numOfContinues = 0;
		sm_classicModeScore = 0;
		
		// Classic and ultimate modes both start with 5 lives.
		sm_classicModeLives=5;
		if (Statics.INCLUDE_ULTIMATE_MODE)
		{
			sm_ultimateModeScore = 0;
			
			sm_ultimateModeLives = 5;
			sm_firstTimeRevolution = true;
		}
		
		sm_classicHighScore = 0;
		sm_lastFailedLevel = 0;
		if (USE_ACHIEVEMENTS)
		{
			for (int i=0;i<smAchievements.Length;i++)
			{
				smAchievementState[i] = 0;
			}
			for (int i=0;i<NUMBER_OF_UNLOCKABLES;i++)
			{
				sm_unlocked[i] = false;
			}
		}
		smChipCounter = 0;
	}
	
	/// <summary>
	/// While cheats are enabled nothing is stored at all, neither the game record nor the settings.
	/// </summary>
	public static void saveGame()
	{
		if (sm_cheatEnabled)
		{
			return;
		}
		// The write order below is the record layout: a reader must take the fields back in the
		// same order and under the same INCLUDE_ULTIMATE_MODE and USE_ACHIEVEMENTS values, or
		// every later field shifts.
		ByteArrayOutputStream baos = new ByteArrayOutputStream();
		DataOutputStream dos = new DataOutputStream(baos);
		try
		{
			dos.writeInt(GameEngine.sm_powerUpsAcquired);
			dos.writeInt(GameEngine.sm_basicBricksDestroyed);
			dos.writeInt(GameEngine.sm_rockBricksDestroyed);
			dos.writeInt(GameEngine.sm_metalBricksDestroyed);
			dos.writeInt(GameEngine.sm_unbreakableBricksDestroyed);
			dos.writeInt(GameEngine.sm_paddlesLost);
			dos.writeInt(GameEngine.sm_bossesDestroyed);
			dos.writeInt(GameEngine.sm_timesNuked);
			dos.writeInt(GameEngine.sm_extraPaddles);
			
			if (Statics.INCLUDE_ULTIMATE_MODE)
			{
				dos.writeInt(GameEngine.sm_bonusLevelsPlayed);
				dos.writeInt(GameEngine.sm_bonusLevelsCompleted);
				dos.writeInt(GameEngine.sm_bossLevelsPlayed);

				dos.writeInt(sm_currentMilestone);
				dos.writeInt(sm_currentBrickPile);
				dos.writeInt(sm_brickPileImageIndex);

				dos.writeInt(sm_currentTowerSegment);
				dos.writeInt(sm_lastFailedLevel);
			}
			
			dos.writeInt(GameEngine.sm_classicModeLevelsPlayed);
			dos.writeInt(GameEngine.sm_classicModeTimesPlayed);
			
			dos.writeInt(sm_playTime);
			dos.writeInt(sm_classicHighScore);
			// Flags are written as one byte each, 1 for true and 0 for false, while counters take
			// four bytes.
			dos.writeByte((sm_firstTime?1:0));
			dos.writeInt(sm_difficultyUltimate);
			dos.writeInt(sm_currentLevel);
			dos.writeInt(sm_numOfContinues);
			dos.writeInt(sm_classicModeScore);
			dos.writeInt(sm_classicModeLives);
			if (Statics.INCLUDE_ULTIMATE_MODE)
			{
				dos.writeInt(sm_ultimateModeScore);
				dos.writeInt(sm_ultimateModeLives);
				dos.writeByte((sm_firstTimeRevolution ?1:0));
				dos.writeInt(sm_revolutionTowerBaseHeight);
				dos.writeInt(sm_highestTowerLevel);
			}
			
			if (USE_ACHIEVEMENTS)
			{
				for (int i=0;i<smAchievements.Length;i++)
				{
					// One byte per achievement, so the count of entries follows
					// smAchievements.Length at save time.
					dos.writeByte(smAchievementState[i]);
				}
				for (int i=0;i<NUMBER_OF_UNLOCKABLES;i++)
				{
					dos.writeByte((sm_unlocked[i] ?1:0));
				}
			}
		}
		catch (IOException e)
		{
			if (Debugger.DEBUG)
			{
				e.printStackTrace();
			}
		}
		// This runs after the try block whether or not an IOException was caught, storing whatever
		// bytes the stream holds at that point.
		Toolkit.writeRecord(RS_NAME_GAME,baos.toByteArray());


		// bAvoidSaveSettings skips the settings save for one call only and is then cleared, so the
		// next save stores settings again.
		if (!bAvoidSaveSettings)
		{
			saveSettings();
		}
		else
		{
			bAvoidSaveSettings = false;
		}
		
	}
	// Read by GameEngine: the first ball of smBalls, and the launch angle band 64~76 (ANGLE_90 + 0..12).
	public const int BALL_1 = 0;
	public const int ANGLE_RANDOM_RANGE = 13;
	public const int ANGLE_RANDOM_DIVIDER = 1;
}
