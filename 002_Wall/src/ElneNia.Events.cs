/*
 * Routes device key, pointer and application lifecycle events into the game according to
 * ElneNia.smGameState, and builds the screens shown after a game ends. A key event first passes
 * optional soft-key and exit handling. It then goes to an open text box when sm_showTextBox is
 * set, and otherwise to the engine, the current menu or a subsystem chosen by the state. Every
 * path except the early returns ends by feeding pressed keys into the cheat buffer. Pointer events
 * are routed the same way, and on some menus they are replayed as key presses through
 * keyEventOccurred. The handlers share static state such as smKeys, smVars, smCurrentMenu,
 * keyIsPressed and sm_menuPauseTimer.
 */
using System;
using javax.microedition.lcdui;

using Math = System.Math;

public partial class ElneNia : WelbeTixMIDlet
{
	
	/// <summary>
	/// Dispatches one key event. The event type and key code are compared both with Canvas
	/// constants and with bare numbers such as 3, which are used as they stand. Three paths return
	/// early and skip everything below them, including the cheat buffer: the exit key, an event
	/// dropped by the one-press gate while a text box is open, and an action press in play that
	/// only clears the menu pause timer.
	/// </summary>
	public override void  keyEventOccurred(int aKeyCode, int aEventType)
	{
		// When soft-key labels are not drawn with the graphical font, the soft keys are removed on
		// particular event and key pairs in menus 1 and 0. Menu 0 also requests a repaint.
		if (!Statics.USE_GRAPHICAL_FONT_FOR_SOFTKEYS)
		{
			if (ElneNia.smCurrentMenu == 1)
			{
				if (aEventType == 3 && (aKeyCode == 2 || aKeyCode == 7))
				{
					Toolkit.removeAllSoftKeys();
				}
			}
			else if (ElneNia.smCurrentMenu == 0)
			{
				if (aEventType == 3 && aKeyCode == 0)
				{
					Toolkit.removeAllSoftKeys();
					Toolkit.doRepaint();
				}
			}
		}
		
		// Key 5 in menu 0, menu 1 or the splash menu only raises the MIDlet's exit flag and
		// returns, so none of the handling below runs for that press.
		if (Statics.USE_RSK_AS_EXIT)
		{
			if (aKeyCode == 5)
			{
				if (ElneNia.smCurrentMenu == 0 || ElneNia.smCurrentMenu == 1 || ElneNia.smCurrentMenu == ElneNia.MENU_SPLASH)
				{
					(WelbeTixMIDlet.getInstance()).m_exitApplication = true;
					return;
				}
			}
		}
		
		if (ElneNia.sm_showTextBox)
		{
			// The box is dismissed either by event type 3 with key 1 or by a press whose game
			// action is the action key. Any other event is handed to the text box itself.
			if ((aEventType == 3 && aKeyCode == 1) || (aEventType == Canvas.KEY_PRESSED && Toolkit.getToolkitGameAction(aKeyCode) == Toolkit.KEY_ACTION))
			{
				ElneNia.sm_showTextBox = false;
				Toolkit.removeAllSoftKeys();
				// Closing the box removes every soft key, so the ones the state needs are put back
				// here. While playing, pause is restored, plus skip during a minigame intro in any
				// mode but classic. In the menu state, the current menu is made visible again.
				if (ElneNia.smGameState == ElneNia.GS_PLAY)
				{
					Toolkit.setSoftKey(Toolkit.SK_ID_PAUSE, 0);
					if (GameEngine.smMinigameIntro && ElneNia.sm_currentGameMode != ElneNia.GAME_MODE_CLASSIC)
					{
						Toolkit.setSoftKey(Toolkit.SK_ID_SKIP, 0);
					}
				}
				else if (ElneNia.smGameState == ElneNia.GS_MENU)
				{
					ElneNia.smMenu[ElneNia.smCurrentMenu].setVisible();
				}
				// While sm_menuPauseTimer is above zero, the next action press during play only
				// clears the timer (see the GS_PLAY case). The game timer is reset after the box
				// closes.
				setPause(3000);
				resetGameTimer();
			}
			else
			{
				// With ONE_KEYEVENT_EACH_LOGICUPDATE, once a press has been accepted every later
				// event, releases included, is dropped until keyIsPressed is cleared again. The
				// text box therefore sees at most one press each time the flag is cleared.
				if (Statics.ONE_KEYEVENT_EACH_LOGICUPDATE)
				{
					if (keyIsPressed)
					{
						return;
					}
					if (aEventType == Canvas.KEY_PRESSED)
					{
						keyIsPressed = true;
					}
				}
				ElneNia.sm_textBox.keyEventOccurred(aKeyCode, aEventType);
			}
		}
		else
		{
			// No textbox
			switch (ElneNia.smGameState)
			{
			// In play, smKeys is a bit set of held directions and action: a press sets the mask
			// for its game action and a release clears it. Each change is also reported to
			// GameEngine with the game action rather than the raw key code. Example: holding left
			// and then pressing up leaves both KEY_LEFT_MASK and KEY_UP_MASK set until each key is
			// released.
			case ElneNia.GS_PLAY: 
				if (aEventType == Canvas.KEY_PRESSED)
				{
					// With this flag set, every new press first releases the key stored in
					// prevKeycode: its bit is cleared and a KEY_RELEASED is sent to the engine. A
					// key from the previous event therefore does not stay held when no release
					// arrived for it.
					if (Statics.HTC_KEY_RELEASE_ISSUE)
					{
						int toolkitGameAction = Toolkit.getToolkitGameAction(prevKeycode);
						switch (toolkitGameAction)
						{
						case Toolkit.KEY_LEFT: 
							ElneNia.smKeys &= ~ElneNia.KEY_LEFT_MASK;
							break;
						
						case Toolkit.KEY_RIGHT: 
							ElneNia.smKeys &= ~ElneNia.KEY_RIGHT_MASK;
							break;
						
						case Toolkit.KEY_UP: 
							ElneNia.smKeys &= ~ElneNia.KEY_UP_MASK;
							break;
						
						case Toolkit.KEY_DOWN: 
							ElneNia.smKeys &= ~ElneNia.KEY_DOWN_MASK;
							break;
						
						case Toolkit.KEY_ACTION: 
							ElneNia.smKeys &= ~ElneNia.KEY_ACTION_MASK;
							break;
						}
						GameEngine.keyEventOccurred(Canvas.KEY_RELEASED, toolkitGameAction);
					}
					int toolkitGameAction2 = Toolkit.getToolkitGameAction(aKeyCode);
					switch (toolkitGameAction2)
					{
					case Toolkit.KEY_LEFT: 
						ElneNia.smKeys |= ElneNia.KEY_LEFT_MASK;
						break;
					
					case Toolkit.KEY_RIGHT: 
						ElneNia.smKeys |= ElneNia.KEY_RIGHT_MASK;
						break;
					
					case Toolkit.KEY_UP: 
						ElneNia.smKeys |= ElneNia.KEY_UP_MASK;
						break;
					
					case Toolkit.KEY_DOWN: 
						ElneNia.smKeys |= ElneNia.KEY_DOWN_MASK;
						break;
					
					// An action press while sm_menuPauseTimer is above zero only zeroes the timer
					// and returns. The engine gets no press, the pause and skip checks below do
					// not run, and prevKeycode keeps its old value.
					case Toolkit.KEY_ACTION: 
						if (ElneNia.sm_menuPauseTimer > 0)
						{
							ElneNia.sm_menuPauseTimer = 0;
							return ;
						}
						ElneNia.smKeys |= ElneNia.KEY_ACTION_MASK;
						break;
					}
					GameEngine.keyEventOccurred(aEventType, toolkitGameAction2);
				}
				
				if (aEventType == Canvas.KEY_RELEASED)
				{
					int toolkitGameAction3 = Toolkit.getToolkitGameAction(aKeyCode);
					switch (toolkitGameAction3)
					{
					case Toolkit.KEY_LEFT: 
						ElneNia.smKeys &= ~ElneNia.KEY_LEFT_MASK;
						break;
					
					case Toolkit.KEY_RIGHT: 
						ElneNia.smKeys &= ~ElneNia.KEY_RIGHT_MASK;
						break;
					
					case Toolkit.KEY_UP: 
						ElneNia.smKeys &= ~ElneNia.KEY_UP_MASK;
						break;
					
					case Toolkit.KEY_DOWN: 
						ElneNia.smKeys &= ~ElneNia.KEY_DOWN_MASK;
						break;
					
					case Toolkit.KEY_ACTION: 
						ElneNia.smKeys &= ~ElneNia.KEY_ACTION_MASK;
						break;
					}
					GameEngine.keyEventOccurred(aEventType, toolkitGameAction3);
				}
				
				// Pause and skip are checked on event type 3 as well as on presses. The pause soft
				// key opens menu 4, optionally stopping music first. An action press that gets
				// here has already been sent to the engine above, and it also marks a running
				// minigame intro as skipped.
				if (aEventType == 3 || aEventType == Canvas.KEY_PRESSED)
				{
					if (aKeyCode == Toolkit.SK_ID_PAUSE)
					{
						if (Statics.BUG_FIX_STOP_SOUND_ON_PAUSE)
							Toolkit.stopMusic();
						ElneNia.changeGameStateMenu(4);
					}
					else if (aKeyCode == Toolkit.SK_ID_SKIP || (aEventType == Canvas.KEY_PRESSED && Toolkit.getToolkitGameAction(aKeyCode) == Toolkit.KEY_ACTION))
					{
						if (GameEngine.smMinigameIntro)
						{
							GameEngine.smMinigameIntroSkip = true;
						}
					}
				}
				
				// prevKeycode is updated on every event in play, releases included. After a
				// release it therefore holds the released key, and the next press sends the engine
				// a second release for that key.
				if (Statics.HTC_KEY_RELEASE_ISSUE)
				{
					prevKeycode = aKeyCode;
				}
				break;
			
			case ElneNia.GS_MENU: 
				// This is the same one-press gate as for the text box. While keyIsPressed is set,
				// the event leaves the menu case entirely, so none of the menu-specific handling
				// below runs either.
				if (Statics.ONE_KEYEVENT_EACH_LOGICUPDATE)
				{
					if (keyIsPressed)
					{
						break;
					}
					if (aEventType == Canvas.KEY_PRESSED)
					{
						keyIsPressed = true;
					}
				}
				
				// smVars[0] is cleared when the app is paused and set back to 1 by the first
				// accepted menu key event. The resume handler can also set it for some menus.
				if (ElneNia.smVars[0] == 0)
				{
					ElneNia.smVars[0] = 1;
				}
				ElneNia.smMenu[ElneNia.smCurrentMenu].keyEventOccurred(aKeyCode, aEventType);
				
				// Milestone pages wrap within 0 to Length - 2 of MILESTONE_NAME_TIDS. Example with
				// Length 5: left from 0 gives 3, and right from 3 gives 0. The title and size are
				// set again after every press, including presses that are neither left nor right.
				if (USE_FULL_PLAYER_PROFILE && ElneNia.smCurrentMenu == ElneNia.MENU_MILESTONE && aEventType == Canvas.KEY_PRESSED)
				{
					int toolkitGameAction4 = Toolkit.getToolkitGameAction(aKeyCode);
					switch (toolkitGameAction4)
					{
					case Toolkit.KEY_LEFT: 
						ElneNia.sm_milestoneScreenIndex--;
						break;
					
					case Toolkit.KEY_RIGHT: 
						ElneNia.sm_milestoneScreenIndex++;
						break;
					}
					
					if (ElneNia.sm_milestoneScreenIndex < 0)
					{
						ElneNia.sm_milestoneScreenIndex = ElneNia.MILESTONE_NAME_TIDS.Length - 2;
					}
					if (ElneNia.sm_milestoneScreenIndex >= ElneNia.MILESTONE_NAME_TIDS.Length - 1)
					{
						ElneNia.sm_milestoneScreenIndex = 0;
					}
					
					ElneNia.smMenu[ElneNia.MENU_MILESTONE].setTitleBar(Toolkit.getText(ElneNia.MILESTONE_NAME_TIDS[ElneNia.sm_milestoneScreenIndex]), null, IMenuVars.ALIGNMENT_HCENTER);
					ElneNia.smMenu[ElneNia.MENU_MILESTONE].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
				}
				
				// Achievement pages wrap over all of smAchievements: left from 0 goes to Length -
				// 1, and right from the last page returns to 0. changeGameStateMenu is then called
				// with the achievements menu to show the new page. Other keys leave the page as it
				// is.
				if (USE_ACHIEVEMENTS && ElneNia.smCurrentMenu == ElneNia.MENU_ACHIEVEMENTS && aEventType == Canvas.KEY_PRESSED)
				{
					int gameAction = Toolkit.getToolkitGameAction(aKeyCode);
					
					switch (gameAction)
					{
					case Toolkit.KEY_LEFT: 
					case Toolkit.KEY_RIGHT: 
						if (gameAction == Toolkit.KEY_LEFT)
						{
							smAchievementMenuPage -= 1;
							if (smAchievementMenuPage < 0)
								smAchievementMenuPage = smAchievements.Length - 1;
						}
						if (gameAction == Toolkit.KEY_RIGHT)
						{
							smAchievementMenuPage += 1;
							if (smAchievementMenuPage >= smAchievements.Length)
								smAchievementMenuPage = 0;
						}
						ElneNia.changeGameStateMenu(ElneNia.MENU_ACHIEVEMENTS);
						break;
					}
				}
				
				// This makes the achievements menu work with the keys after a game
				if (USE_ACHIEVEMENTS && ElneNia.smCurrentMenu == ElneNia.MENU_AFTER_SEGMENT_ACHIEVEMENTS)
				{
					ElneNia.smMenu[ElneNia.MENU_ACHIEVEMENTS].keyEventOccurred(aKeyCode, aEventType);
				}
				
				// Left and right step sm_powerupMenuIndex with wrap-around over POWERUP_MENU_TIDS.
				// The do-while keeps stepping in the same direction past entries whose text is
				// null or whose POWERUP_AVAILABLE flag is false. Example: with four entries, index
				// 3 and entry 0 unavailable, right goes 3, 0, 1 and stops at 1. Any other key runs
				// the body once without moving the index, and only left and right rebuild the
				// menu.
				if (ElneNia.smCurrentMenu == ElneNia.MENU_POWERUPS && aEventType == Canvas.KEY_PRESSED)
				{
					int toolkitGameAction4 = Toolkit.getToolkitGameAction(aKeyCode);
					
					// Avoid empty powerup names. This can happen if a powerup is specified in the level files,
					// but the corresponding text id isn't found in the translations
					java.lang.String powerUpMenuText = null;
					do
					{
						switch (toolkitGameAction4)
						{
						case Toolkit.KEY_LEFT: 
							ElneNia.sm_powerupMenuIndex--;
							break;
						
						case Toolkit.KEY_RIGHT: 
							ElneNia.sm_powerupMenuIndex++;
							break;
						}
						if (ElneNia.sm_powerupMenuIndex < 0)
						{
							ElneNia.sm_powerupMenuIndex = ElneNia.POWERUP_MENU_TIDS.Length - 1;
						}
						if (ElneNia.sm_powerupMenuIndex > ElneNia.POWERUP_MENU_TIDS.Length - 1)
						{
							ElneNia.sm_powerupMenuIndex = 0;
						}
						
						powerUpMenuText = Toolkit.getText(ElneNia.POWERUP_MENU_TIDS[ElneNia.sm_powerupMenuIndex]);
					}
					while (powerUpMenuText == null || !GameEngine.POWERUP_AVAILABLE[ElneNia.sm_powerupMenuIndex]);
					
					if (toolkitGameAction4 == Toolkit.KEY_LEFT || toolkitGameAction4 == Toolkit.KEY_RIGHT)
					{
						ElneNia.updatePowerUpsMenu();
					}
				}
				
				// In a multi-language build, menu 0's select soft key is relabelled after every
				// event. The label is column 1 of the language description row for the selected
				// item, so it follows the highlighted language.
				if (TextIDsVars.MULTI_LANGUAGE_BUILD && ElneNia.smCurrentMenu == 0)
				{
					int selectedItem = ElneNia.smMenu[ElneNia.smCurrentMenu].getSelectedItem();
					
					if (!Statics.REMOVE_SELECT_SOFTKEY)
					{
						Toolkit.setSoftKeyLabel(Toolkit.SK_ID_SELECT, Toolkit.getLanguageDescriptions()[selectedItem][1]);
					}
				}
				break;
			
			// On splash screens any press replaces smKeys with just the action mask. updateSplash
			// runs for every event type, not only for presses.
			case ElneNia.GS_WELBETIX_SPLASH: 
			case ElneNia.GS_GAME_SPLASH: 
			case ElneNia.GS_OPERATOR_SPLASH: 
				if (aEventType == Canvas.KEY_PRESSED)
				{
					ElneNia.smKeys = ElneNia.KEY_ACTION_MASK;
				}
				updateSplash(ElneNia.smGameState);
				break;
			
			// The intro reacts only to event type 3 or an action press, and it does so by setting
			// the lowest bit of smKeys.
			case ElneNia.GS_INTRO: 
				if (Statics.USE_INTRO)
				{
					if (aEventType == 3 || (aEventType == Canvas.KEY_PRESSED && Toolkit.getToolkitGameAction(aKeyCode) == Toolkit.KEY_ACTION))
					{
						ElneNia.smKeys |= 1;
					}
				}
				break;
			
			// The high-score, more-games, tell-a-friend and license-manager states forward the
			// event when their feature flag is on. The more-games and tell-a-friend cases also
			// need their toolkit property to be non-null. The more-games case uses the same
			// one-press gate as the menus.
			case ElneNia.GS_ML: 
				if (Statics.USE_HIGHSCORES)
				{
					if (Statics.USE_HIGH_SCORE_MANAGER)
					{
						ElneNia.smHighScoreManager.keyEventOccurred(aKeyCode, aEventType);
					}
				}
				break;
			
			case ElneNia.GS_GMG: 
				if (Statics.USE_GMG_MULTI_LINK_FLOW)
				{
					if (Toolkit.getToolkitProperty(Toolkit.PROPERTY_ID_GET_MORE_GAMES_URL) != null)
					{
						if (Statics.ONE_KEYEVENT_EACH_LOGICUPDATE)
						{
							if (keyIsPressed)
							{
								break;
							}
							if (aEventType == Canvas.KEY_PRESSED)
							{
								keyIsPressed = true;
							}
						}
						GetMoreGamesMultiLink.keyEventOccurred(aKeyCode, aEventType);
					}
				}
				break;
			
			case ElneNia.GS_TAF: 
				if (Statics.USE_TELL_A_FRIEND)
				{
					if (Toolkit.getToolkitProperty(Toolkit.PROPERTY_ID_USE_TELL_A_FRIEND) != null)
					{
						TellAFriend.keyEventOccurred(aKeyCode, aEventType);
					}
				}
				break;
			
			case ElneNia.GS_LICENSE_MANAGER: 
				if (Statics.USE_LICENSE_MANAGER)
				{
					smLicenseManager.keyEventOccurred(aKeyCode, aEventType);
				}
				break;
			}
		}
		
		// cheat-code is accessed with simple amount of 0..9 keypresses in a specific sequence
		if (Statics.USE_CHEAT_CODE)
		{
			// The cheat buffer keeps the low four bits of each pressed key code and shifts the
			// older digits toward the high bits. For presses whose key codes end in hex 1, 2 and
			// 3, the buffer ends in 0x123. Releases and the early-return paths above do not touch
			// it.
			if (aEventType == Canvas.KEY_PRESSED)
			{
				sm_cheatCodeBuffer = sm_cheatCodeBuffer << 4;
				sm_cheatCodeBuffer = sm_cheatCodeBuffer | (aKeyCode & 0x0000000F);
			}
		}
		
		// Once the cheat is enabled, key 0 runs the same handling as an application pause event.
		if (Statics.USE_CHEAT_CODE && sm_cheatEnabled && aKeyCode == Statics.KEYCODE_KEY_0)
		{
			this.appEventOccurred(WelbeTixMIDlet.APP_EVENT_PAUSE);
		}
	}
	
