using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

/// <summary>Classic mode, its pause and its after-game screens, played from the start as a user plays them.</summary>
public class ClassicJobTests
{
	static T Get<T>(string name) { return (T)typeof(ElneNia).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
	static int Menu { get { return ElneNia.smGameState == 1 ? ElneNia.smCurrentMenu : -1; } }
	static bool Box { get { return Get<bool>("sm_showTextBox"); } }
	static int[] Ball { get { return GameEngine.smBalls[0]; } }
	static int[] Paddle { get { return GameEngine.smPaddle[0]; } }
	static int Width { get { return GameEngine.PLAYFIELD_W * GameEngine.PHYSICS_BLOCK_WIDTH; } }
	static int PaddleX { get { return Paddle[GameEngine.OBJ_X_OFFSET] + Paddle[GameEngine.OBJ_COL_RECT_WIDTH_OFFSET] / 2; } }
	static IEnumerable<int> Bricks
	{
		get
		{
			int[] layer = GameEngine.smLayersMetadata[0];
			for (int i = layer[GameEngine.LAYER_TILE_VEC_POS_OFFSET], end = i + layer[1]; i < end; i++)
				if (GameEngine.isTileSimplexAlive(GameEngine.smTileVector[i]))
					yield return GameEngine.smTileVector[i];
		}
	}
	static bool Waiting { get { return ElneNia.smGameState == 3 && GameEngine.smMinigameState == 4 && Ball[1] == 18; } }

	/// <summary>Main menu, Classic (the item below Ultimate); the first game asks the tutorial query, answered with a soft key.</summary>
	static IEnumerable Classic(GameRun g, int answer, bool first = true)
	{
		if (first)
		{
			// A new player, as in a new process: the game's own reset of progress
			ElneNia.resetGame();
			foreach (object o in g.ToMainMenu()) yield return o;
		}
		g.Key(GameRun.DOWN);
		yield return null;
		g.Key(GameRun.FIRE);
		if (!first)
			yield break;
		foreach (object o in g.Until(() => Menu == 19)) yield return o;
		Assert.Equal(5, GameEngine.smLives);
		Assert.Equal(4, Get<int>("sm_numOfContinues"));
		g.Key(answer);
		foreach (object o in g.Until(() => ElneNia.smGameState == 3 && GameEngine.smMinigameState == 4)) yield return o;
	}

	/// <summary>One pass of play with keys: Fire launches, closes a hint box or ends a countdown; left and right steer.</summary>
	static void Steer(GameRun g, int left, int right, int fire, int aim)
	{
		if (Waiting || Ball[1] == 17 || Box || Get<int>("sm_menuPauseTimer") > 0)
			g.Key(fire);
		else if (aim < PaddleX - 20)
			g.Key(left);
		else if (aim > PaddleX + 20)
			g.Key(right);
	}

	/// <summary>Where to hold the paddle so that the ball, leaving it at angle 114 - 100 * offset / width (64 straight up, 256 a turn), flies at a brick.</summary>
	static int Aim()
	{
		int w = Paddle[GameEngine.OBJ_COL_RECT_WIDTH_OFFSET], x = Ball[4], vy = Ball[7], y = Paddle[GameEngine.OBJ_Y_OFFSET];
		if (vy > 0)
			x += Ball[6] * (y - Ball[5]) / vy;
		x = x < 0 ? -x : x > Width ? 2 * Width - x : x;
		int aim = x, best = int.MaxValue;
		foreach (int tile in Bricks)
		{
			int tx = GameEngine.playfieldToWorld(0, GameEngine.getTileSimplexXPos(tile), true) + GameEngine.PHYSICS_BLOCK_WIDTH / 2;
			int ty = GameEngine.playfieldToWorld(0, GameEngine.getTileSimplexYPos(tile), false) + GameEngine.PHYSICS_BLOCK_HEIGHT / 2;
			int offset = (int)((114 - Math.Atan2(y - ty, tx - x) * 128 / Math.PI) * w / 100);
			if (Math.Abs(tx - x) < best)
			{
				best = Math.Abs(tx - x);
				aim = x - Math.Max(0, Math.Min(w, offset)) + w / 2;
			}
		}
		return aim;
	}

	[Fact]
	public void ClassicNewGameHintsClearedLevelAndTouch()
	{
		GameRun.Play(ClassicPlay, seconds: 90);
	}

	IEnumerable ClassicPlay(GameRun g)
	{
		foreach (object o in Classic(g, GameRun.LSK)) yield return o;
		// The first hint box closes with soft key 1 (the left one)
		foreach (object o in g.Until(() => Box)) yield return o;
		g.Key(GameRun.LSK);
		yield return null;
		Assert.False(Box);

		// Keys 4, 6 and 5 aim the ball at the bricks; the cleared level gives 1000 and loads the next
		int beforeBonus = -1;
		foreach (object o in g.Until(() =>
		{
			if (GameEngine.smMinigameState == 8 || GameEngine.smMinigameState == 11)
				beforeBonus = GameEngine.smPoints;
			Steer(g, '4', '6', '5', Aim());
			return ElneNia.sm_currentLevel > 0;
		})) yield return o;
		Assert.Equal(beforeBonus + 1000, GameEngine.smPoints);
		foreach (object o in g.Until(() => Waiting)) yield return o;
		Assert.Equal(1, ElneNia.sm_currentLevel);
		Assert.Equal(4, Bricks.Count());

		// Touch: holding the screen left of the paddle brings the paddle there
		int py = GameEngine.worldToScreenY(Paddle[GameEngine.OBJ_Y_OFFSET]);
		GameRun.Canvas.pointerPressed(40, py - 60);
		foreach (object o in g.Wait(1500)) yield return o;
		GameRun.Canvas.pointerReleased(40, py - 60);
		int px = GameEngine.worldToScreenX(PaddleX);
		Assert.InRange(px, 34, 46);
		// A press on the paddle launches the ball; dragging it moves the paddle along
		GameRun.Canvas.pointerPressed(px, py + 2);
		foreach (object o in g.Wait(100)) yield return o;
		Assert.Equal(16, Ball[1]);
		GameRun.Canvas.pointerDragged(px + 80, py + 2);
		foreach (object o in g.Wait(1500)) yield return o;
		GameRun.Canvas.pointerReleased(px + 80, py + 2);
		Assert.InRange(GameEngine.worldToScreenX(PaddleX), px + 60, px + 86);
		// The mouse moved over the window with no button held drags nothing
		for (int x = 10; x <= 30; x += 10)
			g.Hover(x, py + 2);
		foreach (object o in g.Wait(1500)) yield return o;
		Assert.InRange(GameEngine.worldToScreenX(PaddleX), px + 60, px + 86);

		// The last mine spent in the middle slot clears the paddle's mine bit in the pass over the slots
		Paddle[2] |= GameEngine.PADDLE_STATE_POWER_UP_MINE_MASK;
		GameEngine.smNumOfKilledMines = GameEngine.POWER_UP_NUM_OF_MINES - 1;
		GameEngine.smMines[1][0] = 1 << 31 | 1 << 16;
		for (int k = 0; k < GameEngine.POWER_UP_NUM_OF_MINES; k++)
			GameEngine.updatePowerUps(GameEngine.OBJ_MINE, k, 0);
		Assert.Equal(0, Paddle[2] & GameEngine.PADDLE_STATE_POWER_UP_MINE_MASK);
	}

	static int Int(sbyte[] record, int at) { return record[at] << 24 | (byte)record[at + 1] << 16 | (byte)record[at + 2] << 8 | (byte)record[at + 3]; }

	[Fact]
	public void PauseMenuCountdownSystemPauseAndBackToMainMenu()
	{
		GameRun.Play(Pause);
	}

	IEnumerable Pause(GameRun g)
	{
		foreach (object o in Classic(g, GameRun.RSK)) yield return o;
		Assert.False(Get<bool>("sm_useTutorial"));
		foreach (object o in g.Until(() => { g.Key('5'); return Ball[1] == 16; })) yield return o;
		// Soft key 9, tapped on the right of the soft-key bar, pauses
		GameRun.Canvas.pointerPressed(220, Toolkit.getScreenHeight() + 8);
		GameRun.Canvas.pointerReleased(220, Toolkit.getScreenHeight() + 8);
		foreach (object o in g.Until(() => Menu == 4)) yield return o;
		int[] at = { Ball[4], Ball[5] };
		// Music slider (item 4) one up, tutorial switch (item 7) on, back up to Resume
		foreach (int key in new[] { GameRun.DOWN, GameRun.RIGHT, GameRun.DOWN, GameRun.RIGHT, GameRun.UP, GameRun.UP, GameRun.FIRE })
		{
			g.Key(key);
			foreach (object o in g.Wait(80)) yield return o;
		}
		Assert.Equal(1, Toolkit.getMusicVolume());
		Assert.True(Get<bool>("sm_useTutorial"));
		// Resuming saves the settings; the ball stands still through the 3-second countdown, then the
		// first hint of the tutorial now on shows, and Fire closes it
		foreach (object o in g.Until(() => ElneNia.smGameState == 3)) yield return o;
		Assert.Equal(new sbyte[] { 0, 0, 0, 1, 1 }, Toolkit.readRecord("s").Take(5));
		Assert.InRange(Get<int>("sm_menuPauseTimer"), 2500, 3000);
		foreach (object o in g.Wait(2000)) yield return o;
		Assert.Equal(at, new[] { Ball[4], Ball[5] });
		foreach (object o in g.Until(() => Box)) yield return o;
		Assert.True(Get<int>("sm_menuPauseTimer") <= 0);
		g.Key(GameRun.FIRE);
		yield return null;
		Assert.False(Box);

		// A system pause opens the pause menu too; its right soft key goes back to the main menu,
		// and the game left is saved: level 0, 4 continues, score 0, 5 lives
		g.pauseApp();
		g.startApp();
		foreach (object o in g.Until(() => Menu == 4)) yield return o;
		g.Key(GameRun.RSK);
		foreach (object o in g.Until(() => Menu == 2)) yield return o;
		sbyte[] game = Toolkit.readRecord("g");
		Assert.Equal(new[] { 0, 4, 0, 5 }, new[] { Int(game, 89), Int(game, 93), Int(game, 97), Int(game, 101) });
	}

	[Fact]
	public void LostLivesLeadToResultBrickPileContinueMenus()
	{
		GameRun.Play(AfterGame);
	}

	IEnumerable AfterGame(GameRun g)
	{
		foreach (object o in Classic(g, GameRun.RSK)) yield return o;
		// The first ball is aimed at a brick; after that the paddle keeps away from the ball
		foreach (object o in g.Until(() =>
		{
			Steer(g, GameRun.LEFT, GameRun.RIGHT, GameRun.FIRE, GameEngine.smPoints == 0 ? Aim() : Ball[4] < Width / 2 ? Width : 0);
			return Menu == 23;
		})) yield return o;
		// The result: no lives left, one of the 4 continues spent, the first score the new highest
		IHighScore scores = Get<IHighScore>("smHighScoreManager");
		Assert.Equal(new[] { 0, 3, GameEngine.smPoints }, new[] { GameEngine.smLives, Get<int>("sm_numOfContinues"), scores.getScore(1, 1)[0] });
		Assert.True(Get<bool>("sm_highscoreAchieved"));
		g.Key(GameRun.LSK);
		foreach (object o in g.Until(() => Menu == 24)) yield return o;
		// The brick pile; no achievement in so short a game, so then the continue menu (25)
		g.Key(GameRun.LSK);
		foreach (object o in g.Until(() => Menu == 25)) yield return o;
		// Its second item leaves for the main menu; Classic then offers continue or new game (28)
		g.Key(GameRun.DOWN);
		yield return null;
		g.Key(GameRun.FIRE);
		foreach (object o in g.Until(() => Menu == 2)) yield return o;
		foreach (object o in Classic(g, 0, false)) yield return o;
		foreach (object o in g.Until(() => Menu == 28)) yield return o;
		g.Key(GameRun.FIRE);
		foreach (object o in g.Until(() => Waiting)) yield return o;
		Assert.Equal(new[] { 0, 3, 5, 0 }, new[] { ElneNia.sm_currentLevel, Get<int>("sm_numOfContinues"), GameEngine.smLives, GameEngine.smPoints });
	}
}
