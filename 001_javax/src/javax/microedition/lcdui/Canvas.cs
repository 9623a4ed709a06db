/*
 * The base for drawn screens. The constructor registers the canvas as the event listener of its
 * inherited window, key codes are translated to game actions and back, and repaint requests are
 * passed to that window. The key, pointer and visibility callbacks are empty virtual methods for
 * subclasses to override, and the capability queries answer true.
 */
namespace javax.microedition.lcdui
{
	using java.lang;

	using com.welbetix.blue;
	using com.welbetix.blue.backends;

	public abstract class Canvas : Displayable, WindowEventListener
	{
		public const int LEFT		= 0x00000002;
		public const int RIGHT		= 0x00000005;
		public const int UP			= 0x00000001;
		public const int DOWN		= 0x00000006;
		public const int FIRE		= 0x00000008;
		public const int GAME_A		= 0x00000009;
		public const int GAME_B		= 0x0000000A;
		public const int GAME_C		= 0x0000000B;
		public const int GAME_D		= 0x0000000C;
		public const int KEY_NUM0	= 0x00000030;
		public const int KEY_NUM1	= 0x00000031;
		public const int KEY_NUM2	= 0x00000032;
		public const int KEY_NUM3	= 0x00000033;
		public const int KEY_NUM4	= 0x00000034;
		public const int KEY_NUM5	= 0x00000035;
		public const int KEY_NUM6	= 0x00000036;
		public const int KEY_NUM7	= 0x00000037;
		public const int KEY_NUM8	= 0x00000038;
		public const int KEY_NUM9	= 0x00000039;
		public const int KEY_POUND	= 0x00000023;
		public const int KEY_STAR	= 0x0000002A;

		/// <summary>
		/// Event types the game passes with its key and pointer events (Toolkit.EVENT_KEY_PRESSED,
		/// EVENT_KEY_RELEASED, EVENT_SOFT_KEY_PRESSED and EVENT_POINTER_PRESSED, _RELEASED,
		/// _DRAGGED).
		/// </summary>
		public const int KEY_PRESSED				= 0;
		public const int KEY_RELEASED				= 1;
		public const int KEY_PRESSED_EVENT			= KEY_PRESSED;
		public const int KEY_RELEASED_EVENT			= KEY_RELEASED;
		/// <summary>
		/// Soft keys use 3. The pointer event values reuse 0 and 1 from the key events and add 2
		/// for dragging.
		/// </summary>
		public const int KEY_SOFTKEY_EVENT			= 3;
		public const int POINTER_PRESSED_EVENT		= 0;
		public const int POINTER_RELEASED_EVENT		= 1;
		public const int POINTER_DRAGGED_EVENT		= 2;

		protected Canvas()
		{
			// From construction on, the window's input events are routed to this canvas.
			m_window.EventListener = this;
		}

		public int getGameAction(int keyCode)
		{
			// Only the listed virtual keys map to actions; any other code yields 0, which matches
			// no action constant.
			switch ((VirtualKeyCode)keyCode)
			{
				case VirtualKeyCode.UP:
					return UP;
				case VirtualKeyCode.LEFT:
					return LEFT;
				case VirtualKeyCode.RIGHT:
					return RIGHT;
				case VirtualKeyCode.DOWN:
					return DOWN;
				case VirtualKeyCode.RETURN:
					return FIRE;
				case VirtualKeyCode.NUM1:
					return GAME_A;
				case VirtualKeyCode.NUM3:
					return GAME_B;
				case VirtualKeyCode.NUM7:
					return GAME_C;
				case VirtualKeyCode.NUM9:
					return GAME_D;
				default:
					break;
			}

			return 0;
		}

		public int getKeyCode(int gameAction)
		{
			// Maps each action to a keypad digit in the phone layout, for example UP to KEY_NUM2
			// and LEFT to KEY_NUM4; 0 or any other value throws.
			switch (gameAction)
			{
				case UP:
					return KEY_NUM2;
				case DOWN:
					return KEY_NUM8;
				case LEFT:
					return KEY_NUM4;
				case RIGHT:
					return KEY_NUM6;
				case FIRE:
					return KEY_NUM5;
				case GAME_A:
					return KEY_NUM1;
				case GAME_B:
					return KEY_NUM3;
				case GAME_C:
					return KEY_NUM7;
				case GAME_D:
					return KEY_NUM9;
				default:
					throw new IllegalArgumentException(new String("Invalid game action " + gameAction));
			}
		}

		public String getKeyName(int keyCode)
		{
			return null;
		}

		public bool hasPointerEvents()
		{
			return true;
		}

		public bool hasPointerMotionEvents()
		{
			return true;
		}

		public bool hasRepeatEvents()
		{
			return true;
		}

		public virtual void hideNotify()
		{
		}

		/// <summary>
		/// The new modifier hides the inherited method, so true is returned only when it is called
		/// through a Canvas reference.
		/// </summary>
		public new bool isDoubleBuffered()
		{
			return true;
		}

		public virtual void keyPressed(int keyCode)
		{
		}

		public virtual void keyReleased(int keyCode)
		{
		}

		public virtual void keyRepeated(int keyCode)
		{
		}

		public abstract void paint(Graphics g);

		public virtual void pointerDragged(int x, int y)
		{
		}

		public virtual void pointerPressed(int x, int y)
		{
		}

		public virtual void pointerReleased(int x, int y)
		{
		}

		public new void repaint()
		{
			m_window.Invalidate();
		}

		public new void repaint(int x, int y, int width, int height)
		{
			// Invalidates only the given rectangle instead of the whole window.
			m_window.Invalidate(new global::System.Drawing.Rectangle(x, y, width, height));
		}

		public void serviceRepaints()
		{
			// Calls Update on the window after repaint has invalidated it;
			// GameCanvas.flushGraphics relies on this pairing.
			m_window.Update();
		}

		public void setFullScreenMode(bool mode)
		{
			m_window.Fullscreen = mode;
		}

		public virtual void showNotify()
		{
		}

		public override void sizeChanged(int w, int h)
		{
		}
	}
}
