using java.lang;
using javax.microedition.lcdui;
using javax.microedition.midlet;
using javax.microedition.m3g;

/** Base class for midlets that utilize the Lannetro framework. */
public abstract class WelbeTixMIDlet : MIDlet, Runnable {
	// ----------------------------------------------------------------
	// Constant Members
	// ----------------------------------------------------------------

	/** Event ID that is supplied for the appEventOccurred() method when app is paused. */
 	public const int APP_EVENT_PAUSE = 0;
	/** Event ID that is supplied for the appEventOccurred() method when app is resumed. */
	public const int APP_EVENT_RESUME = 1;
	/** Event ID that is supplied for the appEventOccurred() method when app is started. */
	public const int APP_EVENT_START = 2;
	/** Event ID that is supplied for the appEventOccurred() method when app is exited. */
	public const int APP_EVENT_EXIT = 3;
	/** Event ID that is supplied for the appEventOccurred() method when screen size changed. */
	public const int APP_EVENT_SCREEN_SIZE_CHANGED = 4;
	/** Mouse entered the application frame window. */
	public const int APP_EVENT_MOUSE_ENTERED = 5;
	/** Mouse is exited the application frame window. */
	public const int APP_EVENT_MOUSE_EXITED = 6;
	/** Controller is activated. */
	public const int APP_EVENT_ACTIVATE_CONTROLLER = 7;
	
	/** ID of event that's sent to appEventOccurred() when the license manager is activated. */
	public const int APP_EVENT_ACTIVATE_LICENSE_MANAGER = 5;

	/** Top of screen. */
	public const int LETTERBOX_TOP = 0;
	/** Bottom of screen. */
	public const int LETTERBOX_BOTTOM = 1;
	/** Left of screen. */
	public const int LETTERBOX_LEFT = 2;
	/** Right of screen. */
	public const int LETTERBOX_RIGHT = 3;

	/** Limits the maximum change of delta time.
	  * Minimum frame rate can be defined as 1000/MAX_DELTA_TIME frames/s. */
	private const int MAX_DELTA_TIME = 500;
	/** Shift count for averaging delta time.
	  * 2 -> average of last four deltas, 1 -> average of last two deltas */
	private const int DELTA_AVG_FRAME_COUNT_SHIFT = 3;
	/** Delta time used on the first frame on platforms on which a valid value isn't provided. */
	private const int INITIAL_DELTA_TIME = 40;
	/** the id of a none game action. */
	private const int GAME_ACTION_ID_NONE = -100;

	/// <summary>
	/// Must stay a power of two, and it must match DELTA_AVG_FRAME_COUNT_SHIFT, because
	/// updateTimer() wraps with a mask and divides with a shift.
	/// </summary>
	private static int DELTA_AVG_FRAME_COUNT = 1 << DELTA_AVG_FRAME_COUNT_SHIFT;

	// ----------------------------------------------------------------
	// Private Members
	// ----------------------------------------------------------------
	
	/** Time of previous frame. */
	private long m_previousTime;

	/** Current index for deltas table. */
	private int m_currentDeltaTimeTableIndex;

	/** Table of deltas for averaging a delta time value.
	  * Each new entry will override a value that has existed of the longest time. */
	private int[] m_deltaTimeTable;

	/** Cumulative delta time. */
	private int m_cumulativeDeltaTime;

	/** Flag that marks that app has been started. */
	private bool m_appStarted;

	/** Toolkit initialized */
	private bool m_initialized;

	/** Flag that marks that app exit has been called. */
	public bool m_exitApplication;

	/** Flag that when app exit is being called the exit method doesn't need to be called. */
	private bool m_beingDestroyed;

	/** Flag that marks that app has been paused. */
	private bool m_appPaused;

	/** Flag that marks that app has been resumed. */
	private bool m_resumeApplication;

	/** Javame RI call serially doesn't work all the time.
	  * If a call is made though nothing seems to happen. */
	private bool m_callSeriallyCalled;