	/// <summary>
	/// Enables the cheat when the buffer equals CHEAT_CODE exactly. The buffer is cleared and a
	/// text box announces the change. Later matches do nothing, because sm_cheatEnabled is never
	/// cleared here.
	/// </summary>
	private static void  checkCheatCode()
	{
		if (Statics.USE_CHEAT_CODE && sm_cheatCodeBuffer == CHEAT_CODE && !sm_cheatEnabled)
		{
			sm_cheatCodeBuffer = 0;
			sm_cheatEnabled = true;
			setTextBox(Toolkit.getText(TextIDsVars.TID_CHEAT_ENABLED));
		}
	}
	
	/// <summary>
	/// Pointer events only act when USE_TOUCH_SCREEN is set. An open text box does not stop the
	/// event from also reaching the handler for the current game state below.
	/// </summary>
	public override void  pointerEventOccurred(int aX, int aY, int aEventType)
	{
		if (Statics.USE_TOUCH_SCREEN)
		{
			if (sm_showTextBox)
			{
				// Taps inside the text box become key codes for its two halves: upper half
				// KEY_NUM2, lower half KEY_NUM8, anywhere else 0. Example: a box at Y 100 with
				// height 60 has a half of 30, so y 120 gives NUM2 and y 145 gives NUM8. y 130
				// passes the first test and gives NUM2.
				int aKey = 0;
				if (aX <= ElneNia.sm_textBoxX + ElneNia.sm_textBox.getWidth() && aX >= ElneNia.sm_textBoxX)
				{
					if (aY <= ElneNia.sm_textBoxY + (ElneNia.sm_textBox.getHeight() >> 1) && aY >= ElneNia.sm_textBoxY)
					{
						aKey = Canvas.KEY_NUM2;
					}
					else if (aY <= ElneNia.sm_textBoxY + ElneNia.sm_textBox.getHeight() && aY >= ElneNia.sm_textBoxY + (ElneNia.sm_textBox.getHeight() >> 1))
					{
						aKey = Canvas.KEY_NUM8;
					}
				}
				// The previously pressed half is released when the pointer is released, or on
				// event type 2 when the pointer now lies over a different half or outside the box.
				// sm_lastTextBoxEvent only changes while the pointer is over the box, so it still
				// names the last half after the pointer leaves.
				if (aEventType == Canvas.KEY_RELEASED || (aEventType == 2 && ElneNia.sm_lastTextBoxEvent != aKey))
				{
					if (ElneNia.sm_lastTextBoxEvent == Canvas.KEY_NUM2 || ElneNia.sm_lastTextBoxEvent == Canvas.KEY_NUM8)
					{
						ElneNia.sm_textBox.keyEventOccurred(ElneNia.sm_lastTextBoxEvent, Canvas.KEY_RELEASED);
					}
				}
				if (aEventType == Canvas.KEY_PRESSED)
				{
					if (aKey == Canvas.KEY_NUM2 || aKey == Canvas.KEY_NUM8)
					{
						ElneNia.sm_textBox.keyEventOccurred(aKey, Canvas.KEY_PRESSED);
					}
				}
				if (aKey == Canvas.KEY_NUM2 || aKey == Canvas.KEY_NUM8)
				{
					ElneNia.sm_lastTextBoxEvent = aKey;
				}
			}
			
			switch (ElneNia.smGameState)
			{
			case ElneNia.GS_PLAY: 
				if (Statics.USE_GAME_TOUCH_SCREEN_IMPLEMENTATION)
				{
					GameEngine.pointerEventOccurred(aX, aY, aEventType);
				}
				break;
			
			case ElneNia.GS_ML: 
				if (Statics.USE_HIGHSCORES)
				{
					if (Statics.USE_HIGH_SCORE_MANAGER)
					{
						ElneNia.smHighScoreManager.pointerEventOccurred(aX, aY, aEventType);
					}
				}
				break;
			
			case ElneNia.GS_GMG: 
				if (Statics.USE_GMG_MULTI_LINK_FLOW)
				{
					if (Toolkit.getToolkitProperty(Toolkit.PROPERTY_ID_GET_MORE_GAMES_URL) != null)
					{
						GetMoreGamesMultiLink.pointerEventOccurred(aX, aY, aEventType);
					}
				}
				break;
			
			case ElneNia.GS_TAF: 
				if (Statics.USE_TELL_A_FRIEND)
				{
					if (Toolkit.getToolkitProperty(Toolkit.PROPERTY_ID_USE_TELL_A_FRIEND) != null)
					{
						TellAFriend.pointerEventOccurred(aX, aY, aEventType);
					}
				}
				break;
			
			case ElneNia.GS_LICENSE_MANAGER: 
				if (Statics.USE_LICENSE_MANAGER)
				{
					smLicenseManager.pointerEventOccurred(aX, aY, aEventType);
				}
				break;
			
			case ElneNia.GS_MENU: 
				// On the milestone, achievements and powerups menus, a press at the left or right
				// screen edge, within the width of the small arrow image, is replayed as a press
				// and release of KEY_NUM4 or KEY_NUM6 through keyEventOccurred. It then runs
				// through the same paging code as a key press. The menu object still receives the
				// pointer event afterwards.
				if ((ElneNia.smCurrentMenu == ElneNia.MENU_MILESTONE) || (ElneNia.smCurrentMenu == ElneNia.MENU_ACHIEVEMENTS) || (ElneNia.smCurrentMenu == ElneNia.MENU_POWERUPS))
				{
					if (aEventType == Canvas.KEY_PRESSED)
					{
						if (aX >= 0 && aX <= ElneNia.smLeftArrowSmall.getWidth())
						{
							this.keyEventOccurred(Canvas.KEY_NUM4, Canvas.KEY_PRESSED);
							this.keyEventOccurred(Canvas.KEY_NUM4, Canvas.KEY_RELEASED);
						}
						else if (aX >= Toolkit.getScreenWidth() - ElneNia.smRightArrowSmall.getWidth() && aX <= Toolkit.getScreenWidth())
						{
							this.keyEventOccurred(Canvas.KEY_NUM6, Canvas.KEY_PRESSED);
							this.keyEventOccurred(Canvas.KEY_NUM6, Canvas.KEY_RELEASED);
						}
					}
				}
				ElneNia.smMenu[ElneNia.smCurrentMenu].pointerEventOccurred(aX, aY, aEventType);
				
				if (TextIDsVars.MULTI_LANGUAGE_BUILD && ElneNia.smCurrentMenu == 0)
				{
					int selectedItem = ElneNia.smMenu[ElneNia.smCurrentMenu].getSelectedItem();
					
					if (!Statics.REMOVE_SELECT_SOFTKEY)
					{
						Toolkit.setSoftKeyLabel(Toolkit.SK_ID_SELECT, Toolkit.getLanguageDescriptions()[selectedItem][1]);
					}
				}
				
				if (USE_ACHIEVEMENTS && ElneNia.smCurrentMenu == ElneNia.MENU_AFTER_SEGMENT_ACHIEVEMENTS)
				{
					smMenu[ElneNia.MENU_ACHIEVEMENTS].pointerEventOccurred(aX, aY, aEventType);
				}
				break;
			
			case ElneNia.GS_WELBETIX_SPLASH: 
			case ElneNia.GS_GAME_SPLASH: 
			case ElneNia.GS_OPERATOR_SPLASH: 
				if (aEventType == Canvas.KEY_PRESSED)
				{
					ElneNia.smKeys = ElneNia.KEY_ACTION_MASK;
				}
				updateSplash(ElneNia.smGameState);
				break;
			
			default: 
				return ;
			}
		}
	}
	
