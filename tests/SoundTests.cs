/*
 * Checks the game's music through the wave-out file. Play sets COREDLL_WAVE_OUT to a file in the
 * game directory for one run and clears it afterwards, even if the run throws. Played gives the
 * number of bytes written so far, or 0 when there is no file. AssertMusic checks the current music
 * id, its level and the device volume through reflection.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using com.welbetix.waveout;
using javax.microedition.media;
using javax.microedition.media.control;
using Xunit;

public class SoundTests
{
	const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;
	static readonly string Pcm = Path.Combine(GameRun.Dir, "game-wave-out.pcm");

	static Player Music { get { return (Player)typeof(Toolkit).GetField("sm_currentMusic", Any).GetValue(null); } }
	static long Played { get { return File.Exists(Pcm) ? new FileInfo(Pcm).Length : 0; } }

	/// <summary>The current music's rid and its level, and the volume the waveOut device holds.</summary>
	static void AssertMusic(int rid, int level)
	{
		Assert.Equal(rid, typeof(Toolkit).GetField("sm_currentMusicRID", Any).GetValue(null));
		Assert.Equal(level, ((VolumeControl)Music.getControl("VolumeControl")).getLevel());
		// The device volume is the level scaled to 0..65535, for example 60 * 65535 / 100 = 39321.
		Assert.Equal(level * 65535 / 100, ((WaveDevice)Music.GetType().GetField("m_device", Any).GetValue(Music)).getVolume());
	}

	static void Play(Func<GameRun, IEnumerable> script)
	{
		File.Delete(Pcm);
		Environment.SetEnvironmentVariable("COREDLL_WAVE_OUT", Pcm);
		try { GameRun.Play(script); }
		finally { Environment.SetEnvironmentVariable("COREDLL_WAVE_OUT", null); }
	}

	[Theory, InlineData(true), InlineData(false)]
	public void TitleMusicPlaysWhenTheSoundQueryIsAnsweredYes(bool yes)
	{
		Play(g => Title(g, yes));
	}

	static IEnumerable Title(GameRun g, bool yes)
	{
		foreach (object o in g.ToMainMenu(yes)) yield return o;
		long before = Played;
		foreach (object o in g.Wait(400)) yield return o;
		if (yes)
		{
			// With Yes, new bytes arrive within 400 ms and title music 0x1000D is playing at level
			// 60.
			Assert.True(Played > before);
			AssertMusic(0x1000D, 60);
		}
		else
			Assert.False(File.Exists(Pcm));
	}

	[Fact]
	public void SettingsMusicSliderSetsTheVolumeAndPlaysTheSampleOnce()
	{
		Play(g => Slider(g));
	}

	static IEnumerable Slider(GameRun g)
	{
		foreach (object o in g.ToMainMenu(true)) yield return o;
		MenuObject main = ((MenuObject[])typeof(ElneNia).GetField("smMenu", Any).GetValue(null))[2];
		// Presses Down and gives two passes to each press while waiting for item 7 to be selected.
		foreach (object o in g.Until(() => main.getSelectedItem() == 7)) { g.Key(GameRun.DOWN); yield return o; yield return o; }
		g.Key(GameRun.FIRE);
		foreach (object o in g.Until(() => ElneNia.smCurrentMenu == 5)) yield return o;
		// No music is playing before the slider is moved.
		Assert.Null(Music);
		g.Key(GameRun.LEFT);
		foreach (object o in g.Until(() => Music != null)) yield return o;
		// Left lowers the slider, which starts music 0x1000C at level 40.
		AssertMusic(0x1000C, 40);
		long before = Played;
		// One 32 KiB buffer holds the short sample; once it is played the device stays paused
		foreach (object o in g.Until(() => Music.getState() == PlayerVars.PREFETCHED)) yield return o;
		long played = Played;
		Assert.InRange(played - before, 30000, 60000);
		foreach (object o in g.Wait(300)) yield return o;
		// No bytes are added during the 300 ms after playback ends.
		Assert.Equal(played, Played);
	}
}
