/*
 * Checks that VisualEngine draws what GameEngine holds. Frame renders one frame into an offscreen
 * image and reads its pixels back. The test runs a classic level for one update and renders it,
 * then removes a tile, the paddle and the ball and renders again to compare pixels. A third render
 * with multiplier 2 checks that only part of the HUD changes.
 */
using System;
using com.welbetix.blue;
using com.welbetix.blue.backends;
using javax.microedition.lcdui;
using Xunit;

public class VisualEngineTests
{
	static VisualEngineTests()
	{
		// Setting the backend can throw InvalidOperationException, which is swallowed so the class
		// still loads.
		try { MIDP.Backend = new DotNetBackend(); } catch (InvalidOperationException) { }
	}

	static int[] Frame(int w, int h)
	{
		Image image = Image.createImage(w, h);
		VisualEngine.doDraw(image.getGraphics(), w, h);
		// Pixels come back row-major, so point (x, y) sits at index y * w + x, as in the asserts
		// below.
		int[] rgb = new int[w * h];
		image.getRGB(rgb, 0, w, 0, 0, w, h);
		return rgb;
	}

	[Fact]
	public void ClassicFrameShowsBricksPaddleAndBallWhereGameEngineHasThem()
	{
		// Loading and the start of play, in the order ElneNia runs them for a classic level
		Toolkit.create(null);
		SpriteObject.initialize();
		GameEngine.initMathematics();
		GameEngine.init();
		int w = Toolkit.getScreenWidth(), h = Toolkit.getScreenHeight();
		VisualEngine.initialize(w, h);
		for (int step = 0; step < 4; step++)
			VisualEngine.initGraphics(step);
		ElneNia.sm_currentGameMode = 2;
		GameEngine.smMinigameType = GameEngine.MINIGAME_TYPE_CLASSIC;
		GameEngine.recalculateTranspose();
		VisualEngine.reinitialize(w, h);
		GameEngine.setupClassicModeLevel(0);
		GameEngine.reset(w, h);
		GameEngine.logicUpdate(40);

		int tile = GameEngine.smLayersMetadata[0][GameEngine.LAYER_TILE_VEC_POS_OFFSET];
		int[] paddle = GameEngine.smPaddle[0], ball = GameEngine.smBalls[0];
		// Adding 4 screen pixels moves the sample from the tile's mapped position onto the brick
		// itself.
		int bx = GameEngine.worldToScreenX(GameEngine.playfieldToWorld(0, GameEngine.getTileSimplexXPos(GameEngine.smTileVector[tile]), true)) + 4;
		int by = GameEngine.worldToScreenY(GameEngine.playfieldToWorld(0, GameEngine.getTileSimplexYPos(GameEngine.smTileVector[tile]), false)) + 4;
		// Samples the centre of the paddle's collision rectangle.
		int px = GameEngine.worldToScreenX(paddle[GameEngine.OBJ_X_OFFSET] + paddle[GameEngine.OBJ_COL_RECT_WIDTH_OFFSET] / 2);
		int py = GameEngine.worldToScreenY(paddle[GameEngine.OBJ_Y_OFFSET] + paddle[GameEngine.OBJ_COL_RECT_HEIGHT_OFFSET] / 2);
		int cx = GameEngine.worldToScreenX(ball[GameEngine.OBJ_X_OFFSET]), cy = GameEngine.worldToScreenY(ball[GameEngine.OBJ_Y_OFFSET]);
		int[] with = Frame(w, h);

		// The same frame without them shows the playfield at those points, and the same around them
		GameEngine.smTileVector[tile] = GameEngine.killTileSimplex(GameEngine.smTileVector[tile]);
		paddle[GameEngine.OBJ_STATE_OFFSET] = ball[GameEngine.OBJ_STATE_OFFSET] = GameEngine.OBJ_STATE_INACTIVE;
		int[] without = Frame(w, h);
		foreach (int[] p in new[] { new[] { bx, by }, new[] { px, py }, new[] { cx, cy } })
			Assert.NotEqual(without[p[1] * w + p[0]], with[p[1] * w + p[0]]);
		// Points 6 to 9 pixels off each object must stay unchanged, so each object only alters
		// pixels near itself.
		foreach (int[] p in new[] { new[] { bx - 6, by - 6 }, new[] { cx - 9, cy }, new[] { px, py + 9 } })
			Assert.Equal(without[p[1] * w + p[0]], with[p[1] * w + p[0]]);

		// A multiplier above 1 stands in the HUD at 3/8 of the width, clear of the level in the middle
		GameEngine.smCurrentMultiplier = 2;
		int[] times2 = Frame(w, h);
		GameEngine.smCurrentMultiplier = 1;
		int changed = 0;
		// w times the screen row of playfield row 1 covers every pixel above that row.
		for (int i = 0; i < w * GameEngine.playfieldToScreenY(1); i++)
			if (times2[i] != without[i])
			{
				// With w = 240, changes must fall in columns 60 to 116.
				Assert.InRange(i % w, w / 4, w / 2 - 4);
				changed++;
			}
		// Requires a visible change, so the range check cannot pass on nothing.
		Assert.NotEqual(0, changed);
	}
}
