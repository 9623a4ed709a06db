/*
 * A canvas that draws into an off-screen square image and tracks held game keys as a bitmask. The
 * game draws through getGraphics, flushGraphics invalidates and updates the window, and paint
 * copies the image onto it. Key events arrive through WindowEventListener methods reimplemented
 * explicitly here. These set or clear bits, then decide whether to forward the key to the
 * overridable key callbacks.
 */
namespace javax.microedition.lcdui.game
{
	using System;

	using com.welbetix.blue;
	using com.welbetix.blue.backends;

	using myvector = System.Drawing;

	public class GameCanvas : Canvas, WindowEventListener
	{
		/// <summary>
		/// Each game action has its own bit, and held keys combine, so UP and FIRE together read as
		/// 0x102.
		/// </summary>
		public const int DOWN_PRESSED		= 0x00000040;
		public const int FIRE_PRESSED 		= 0x00000100;
		public const int GAME_A_PRESSED 	= 0x00000200;
		public const int GAME_B_PRESSED 	= 0x00000400;
		public const int GAME_C_PRESSED 	= 0x00000800;
		public const int GAME_D_PRESSED 	= 0x00001000;
		public const int LEFT_PRESSED 		= 0x00000004;
		public const int RIGHT_PRESSED 		= 0x00000020;
		public const int UP_PRESSED 		= 0x00000002;
		
		private Image m_backbuffer;
		private Graphics m_graphics;

		private int m_keyStates;

		/// <summary>
		/// When true, game-action keys only update the bitmask while other keys still reach the
		/// callbacks; when false, every key is forwarded as well.
		/// </summary>
		private readonly bool m_suppress;

		protected GameCanvas(bool suppressKeyEvents)
		{
			int size;

			myvector::Rectangle screen = System.Windows.Forms.Screen.PrimaryScreen.Bounds;

			// The side is the larger screen dimension, so a 240 by 320 screen gives a 320 by 320
			// image that covers either orientation.
			size = Math.Max(screen.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);

			m_backbuffer = MIDP.Backend.createImage(size, size);
			m_graphics = m_backbuffer.getGraphics();
			m_graphics.setColor(0xffffff);
			m_graphics.fillRect(0, 0, size, size);
			m_graphics.reset();

			m_keyStates = 0;
			m_suppress = suppressKeyEvents;
		}
		
		public void flushGraphics()
		{
			repaint();
			serviceRepaints();
		}

		public void flushGraphics(int x, int y, int width, int height)
		{
			repaint(x, y, width, height);
			serviceRepaints();
		}

		protected Graphics getGraphics()
		{
			// Each call returns a reset Graphics for the same buffer, so all of them draw into one
			// image.
			Graphics g = m_backbuffer.getGraphics();
			g.reset();
			return g;
		}

		public int getKeyStates()
		{
			// Reading does not clear any bit; a bit stays set until that key's release event.
			return m_keyStates;
		}

		public override void paint(Graphics g)
		{
			g.drawImage(m_backbuffer, 0, 0, Graphics.TOP | Graphics.LEFT);
		}

		void WindowEventListener.keyReleased(int keyCode)
		{
			// Releasing a game key clears only its own bit, so other held keys stay set.
			switch (getGameAction(keyCode))
			{
				case GameCanvas.FIRE:
					m_keyStates &= ~GameCanvas.FIRE_PRESSED;
					break;
				case GameCanvas.UP:
					m_keyStates &= ~GameCanvas.UP_PRESSED;
					break;
				case GameCanvas.DOWN:
					m_keyStates &= ~GameCanvas.DOWN_PRESSED;
					break;
				case GameCanvas.LEFT:
					m_keyStates &= ~GameCanvas.LEFT_PRESSED;
					break;
				case GameCanvas.RIGHT:
					m_keyStates &= ~GameCanvas.RIGHT_PRESSED;
					break;
				case GameCanvas.GAME_A:
					m_keyStates &= ~GameCanvas.GAME_A_PRESSED;
					break;
				case GameCanvas.GAME_B:
					m_keyStates &= ~GameCanvas.GAME_B_PRESSED;
					break;
				case GameCanvas.GAME_C:
					m_keyStates &= ~GameCanvas.GAME_C_PRESSED;
					break;
				case GameCanvas.GAME_D:
					m_keyStates &= ~GameCanvas.GAME_D_PRESSED;
					break;
				default:
					if (m_suppress)
					{
						keyReleased(keyCode);
					}
					break;
			}

			// Without suppression every key is forwarded, game keys included, after the bitmask is
			// updated.
			if (!m_suppress)
			{
				keyReleased(keyCode);
			}
		}

		void WindowEventListener.keyPressed(int keyCode)
		{
			switch (getGameAction(keyCode))
			{
				case GameCanvas.FIRE:
					m_keyStates |= GameCanvas.FIRE_PRESSED;
					break;
				case GameCanvas.UP:
					m_keyStates |= GameCanvas.UP_PRESSED;
					break;
				case GameCanvas.DOWN:
					m_keyStates |= GameCanvas.DOWN_PRESSED;
					break;
				case GameCanvas.LEFT:
					m_keyStates |= GameCanvas.LEFT_PRESSED;
					break;
				case GameCanvas.RIGHT:
					m_keyStates |= GameCanvas.RIGHT_PRESSED;
					break;
				case GameCanvas.GAME_A:
					m_keyStates |= GameCanvas.GAME_A_PRESSED;
					break;
				case GameCanvas.GAME_B:
					m_keyStates |= GameCanvas.GAME_B_PRESSED;
					break;
				case GameCanvas.GAME_C:
					m_keyStates |= GameCanvas.GAME_C_PRESSED;
					break;
				case GameCanvas.GAME_D:
					m_keyStates |= GameCanvas.GAME_D_PRESSED;
					break;
				default:
					if (m_suppress)
					{
						keyPressed(keyCode);
					}
					break;
			}

			if (!m_suppress)
			{
				keyPressed(keyCode);
			}
		}

		void WindowEventListener.keyRepeated(int keyCode)
		{
			// Repeats leave the bitmask alone. They are forwarded as keyPressed, not keyRepeated,
			// under the same suppression rule.
			switch (getGameAction(keyCode))
			{
				case GameCanvas.FIRE:
				case GameCanvas.LEFT:
				case GameCanvas.UP:
				case GameCanvas.RIGHT:
				case GameCanvas.DOWN:
				case GameCanvas.GAME_A:
				case GameCanvas.GAME_B:
				case GameCanvas.GAME_C:
				case GameCanvas.GAME_D:

				break;
				default:

				if (m_suppress)
				{
					keyPressed(keyCode);
				}

				break;
			}

			if (!m_suppress)
			{
				keyPressed(keyCode);
			}
		}
	}
}
