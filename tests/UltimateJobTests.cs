using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

/// <summary>Ultimate, Time Attack and Infinite Tower, played from the game's start.</summary>
public class UltimateJobTests
{
	const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
	static object F(string name, object o = null) { return (o == null ? typeof(ElneNia) : o.GetType()).GetField(name, Any).GetValue(o); }
	static int State { get { return (int)F("smGameState"); } }
	static int Menu { get { return (int)F("smCurrentMenu"); } }
	static MenuObject M(int i) { return ((MenuObject[])F("smMenu"))[i]; }
	static int[] Events(int m) { return (int[])F("mItemEvents", M(m)); }
	static int[] Locks(int m) { return Events(m).Select((e, i) => M(m).getSelectionItemState(i)).ToArray(); }
	static string Text(int m) { return string.Join(" ", ((java.lang.String[][])F("mItemTexts", M(m)))[0].Select(s => (string)s)); }
	static bool[] Unlocked { get { return (bool[])F("sm_unlocked"); } }

	/// <summary>
	/// Play until cond. Each pass counts as the longest frame the game steps (ElneNia.smPrevTime moved
	/// back); Fire is pressed for two passes of four; the paddle goes under the ball, or aside while the
	/// ball rises to an open way up, or always aside with lose. Without lose, bricks left in play set off
	/// the game's own nuke state (as a caught nuke does), which clears the playfield.
	/// </summary>
	static IEnumerable Play(GameRun g, Func<bool> cond, bool lose = false)
	{
		bool held = false;
		int n = 0;
		foreach (object o in g.Until(cond))
		{
			if (State == 3)
			{
				ElneNia.smPrevTime -= 50;
				int[] ball = GameEngine.smBalls[0], paddle = GameEngine.smPaddle[0];
				int w = paddle[GameEngine.OBJ_COL_RECT_WIDTH_OFFSET], right = GameEngine.PLAYFIELD_W * GameEngine.PHYSICS_BLOCK_WIDTH - w;
				int x = ball[GameEngine.OBJ_X_OFFSET] - w / 2;
				if (lose || GameEngine.smPlayfieldState == 2 && ball[GameEngine.OBJ_VY_OFFSET] < 0)
					x = x > right / 2 ? 0 : right;
				paddle[GameEngine.OBJ_X_OFFSET] = GameEngine.smPaddle[1][GameEngine.OBJ_X_OFFSET] = x;
				bool press = n++ % 4 < 2;
				if (press && !held) GameRun.Canvas.keyPressed(GameRun.FIRE);
				if (held && !press) GameRun.Canvas.keyReleased(GameRun.FIRE);
				held = press;
				if (!lose && GameEngine.smMinigameState == GameEngine.MINIGAME_STATE_PLAY && GameEngine.smNumOfTilesInSOI > 0)
				{
					GameEngine.smMinigameState = GameEngine.MINIGAME_STATE_NUKE_EXPLODES;
					GameEngine.smStateDuration = 300;
					GameEngine.smStateTime = 0;
				}
			}
			yield return o;
		}
		if (held)
			GameRun.Canvas.keyReleased(GameRun.FIRE);
	}

	/// <summary>Presses key and waits until cond.</summary>
	static IEnumerable Press(GameRun g, int key, Func<bool> cond)
	{
		g.Key(key);
		return g.Until(cond);
	}

	/// <summary>Up or Down until the menu's item is selected.</summary>
	static IEnumerable Select(GameRun g, int menu, int item)
	{
		while (M(menu).getSelectedItem() != item)
		{
			int from = M(menu).getSelectedItem();
			foreach (object o in Press(g, item < from ? GameRun.UP : GameRun.DOWN, () => M(menu).getSelectedItem() != from)) yield return o;
		}
	}

	/// <summary>The left soft key on each after-game screen (result, brick pile, achievements, unlocks) until cond.</summary>
	static IEnumerable AfterGame(GameRun g, Func<bool> cond, List<int> menus)
	{
		int n = 0;
		foreach (object o in g.Until(cond))
		{
			if (State == 1 && !menus.Contains(Menu))
				menus.Add(Menu);
			if (State == 1 && ++n % 20 == 0)
				g.Key(GameRun.LSK);
			yield return o;
		}
	}

	/// <summary>Pause (right soft key), then its right soft key Menu.</summary>
	static IEnumerable PauseMenu(GameRun g, Func<bool> cond)
	{
		foreach (object o in Press(g, GameRun.RSK, () => State == 1 && Menu == 4)) yield return o;
		foreach (object o in Press(g, GameRun.RSK, cond)) yield return o;
	}