	/// <summary>
	/// Handles lifecycle events from the MIDlet. Start initialises Statics and begins loading,
	/// unless landscape is unsupported and the screen is at least as wide as it is tall. In that
	/// case only smLandscapeWarning is set, and loading waits for the next resume event.
	/// </summary>
	public override void  appEventOccurred(int aEvent)
	{
		if (aEvent == WelbeTixMIDlet.APP_EVENT_START)
		{
			Statics.init();
			
			DELTA_TIME_UPPER_LIMIT = Statics.DELTA_TIME_UPPER_LIMIT; 
			if (Statics.USE_CHANGING_SCREEN_SIZE)
			{
				if (Statics.LANDSCAPE_MODE_NOT_SUPPORTED && Toolkit.getScreenWidth() >= Toolkit.getScreenHeight())
				{
					ElneNia.smLandscapeWarning = true;
					return ;
				}
			}
			
			ElneNia.resetGameTimer();
			ElneNia.smLoadingScreen = 0;
			ElneNia.changeGameState(ElneNia.GS_LOADING);
			
			// M7_ENABLED records whether the "M7-URI" application property exists.
			// getHighscoreTables uses it to choose the table list.
			if (Statics.USE_SPRINT_HIGHSCORES)
				M7_ENABLED = (base.getAppProperty("M7-URI") != null);
		}
		else if (aEvent == WelbeTixMIDlet.APP_EVENT_PAUSE)
		{
			
			// Pause clears scrolling, smVars[0] and the engine's held keys, plus its pointer when
			// the game touch implementation is on. It also sets smPauseOnNextCycle.
			if (Statics.FORCE_STOP_MUSIC_ON_PAUSE)
			{
				Toolkit.stopMusic();
			}
			if (ElneNia.smGameState == ElneNia.GS_ML || ElneNia.smGameState == ElneNia.GS_GMG)
			{
				MenuObject.mScrollingEvent = 0;
			}
			ElneNia.smVars[0] = 0;
			if (ElneNia.smGameState == ElneNia.GS_MENU)
			{
				MenuObject.mScrollingEvent = 0;
			}
			if (ElneNia.sm_showTextBox)
			{
				MenuObject.mScrollingEvent = 0;
			}
			GameEngine.resetKeys();
			if (Statics.USE_TOUCH_SCREEN)
			{
				if (Statics.USE_GAME_TOUCH_SCREEN_IMPLEMENTATION)
				{
					GameEngine.resetPointer();
				}
			}
			ElneNia.smPauseOnNextCycle = true;
			// same as reloading
			if (Statics.RESTART_LOADING_ON_RESUME)
			{
				// smVars[1] is zeroed in the loading state on pause and again on resume when
				// RESTART_LOADING_ON_RESUME is set.
				if (ElneNia.smGameState == ElneNia.GS_LOADING)
				{
					ElneNia.smVars[1] = 0;
				}
			}
			if (Statics.USE_SOUND && Statics.RESUME_MUSIC_IN_MENU)
			{
				Toolkit.stopMusic();
				if (Statics.USE_SOUND_EFFECTS)
				{
					Toolkit.stopSoundEffect();
				}
			}
		}
		else if (aEvent == WelbeTixMIDlet.APP_EVENT_RESUME)
		{
			// A start that was held back by the landscape check is completed here with the same
			// steps as the start branch.
			if (Statics.USE_CHANGING_SCREEN_SIZE && ElneNia.smLandscapeWarning)
			{
				ElneNia.smLandscapeWarning = false;
				ElneNia.resetGameTimer();
				ElneNia.smLoadingScreen = 0;
				ElneNia.changeGameState(ElneNia.GS_LOADING);
				if (Statics.USE_SPRINT_HIGHSCORES) 
				    M7_ENABLED = (base.getAppProperty("M7-URI") != null);
			}

			if (Statics.USE_LICENSE_MANAGER && ElneNia.smLicenseManager != null)
			{
				ElneNia.smLicenseManager.setState(ILicenseManagerVars.APP_START);
			}
			ElneNia.resetGameTimer();
			if (Statics.RESTART_LOADING_ON_RESUME)
			{
				if (ElneNia.smGameState == ElneNia.GS_LOADING)
				{
					ElneNia.smVars[1] = 0;
				}
			}
			if (Statics.USE_SOUND && Statics.RESUME_MUSIC_IN_MENU)
			{
				// With RESUME_MUSIC_IN_MENU, smVars[0] is set to 1 on resume in the license
				// manager or in any menu other than 0, 1, 3, 4 and 5. In those menus it keeps the
				// value the pause left.
				if ((ElneNia.smGameState == ElneNia.GS_MENU && (ElneNia.smCurrentMenu != 4 && ElneNia.smCurrentMenu != 5 && ElneNia.smCurrentMenu != 1 && ElneNia.smCurrentMenu != 0 && ElneNia.smCurrentMenu != 3)) || ElneNia.smGameState == ElneNia.GS_LICENSE_MANAGER)
				{
					ElneNia.smVars[0] = 1;
				}
			}
			// if you are spoiled by the phone - play menu music
			if (Statics.FORCE_MAIN_MENU_MUSIC_AT_STARTUP && (Statics.USE_SOUND && (ElneNia.smGameState == ElneNia.GS_WELBETIX_SPLASH || ElneNia.smGameState == ElneNia.GS_GAME_SPLASH || ElneNia.smGameState == ElneNia.GS_ML || ElneNia.smGameState == ElneNia.GS_LICENSE_MANAGER || ElneNia.smGameState == ElneNia.GS_OPERATOR_SPLASH || ElneNia.smGameState == ElneNia.GS_INTRO)))
			{
				// resumeMusic is only set for the splash, intro, high-score and license-manager
				// states.
				resumeMusic = true;
			}
		}
		else
		{
			if (Statics.USE_CHANGING_SCREEN_SIZE)
			{
				// EVENT_WELBETIX_TO_GAME_RESUME is handled by the branch above, so only a soft
				// resume reaches this code.
				if (aEvent == WelbeTixMIDlet.APP_EVENT_SCREEN_SIZE_CHANGED || aEvent == WelbeTixMIDlet.APP_EVENT_RESUME)
				{
					ElneNia.smScreenSizeChanged = true;
					// Possibility to disable the menu reloading
					if (Statics.SCREEN_SIZE_CHANGES)
					{
						// Reload the menus
						ElneNia.initStartupMenus();
						// The switch and reupdateAfterGame run after initStartupMenus and
						// initMenus, so the titles, items and pages they set land on the newly
						// built menus.
						ElneNia.initMenus();

						// Update unlocks (Could have changed each time you entered game)
						ElneNia.updateUnlocks();

						switch (ElneNia.smCurrentMenu)
						{
						case ElneNia.MENU_STATISTICS:
							ElneNia.updateProfileMenus();
							break;
						
						// Need to set the continue menu
						case ElneNia.MENU_CLASSIC_MODE_CONTINUE: 
							ElneNia.createClassicModeContinueMenu();
							break;
						
						// You are entering a certain level mode
						case ElneNia.MENU_DIFFICULTY_SELECTION: 
							// Update the modes
							ElneNia.createDifficultySelectionMenu();
							
							// You can start infinite tower
							ElneNia.updateUnlocks();
							break;
						
						// Achievement updating
						case ElneNia.MENU_ACHIEVEMENTS: 
							if (USE_ACHIEVEMENTS)
							{
								ElneNia.updateAchievementMenu(smAchievementMenuPage);
							}
							break;
						
						// Just update
						case ElneNia.MENU_POWERUPS: 
							ElneNia.updatePowerUpsMenu();
							break;
						
						case ElneNia.MENU_AFTER_SEGMENT_BRICKPILE: 
							if (USE_FULL_PLAYER_PROFILE)
							{
								ElneNia.sm_milestoneText.setTitleBar(Toolkit.getText(ElneNia.MILESTONE_NAME_TIDS[ElneNia.sm_currentMilestone]), null, IMenuVars.ALIGNMENT_HCENTER);
								ElneNia.sm_milestoneText.setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
							}
							break;
						
						case ElneNia.MENU_AFTER_SEGMENT_ACHIEVEMENTS: 
							if (USE_ACHIEVEMENTS)
							{
								ElneNia.updateAchievementMenu(smAfterSegmentAchievementMenuPage);
							}
							break;
						
						case ElneNia.MENU_MILESTONE: 
							if (USE_FULL_PLAYER_PROFILE)
							{
								// The milestone page is recomputed from the brick pile, so a page
								// the player had flipped to is not kept across a size change.
								ElneNia.sm_milestoneScreenIndex = ElneNia.getMilestoneIndex(GameEngine.getBrickPile());
								smMenu[ElneNia.MENU_MILESTONE].setTitleBar(Toolkit.getText(ElneNia.MILESTONE_NAME_TIDS[ElneNia.sm_milestoneScreenIndex]), null, IMenuVars.ALIGNMENT_HCENTER);
								smMenu[ElneNia.MENU_MILESTONE].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
							}
							break;
						
						case ElneNia.MENU_AFTER_SEGMENT_UNLOCK: 
							ElneNia.recreateUnlockMenu();
							break;
						}
						
						ElneNia.reupdateAfterGame();

						// An open text box is initialised again and then hidden, so it is not
						// shown after the size change.
						if (ElneNia.sm_showTextBox)
						{
							ElneNia.initTextBox();
							ElneNia.sm_showTextBox = false;
						}
					}
				}
			}
			if (Statics.USE_LICENSE_MANAGER && aEvent == WelbeTixMIDlet.APP_EVENT_ACTIVATE_LICENSE_MANAGER)
			{
				ElneNia.changeGameState(ElneNia.GS_LICENSE_MANAGER);
				// smVars 6 and 7 hold the game state and menu to return to once the license manager
				// is left: the main menu.
				ElneNia.smVars[6] = ElneNia.GS_MENU;
				ElneNia.smVars[7] = ElneNia.MENU_MAIN;
			}
		}
	}
	
