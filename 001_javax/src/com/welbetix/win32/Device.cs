using System;
using System.Runtime.InteropServices;

namespace com.welbetix.win32
{
	/// <summary>
	/// Device state of Windows CE: display rotation and the idle timer.
	/// </summary>
	public class Device
	{
		/// <summary>
		/// Rotation of the display, as the DMDO_* values of Windows CE.
		/// </summary>
		public enum Orientation
		{
			Angle0 = 0,
			Angle90 = 1,
			Angle180 = 2,
			Angle270 = 4
		}

		[DllImport("coredll", EntryPoint = "SystemIdleTimerReset")]
		private static extern void sysSystemIdleTimerReset();

		private Device()
		{
		}

		/// <summary>
		/// Read from the rotation angle that Windows CE keeps in the registry; a device without
		/// the value is not rotated.
		/// </summary>
		public static Orientation DisplayOrientation
		{
			get
			{
				object angle = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\System\GDI\Rotation", "Angle", 0);
				switch (angle is int ? (int)angle : 0)
				{
					case 90:
						return Orientation.Angle90;
					case 180:
						return Orientation.Angle180;
					case 270:
						return Orientation.Angle270;
					default:
						return Orientation.Angle0;
				}
			}
		}

		/// <summary>
		/// Keeps the device from suspending or switching the screen off for the idle timeout.
		/// </summary>
		public static void SystemIdleTimerReset()
		{
			sysSystemIdleTimerReset();
		}
	}
}