	[Fact]
	public void UltimatePlaysAGeneratedTowerWithBossAndBonusThenContinuesOrConfirmsANewRun()
	{
		GameRun.Play(g => Ultimate(g));
	}

	IEnumerable Ultimate(GameRun g)
	{
		foreach (object o in g.ToMainMenu()) yield return o;
		// Earlier runs in this process leave their progress in the game's statics; a new process has none
		ElneNia.resetGame();
		// Ultimate is selected first; the first time it asks for the tutorial and then starts at once
		foreach (object o in Press(g, GameRun.FIRE, () => Menu == 19)) yield return o;
		foreach (object o in Press(g, GameRun.RSK, () => State == 3)) yield return o;
		int[][] layers = GameEngine.smLayersMetadata;
		Assert.Equal(new[] { 1, 5 }, new[] { GameEngine.smMinigameType, GameEngine.smNumOfPlayfields });
		Assert.Contains(layers[4][0], new[] { GameEngine.PLAYFIELD_TYPE_SNAKE, GameEngine.PLAYFIELD_TYPE_SPACE_INVADERS });
		Assert.Equal(GameEngine.PLAYFIELD_TYPE_BONUS, layers[5][0]);

		// The tower is played up to its boss on top; its bonus brick opens the bonus playfield
		HashSet<int> played = new HashSet<int>();
		Func<bool> segmentDone = () =>
		{
			if (GameEngine.smMinigameState == GameEngine.MINIGAME_STATE_PLAY)
				played.Add(GameEngine.smPlayfieldType);
			return Menu == 24;
		};
		foreach (object o in Play(g, segmentDone)) yield return o;
		Assert.Superset(new HashSet<int> { 0, layers[4][0], GameEngine.PLAYFIELD_TYPE_BONUS }, played);
		int score = GameEngine.smPoints;

		// The after-game screens list what the achievement points unlock; the next tower follows
		List<int> menus = new List<int>();
		foreach (object o in AfterGame(g, () => State == 3, menus)) yield return o;
		int points = ElneNia.currentAchievementPoints();
		Assert.Equal(new[] { 20, 60, 100, 140, 180 }.Select(limit => points >= limit), Unlocked);
		Assert.Equal(Unlocked[0], menus.Contains(32));

		// Back in the main menu, Ultimate offers Continue and the difficulties, locked until unlocked
		foreach (object o in PauseMenu(g, () => Menu == 2)) yield return o;
		foreach (object o in Press(g, GameRun.FIRE, () => Menu == 20)) yield return o;
		Assert.Equal(new[] { 204, 205, 206, 207, 208 }, Events(20));
		Assert.Equal(new[] { 0, 0, Unlocked[0] ? 0 : 1, Unlocked[1] ? 0 : 1, Unlocked[3] ? 0 : 1 }, Locks(20));
		foreach (object o in Press(g, GameRun.FIRE, () => State == 3)) yield return o;
		Assert.Equal(new[] { score, 5 }, new[] { GameEngine.smPoints, (int)F("sm_revolutionTowerBaseHeight") });

		// A difficulty instead asks first (menu 21); no returns to menu 20, yes starts a new run
		foreach (object o in PauseMenu(g, () => Menu == 2)) yield return o;
		foreach (object o in Press(g, GameRun.FIRE, () => Menu == 20)) yield return o;
		foreach (object o in Select(g, 20, 1)) yield return o;
		foreach (object o in Press(g, GameRun.FIRE, () => Menu == 21)) yield return o;
		foreach (object o in Press(g, GameRun.RSK, () => Menu == 20)) yield return o;
		foreach (object o in Select(g, 20, 1)) yield return o;
		foreach (object o in Press(g, GameRun.FIRE, () => Menu == 21)) yield return o;
		foreach (object o in Press(g, GameRun.LSK, () => State == 3)) yield return o;
		Assert.Equal(new[] { 0, 0 }, new[] { GameEngine.smPoints, (int)F("sm_revolutionTowerBaseHeight") });
	}

	[Fact]
	public void TimeAttackAndInfiniteOpenOnTheirPointsAndEndInSecondsAndRounds()
	{
		// A saved game whose achievements hold 180 points, written by the game's own saveGame
		GameRun.Play(g => Achieved(g));
		GameRun.Play(g => TimeAttackAndInfinite(g), false);
	}

	IEnumerable Achieved(GameRun g)
	{
		foreach (object o in g.ToMainMenu()) yield return o;
		ElneNia.resetGame();
		int[] achieved = (int[])F("smAchievementState");
		for (int i = 0; ElneNia.currentAchievementPoints() < 180; i++)
			achieved[i] = 2;
		ElneNia.saveGame();
		ElneNia.resetGame();
	}

