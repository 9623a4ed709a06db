using System;
using java.lang;
using javax.microedition.lcdui;

/// <summary>
/// Free-trial license manager: counts launches in a record store, times demo play, and shows start,
/// demo-end and buy screens.
/// </summary>
public class FreeTrial : ILicenseManager, Runnable
{
	// Constants
	private const int	SCREEN_DEMO_START			= 0;
	private const int	SCREEN_DEMO_END				= 1;
	private const int	SCREEN_GET_THE_GAME			= 2;
	private const int	SCREEN_COUNT				= 3;

	// Toolkit properties
	private const int	PROPERTY_HTML_DOWNLOAD_URL	= 10;
	private const int	PROPERTY_FIRST_DEMO_TIME	= 11;
	private const int	PROPERTY_ALLOWED_PLAY_COUNT	= 12;

	// License manager states
	private const int	STATE_DISPLAY_MENU			= 4;
	private const int	STATE_GET_LICENSE			= 2;

	// License manager results
	private const int	RESULT_NO_ACTION			= 0;
	/// <summary>
	/// RESULT_EXIT_APPLICATION has the same value as RESULT_NO_ACTION, so callers see exit only
	/// through the m_exitApp side effects.
	/// </summary>
	private const int	RESULT_EXIT_APPLICATION		= 0;
	private const int	RESULT_USE_LICENSED_VERSION	= 2;
	private const int	RESULT_DISPLAY_MENU			= 4;

	// License modes
	private const int	MODE_FREE_TRIAL				= 2;
	private const int	MODE_LICENSED_PROMO			= 4;

	// Menu commands
	private const int	CMD_CHANGE					= 1;
	private const int	CMD_CONTINUE				= 5;
	private const int	CMD_EXIT					= 6;
	private const int	CMD_BROWSER					= 24;

	// Menu layout
	private const int	MENU_TYPE_SIMPLE			= 1;
	private const int	RENDER_ALL					= 2;
	private const int	ITEM_TYPE_MULTILINE_TEXT	= 1;
	private const int	SOFTKEY_LOCATION_AUTOMATIC	= 0;
	private const int	SOFTKEY_LOCATION_LEFT		= 0;
	private const int	SOFTKEY_LOCATION_RIGHT		= 1;
	private const int	INVALID_RESOURCE			= -1;

	// Application events
	private const int	EXECUTE_FUNCTION_LICENSING_FORCE	= 5;

	// Text identifiers
	private const int	TEXT_OPEN_BROWSER					= 291;
	private const int	TEXT_FREE_TRIAL_EXPLAINATION		= 359;
	private const int	TEXT_FREE_TRIAL_PLAY_COUNT			= 360;
	private const int	TEXT_DEMO_FINISHED					= 361;
	private const int	TEXT_LAST_PLAY						= 362;
	private const int	TEXT_OPEN_BROWSER_EXPLANATION		= 363;
	private const int	TEXT_NO_LINK_AVAILABLE				= 364;
	private const int	TEXT_FREE_TRIAL_LEARN_MORE			= 365;
	private const int	TEXT_FREE_TRIAL_TITLE				= 366;
	private const int	TEXT_FREE_TRIAL						= 367;

	// Member data
	private IMenu			m_currentMenu	= null;
	private IMenu[]		m_menus			= null;
	private java.lang.String	m_url			= null;
	private int			m_currentScreen	= SCREEN_DEMO_START;

	private bool		m_running		= false;
	private bool		m_threadDone	= false;

	/// <summary>
	/// Demo timer data
	/// </summary>
	private int			m_demoTime		= 0;
	private int			m_demoTimeLimit	= 0;
	private bool		m_timerRunning	= false;

	/// <summary>
	/// Play count data
	/// </summary>
	private int			m_playCount			= 0;
	private int			m_playCountLimit	= 0;
	private static java.lang.String RECORD_STORE_NAME		= "pc";
	  private static java.lang.String URL_NO_LINK	= "nolink";
	private bool		m_useBrowser		= false;
	private bool		m_useDemo		= false;

