/*
 * A linear congruential generator on a 48-bit seed: next advances the seed and returns its top
 * bits, and the other methods build ints, longs, floats and doubles from them.
 */
namespace java.util
{
	using java.lang;

	public class Random
	{
		private long sm_seed;

		public Random()
			: this(System.currentTimeMillis())
		{
		}

		public Random(long seed)
		{
			setSeed(seed);
		}

		protected int next(int bits)
		{
			sm_seed = sm_seed * 0x5DEECE66D + 11L & 0xffffffffffffL;

			return (int) ((unchecked(sm_seed >> (48 - bits))) & ((1L << bits) - 1));
		}

		public double nextDouble()
		{
			return (((long)(next(26)) << 27) + next(27)) / (double)(1L << 53);
		}

		public float nextFloat()
		{
			return next(24) / ((float)(1 << 24));
		}

		public int nextInt() {
			return next(32);
		}

		public int nextInt(int n) {
			if (n <= 0) {
				throw new IllegalArgumentException((String)"n must be positive");
			}

			// For a power of two it takes the high bits; n = 8 gives next(31) >> 28, a value from
			// 0 to 7.
			if ((n & -n) == n) {
				return (int)((n * (long)next(31)) >> 31);
			}

			int bits;
			int val;
			do {
				bits = next(31);
				val = bits % n;
			} while (bits - val + (n - 1) < 0);
			return val;
		}

		public long nextLong() {
			return ((long)next(32) << 32) + next(32);
		}

		public void setSeed(long seed) {
			sm_seed = (seed ^ 0x5DEECE66DL) & ((1L << 48) - 1);
		}
	}
}
