/*
 * Plays the menu side of the game with scripted keys and pointer taps, then checks the game's
 * static state through reflection. Field and Call reach ElneNia's statics by name, and Int reads
 * big-endian ints from saved records. At and M test for a menu in game state 1, and To and Keys
 * build sequences of presses. Several tests call GameRun.Play twice, the second time with fresh:
 * false, to check that what the first run saved is read back when the game starts again.
 */
using System;
using System.Collections;
using System.Reflection;
using Xunit;

/// <summary>The menu side of the game, run from its start as a user runs it.</summary>
public class MenuJobTests
{
	const int L = GameRun.LSK, R = GameRun.RSK, DOWN = GameRun.DOWN, LEFT = GameRun.LEFT, RIGHT = GameRun.RIGHT, FIRE = GameRun.FIRE;

	static object Field(string name)
	{
		// Reads a static field by name, public or not. A misspelt name makes GetField return null
		// and the call throw.
		return typeof(ElneNia).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).GetValue(null);
	}

	static object Call(string name)
	{
		// Only private static methods with no parameters can be invoked this way.
		return typeof(ElneNia).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
	}

	static int Int(sbyte[] b, int at)
	{
		// Big-endian: the first byte keeps its sign through the shift, and the others are cast to
		// byte so they do not sign-extend. For example, bytes 0, 0, 4, -46 give 4 << 8 | 210 =
		// 1234.
		return b[at] << 24 | (byte)b[at + 1] << 16 | (byte)b[at + 2] << 8 | (byte)b[at + 3];
	}

	static bool At(int menu)
	{
		// True only in game state 1 with the given menu current.
		return ElneNia.smGameState == 1 && ElneNia.smCurrentMenu == menu;
	}

	static Func<bool> M(int menu)
	{
		return () => At(menu);
	}

	/// <summary>Down until the main menu item is selected.</summary>
	static IEnumerable To(GameRun g, int item)
	{
		// Each Down press gets a condition that holds at once, so the selection is checked again
		// after every single press.
		while (GameRun.Menu(2).getSelectedItem() != item)
			foreach (object o in g.Press(DOWN, () => true)) yield return o;
	}

	/// <summary>Presses each key in turn, each followed by the wait for its screen (or one pass).</summary>
	static IEnumerable Keys(GameRun g, params object[] steps)
	{
		// Steps come in pairs of key and condition; a null condition waits for just one pass.
		for (int i = 0; i < steps.Length; i += 2)
			foreach (object o in g.Press((int)steps[i], (Func<bool>)steps[i + 1] ?? (() => true))) yield return o;
	}

	[Fact]
	public void StartLoadsAsksForSoundShowsSplashesAndKeepsTheAnswer()
	{
		GameRun.Play(FirstStart);
		// This run only waits for the game to leave state 0, which is far enough for the saved
		// settings to load.
		GameRun.Play(g => g.Until(() => ElneNia.smGameState != 0), fresh: false);
		// The answer came back from RMS.xml on the next start
		Assert.Equal(0, Toolkit.getMusicVolume());
	}

	static IEnumerable FirstStart(GameRun g)
	{
		int most = 0;
		foreach (object o in g.Until(() => At(1)))
		{
			// Tracks the largest value of smVars[1] seen while waiting for menu 1; it must reach
			// 100.
			most = Math.Max(most, ((int[])Field("smVars"))[1]);
			yield return o;
		}
		Assert.Equal(100, most);
		g.Type("F2");
		// No: saved, then the publisher splash, by itself the game splash, which a tap skips
		foreach (object o in g.Until(() => ElneNia.smGameState == 2)) yield return o;
		foreach (object o in g.Until(() => ElneNia.smGameState == 10)) yield return o;
		// This tap skips the game splash.
		g.Tap(120, 150);
		foreach (object o in g.Until(() => At(2))) yield return o;
		sbyte[] s = Toolkit.readRecord("s");
		// Record "s" is 39 bytes, and its leading int is the music volume, which stays 0 after the
		// sound query is answered No.
		Assert.Equal(4 + 1 + 34, s.Length);
		Assert.Equal(0, Int(s, 0));
	}

	[Fact]
	public void MainMenuItemsOpenByKeysAndPointerLockedModesDontStartExitAsksFirst()
	{
		GameRun.Play(MainMenuByKeys);
		GameRun.Play(MainMenuByPointer, seconds: 20);
	}

	static IEnumerable MainMenuByKeys(GameRun g)
	{
		foreach (object o in g.ToMainMenu()) yield return o;
		MenuObject main = GameRun.Menu(2);
		// Down visits items 2 to 7, then 10 and 11, and wraps to 1; items 8 and 9 are never
		// selected.
		foreach (int item in new[] { 2, 3, 4, 5, 6, 7, 10, 11, 1 })
			foreach (object o in g.Press(DOWN, () => main.getSelectedItem() == item)) yield return o;
		// Items 1 and 2 have state 0, and the locked modes 3 and 4 have state 1.
		Assert.Equal(new[] { 0, 0, 1, 1 }, new[] { main.getSelectionItemState(1), main.getSelectionItemState(2), main.getSelectionItemState(3), main.getSelectionItemState(4) });
		foreach (int locked in new[] { 3, 4 })
		{
			foreach (object o in To(g, locked)) yield return o;
			foreach (object o in Keys(g, FIRE, null)) yield return o;
			foreach (object o in g.Wait(300)) yield return o;
			// Fire on a locked item leaves the main menu open.
			Assert.True(At(2));
		}
		foreach (object o in To(g, 5)) yield return o;
		// Starting on item 5, each Fire opens that item's screen and R goes back: 5 opens menu 14,
		// 6 game state 5, 7 menu 5, 10 menu 8, 11 menu 13, and wrapping to item 1 opens menu 19.
		foreach (object o in Keys(g, FIRE, M(14), R, M(2), DOWN, null, FIRE, (Func<bool>)(() => ElneNia.smGameState == 5), R, M(2),
			DOWN, null, FIRE, M(5), R, M(2), DOWN, null, FIRE, M(8), R, M(2), DOWN, null, FIRE, M(13), R, M(2), DOWN, null, FIRE, M(19)))
			yield return o;
	}

	static IEnumerable MainMenuByPointer(GameRun g)
	{
		foreach (object o in g.ToMainMenu()) yield return o;
		MenuObject main = GameRun.Menu(2);
		// One tap selects a row, a second opens it; a tap below the canvas is a soft key
		int[] items = { 1, 2, 3, 4, 5, 6, 7, 10, 11 };
		for (int row = 1; row <= items.Length; row++)
		{
			// Rows are 24 px apart starting at y 67. row % 9 sends the ninth tap to y 67 and
			// items[0], so the loop runs from the second row to the first.
			g.Tap(120, 67 + 24 * (row % 9));
			foreach (object o in g.Until(() => main.getSelectedItem() == items[row % 9])) yield return o;
		}
		// Row 7 is item 10: the first tap selects it, and the second opens menu 8.
		g.Tap(120, 67 + 24 * 7);
		g.Tap(120, 67 + 24 * 7);
		foreach (object o in g.Until(() => At(8))) yield return o;
		// This tap is below the canvas at the right, so it acts as the right soft key and goes
		// back.
		g.Tap(200, 310);
		foreach (object o in g.Until(() => At(2))) yield return o;
		// Row 3 is item 4, which is locked, so two taps leave menu 2 open.
		g.Tap(120, 67 + 24 * 3);
		g.Tap(120, 67 + 24 * 3);
		foreach (object o in g.Wait(300)) yield return o;
		Assert.True(At(2));
		// The right soft key on the main menu opens menu 3, and pressing it again returns to menu
		// 2.
		g.Tap(200, 310);
		foreach (object o in g.Until(() => At(3))) yield return o;
		g.Tap(200, 310);
		foreach (object o in g.Until(() => At(2))) yield return o;
		g.Tap(200, 310);
		foreach (object o in g.Until(() => At(3))) yield return o;
		// Yes ends the game: the run ends before this wait does
		g.Tap(20, 310);
		foreach (object o in g.Until(() => false)) yield return o;
	}

	[Fact]
	public void SettingsHelpAboutAndProfilePages()
	{
		GameRun.Play(Pages);
	}

	static IEnumerable Pages(GameRun g)
	{
		// Answering the sound query Yes gives a music volume of 3, the starting point for the
		// slider below.
		foreach (object o in g.ToMainMenu(true)) yield return o;
		// Settings: music slider 3 -> 2, tutorial on, reset asks first; back saves them
		foreach (object o in To(g, 7)) yield return o;
		foreach (object o in Keys(g, FIRE, M(5), LEFT, (Func<bool>)(() => Toolkit.getMusicVolume() == 2), DOWN, null, RIGHT, (Func<bool>)(() => (bool)Field("sm_useTutorial")))) yield return o;
		// The third settings row opens the reset question, menu 18. R declines back to menu 5, and
		// a second R leaves to menu 2.
		foreach (object o in Keys(g, DOWN, null, FIRE, M(18), R, M(5), R, M(2))) yield return o;
		sbyte[] s = Toolkit.readRecord("s");
		// The saved record holds the music volume 2 in its leading int and the tutorial flag 1 in
		// byte 4.
		Assert.Equal(new[] { 2, 1 }, new[] { Int(s, 0), s[4] });
		// Help: its five pages; power-ups turn with Right and Left over the available ones
		foreach (object o in To(g, 10)) yield return o;
		foreach (object o in Keys(g, FIRE, M(8), FIRE, M(9), R, M(8), DOWN, null, FIRE, M(10), R, M(8), DOWN, null, FIRE, M(11))) yield return o;
		int first = (int)Field("sm_powerupMenuIndex");
		foreach (object o in Keys(g, RIGHT, null)) yield return o;
		int next = (int)Field("sm_powerupMenuIndex");
		// Right moves to a different index that is marked as available.
		Assert.True(next != first && GameEngine.POWERUP_AVAILABLE[next]);
		foreach (object o in Keys(g, LEFT, null)) yield return o;
		Assert.Equal(first, (int)Field("sm_powerupMenuIndex"));
		// The fourth and fifth help items open menus 12 and 33.
		foreach (object o in Keys(g, R, M(8), DOWN, null, FIRE, M(12), R, M(8), DOWN, null, FIRE, M(33), R, M(8), R, M(2))) yield return o;
		// About, then Profile: statistics, achievements and milestones, turned with Right
		foreach (object o in Keys(g, DOWN, null, FIRE, M(13), R, M(2))) yield return o;
		foreach (object o in To(g, 5)) yield return o;
		// Profile, menu 14, opens statistics as menu 15 and achievements as menu 16.
		foreach (object o in Keys(g, FIRE, M(14), FIRE, M(15), R, M(14), DOWN, null, FIRE, M(16))) yield return o;
		int page = (int)Field("smAchievementMenuPage");
		foreach (object o in Keys(g, RIGHT, null)) yield return o;
		Assert.Equal(page + 1, (int)Field("smAchievementMenuPage"));
		foreach (object o in Keys(g, R, M(14), DOWN, null, FIRE, M(17))) yield return o;
		page = (int)Field("sm_milestoneScreenIndex");
		foreach (object o in Keys(g, RIGHT, null)) yield return o;
		Assert.Equal(page + 1, (int)Field("sm_milestoneScreenIndex"));
		foreach (object o in Keys(g, R, M(14), R, M(2))) yield return o;
	}

	[Fact]
	public void HighScoreTableShowsTheBestScoreAndKeepsIt()
	{
		GameRun.Play(HighScores);
		GameRun.Play(g => g.Until(() => ElneNia.smGameState != 0), fresh: false);
		// The 1234 score is read back after the game starts again.
		Assert.Equal(1234, ((IHighScore)Field("smHighScoreManager")).getScore(1, 1)[0]);
	}

	static IEnumerable HighScores(GameRun g)
	{
		foreach (object o in g.ToMainMenu()) yield return o;
		// A classic game ends with 1234 points, through the game's own check
		ElneNia.sm_currentGameMode = 2;
		GameEngine.smPoints = 1234;
		Call("checkHighScore");
		foreach (object o in To(g, 6)) yield return o;
		// Item 6 opens game state 5; the second item there shows the table.
		foreach (object o in Keys(g, FIRE, (Func<bool>)(() => ElneNia.smGameState == 5), DOWN, null, FIRE, null)) yield return o;
		object scores = Field("smHighScoreManager");
		Func<string> shown = () =>
		{
			// Reads the first text of the first row of the manager's current menu through private
			// fields; it is null until the table is built.
			object menu = scores.GetType().GetField("m_currentMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scores);
			Array texts = (Array)typeof(MenuObject).GetField("mItemTexts", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu);
			return texts.GetValue(0) == null ? null : (string)(java.lang.String)((Array)texts.GetValue(0)).GetValue(0);
		};
		foreach (object o in g.Until(() => shown() == "1. 1234 ")) yield return o;
		foreach (object o in Keys(g, R, (Func<bool>)(() => shown() != "1. 1234 "), R, M(2))) yield return o;
		sbyte[] hs = Toolkit.readRecord("hsnull");
		// Record "hsnull" is 20 bytes, and its ints at offsets 0, 4 and 8 are 0, 1234 and 0.
		Assert.Equal(new[] { 20, 0, 1234, 0 }, new[] { hs.Length, Int(hs, 0), Int(hs, 4), Int(hs, 8) });
	}

	[Fact]
	public void WiderThanTallShowsFlipYourDevice()
	{
		GameRun.Play(Landscape);
	}

	static IEnumerable Landscape(GameRun g)
	{
		foreach (object o in g.ToMainMenu()) yield return o;
		FieldInfo flip = typeof(Toolkit).GetField("sm_screenRatioNotSupported", BindingFlags.NonPublic | BindingFlags.Static);
		// A 320 x 240 window is wider than tall, which sets sm_screenRatioNotSupported.
		g.Resize(320, 240);
		foreach (object o in g.Until(() => (bool)flip.GetValue(null))) yield return o;
		// The game waits behind it: keys do nothing until the screen stands upright again
		foreach (object o in Keys(g, DOWN, null)) yield return o;
		foreach (object o in g.Wait(200)) yield return o;
		// Down while the flag is set leaves item 1 selected.
		Assert.Equal(1, GameRun.Menu(2).getSelectedItem());
		g.Resize(240, 320);
		foreach (object o in g.Until(() => !(bool)flip.GetValue(null))) yield return o;
		// Once the window stands upright again, the same Down moves to item 2.
		foreach (object o in Keys(g, DOWN, (Func<bool>)(() => GameRun.Menu(2).getSelectedItem() == 2))) yield return o;
	}

	[Fact]
	public void AchievementPointsUnlockModesResetLocksThemProgressIsKept()
	{
		GameRun.Play(Unlocks);
		GameRun.Play(g => g.Until(() => ElneNia.smGameState != 0), fresh: false);
		// The unlock flags saved during the first run are back after the game starts again.
		Assert.Equal(new[] { true, true, true, false, false }, (bool[])Field("sm_unlocked"));
	}

	static IEnumerable Unlocks(GameRun g)
	{
		foreach (object o in g.ToMainMenu()) yield return o;
		MenuObject main = GameRun.Menu(2);
		// Reset game, confirmed, saves a cleared progress
		foreach (object o in To(g, 7)) yield return o;
		// The third settings row is reset. Its question, menu 18, is confirmed with L, which
		// returns to menu 5, and R then goes back to menu 2.
		foreach (object o in Keys(g, FIRE, M(5), DOWN, null, DOWN, null, FIRE, M(18), L, M(5), R, M(2))) yield return o;
		sbyte[] p = Toolkit.readRecord("g");
		// The progress record is 177 bytes long.
		Assert.Equal(177, p.Length);
		Assert.Equal(1, p[84]); // first time
		// After the reset both extra modes are locked again.
		Assert.Equal(new[] { 1, 1 }, new[] { main.getSelectionItemState(3), main.getSelectionItemState(4) });
		// Five achievements of 20 points: 100 unlocks Medium, Hard and Time Attack, not Expert (140) nor Infinite (180)
		int[] done = (int[])Field("smAchievementState");
		for (int i = 0; i < 5; i++)
			done[i] = 1;
		// createUnlockMenu returns true here because the points now unlock modes.
		Assert.True((bool)Call("createUnlockMenu"));
		// The main menu shows them when it opens again
		foreach (object o in Keys(g, FIRE, M(5), R, M(2))) yield return o;
		// Item 3 is unlocked now, while item 4 stays locked.
		Assert.Equal(new[] { 0, 1 }, new[] { main.getSelectionItemState(3), main.getSelectionItemState(4) });
		p = Toolkit.readRecord("g");
		// Bytes 172 to 176 of the record hold the five unlock flags.
		Assert.Equal(new sbyte[] { 1, 1, 1, 0, 0 }, new ArraySegment<sbyte>(p, 172, 5));
		foreach (object o in To(g, 3)) yield return o;
		// The newly unlocked item 3 now opens menu 20.
		foreach (object o in Keys(g, FIRE, M(20))) yield return o;
	}
}
