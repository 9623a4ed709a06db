using System;

namespace java.lang
{
	/// <summary>
	/// Memory figures of the managed heap: total is the process working set, free what the
	/// collector does not hold of it.
	/// </summary>
	public class Runtime : Object
	{
		private static Runtime sm_runtime = new Runtime();

		private Runtime()
		{
		}

		public static Runtime getRuntime()
		{
			return sm_runtime;
		}

		public long freeMemory()
		{
			return global::System.Math.Max(0, totalMemory() - GC.GetTotalMemory(false));
		}

		public long totalMemory()
		{
			return global::System.Math.Max(global::System.Diagnostics.Process.GetCurrentProcess().WorkingSet64, GC.GetTotalMemory(false));
		}
	}
}
