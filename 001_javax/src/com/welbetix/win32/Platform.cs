using System;
using java.lang;
using java.io;

namespace com.welbetix.win32
{
	/**
	 * This class supports various functions required for per-device support of BluE on Win32 devices
	 */
	public class Platform
	{
		/// <summary>
		/// The numeric values are not persisted. Devices are identified only by the name string in
		/// the device file.
		/// </summary>
		private enum DeviceID
		{
			UNKNOWN_DEVICE = 0,
			SONY_ERICSSON_X1 = 1,
			SAMSUNG_I617 = 2,
			HTC_DASH = 3,
			HTC_SHADOW = 4,
			SAMSUNG_I770 = 5,
			LG_CT810= 6,
			SAMSUNG_I910 = 7,
			HTC_TILT = 8,
			HTC_DIAMOND = 9,
			HTC_TOUCH_PRO_2 = 10,
		};

		/**
		 * Quirks that behaviour of BluE is changed
		 * (usually improved) when encountered on a specific WinmCE device.
		 */
		public enum Quirk
		{
			SOFTKEY_BUTTONS_INSET_TOWARDS_MIDDLE	= 0,	/**< The left and right softkey buttons are moved slightly inwards */
			HOME_KEY_DOESNT_EXIT					= 1,	/**< Home button on these devices sends emulated softkey events, not the real BACK_BUTTON.  The original Windows BACK_BUTTON can never be captured by bluE */
			SINGLE_SOUND_EFFECTS_PLAY_IMPROPERLY	= 2,	/**< The SND_ASYNC flag doesn't work properly (sound is played twice when SND_ALIAS flag is used) */
			OS_SCREEN_FLASHES_ON_STARTUP			= 3,	/**< The native OS screen flashes when a BluE application is started for the first time after a reset */
			DIALER_LAUNCHING_PROBLEMS				= 4,	/**< Launching the phone dialer flickers the screen and sets a message to retry connecting on next rasterize */
			SCREEN_SHUTOFF_PROBLEMS					= 5,	/**< Call to SystemIdleTimerReset() every nine seconds prevents the device's screen from switching off */
			PRESSING_TOUCHSCREEN_LOWERS_PERFORMANCE	= 6,	/**< Performance drops considerably when something is touched on the touchscreen */
			GC_RUNNING_EVERY_FRAME_REDUCES_PROBLEMS	= 7,	/**< Running the GC every frame makes timer GC problems visible earlier, and in some cases prevents nasty crashes and hangs */
			VISUAL_CORRUPTION_ON_TASK_MANAGER_LAUNCH_AFTER_SUSPEND		= 8,	/**< When device display is set off by power save and launched again, old data is visible */
			RELEASE_VIDEO_MEMORY_WHEN_INTERRUPTED	= 9,	/**< Incoming phone, message or reminder causes a crash if there's too much video memory in use by other applications. To prevent this, bluE drops (destroys) up to 500 images. */
			VIDEO_CORRUPTED_ON_SLIDE_EVENT			= 10,	/**< When device is suspended and then launched with slide event, display is mangled. Lessened by invalidating window on resume. */
			TOTAL_NUMBER = 11
		};

		public enum Keypad
		{
			LAYOUT_NORMAL,
			LAYOUT_SONY_ERICSSON_X1,
			LAYOUT_SAMSUNG_I617		/**< i617 thumb keyboard is too different to be mapped to keyboard direct scancode config */ 
		}

