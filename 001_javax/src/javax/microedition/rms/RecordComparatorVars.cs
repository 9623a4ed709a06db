/*
 * Holds the comparison results PRECEDES, EQUIVALENT and FOLLOWS as -1, 0 and 1.
 */
namespace javax.microedition.rms
{
	public sealed class RecordComparatorVars
	{
		public static int PRECEDES   = -1;
		public static int EQUIVALENT = 0;
		public static int FOLLOWS    = 1;
	}
}
