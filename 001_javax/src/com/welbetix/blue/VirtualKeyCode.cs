namespace com.welbetix.blue
{
	/// <summary>
	/// Windows virtual-key codes (winuser.h) of the keys the runtime maps. On Windows Mobile the
	/// phone's keys send these too: the soft keys F1 and F2, the star key F8, the pound key F9.
	/// </summary>
	public enum VirtualKeyCode
	{
		RETURN		= 0x0D,
		LEFT		= 0x25,
		UP			= 0x26,
		RIGHT		= 0x27,
		DOWN		= 0x28,
		NUM1		= 0x31,
		NUM3		= 0x33,
		NUM7		= 0x37,
		NUM9		= 0x39,
		NUMPAD0		= 0x60,
		NUMPAD9		= 0x69,
		MULTIPLY	= 0x6A,
		F8			= 0x77,
		F9			= 0x78
	}
}