	/// <summary>
	/// Opens menu 4, the same menu the pause soft key opens, when playing. With PAUSE_ON_TEXTBOX,
	/// an open text box in play is closed first. Outside play nothing happens.
	/// </summary>
	private static void  setPaused()
	{
		if (ElneNia.smGameState == ElneNia.GS_PLAY && !ElneNia.sm_showTextBox)
		{
			ElneNia.changeGameStateMenu(4);
		}
		else if (Statics.PAUSE_ON_TEXTBOX)
		{
			if (ElneNia.smGameState == ElneNia.GS_PLAY && ElneNia.sm_showTextBox)
			{
				ElneNia.sm_showTextBox = false;
				ElneNia.changeGameStateMenu(4);
			}
		}
	}
	
	/// <summary>
	/// Returns one single-title row per high-score table. With M7_ENABLED and sprint high scores,
	/// the first-to-drop table is left out and every later title moves up one position. That gives
	/// 4 tables instead of 5 with ultimate mode, and 1 instead of 2 without it.
	/// </summary>
	public override java.lang.String[][] getHighscoreTables()
	{
		if (Statics.INCLUDE_ULTIMATE_MODE)
		{
			if (Statics.USE_SPRINT_HIGHSCORES && M7_ENABLED)
			{
				java.lang.String[][] highscoreTables = new java.lang.String[][]{new java.lang.String[]{Toolkit.getText(TextIDsVars.TID_CLASSIC_SINGLES)}, new java.lang.String[]{Toolkit.getText(TextIDsVars.TID_CLASSIC_TEAMS)}, new java.lang.String[]{Toolkit.getText(TextIDsVars.TID_TIME_ATTACK)}, new java.lang.String[]{Toolkit.getText(TextIDsVars.TID_INFINITE_TOWER)}};
				
				return highscoreTables;
			}
			
			java.lang.String[][] highscoreTables2 = new java.lang.String[][] { new java.lang.String[] { Toolkit.getText(TextIDsVars.TID_FIRST_TO_DROP) }, new java.lang.String[] { Toolkit.getText(TextIDsVars.TID_CLASSIC_SINGLES) }, new java.lang.String[] { Toolkit.getText(TextIDsVars.TID_CLASSIC_TEAMS) }, new java.lang.String[] { Toolkit.getText(TextIDsVars.TID_TIME_ATTACK) }, new java.lang.String[] { Toolkit.getText(TextIDsVars.TID_INFINITE_TOWER) }};
				
			return highscoreTables2;
		}
		else
		{
			if (Statics.USE_SPRINT_HIGHSCORES && M7_ENABLED)
			{
				java.lang.String[][] highscoreTables = new java.lang.String[][]{new java.lang.String[]{Toolkit.getText(TextIDsVars.TID_CLASSIC_SINGLES)}};
				
				return highscoreTables;
			}
			else
			{
				java.lang.String[][] highscoreTables = new java.lang.String[][]{new java.lang.String[]{Toolkit.getText(TextIDsVars.TID_FIRST_TO_DROP)}, new java.lang.String[]{Toolkit.getText(TextIDsVars.TID_CLASSIC_SINGLES)}};
				
				return highscoreTables;
			}
		}
	}
	
