/*
 * Tests the free-trial flow by writing the property file "p" in the game directory before a run,
 * then reading FreeTrial's current screen through reflection once the game reaches state 8. One
 * test counts play starts in record "pc" across runs and also captures standard error. It does
 * this by pointing descriptor 2 at a file with libc's dup and dup2, then restoring it, and looks
 * in the file for the browser call made by the demo end screen.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

public class TrialTests
{
	const string Url = "http://example.com/get";
	static readonly string P = Path.Combine(GameRun.Dir, "p");

	// The property file: (s8 id, modified-UTF value) pairs
	static void WriteP(params object[] props)
	{
		// Each pair is written as one id byte, a two-byte big-endian length and then the UTF-8
		// bytes of the value.
		var w = new BinaryWriter(File.Create(P));
		for (int i = 0; i < props.Length; i += 2)
		{
			byte[] v = System.Text.Encoding.UTF8.GetBytes((string)props[i + 1]);
			w.Write((byte)(int)props[i]);
			w.Write(new[] { (byte)(v.Length >> 8), (byte)v.Length });
			w.Write(v);
		}
		w.Close();
	}

	// FreeTrial's screen: 0 start, 1 demo end, 2 get the game
	static int Screen() => (int)typeof(FreeTrial).GetField("m_currentScreen", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Toolkit.getLicenseManager());

	static IEnumerable AtScreen(GameRun g, int screen)
	{
		// Waits for game state 8, then asserts which trial screen is shown.
		foreach (object o in g.Until(() => ElneNia.smGameState == 8)) yield return o;
		Assert.Equal(screen, Screen());
	}

	[DllImport("libc")] static extern int dup(int fd);
	[DllImport("libc")] static extern int dup2(int fd, int fd2);

	[Fact]
	public void PlayCountPastItsLimitShowsTheDemoEndScreenWhoseBrowserKeyOpensTheUrlAndExitsAndStaysPastItAtTheBytesTop()
	{
		WriteP(10, Url, 12, "1");
		string err = Path.Combine(GameRun.Dir, "stderr.txt");
		// Keeps a copy of descriptor 2 so standard error can be restored.
		int saved = dup(2);
		try
		{
			// The first start is within the limit and shows start screen 0.
			GameRun.Play(g => AtScreen(g, 0));
			using (FileStream f = File.Create(err))
			{
				// During the second run, standard error goes to the file.
				dup2((int)f.SafeFileHandle.DangerousGetHandle(), 2);
				GameRun.Play(g => OpenBrowser(g), fresh: false, seconds: 20);
			}
			dup2(saved, 2);
			// After two starts the count record holds 2.
			Assert.Equal(new sbyte[] { 2 }, Toolkit.readRecord("pc"));
			// The count stops at the top of its one signed byte and does not wrap under the limit
			Toolkit.writeRecord("pc", new sbyte[] { 127 }, Toolkit.FORCE_WRITING);
			GameRun.Play(g => AtScreen(g, 1), fresh: false);
			Assert.Equal(new sbyte[] { 127 }, Toolkit.readRecord("pc"));
		}
		finally
		{
			// Restored again in the finally block in case a run or an assertion throws before the
			// first restore.
			dup2(saved, 2);
			File.Delete(P);
		}
		string said = File.ReadAllText(err);
		File.Delete(err);
		// The captured output shows that the URL from property 10 was opened.
		Assert.Contains("ShellExecuteEx: Open " + Url, said);
	}

	static IEnumerable OpenBrowser(GameRun g)
	{
		foreach (object o in AtScreen(g, 1)) yield return o;
		// The left soft key on the demo end screen opens the browser, and the game then exits.
		g.Key(GameRun.LSK);
		// The game ends itself
		foreach (object o in g.Until(() => false)) yield return o;
	}

	[Fact]
	public void TrialBlocksWritesOffersTheGameFromTheMenuAndEndsPlayWhenTheDemoTimeIsUp()
	{
		WriteP(10, Url, 11, "1");
		try
		{
			GameRun.Play(g => TimeUp(g), seconds: 30);
		}
		finally
		{
			File.Delete(P);
		}
	}

	static IEnumerable TimeUp(GameRun g)
	{
		foreach (object o in AtScreen(g, 0)) yield return o;
		g.Key(GameRun.LSK);
		foreach (object o in g.ToMainMenu()) yield return o;
		ElneNia.saveGame();
		// While in trial, saveGame writes no progress record.
		Assert.Null(Toolkit.readRecord("g"));
		// The licence item, first in the main menu
		g.Key(GameRun.FIRE);
		foreach (object o in AtScreen(g, 2)) yield return o;
		// The right soft key on screen 2 returns to the main menu.
		g.Key(GameRun.RSK);
		foreach (object o in g.Until(() => ElneNia.smGameState == 1 && ElneNia.smCurrentMenu == 2)) yield return o;
		g.Key(GameRun.DOWN);
		yield return null;
		g.Key(GameRun.DOWN);
		yield return null;
		// Two Downs, each given one pass, then Fire starts a game through the tutorial question.
		g.Key(GameRun.FIRE);
		// The tutorial query, then play until the demo time is up
		foreach (object o in g.Until(() => ElneNia.smCurrentMenu == 19)) yield return o;
		g.Key(GameRun.RSK);
		foreach (object o in g.Until(() => ElneNia.smGameState == ElneNia.GS_PLAY)) yield return o;
		// Play continues until the demo time runs out and screen 1 is shown.
		foreach (object o in AtScreen(g, 1)) yield return o;
	}
}