	// ----------------------------------------------------------------
	// Static Members.
	// ----------------------------------------------------------------

	/** Holds pointer to midlet. */
	private static WelbeTixMIDlet sm_instance;
	
	/** Pointer to mainLoop thread. */
	private static Thread sm_mainLoop;
	
	/** Used to skip manual pauses (when opening browser). */
	private static bool sm_skipManualPause;
	
	/** Skip one loop iteration forcefully (toolkit loop). Reset flag after frame.*/
	private static bool sm_skipLoop;
	
	/** Toolkit super class skip timer update forcefully (all timer updates). */
	private static bool sm_skipTimer;
	
	/** Flag to skip logic update when making registration. */
	private bool m_skipLogicUpdate;
	// ----------------------------------------------------------------
	// Abstract Methods
	// ----------------------------------------------------------------

	/** This abstract method tells the doDraw() method of the WelbeTixMIDlet class that the
	  * graphical output for the current application is handled here.
	  * @param Graphics object.
	  */
		public abstract void doDraw(javax.microedition.lcdui.Graphics a_graphics);

	/** This abstract method tells the logicUpdate() method of the WelbeTixMIDlet class that the
	  * game loop for the current application is handled here. 
	  * @param Delta time.
	  */
	public abstract void logicUpdate(int a_deltaTime);

	/** This abstract method tells the keyEventOccurred() method of the WelbeTixMIDlet class that the
	  * iteraction with the user and the keyboard for the current application are handled here. 
	  * @param Key for triggering event.
	  */
	public abstract void keyEventOccurred(int a_keyCode, int a_eventType);

	/** This abstract method tells the pointerEventOccurred() method of the WelbeTixMIDlet class that the
	  * iteraction with the user and the touch screen for the current application are handled here. 
	  * @param X position of mouse/touch.
	  * @param Y position of mouse/touch.
	  */	
	public abstract void pointerEventOccurred(int a_x, int a_y, int a_eventType);

	/** This abstract method tells the appEventOccurred() method of the WelbeTixMIDlet class that the
	  * service events for the current application are handled here. 
	  * @param Event ID.
	  */
	public abstract void appEventOccurred(int a_event);

	/** Returns the highscoretables. */
	public abstract String[][] getHighscoreTables();

	/** Returns the formatted score. */
	public abstract String getFormattedScore(int a_highScoreTable, int a_column, int a_score);

	// ----------------------------------------------------------------
	// Construction
	// ----------------------------------------------------------------

	/** Constructor. */
	public WelbeTixMIDlet() {
		// Handle instance.
		sm_instance = this;

		// The instance is set before the toolkit is created, so getInstance() and setCurrent()
		// already work during its creation.
		Toolkit.create(this);
	}

	/** Navigation method for getting instance of thisWelbeTixMIDlet. */
	public static WelbeTixMIDlet getInstance() {
		return sm_instance;
	}

	// ----------------------------------------------------------------
	// Implementatitions for Runnable
	// ----------------------------------------------------------------
	