	private static ILicenseManager sm_licenseManager;

	// Images
	private Image[]			m_iconImageArray;

	private bool			m_exitApp;

	/// <summary>
	/// Reads toolkit properties once; a missing time limit or play count leaves the matching check
	/// off (limit 0).
	/// </summary>
	public FreeTrial()
	{
		m_url = Toolkit.getToolkitProperty(PROPERTY_HTML_DOWNLOAD_URL);

		if (Statics.USE_HYBRID_FREE_TRIAL)
			m_useDemo = m_url != null;

		if (Statics.USE_PLATFORM_REQUEST)
			m_useBrowser = !URL_NO_LINK.equals(m_url);
		else
			m_useBrowser = false;

		java.lang.String timerLimit = Toolkit.getToolkitProperty(PROPERTY_FIRST_DEMO_TIME);

		// Property seconds become milliseconds to match updateTimer's time units.
		if (timerLimit != null)
			m_demoTimeLimit = Integer.parseInt(timerLimit)*1000;

		java.lang.String playcountLimit = Toolkit.getToolkitProperty(PROPERTY_ALLOWED_PLAY_COUNT);

		if (playcountLimit != null)
		{
			m_playCountLimit = Integer.parseInt(playcountLimit);
			if (m_playCountLimit != 0) // if = zero demo shows full game but is never saved, so don't load save data as we never make it
			{
				// read play count from record store
				sbyte[] data = Toolkit.readRecord(RECORD_STORE_NAME);

				if (data != null)
				{
					m_playCount = data[0];
				}
				else
				{
					data = new sbyte[] { 0 }; // create blank data so we can overwrite it when removing it
				}

				// update play count
				m_playCount++;

				// write the updated playcount; one signed byte, so it stops at 127 and never wraps
				data[0] = (sbyte)java.lang.Math.min(m_playCount, sbyte.MaxValue);
				// The count goes up on every construction, and this runs once per launch through
				// the singleton in getLicenseManager.
				Toolkit.writeRecord(RECORD_STORE_NAME, data, 1);

				// check if demo is over
				if (m_playCount > m_playCountLimit)
				{
					m_currentScreen = SCREEN_DEMO_END;
				}
			}
		}
	}

	// Entry points
	public virtual bool setState(int a_state)
	{
		if (Statics.USE_HYBRID_FREE_TRIAL && m_useDemo == false)
		{
			return false;
		}

		if (a_state == STATE_GET_LICENSE)
		{
			// Writes are disabled from here on, so play data is not saved while the trial is
			// showing.
			Toolkit.enableWritingToRecordStore(false); // next time we write the license will be in place
			if (m_playCount > m_playCountLimit)
			{
				m_currentScreen = SCREEN_DEMO_END;
			}
			else
			{
				m_currentScreen = SCREEN_DEMO_START;
			}
			return true;
		}
		else if (a_state == STATE_DISPLAY_MENU)
		{
			m_timerRunning = false; // in case there is an outstanding SOFTKEY_1 when set from main menu
			m_currentScreen = SCREEN_GET_THE_GAME;
			return true;
		}

		return false;
	}