		public static void init()
		{
			try
			{
				// The device file holds one exact lowercase name. Each byte is taken as one
				// character, so a trailing newline or other extra bytes make no name match and
				// leave the device unknown with no quirks.
				string configFileNameID = "did";
				string devicePath = java.lang.TransXUtils.qualifyPath( configFileNameID );
				bool fileExists = System.IO.File.Exists( devicePath );
				if ( fileExists )
				{
					sm_fileStream = new System.IO.FileStream( devicePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read );
					Char[] data = new Char[ sm_fileStream.Length ];
					for ( int i = 0; i < sm_fileStream.Length; i ++ )
					{
						data[ i ] = (char)sm_fileStream.ReadByte ();
					}
					string deviceName = new string( data );
					// An unknown name leaves the defaults: UNKNOWN_DEVICE, normal keypad and 0
					// sleep time.
					if ( deviceName.CompareTo( "unknown_device" ) != 0 )
					{
						if ( deviceName.CompareTo( "sony_ericsson_x1" ) == 0 )
						{
							sm_deviceID = DeviceID.SONY_ERICSSON_X1;
							sm_keypadLayout = Keypad.LAYOUT_SONY_ERICSSON_X1;
						}
						else if (deviceName.CompareTo("samsung_i617") == 0)
						{
							sm_deviceID = DeviceID.SAMSUNG_I617;
							sm_keypadLayout = Keypad.LAYOUT_SAMSUNG_I617;
							sm_sleepTimeBetweenCycles = 10;
						}
						else if ( deviceName.CompareTo( "htc_dash" ) == 0 )
						{
							sm_deviceID = DeviceID.HTC_DASH;
						}
						else if ( deviceName.CompareTo( "htc_shadow" ) == 0 )
						{
							sm_deviceID = DeviceID.HTC_SHADOW;
							sm_sleepTimeBetweenCycles = 10;
						}
						else if ( deviceName.CompareTo( "samsung_i770" ) == 0 )
						{
							sm_deviceID = DeviceID.SAMSUNG_I770;
						}
						else if ( deviceName.CompareTo( "lg_ct810" ) == 0 )
						{
							sm_deviceID = DeviceID.LG_CT810;
						}
						else if ( deviceName.CompareTo( "samsung_i910" ) == 0 )
						{
							sm_deviceID = DeviceID.SAMSUNG_I910;
						}
						else if (deviceName.CompareTo( "htc_tilt" ) == 0)
						{
							sm_deviceID = DeviceID.HTC_TILT;
						}
						else if (deviceName.CompareTo( "htc_diamond" ) == 0)
						{
							sm_deviceID = DeviceID.HTC_DIAMOND;
						}
						else if ( deviceName.CompareTo( "htc_touch_pro_2" ) == 0 )
						{
							sm_deviceID = DeviceID.HTC_TOUCH_PRO_2;
						}
						
					}
					sm_fileStream.Close();
					// Quirks are set only when the file exists. Any exception while reading is
					// logged and all quirks stay off.
					detectQuirks();
				}
			}
			catch ( System.Exception ex )
			{
				Console.WriteLine( ex.ToString() );
			}
		}