	/** Implementation of Runnable. */
	public virtual void run() {
		do {
			// Always do finally determinations.
			try {

				// Catch exceptions of main loop to avoid stopping whole app.
				try {

					if(!m_initialized) {
						
						// This code tries to reduce memory exception in MBX chips. Memory buffer 
						// for three dimensional accessors (3DIL) is much bigger than 2D accessors.
						if(Statics.FIX_MBX_CHIP_3D_HEAP_BUG) {
							Image2D imageOfMaxArea = 
								new Image2D(Image2D.RGB, 256, 256);
							new Texture2D(imageOfMaxArea);
						}

						// The table must exist before resetTimer(), which fills it.
						m_deltaTimeTable = new int[DELTA_AVG_FRAME_COUNT];
						resetTimer();
						
						Toolkit.initialize();
						
						appEventOccurred(APP_EVENT_START);
						m_initialized = true;
					}

					// Handle resume.
					if (m_resumeApplication) {

						if (Debugger.DEBUG_TOOLKIT) {
							Debugger.verbose("Resuming");
						}

						appEventOccurred(APP_EVENT_RESUME);
						Toolkit.toolkitEventOccurred(1);
						m_appPaused = false;
						m_resumeApplication = false;
						Toolkit.doRepaint();
					}

					// Running; do application logic.
					if (!m_appPaused && !m_exitApplication) {
						
						// Only when the option is on, a skipLoop() request drops a single
						// iteration, with no timer update or logic; the else branch clears the
						// flag, so the next pass runs normally.
						if (!Statics.SKIP_LOOP_AFTER_KEY_EVENT || 
							!sm_skipLoop) {
							
							// Update timer and get delta time.
							int deltaTime = updateTimer();

							// This allows pause in cumulative timers in desktop environment.
							if (Statics.USE_MANUAL_PAUSE) {
								checkManualPause();
							}
							
							// Update license manager timer.
							if (Statics.USE_TIMER_FOR_LICENSE_MANAGER) {
								// The skip request covers one frame only; the flag is cleared
								// right after, whether it was set or not.
								if (!sm_skipTimer) {
									Toolkit.getLicenseManager().updateTimer(getRealDeltaTime());
								}
								sm_skipTimer = false;
							}

							// Do garbage collection for all loops.
							if (Statics.DO_GC_IN_EVERY_LOOP) {
								java.lang.System.gc();
							}
							
							// Process buffered event before logic updates.
							if (Statics.BUFFER_KEY_AND_APP_EVENTS) {
								Toolkit.processBufferedKeyEvent();
							}
							
							
							// makes sure the resolution is supported
							if ((!Statics.LANDSCAPE_MODE_NOT_SUPPORTED && 
								!Statics.PORTRAIT_MODE_NOT_SUPPORTED) || 
								!m_skipLogicUpdate) {
								if (!Toolkit.screenRatioUnsupported()) {
									// Do logic update.
									logicUpdate(deltaTime);
								}
							}
							
							// Handle event & repaint.
							Toolkit.toolkitEventOccurred(2);
							Toolkit.doRepaint();
							
							if (Statics.USE_BACKLIGHT) {
								Toolkit.forceBacklightOn();
							}
						}
						else {
							sm_skipLoop = false;
						}
					}
					
					// Yield current thread to give more slices for other threads.
					if (Statics.USE_YIELD_TO_INTERRUPT) {
						Thread.@yield();
					}
					else {
						// Sleeps 1 ms so the loop does not starve other threads.
						Thread.sleep(1);
					}
				}
				catch (Exception e) {
					if (Debugger.DEBUG_TOOLKIT) {
						Debugger.exceptionCaught(e, "WelbeTixMIDlet::run() - catch all");
						Toolkit.doRepaint();
					}
				}
			}
			finally {
				// Make a call again until the application is paused/destroyed.
				if (Statics.USE_CALL_SERIALLY) {
					// In call-serially mode each pass schedules the next one. Stopping here on
					// pause or exit ends the chain, and startApp() must restart it; the flag is
					// cleared so that restart is allowed.
					if (!m_exitApplication && !m_appPaused) {
						Display.getDisplay(this).callSerially(this);
					}
					else {
						if (Statics.SYNCHRONIZED_CALL_SERIALLY) {
							// The same lock as startApp(), so the flag test-and-set there and this
							// reset cannot interleave.
							lock(this) {
								m_callSeriallyCalled = false;
							}
						}
					}
				}
			}
		} while (!Statics.USE_CALL_SERIALLY &&
			(!m_exitApplication && 
			(!Statics.CLOSE_MAIN_LOOP_ON_PAUSE || !m_appPaused)));

		// Clean
		if (m_exitApplication) {
			if (Debugger.DEBUG_TOOLKIT) {
				Debugger.verbose("Exiting");
			}
			
			// When destroyApp(true) already stopped sound and sent the exit event, these are
			// skipped so they are not repeated and notifyDestroyed() is not called again.
			if (!m_beingDestroyed) {
				// Sounds must be stopped before performing destroy.
				if (Statics.USE_SOUND) {
					Toolkit.stopSoundEffect();
					Toolkit.stopMusic();
				}
				appEventOccurred(APP_EVENT_EXIT);
				
				notifyDestroyed();
			}
		}
	}

