using System.Drawing;
using java.lang;
using javax.microedition.m3g;
using javax.microedition.lcdui;

namespace com.welbetix.blue.backends {
	//Common interface containing methods that all windows (CE and DX) must implement
	internal interface Window {
		//Properties
		string Text { get; set; }
		/// <summary>
		/// Size of the window's drawable area, reported to WindowEventListener.sizeChanged.
		/// </summary>
		int Width { get; }
		int Height { get; }
		bool Visible { get; set; }
		bool Fullscreen { get; set; }
		bool Focused { get; }

		/// <summary>
		/// Write-only: the window pushes input and paint events to the one listener it was given.
		/// </summary>
		WindowEventListener EventListener { set; }


		//Methods
		#region Window creation
		void Invalidate();
		void Invalidate(System.Drawing.Rectangle r);
		void Update();
		#endregion

		void Close();
	}
}