		/// <summary>
		/// Maps the detected device to its quirk flags. A device can have several quirks and a
		/// quirk can apply to several devices.
		/// </summary>
		private static void detectQuirks()
		{
			if ( sm_deviceID == DeviceID.SAMSUNG_I617 || sm_deviceID == DeviceID.SAMSUNG_I770 || sm_deviceID == DeviceID.HTC_TILT )
			{
				sm_quirk[ (int)Quirk.SOFTKEY_BUTTONS_INSET_TOWARDS_MIDDLE ] = true;
			}

			if ( sm_deviceID == DeviceID.SAMSUNG_I617 || sm_deviceID == DeviceID.HTC_SHADOW )
			{
				sm_quirk[ (int)Quirk.HOME_KEY_DOESNT_EXIT ] = true;
			}

			if ( sm_deviceID == DeviceID.SAMSUNG_I617 )
			{
				sm_quirk[ (int)Quirk.SINGLE_SOUND_EFFECTS_PLAY_IMPROPERLY ] = true;
			}

			if( sm_deviceID == DeviceID.SAMSUNG_I617 || sm_deviceID == DeviceID.HTC_SHADOW )
			{
				sm_quirk[ (int)Quirk.OS_SCREEN_FLASHES_ON_STARTUP ] = true;
			}
			
			if ( sm_deviceID == DeviceID.HTC_SHADOW || sm_deviceID == DeviceID.SAMSUNG_I617 )
			{
				sm_quirk[ (int)Quirk.DIALER_LAUNCHING_PROBLEMS ] = true;
			}
			
			if ( sm_deviceID == DeviceID.LG_CT810 || sm_deviceID == DeviceID.SAMSUNG_I770 || sm_deviceID == DeviceID.HTC_SHADOW || sm_deviceID == DeviceID.SAMSUNG_I910 || sm_deviceID == DeviceID.HTC_TILT )
			{
				sm_quirk[ (int)Quirk.SCREEN_SHUTOFF_PROBLEMS ] = true;
			}
			
			if ( sm_deviceID == DeviceID.SAMSUNG_I910 || sm_deviceID == DeviceID.HTC_TILT )
			{
				sm_quirk[ (int)Quirk.PRESSING_TOUCHSCREEN_LOWERS_PERFORMANCE ] = true;
			}
			
			if ( sm_deviceID == DeviceID.HTC_DIAMOND )
			{
				sm_quirk[ (int)Quirk.GC_RUNNING_EVERY_FRAME_REDUCES_PROBLEMS ] = true;
			}
			
			if ( sm_deviceID == DeviceID.HTC_SHADOW )
			{
				sm_quirk[ (int)Quirk.VISUAL_CORRUPTION_ON_TASK_MANAGER_LAUNCH_AFTER_SUSPEND ] = true;
			}
			
			if ( sm_deviceID == DeviceID.SONY_ERICSSON_X1 )
			{
				sm_quirk[ (int)Quirk.RELEASE_VIDEO_MEMORY_WHEN_INTERRUPTED ] = true;
			}

			if( sm_deviceID == DeviceID.HTC_TILT || sm_deviceID == DeviceID.HTC_TOUCH_PRO_2)
			{
				sm_quirk[ (int)Quirk.VIDEO_CORRUPTED_ON_SLIDE_EVENT] = true;
			}
		}

		public static bool hasQuirk( Quirk quirkID )
		{
			// An out-of-range value, including TOTAL_NUMBER, reports false instead of throwing.
			if ( (int)quirkID >= 0 && (int)quirkID < (int)Quirk.TOTAL_NUMBER )
			{
				return sm_quirk[ (int)quirkID ];
			}
			return false;
		}

		public static Keypad getKeypadLayout()
		{
			return sm_keypadLayout;
		}
		
		public static int getSleepTimeBetweenCycles()
		{
			return sm_sleepTimeBetweenCycles;
		}	

		/**
		 * Called once per tick so that suitable device specific handlers can be called
		 */
		public static void handlePerTickIssues()
		{
			if ( hasQuirk( Quirk.SCREEN_SHUTOFF_PROBLEMS ) == true )
			{
				// TickCount is in milliseconds, so the idle timer is reset about every nine
				// seconds. Subtracting the stored tick keeps this working when TickCount wraps
				// around.
				if ( Environment.TickCount - sm_timeSystemIdleTimerResetInvoked > 9000 )
				{
					Device.SystemIdleTimerReset();
					sm_timeSystemIdleTimerResetInvoked = Environment.TickCount;
				}
			}
			if ( hasQuirk( Quirk.GC_RUNNING_EVERY_FRAME_REDUCES_PROBLEMS ) == true )
			{
				// A full collection followed by waiting for finalizers runs every tick on this
				// device, which costs frame time.
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
		}

		private static bool[]		sm_quirk									= new bool[ (int)Quirk.TOTAL_NUMBER ];
		
		private static DeviceID		sm_deviceID;
		private static System.IO.FileStream sm_fileStream;
		
		private static Keypad		sm_keypadLayout;
		
		/// <summary>
		/// Starting from 0 makes the first tick after boot reset the idle timer once more than nine
		/// seconds have passed since startup.
		/// </summary>
		private static int			sm_timeSystemIdleTimerResetInvoked			= 0;
		private static int			sm_sleepTimeBetweenCycles					= 0;
	}
}