	// ----------------------------------------------------------------
	// Implementations for MIDlet
	// ----------------------------------------------------------------
	
	/** From MIDlet. */
	public override void destroyApp(bool a_unconditional) {
		if (Debugger.DEBUG_TOOLKIT) {
			Debugger.verbose("DestroyApp");
		}
		
		if (Statics.USE_SOUND) {
			Toolkit.stopSoundEffect();
			Toolkit.stopMusic();
		}

		// Only an unconditional destroy counts as handled here; with false the main loop still
		// runs its own cleanup and calls notifyDestroyed().
		m_beingDestroyed = a_unconditional;
				
		m_exitApplication = true;

		if (a_unconditional) {
			appEventOccurred(APP_EVENT_EXIT);

			try {
				// Wait for main loop to finish before exit.
				if (sm_mainLoop != null) {
					// Waits for run() to leave its loop after m_exitApplication is set above, so
					// that nothing from the loop runs after destroy returns.
					sm_mainLoop.join();
					sm_mainLoop = null;
				}
			}
			catch (Exception) {
			} 
		}
	}

	/** From MIDlet. */
	public override void pauseApp() {
		if (Debugger.DEBUG_TOOLKIT) {
			Debugger.verbose("PauseApp");
		}

		// Do pause mode commands only once.
		if (!m_appPaused) {
			if (Statics.USE_SOUND && Statics.STOP_SOUND_ON_PAUSE) {
				Toolkit.pauseMusic();
				Toolkit.stopSoundEffect();
			}

			appEventOccurred(APP_EVENT_PAUSE);
			Toolkit.toolkitEventOccurred(0);

			// Pausing cannot be prevented cause on some platforms there will be no event
			// to resume app.
			if (!Statics.DISABLE_MAIN_LOOP_PAUSING) {
				m_appPaused = true;
			}
			
			// Kill main loop.
			if (!Statics.USE_CALL_SERIALLY && Statics.CLOSE_MAIN_LOOP_ON_PAUSE) {
				try {
					// Blocks until run() leaves its do-while, which it does once m_appPaused is
					// set with CLOSE_MAIN_LOOP_ON_PAUSE; that is why the flag is set above before
					// the join.
					sm_mainLoop.join();
				}
				catch (Exception) {
					// Already stopped.
				}
				
				sm_mainLoop = null;
			}
		}
	}