	public virtual int logicUpdate(int a_deltaTime)
	{
		// Check if free trial or demo purchased
		if (Statics.USE_HYBRID_FREE_TRIAL && m_useDemo == false)
		{
			return RESULT_USE_LICENSED_VERSION;
		}

		if (m_exitApp)
			return RESULT_EXIT_APPLICATION;

		int result = RESULT_NO_ACTION;

		if (m_menus == null)
		{
			initMenus();
		}

		// The first frame after a screen change only shows the new menu; input is processed from
		// the next frame.
		if(m_currentMenu == null || m_currentMenu != m_menus[m_currentScreen])
		{
			m_currentMenu = m_menus[m_currentScreen];
			m_currentMenu.setVisible();
		}
		else
		{
			int[] eventData = m_currentMenu.logicUpdate(a_deltaTime);

			if(eventData != null)
			{
				// Process the data returned from the menu class.
				if(eventData[1] == CMD_CHANGE)// selected "latest version"
				{
					m_timerRunning = true; // in case we're on the SCREEN_GET_THE_GAME and start using the game again
					result = RESULT_DISPLAY_MENU;
				}
				else if(eventData[1] == CMD_BROWSER)
				{
					if (Statics.USE_PLATFORM_REQUEST)
					{
						if (Statics.USE_THREAD_FOR_PLATFORM_REQUEST)
						{
							if (m_running == false)
							{
								m_running = true;
								// Opens the browser on a separate thread; m_running prevents a
								// second thread while one is pending.
								java.lang.Thread t = new Thread(this);
								t.start();
							}
						}
						else
						{
							WelbeTixMIDlet.openBrowser(m_url);
							m_exitApp = true;
						}
					}
				}
				else if (eventData[1] == CMD_CONTINUE)
				{
					m_timerRunning = true;
					result = RESULT_DISPLAY_MENU;
				}
				else if (eventData[1] == CMD_EXIT)
				{
					m_exitApp = true;
				}
			}
		}


		// Once the browser thread returns, the app exits on this frame.
		if (Statics.USE_PLATFORM_REQUEST && Statics.USE_THREAD_FOR_PLATFORM_REQUEST && m_running && m_threadDone)
		{
			m_running = false;
			m_exitApp = true;
		}

		// Any action that leaves the trial drops the menus and softkeys so they are rebuilt next
		// time.
		if (result != RESULT_NO_ACTION)
		{
			// reset members to defaults for next time
			m_currentScreen = SCREEN_DEMO_START;
			Toolkit.removeAllSoftKeys();
			m_currentMenu = null;
			m_menus = null;
		}

		if (m_exitApp)
		{
			// May never get back here so set the MIDlet as cleanly destroyed
			try
			{
				WelbeTixMIDlet.getInstance().destroyApp(false);
			}
			catch (java.lang.Exception)
			{
			}
		}

		return result;
	}

	public virtual void  doDraw(Graphics a_graphics)
	{
		if (Statics.USE_HYBRID_FREE_TRIAL && m_useDemo == false)
		{
			return;
		}

		if (m_exitApp)
		{
			return;
		}

		// Draw the current screen
		if (m_currentMenu != null)
			m_currentMenu.doDraw(a_graphics, 0, 0);
	}

	public virtual void keyEventOccurred(int a_keyCode, int a_keyEvent)
	{
		if (Statics.USE_HYBRID_FREE_TRIAL && m_useDemo == false)
		{
			return;
		}

		if (m_exitApp)
		{
			return;
		}

		// Pass the event to the current menu
		if (m_currentMenu != null)
			m_currentMenu.keyEventOccurred(a_keyCode, a_keyEvent);
	}

	public virtual void pointerEventOccurred(int a_x, int a_y, int a_eventType)
	{
		if (Statics.USE_HYBRID_FREE_TRIAL && m_useDemo == false)
		{
			return;
		}

		if (m_exitApp)
		{
			return;
		}

		if (m_currentMenu != null)
			m_currentMenu.pointerEventOccurred(a_x, a_y, a_eventType);
	}

	public virtual void run()
	{
		if (Statics.USE_PLATFORM_REQUEST && Statics.USE_THREAD_FOR_PLATFORM_REQUEST)
		{
			m_threadDone = false;
			WelbeTixMIDlet.openBrowser(m_url);
			m_threadDone = true;
		}
	}

