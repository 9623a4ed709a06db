namespace com.nokia.mid.ui
{
	/// <summary>
	/// Nokia's device control API. The backlight stays on while the idle timer is reset.
	/// </summary>
	public class DeviceControl : java.lang.Object
	{
		/// <summary>
		/// Any level above 0 keeps the display lit for another idle timeout; 0 lets it go dark
		/// when the timeout runs out.
		/// </summary>
		public static void setLights(int num, int level)
		{
			if (level > 0)
				com.welbetix.win32.Device.SystemIdleTimerReset();
		}
	}
}