	/** From MIDlet. */
	public override void startApp() {
		// startApp() runs both at first launch and on each resume; the flags pick which one. A
		// call while already running does nothing.
		if (m_appStarted && m_appPaused) {
			// Resume from pause.
			if (Debugger.DEBUG_TOOLKIT) {
				Debugger.verbose("Resuming");
			}
			
			if (Statics.USE_SOUND && Statics.STOP_SOUND_ON_RESUME) {
				Toolkit.pauseMusic();
				Toolkit.stopSoundEffect();
			}
			
			// Resetting the previous time here keeps the whole pause out of the next delta;
			// otherwise the first resumed frame would see a delta as long as the pause, clamped
			// only in the average.
			m_previousTime = java.lang.System.currentTimeMillis();
			m_resumeApplication = true;
			
			if (!Statics.USE_CALL_SERIALLY && Statics.CLOSE_MAIN_LOOP_ON_PAUSE) {
				// Restart main loop.
				if (sm_mainLoop == null) {
					sm_mainLoop = new Thread(this);
					sm_mainLoop.start();
				}
			}

			// Don't do multiple calls for call serially in synchronized mode.
			if (Statics.USE_CALL_SERIALLY) {
				if (Statics.SYNCHRONIZED_CALL_SERIALLY) {
					lock (this) {
						// Schedules only if no call is pending, so repeated startApp() calls
						// cannot start parallel chains of run().
						if (m_appPaused && !m_callSeriallyCalled) {
							m_callSeriallyCalled = true;
							Display.getDisplay(this).callSerially(this);
						}
					}
				}
				else {
					if (m_appPaused) {
						Display.getDisplay(this).callSerially(this);
						return;
					}
				}
				
			}
		}
		else if (!m_appStarted) {
			// Start.
			Toolkit.setVisible(true);

			if (!Statics.USE_CALL_SERIALLY) {
				if (sm_mainLoop == null) {
					// Start main loop.
					sm_mainLoop = new Thread(this);
					sm_mainLoop.start();
				}
			}

			if (Debugger.DEBUG_TOOLKIT) {
				Debugger.verbose("Launching");
			}
			
			// Don't do multiple calls for call serially in synchronized mode.
			if (Statics.USE_CALL_SERIALLY) {
				if (Statics.SYNCHRONIZED_CALL_SERIALLY) {
					lock (this) {
						if (!m_callSeriallyCalled) {
							m_callSeriallyCalled = true;
							Display.getDisplay(this).callSerially(this);
						}
					}
				}
				else {
					Display.getDisplay(this).callSerially(this);
				}
			}
			
			m_appStarted = true;
		}
	}

	// ----------------------------------------------------------------
	// Other public methods
	// ----------------------------------------------------------------

	/** Returns id of application for internet access. */ 
	public virtual String getApplicationID() {
		return Statics.APPLICATION_ID;
	}

	/** Returns the name of application. */ 
	public virtual String getApplicationName() {
		return Toolkit.getText(189);
	}

	/** Returns a re-implemented menu object. */ 
	public virtual IMenu getNewMenuObject() {
		return new MenuObject();
	}

	/** Reset timer. */
	public virtual void resetTimer() {

		// Evaluate delta time.
		m_previousTime = java.lang.System.currentTimeMillis();
		m_currentDeltaTimeTableIndex = 0;
		for (int i = 0; i < DELTA_AVG_FRAME_COUNT; i++) {
			m_deltaTimeTable[i] = INITIAL_DELTA_TIME;
		}
		// Seeds the running sum to match the seeded table, so the first frames average to
		// INITIAL_DELTA_TIME instead of ramping up from zero.
		m_cumulativeDeltaTime = INITIAL_DELTA_TIME * DELTA_AVG_FRAME_COUNT;
	}

	/** Update timer. */
	public virtual int updateTimer() {
		
		// Evaluate delta time.
		long currentTime = java.lang.System.currentTimeMillis();
		// A backwards clock step makes this negative; the min() clamps below do not bound it from
		// below, so a negative delta lowers the average.
		int deltaTime = (int)(currentTime - m_previousTime);
		m_previousTime = currentTime;

		// Update 'cumulative timing'.
		m_cumulativeDeltaTime -= 
			java.lang.Math.min(m_deltaTimeTable[m_currentDeltaTimeTableIndex], 
			MAX_DELTA_TIME);
		
		m_cumulativeDeltaTime +=
			java.lang.Math.min(deltaTime, MAX_DELTA_TIME);
		
		// The raw, unclamped delta is stored so getRealDeltaTime() can report the true gap, which
		// checkManualPause() compares against 2000 ms.
		m_deltaTimeTable[m_currentDeltaTimeTableIndex] = deltaTime;
		
		// Masking with DELTA_AVG_FRAME_COUNT - 1 wraps the index only because the count is a power
		// of two (1 << shift); a count that is not a power of two would break this wrap.
		m_currentDeltaTimeTableIndex =
			(m_currentDeltaTimeTableIndex + 1) &
			(DELTA_AVG_FRAME_COUNT - 1);

		// The sum covers the last DELTA_AVG_FRAME_COUNT (8) frames, each clamped to
		// MAX_DELTA_TIME, so shifting right by 3 gives their mean. Eight frames of 40 ms sum to
		// 320 and return 40; one 900 ms stall counts as 500, giving (7*40+500)>>3 = 97.
		return m_cumulativeDeltaTime >> DELTA_AVG_FRAME_COUNT_SHIFT;
	}