	/// <summary>
	/// Scores are shown as plain decimal numbers for every table and column.
	/// </summary>
	public override java.lang.String getFormattedScore(int aHighScoreTable, int aColumn, int aScore)
	{
		return "" + aScore;
	}
	
	/// <summary>
	/// Builds the after-game score and continue menus for the mode just played and records its
	/// results. High-score bricks are inserted only while the cheat is off.
	/// </summary>
	private static void  updateAfterGame()
	{
		Debugger.verbose("updateAfterGame()");
		Debugger.verbose("sm_highscoreAchieved = " + ElneNia.sm_highscoreAchieved);
		
		if (Statics.USE_HIGHSCORES)
		{
			if (Statics.USE_HIGH_SCORE_MANAGER)
			{
				if (!sm_cheatEnabled)
					ElneNia.insertBricks();
			}
		}
		
		if (ElneNia.sm_currentGameMode == ElneNia.GAME_MODE_ULTIMATE || ElneNia.sm_currentGameMode == ElneNia.GAME_MODE_CLASSIC)
		{
			if (ElneNia.sm_highscoreAchieved)
			{
				ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_SCORE].setTitleBar(Toolkit.getText(TextIDsVars.TID_HIGHSCORE_NOW_HIGHEST), null, IMenuVars.ALIGNMENT_HCENTER);
			}
			else
			{
				ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_SCORE].setTitleBar(Toolkit.getText(TextIDsVars.TID_HIGHSCORE_BEATEN_BY_X), null, IMenuVars.ALIGNMENT_HCENTER);
			}
			// For ultimate and classic, item 0 of the score menu is blanked, and only the title
			// shows whether a high score was reached.
			ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_SCORE].setItem(0, 1, "", null, - 1);
		}
		else if (Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_currentGameMode == ElneNia.GAME_MODE_TIME_ATTACK)
		{
			ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_SCORE].setTitleBar(Toolkit.getText(TextIDsVars.TID_TIMEATTACK_COMPLETE), null, IMenuVars.ALIGNMENT_HCENTER);
			// The timer is divided by 1000 with integer division, so 65432 is shown and stored as
			// 65.
			ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_SCORE].setItem(0, 1, Toolkit.replaceParameters(Toolkit.getText(TextIDsVars.TID_TIMEATTACK_TIME), new java.lang.String[]{"" + (ElneNia.sm_timeAttackTimer / 1000)}), null, - 1);
			if (Statics.USE_HIGHSCORES)
			{
				if (Statics.USE_HIGH_SCORE_MANAGER)
				{
					ElneNia.smHighScoreManager.insertScore(Statics.HIGHSCORE_TABLE_TIMEATTACK, new int[]{sm_timeAttackTimer / 1000}, null);
				}
			}
		}
		else if (Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_currentGameMode == ElneNia.GAME_MODE_INFINITE)
		{
			ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_SCORE].setTitleBar(Toolkit.getText(TextIDsVars.TID_INFINITETOWER_COMPLETE), null, IMenuVars.ALIGNMENT_HCENTER);
			// Rounds are sm_infiniteTowerBase + GameEngine.smSOI + 1; for example, a base of 10
			// and smSOI 2 give 13. The same value goes to the high-score table.
			ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_SCORE].setItem(0, 1, Toolkit.replaceParameters(Toolkit.getText(TextIDsVars.TID_INFINITETOWER_ROUNDSCOMPLETED), new java.lang.String[]{"" + (ElneNia.sm_infiniteTowerBase + GameEngine.smSOI + 1)}), null, - 1);
			if (Statics.USE_HIGHSCORES)
			{
				if (Statics.USE_HIGH_SCORE_MANAGER)
				{
					ElneNia.smHighScoreManager.insertScore(Statics.HIGHSCORE_TABLE_INFINITETOWER, new int[]{ElneNia.sm_infiniteTowerBase + GameEngine.smSOI + 1}, null);
				}
			}
		}
		ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_SCORE].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());

		// Infinite and time attack get a single back item with the yes soft key and soft key 7.
		// Other modes get a continue item and a new-game or trial item instead.
		if (Statics.INCLUDE_ULTIMATE_MODE && (ElneNia.sm_currentGameMode == ElneNia.GAME_MODE_INFINITE || ElneNia.sm_currentGameMode == ElneNia.GAME_MODE_TIME_ATTACK))
		{
			ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_CONTINUE].setScreen(1, 2, IMenuVars.ALIGNMENT_HCENTER);
			ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_CONTINUE].setTitleBar((ElneNia.sm_currentGameMode == ElneNia.GAME_MODE_INFINITE) ? Toolkit.getText(TextIDsVars.TID_INFINITETOWER) : Toolkit.getText(TextIDsVars.TID_TIMEATTACK), null, IMenuVars.ALIGNMENT_HCENTER);
			ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_CONTINUE].setItem(0, 1, Toolkit.getText(TextIDsVars.TID_TIMEATTACK_BACK), null, - 1);
			ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_CONTINUE].setSoftkey(Toolkit.SK_ID_YES, 0);
			ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_CONTINUE].setSoftkey(7, 1);
		}
		else
		{
			ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_CONTINUE].setScreen(0, 2, IMenuVars.ALIGNMENT_LEFT);
			ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_CONTINUE].setTitleBar(Toolkit.getText(TextIDsVars.TID_CLASSICMODE_COMPLETE), null, IMenuVars.ALIGNMENT_HCENTER);
			if (ElneNia.sm_currentGameMode == ElneNia.GAME_MODE_CLASSIC)
			{
				// Classic mode spends one continue each time this runs, before the count is shown;
				// for example, 3 continues become 2 and the label reads 2.
				ElneNia.sm_numOfContinues--;
				ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_CONTINUE].setItemDvc(0, 0, Toolkit.replaceParameters(Toolkit.getText(TextIDsVars.TID_CLASSICMODE_CONTINUE), new java.lang.String[]{"" + ElneNia.sm_numOfContinues}), ElneNia.sm_menuIcons[ElneNia.ICON_INDEX_PLAY], ElneNia.EVENT_CONTINUE);
			}
			else
			{
				ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_CONTINUE].setItemDvc(0, 0, Toolkit.getText(TextIDsVars.TID_CUSTOM_GET_LICENCE), ElneNia.sm_menuIcons[ElneNia.ICON_INDEX_PLAY], ElneNia.EVENT_CONTINUE);
			}
			
			if (Statics.USE_FREE_TRIAL && ElneNia.sm_freeTrialMode)
			{
				ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_CONTINUE].setItemDvc(1, 0, Toolkit.getText(TextIDsVars.TID_CLASSICMODE_CONTINUE_TRIAL), ElneNia.sm_menuIcons[ElneNia.ICON_INDEX_PLAY], ElneNia.EVENT_QUIT_AND_SAVE);
			}
			else
			{
				ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_CONTINUE].setItemDvc(1, 0, Toolkit.getText(TextIDsVars.TID_CLASSICMODE_NEW_GAME), ElneNia.sm_menuIcons[ElneNia.ICON_INDEX_PLAY], ElneNia.EVENT_QUIT_AND_SAVE);
			}
			if (!Statics.REMOVE_SELECT_SOFTKEY)
				ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_CONTINUE].setSoftkey(Toolkit.SK_ID_SELECT, 0);
		}
		ElneNia.smMenu[ElneNia.MENU_AFTER_SEGMENT_CONTINUE].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());

		// Ultimate mode carries score and lives forward only when sm_segmentCompleted is set.
		// Otherwise, and always in classic, they are reset to 0 and Statics.DEFAULT_LIVES.
		if (Statics.INCLUDE_ULTIMATE_MODE && ElneNia.sm_currentGameMode == ElneNia.GAME_MODE_ULTIMATE)
		{
			if (ElneNia.sm_segmentCompleted)
			{
				ElneNia.sm_ultimateModeScore = GameEngine.smPoints;
				ElneNia.sm_ultimateModeLives = GameEngine.smLives;
			}
			else
			{
				ElneNia.sm_ultimateModeScore = 0;
				ElneNia.sm_ultimateModeLives = Statics.DEFAULT_LIVES;
			}
		}
		else if (ElneNia.sm_currentGameMode == ElneNia.GAME_MODE_CLASSIC)
		{
			ElneNia.sm_classicModeScore = 0;
			ElneNia.sm_classicModeLives = Statics.DEFAULT_LIVES;
		}
	}
	
	/// <summary>
	/// Sets sm_menuPauseTimer. While it is above zero, the first action press during play only
	/// clears it.
	/// </summary>
	public static void  setPause(int pauseTime)
	{
		ElneNia.sm_menuPauseTimer = pauseTime;
	}
}
