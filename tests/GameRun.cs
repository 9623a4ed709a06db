using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using com.welbetix.blue;
using javax.microedition.lcdui;

/// <summary>
/// Runs the game as Program.Main joins it: a new ElneNia through MIDP.Run. After each pass of the
/// game's main loop the script takes one step; a step may press keys or tap, and yields to let the
/// game run on. When the script ends, the game is asked to exit and MIDP.Run returns.
/// </summary>
public class GameRun : ElneNia
{
	public const int LSK = Statics.KEY_CODE_LEFT_SOFTKEY, RSK = Statics.KEY_CODE_RIGHT_SOFTKEY;
	public const int UP = 38, DOWN = 40, LEFT = 37, RIGHT = 39, FIRE = 13;

	public const string Title = "Wall under test";
	public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
	IEnumerator m_script;
	Exception m_failure;
	List<int> m_held = new List<int>();
	Stopwatch m_clock = Stopwatch.StartNew();
	int m_seconds;

	GameRun(Func<GameRun, IEnumerable> script, int seconds)
	{
		m_script = script(this).GetEnumerator();
		m_seconds = seconds;
	}

	/// <summary>Plays the script on a new game; with fresh, nothing saved by an earlier run is kept.</summary>
	public static void Play(Func<GameRun, IEnumerable> script, bool fresh = true, int seconds = 60)
	{
		if (fresh)
			File.Delete(Path.Combine(Dir, "RMS.xml"));
		// As Program.Main: the title first, then the game and its window, then the loop
		if (!MIDP.SetTitleBarText(Title))
			throw new InvalidOperationException("a window titled " + Title + " is open");
		// One process runs one game: a new game gets a new canvas, licence manager and writable
		// stores, and reads RMS.xml and the game's statics anew, as in a new process
		Reset(typeof(Toolkit), "sm_instance", null);
		Reset(typeof(Toolkit), "sm_licenseManager", null);
		Reset(typeof(Toolkit), "sm_readOnly", false);
		Reset(typeof(javax.microedition.rms.RecordStore), "sm_rmsDoc", null);
		Reset(typeof(ElneNia), "smHighScoreManager", null);
		typeof(ElneNia).TypeInitializer.Invoke(null, null);
		smGameState = smCurrentMenu = 0;
		GameRun game = new GameRun(script, seconds);
		MIDP.Run(game);
		System.Windows.Forms.Application.DoEvents();
		if (game.m_failure != null)
			throw new Exception("script failed", game.m_failure);
	}

	static void Reset(Type type, string field, object value)
	{
		type.GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, value);
	}

	public static Canvas Canvas { get { return (Canvas)Display.m_current; } }

	/// <summary>Presses a key now; it is released after the next pass.</summary>
	public void Key(int code)
	{
		Canvas.keyPressed(code);
		m_held.Add(code);
	}

	/// <summary>Keys typed into the game's window through the X server, as a user types them.</summary>
	public void Type(string keys)
	{
		Process.Start("xdotool", "search --name \"" + Title + "\" windowfocus --sync key --delay 60 " + keys).WaitForExit();
	}

	public void Tap(int x, int y)
	{
		Canvas.pointerPressed(x, y);
		Canvas.pointerReleased(x, y);
	}

	/// <summary>Presses a key, then waits until cond holds.</summary>
	public IEnumerable Press(int code, Func<bool> cond)
	{
		Key(code);
		return Until(cond);
	}

	/// <summary>Moves the mouse over the game's window through the X server, with no button held.</summary>
	public void Hover(int x, int y)
	{
		Process.Start("xdotool", "search --name \"" + Title + "\" mousemove --window %1 " + x + " " + y).WaitForExit();
	}

	/// <summary>Resizes the game's window through the X server, as turning the device does.</summary>
	public void Resize(int w, int h)
	{
		Process.Start("xdotool", "search --name \"" + Title + "\" windowsize " + w + " " + h).WaitForExit();
	}

	/// <summary>The game's menu of that index.</summary>
	public static MenuObject Menu(int i)
	{
		return ((MenuObject[])typeof(ElneNia).GetField("smMenu", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null))[i];
	}

	/// <summary>Passes to wait until cond holds; the script fails after its time is up.</summary>
	public IEnumerable Until(Func<bool> cond)
	{
		while (!cond())
		{
			if (m_clock.Elapsed.TotalSeconds > m_seconds)
				throw new TimeoutException("waited " + m_seconds + " s; state " + smGameState + ", menu " + smCurrentMenu);
			yield return null;
		}
	}

	public IEnumerable Wait(int ms)
	{
		long end = m_clock.ElapsedMilliseconds + ms;
		return Until(() => m_clock.ElapsedMilliseconds >= end);
	}

	/// <summary>The first start's screens to the main menu: sound query (yes or no), splashes skipped.</summary>
	public IEnumerable ToMainMenu(bool music = false)
	{
		foreach (object o in Until(() => smGameState == 1 && smCurrentMenu == 1)) yield return o;
		Key(music ? LSK : RSK);
		// Any key skips a splash
		foreach (object o in Until(() => smGameState == 1 && smCurrentMenu == 2))
		{
			if (smGameState == 2 || smGameState == 10)
				Key(LEFT);
			yield return o;
		}
	}

	public override void run()
	{
		base.run();
		foreach (int code in m_held)
			Canvas.keyReleased(code);
		m_held.Clear();
		if (m_failure != null || m_exitApplication)
			return;
		try
		{
			if (m_script.MoveNext())
				return;
		}
		catch (Exception e)
		{
			m_failure = e;
		}
		destroyApp(false);
	}
}
