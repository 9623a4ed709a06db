/*
 * The base for form items. It defines appearance and layout flag constants and gives every member
 * an empty virtual body, returning null or 0, for subclasses to override.
 */
namespace javax.microedition.lcdui
{
	using java.lang;

	public class Item : Object
	{
		public const int 	PLAIN 					= 0;
		public const int	HYPERLINK				= 1;
		public const int	BUTTON					= 2;
		/// <summary>
		/// Horizontal alignment uses the low two bits, values 0 to 3.
		/// </summary>
		public const int	LAYOUT_DEFAULT			= 0;
		public const int	LAYOUT_LEFT				= 1;
		public const int	LAYOUT_RIGHT			= 2;
		public const int	LAYOUT_CENTER			= 3;	
		/// <summary>
		/// Vertical alignment uses 16 and 32, so VCENTER is their union, and LAYOUT_CENTER |
		/// LAYOUT_VCENTER is 51. The values after it are single bits to OR in.
		/// </summary>
		public const int	LAYOUT_TOP				= 16;
		public const int	LAYOUT_BOTTOM			= 32;
		public const int	LAYOUT_VCENTER			= 48;
		public const int	LAYOUT_NEWLINE_BEFORE	= 256;
		public const int	LAYOUT_NEWLINE_AFTER	= 512;
		public const int	LAYOUT_SHRINK			= 1024;
		public const int	LAYOUT_EXPAND			= 2048;
		public const int	LAYOUT_VSHRINK			= 4096;
		public const int	LAYOUT_VEXPAND			= 8192;
		public const int	LAYOUT_2				= 16384;	
	
		public virtual void addCommand(Command cmd) {
		}

		public virtual String getLabel() {
			return null;
		}

		public virtual int getLayout() {
			return 0;
		}

		public virtual int getMinimumHeight() {
			return 0;
		}

		public virtual int getMinimumWidth() {
			return 0;
		}

		public virtual int getPreferredHeight() {
			return 0;
		}

		public virtual int getPreferredWidth() {
			return 0;
		}

		public virtual void notifyStateChanged() {
		}

		public virtual void removeCommand(Command cmd) {
		}

		public virtual void setDefaultCommand(Command cmd) {
		}

		public virtual void setItemCommandListener(ItemCommandListener l) {
		}

		public virtual void setLabel(String label) {
		}

		public virtual void setLayout(int layout) {
		}

		public virtual void setPreferredSize(int width, int height) {
		}
	}
}
