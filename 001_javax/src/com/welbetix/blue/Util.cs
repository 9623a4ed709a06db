namespace com.welbetix.blue
{
	using System;

	using javax.microedition.lcdui;

	internal class Util
	{
		private Util()
		{
		}

		/// <summary>
		/// Views the array as bytes without copying, so what is written through the view lands in
		/// the array (String.getBytes encodes into it).
		/// </summary>
		internal static byte[] convertBytes(sbyte[] b)
		{
			return (byte[])(Array)b;
		}

		/// <summary>
		/// A new sbyte array with the same bits, a true sbyte[] that Array.Copy and
		/// System.arraycopy accept next to the game's own arrays.
		/// </summary>
		internal static sbyte[] convertBytes(byte[] b)
		{
			sbyte[] s = new sbyte[b.Length];
			Buffer.BlockCopy(b, 0, s, 0, b.Length);
			return s;
		}

		/// <summary>
		/// Maps a Windows virtual-key code to the MIDP key code the canvas reports. Most codes pass
		/// unchanged: the arrows and Enter, which getGameAction turns into game actions, the digits,
		/// whose codes are already KEY_NUM0 to KEY_NUM9, and the soft keys F1 (left) and F2 (right),
		/// as on Windows Mobile. The keypad's digits become digits, its * and the phone's star key
		/// (F8) become KEY_STAR, and the phone's pound key (F9) becomes KEY_POUND.
		/// </summary>
		internal static int winToMIDP(int keyCode)
		{
			switch ((VirtualKeyCode)keyCode)
			{
				case VirtualKeyCode.MULTIPLY:
				case VirtualKeyCode.F8:
					return Canvas.KEY_STAR;
				case VirtualKeyCode.F9:
					return Canvas.KEY_POUND;
			}

			if (keyCode >= (int)VirtualKeyCode.NUMPAD0 && keyCode <= (int)VirtualKeyCode.NUMPAD9)
			{
				return keyCode - (int)VirtualKeyCode.NUMPAD0 + Canvas.KEY_NUM0;
			}

			return keyCode;
		}
	}
}