	public virtual void initMenus()
	{
		if (ResourceIDsVars.RID_GFX_FREE_TRIAL_LOGO != INVALID_RESOURCE)
			m_iconImageArray = new Image[] {Toolkit.getImage(ResourceIDsVars.RID_GFX_FREE_TRIAL_LOGO)};

		java.lang.String screen0Text = Toolkit.getText(TEXT_FREE_TRIAL_EXPLAINATION);
		java.lang.String screen1Text = null;
		java.lang.String screen2Text = null;

		if (m_playCountLimit > 0)
		{
			// Remaining plays include the current one; e.g. limit 3 on play 2 shows 2.
			screen0Text += "\\n" + Toolkit.replaceParameters(Toolkit.getText(TEXT_FREE_TRIAL_PLAY_COUNT), new java.lang.String[] {"" + (m_playCountLimit - m_playCount + 1)});

			if (m_playCount > m_playCountLimit) // demo has finished
			{
				screen1Text = Toolkit.getText(TEXT_DEMO_FINISHED);
			}
			else // demo will finish but last play
			{
				screen1Text = Toolkit.getText(TEXT_LAST_PLAY);
			}
		}
		else
		{
			screen1Text = Toolkit.getText(TEXT_LAST_PLAY);
		}

		if (Statics.USE_PLATFORM_REQUEST && m_useBrowser)
		{
			Toolkit.createSoftKey(CMD_BROWSER, TEXT_OPEN_BROWSER, null, SOFTKEY_LOCATION_AUTOMATIC);
			screen1Text += "\\n" + Toolkit.getText(TEXT_OPEN_BROWSER_EXPLANATION);
			screen2Text = Toolkit.getText(TEXT_NO_LINK_AVAILABLE);
		}
		else // Can't use a browser to download so tell them on the web
		{
			screen2Text = Toolkit.getText(TEXT_FREE_TRIAL_LEARN_MORE);
			// With no browser, the learn-more text also goes on the demo-end screen.
			screen1Text += "\\n" + screen2Text;
		}

		m_menus = new IMenu[SCREEN_COUNT];

		int iconCount = 0;
		if (ResourceIDsVars.RID_GFX_FREE_TRIAL_LOGO != INVALID_RESOURCE)
			iconCount = 1;

		java.lang.String titleBarText = Toolkit.getText(TEXT_FREE_TRIAL_TITLE);

		m_menus[SCREEN_DEMO_START] = WelbeTixMIDlet.getInstance().getNewMenuObject();
		m_menus[SCREEN_DEMO_START].setScreen(MENU_TYPE_SIMPLE, RENDER_ALL, iconCount);
		m_menus[SCREEN_DEMO_START].setTitleBar(titleBarText, null, 0);

		if (ResourceIDsVars.RID_GFX_FREE_TRIAL_LOGO != INVALID_RESOURCE)
			m_menus[SCREEN_DEMO_START].setItem(0, IMenuVars.ITEM_TYPE_IMAGE, null, m_iconImageArray, 0);
		
		m_menus[SCREEN_DEMO_START].setItem(1, ITEM_TYPE_MULTILINE_TEXT, screen0Text, null, 0);
		m_menus[SCREEN_DEMO_START].setSoftkey(CMD_CHANGE, SOFTKEY_LOCATION_LEFT);
		m_menus[SCREEN_DEMO_START].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
		
		// Set up the end screen
		m_menus[SCREEN_DEMO_END] = WelbeTixMIDlet.getInstance().getNewMenuObject();
		m_menus[SCREEN_DEMO_END].setScreen(MENU_TYPE_SIMPLE, RENDER_ALL, iconCount);
		m_menus[SCREEN_DEMO_END].setTitleBar(titleBarText, null, 0);

		if (ResourceIDsVars.RID_GFX_FREE_TRIAL_LOGO != INVALID_RESOURCE)
			m_menus[SCREEN_DEMO_END].setItem(0, IMenuVars.ITEM_TYPE_IMAGE, null, m_iconImageArray, 0);

		m_menus[SCREEN_DEMO_END].setItem(1, ITEM_TYPE_MULTILINE_TEXT, screen1Text, null, 0);
		if (Statics.USE_PLATFORM_REQUEST && m_useBrowser)
			m_menus[SCREEN_DEMO_END].setSoftkey(CMD_BROWSER, SOFTKEY_LOCATION_LEFT);
		m_menus[SCREEN_DEMO_END].setSoftkey(CMD_EXIT, SOFTKEY_LOCATION_RIGHT);
		m_menus[SCREEN_DEMO_END].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());

