/*
 * Enables display scaling, then runs a new ElneNia only if setting the title bar text returns
 * true.
 */
namespace Wall
{
	using com.welbetix.blue;
	using javax.microedition.midlet;
	
	internal class Program
	{
		
		static void  Main(System.String[] args)
		{
			MIDP.ScaleDisplay = true;
			if (com.welbetix.blue.MIDP.SetTitleBarText("Brick Breaker Revolution"))
			{
				MIDP.Run(new ElneNia());
			}
		}
	}
}