	/** Returns the actual delta time of previous frame. */
	public virtual int getRealDeltaTime() {
		// The index was already advanced past the last write, so the previous slot holds the
		// latest raw delta; index 0 wraps to the last slot.
		int index = m_currentDeltaTimeTableIndex - 1;
		if (index < 0) {
			index = DELTA_AVG_FRAME_COUNT - 1;
		}
		return m_deltaTimeTable[index];
	}

	/** Implementation of drawing letter box. Can be overridden by inheritance. */
	public virtual void drawLetterBox(Graphics g, int width, int height, int position) {
		if (Statics.USE_LETTER_BOX) {
			g.setColor(Statics.COLOR_BLACK);
			g.fillRect(0, 0, width, height);
		}
	}

	/** Implementation of idle drawing. Can be overridden by inheritance. */
	public virtual void doPostDraw(Graphics a_graphics) {
	}

	/** Used to draw custom softkey area */
	public virtual void drawCustomSoftkeyArea(Graphics g, int areaX, int areaY, int areaWidth, int areaHeight) {
	}

	/** This method gets called when application (non-game) image is started. */
	public virtual void start() {
	}

	/** This method gets called when application image is resumed. */
	public virtual void resume() {
	}
	
	/** Sets the displayable. */
	public static void setCurrent(Displayable displayable) {
		Display.getDisplay(sm_instance).setCurrent(displayable);
	}

	/** Opens browser with given URL and Optionally exit
	  * the application and re-writes the altering displayables activities. */
	public static bool openBrowser(String url) {
		bool success = true;
		try {
		
			if (Statics.REMOVE_DISPLAYABLE_IN_NETWORK_COMMUNICATIONS &&
				!Statics.REMOVE_DISPLAYABLE_FULLY) {
				Toolkit.setVisible(false);
				setCurrent(null);
			}
			
			bool exiting = false;
			
		
			if(Statics.USE_SPRINT_API) {
				com.sprintpcs.util.System.setExitURI(url);
				exiting = true;
			}
			else {
				if(Statics.USE_MANUAL_PAUSE) {
					// If package contains manual pause just make flag
					// to keep timer correct and sound volume.
					skipManualPause();
				}
				
				// Implement platform request.
				exiting = sm_instance.platformRequest(url);
			}
			
			if(Statics.SLEEP_AFTER_PLATFORM_REQUEST) {
				Thread.sleep(300);
			}

			// Check status of exiting the package and available sound/record stores.
			if (Statics.PAUSE_ON_PLATFORM_REQUEST) {				
				sm_instance.pauseApp();
			}
			else if (Statics.EXIT_ON_PLATFORM_REQUEST || exiting) {
				// false lets run() do the exit cleanup and notifyDestroyed() on its next pass.
				sm_instance.destroyApp(false);				
			}
		}
		catch (Exception e) { 
			if (Debugger.DEBUG_TOOLKIT) {
				Debugger.exceptionCaught(e, "GetMoreGame::logicUpdate() opening browser failed.");
			}
			success = false;
		}

		if (Statics.REMOVE_DISPLAYABLE_IN_NETWORK_COMMUNICATIONS &&
			!Statics.REMOVE_DISPLAYABLE_FULLY) {
			Toolkit.setVisible(true);
		}

		return success;
	}

