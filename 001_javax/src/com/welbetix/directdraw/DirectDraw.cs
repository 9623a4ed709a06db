/*
 * Creates the DirectDraw interface through ddraw.dll, passing null pointers for the device GUID
 * and outer unknown, and turns any result other than OK into an exception naming the error.
 */
namespace com.welbetix.directdraw
{
	using System;
	using System.Runtime.InteropServices;

	public static class DirectDraw
	{
		[DllImport("ddraw.dll", SetLastError=true)]
		public static extern DDError DirectDrawCreate(IntPtr lpGUID, out IDirectDraw lplpDD, IntPtr pUnkOuter);

		public static IDirectDraw Create()
		{
			IDirectDraw returnValue;
			DDError result = DirectDrawCreate(IntPtr.Zero, out returnValue, IntPtr.Zero);
			switch(result)
			{
				case DDError.OK:
					return returnValue;
				default:
					throw new Exception("DirectDrawCreate returned " + result.ToString());
			}
		}
	}
}
