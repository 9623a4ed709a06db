/*
 * Declares the platform layer that the lcdui classes are built on: each concrete backend quits the
 * application and creates images, windows and fonts of its own kind.
 */
using javax.microedition.lcdui;

namespace com.welbetix.blue.backends
{
	public abstract class Backend
	{
		public abstract void Quit();
		internal abstract Image createImage(Image source);
		internal abstract Image createImage(int width, int height);
		internal abstract Image createRGBImage(int[] rgb, int width, int height, bool processAlpha);
        internal abstract Image createImage(System.IO.Stream stream);
		internal abstract Window createWindow();

		internal abstract Font createFont(int face, int style, int size);

	}
}