	/** Skips manual pause. */
	public static void skipManualPause() {
		sm_skipManualPause = true;
	}

	/** Checks manual pause. */
	public virtual void checkManualPause() {
		// A real frame gap over 2 s is treated as a hidden pause, and a pause-then-resume event
		// pair is sent. The skip flag lets openBrowser suppress this once, and it is cleared after
		// every check.
		if (!sm_skipManualPause && getRealDeltaTime() > 2000) {
			if (Statics.FIX_BROKEN_CLOCK_ON_MANUAL_PAUSE) {
				// Clamp this.
				if (getRealDeltaTime() <= 60000 || getRealDeltaTime() >= 62500) {
					
					// Call soft pause.
					if (Statics.USE_SOUND && Statics.STOP_SOUND_ON_PAUSE) {
						Toolkit.pauseMusic();
						Toolkit.stopSoundEffect();
					}
				
					// Implement pausing by hand.
					appEventOccurred(APP_EVENT_PAUSE);
					Toolkit.toolkitEventOccurred(0);
				
					// Implement resume by hand.
					appEventOccurred(APP_EVENT_RESUME);
					Toolkit.toolkitEventOccurred(1);
				}
			}
			else {
				// Call soft pause.
				if (Statics.USE_SOUND && Statics.STOP_SOUND_ON_PAUSE) {
					Toolkit.pauseMusic();
					Toolkit.stopSoundEffect();
				}
				
				// Implement pausing by hand.
				appEventOccurred(APP_EVENT_PAUSE);
				Toolkit.toolkitEventOccurred(0);
				
				// Implement resume by hand.
				appEventOccurred(APP_EVENT_RESUME);
				Toolkit.toolkitEventOccurred(1);
			}
		}
		sm_skipManualPause = false;
	}

	/** Skip one loop iteration forcefully (toolkit loop). Reset flag after frame.*/
	public static void skipLoop() {
		sm_skipLoop = true;
	}

	/** Toolkit super class skip timer update forcefully (all timer updates). */
	public static void skipTimer() {
		sm_skipTimer = true;
	}

	/** Pass the controller status. Users may override this method to change mapping. 
	 *  controllerID, identification number for the game controller.
      *  eventSource, value to tell  what component issued the change. Values are Stickey_X, Stickey_Y, and Stickey_DPad.
	*/
	public virtual void controllerEventOccurred(int controllerID, int eventSource, int value1, int value2, int value3) {
		Toolkit.translateControllerEventToKeyEvent(eventSource, value1, value2, value3);
	}

	/**
	 * Maps the controller event to game action.
	 * @param eventID the id of the event.
	 * @return the mapped game action int of -100 if no game action is found.
	 */
	public virtual int mapControllerEventToGameAction(int eventID) {
		int gameAction = eventID;
		switch (gameAction) {
			// Controller codes -1000 to -1007 map to number-pad keys; any other code returns
			// GAME_ACTION_ID_NONE (-100).
			case -1000 : return Canvas.KEY_NUM2;
			case -1001 : return Canvas.KEY_NUM8;
			case -1002 : return Canvas.KEY_NUM4;
			case -1003 : return Canvas.KEY_NUM6;
			case -1004 : return Canvas.KEY_NUM5;
			case -1005 : return Canvas.KEY_STAR;
			case -1006 : return Canvas.KEY_POUND;
			case -1007 : return Canvas.KEY_NUM0;
			default : return GAME_ACTION_ID_NONE;
		}
	}

	/** Skip the logic update. */
	public virtual void skipLogicUpdate(bool skip) {
		m_skipLogicUpdate = skip;
		// pause the sound as well when skip it.
		if (Statics.USE_SOUND) {
			// Sound is paused even when skip is false; callers resume music themselves.
			Toolkit.pauseMusic();
			Toolkit.stopSoundEffect();
		}
	}
}
