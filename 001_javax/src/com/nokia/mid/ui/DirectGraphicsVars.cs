namespace com.nokia.mid.ui
{
	/// <summary>
	/// Manipulation flags of DirectGraphics.
	/// </summary>
	public sealed class DirectGraphicsVars
	{
		public const int FLIP_HORIZONTAL = 0x2000;
		public const int FLIP_VERTICAL = 0x4000;
	}
}