	IEnumerable TimeAttackAndInfinite(GameRun g)
	{
		foreach (object o in g.ToMainMenu()) yield return o;
		Assert.Equal(180, ElneNia.currentAchievementPoints());
		// Locked until a game's end shows the unlocks; Fire on a locked item does nothing
		Assert.Equal(new[] { 1, 1 }, new[] { M(2).getSelectionItemState(3), M(2).getSelectionItemState(4) });
		foreach (object o in Select(g, 2, 3)) yield return o;
		g.Key(GameRun.FIRE);
		foreach (object o in g.Wait(200)) yield return o;
		Assert.Equal(2, Menu);

		// An Ultimate game lost to its end: the unlock list, then continue? (menu 25) quits to the main menu
		foreach (object o in Select(g, 2, 1)) yield return o;
		foreach (object o in Press(g, GameRun.FIRE, () => Menu == 19)) yield return o;
		foreach (object o in Press(g, GameRun.RSK, () => State == 3)) yield return o;
		foreach (object o in Play(g, () => State == 1, true)) yield return o;
		List<int> menus = new List<int>();
		foreach (object o in AfterGame(g, () => Menu == 25, menus)) yield return o;
		Assert.Contains(32, menus);
		Assert.All(Unlocked, Assert.True);
		foreach (object o in Select(g, 25, 1)) yield return o;
		foreach (object o in Press(g, GameRun.FIRE, () => Menu == 2)) yield return o;
		Assert.Equal(new[] { 0, 0 }, new[] { M(2).getSelectionItemState(3), M(2).getSelectionItemState(4) });

		// Time Attack: menu 20 without Continue, a tower without boss, time that stops in the pause;
		// leaving from the pause asks first (menu 35), and its result is the seconds played
		foreach (object o in Select(g, 2, 3)) yield return o;
		foreach (object o in Press(g, GameRun.FIRE, () => Menu == 20)) yield return o;
		Assert.Equal(new[] { 0, 205, 206, 207, 208 }, Events(20));
		Assert.Equal(1, M(20).getSelectedItem());
		foreach (object o in Press(g, GameRun.FIRE, () => State == 3)) yield return o;
		Assert.Equal(new[] { 2, 0 }, new[] { GameEngine.smMinigameType, GameEngine.smLayersMetadata[4][0] });
		foreach (object o in Play(g, () => (int)F("sm_timeAttackTimer") > 2000)) yield return o;
		foreach (object o in PauseMenu(g, () => Menu == 35)) yield return o;
		int time = (int)F("sm_timeAttackTimer");
		foreach (object o in g.Wait(300)) yield return o;
		foreach (object o in Press(g, GameRun.RSK, () => Menu == 4)) yield return o;
		foreach (object o in Press(g, GameRun.FIRE, () => State == 3)) yield return o;
		Assert.Equal(time, (int)F("sm_timeAttackTimer"));
		foreach (object o in Play(g, () => State == 1, true)) yield return o;
		Assert.Equal(23, Menu);
		Assert.EndsWith(" " + (int)F("sm_timeAttackTimer") / 1000, Text(23));
		Assert.InRange((int)F("sm_timeAttackTimer"), time + 1000, 600000);
		foreach (object o in AfterGame(g, () => Menu == 25, menus)) yield return o;
		foreach (object o in Press(g, GameRun.RSK, () => Menu == 2)) yield return o;

		// Infinite Tower: its pause leaves through menu 35 (yes); a game to its end shows the rounds
		foreach (object o in Select(g, 2, 4)) yield return o;
		foreach (object o in Press(g, GameRun.FIRE, () => Menu == 20)) yield return o;
		foreach (object o in Press(g, GameRun.FIRE, () => State == 3)) yield return o;
		Assert.Equal(3, GameEngine.smMinigameType);
		foreach (object o in PauseMenu(g, () => Menu == 35)) yield return o;
		foreach (object o in Press(g, GameRun.LSK, () => Menu == 2)) yield return o;
		foreach (object o in Select(g, 2, 4)) yield return o;
		foreach (object o in Press(g, GameRun.FIRE, () => Menu == 20)) yield return o;
		foreach (object o in Press(g, GameRun.FIRE, () => State == 3)) yield return o;
		foreach (object o in Play(g, () => State == 1, true)) yield return o;
		Assert.Equal(23, Menu);
		Assert.EndsWith(" " + (ElneNia.sm_infiniteTowerBase + GameEngine.smSOI + 1), Text(23));
	}
}