		// Set up the selling screen - shown at the end after playing the demo
		m_menus[SCREEN_GET_THE_GAME] = WelbeTixMIDlet.getInstance().getNewMenuObject();
		m_menus[SCREEN_GET_THE_GAME].setScreen(MENU_TYPE_SIMPLE, RENDER_ALL, iconCount);
		m_menus[SCREEN_GET_THE_GAME].setTitleBar(titleBarText, null, 0);

		if (ResourceIDsVars.RID_GFX_FREE_TRIAL_LOGO != INVALID_RESOURCE)
			m_menus[SCREEN_GET_THE_GAME].setItem(0, IMenuVars.ITEM_TYPE_IMAGE, null, m_iconImageArray, 0);

		m_menus[SCREEN_GET_THE_GAME].setItem(1, ITEM_TYPE_MULTILINE_TEXT, screen2Text, null, 0);
			if (Statics.USE_PLATFORM_REQUEST && m_useBrowser)
				m_menus[SCREEN_GET_THE_GAME].setSoftkey(CMD_BROWSER, SOFTKEY_LOCATION_LEFT);

		// After the last allowed play, the buy screen offers only exit; before that it can go back
		// to the menu.
		if (m_playCount > m_playCountLimit) // demo is finished - main menu return is invalid
			m_menus[SCREEN_GET_THE_GAME].setSoftkey(CMD_EXIT, SOFTKEY_LOCATION_RIGHT);
		else // demo has been viewed as advertising prior to menu, can return to main menu
			m_menus[SCREEN_GET_THE_GAME].setSoftkey(CMD_CONTINUE, SOFTKEY_LOCATION_RIGHT);
		m_menus[SCREEN_GET_THE_GAME].setSize(Toolkit.getScreenWidth(), Toolkit.getScreenHeight());
	}

	public virtual void updateTimer(int time)
	{
		// A limit of 0 turns the timer off; going past the limit forces the demo-end screen
		// through the application event.
		if (m_timerRunning && m_demoTimeLimit != 0)
		{
			m_demoTime += time;
			if (m_demoTime > m_demoTimeLimit)
			{
				// set screen to demo end and then kick over to a demo end
				m_currentScreen = SCREEN_DEMO_END;
				m_timerRunning = false; // stop the erroneous selling currentScreen though we're about to join it!
				WelbeTixMIDlet.getInstance().appEventOccurred(EXECUTE_FUNCTION_LICENSING_FORCE);
			}
		}
	}

	// Static entry points
	public static ILicenseManager getLicenseManager()
	{
		if(sm_licenseManager == null)
			sm_licenseManager = new FreeTrial();

		return sm_licenseManager;
	}

	public virtual java.lang.String getLicenseManagerMenuItemLabel()
	{
		if (Statics.USE_HYBRID_FREE_TRIAL && m_useDemo == false)
		{
			return null;
		}

		return Toolkit.getText(TEXT_FREE_TRIAL);
	}

	public virtual int getLicenseManagerMenuItemPosition()
	{
		return 0;
	}

	/// <summary>
	/// Hybrid mode with a download URL counts as a promo; without one it is the free trial.
	/// </summary>
	public virtual int getLicenseMode()
	{
		if (Statics.USE_HYBRID_FREE_TRIAL)
		{
			if (m_useDemo)
			{
				return MODE_LICENSED_PROMO; // just a promo
			}
			else
				return MODE_FREE_TRIAL; // can get the game to play
		}

		return MODE_LICENSED_PROMO; // all licensed promos are the same in terms of showing the menu entry!
	}
}
