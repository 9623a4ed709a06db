/*
 * Holds the player state codes, which rise by 100 from CLOSED to STARTED, and -1 for an unknown
 * time.
 */
namespace javax.microedition.media
{
	public sealed class PlayerVars
	{
		public static long TIME_UNKNOWN = -1L;
		public const int CLOSED = 0;
		public const int UNREALIZED = 100;
		public const int REALIZED = 200;
		public const int PREFETCHED = 300;
		public const int STARTED = 400;
		
		public PlayerVars()
		{
		}
	}
}
