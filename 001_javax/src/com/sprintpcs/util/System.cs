namespace com.sprintpcs.util
{
	/// <summary>
	/// Sprint's system API: the exit URI is opened by the platform when the program ends.
	/// </summary>
	public class System : java.lang.Object
	{
		private static string sm_exitURI;

		public static void setExitURI(java.lang.String uri)
		{
			if (sm_exitURI == null)
			{
				global::System.AppDomain.CurrentDomain.ProcessExit += delegate
				{
					if (sm_exitURI != null)
						com.welbetix.win32.Shell.Execute(sm_exitURI);
				};
			}
			sm_exitURI = (string)uri;
		}
	}
}
