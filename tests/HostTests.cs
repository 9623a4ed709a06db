/*
 * Tests the desktop host layer around the game: finding an already open window by its title, keys
 * typed into the window reaching a running game, and sound played through the wave-out device into
 * a file. Game runs go through GameRun.Play, which takes an iterator script; scripts chain helpers
 * such as ToMainMenu, Wait and Until by forwarding every object they yield. The audio test sets
 * COREDLL_WAVE_OUT to a file, builds WAV players in memory with Wav, and waits with Pump so that
 * messages are processed while playback goes on. It then compares the file's bytes with the PCM it
 * fed in.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.welbetix.blue;
using com.welbetix.waveout;
using com.welbetix.win32;
using java.io;
using javax.microedition.media;
using javax.microedition.media.control;
using Xunit;
using JString = java.lang.String;

public class HostTests
{
	[Fact]
	public void SecondCopyFindsTheOpenWindowAndEnds()
	{
		using (Form form = new Form { Text = "HostTests window" })
		{
			form.Show();
			// The form must be created and shown before the title search, so pending window
			// messages are processed first.
			Application.DoEvents();
			// A title that matches the open form makes SetTitleBarText return false and set
			// ExitStatus to -1; a title with no window returns true.
			Assert.False(MIDP.SetTitleBarText("HostTests window"));
			Assert.Equal(-1, MIDP.ExitStatus);
			Assert.True(MIDP.SetTitleBarText("HostTests, no such window"));
		}
	}

	[Fact]
	public void KeysTypedInTheWindowReachTheGameAndItsExitEndsTheRun()
	{
		int before = -1, after = -1;
		// before and after capture the main menu selection on either side of a Down key. Play
		// returns only once the game has exited by itself.
		GameRun.Play(g => Keys(g, s => before = s, s => after = s));
		Assert.NotEqual(before, after);
		// After the run, Running is false and the canvas is no longer shown, which shows that the
		// game's own exit ended the run.
		Assert.False(MIDP.Running);
		Assert.False(GameRun.Canvas.isShown());
	}

	static System.Collections.IEnumerable Keys(GameRun g, Action<int> before, Action<int> after)
	{
		foreach (object o in g.ToMainMenu()) yield return o;
		before(GameRun.Menu(2).getSelectedItem());
		g.Type("Down");
		foreach (object o in g.Wait(300)) yield return o;
		after(GameRun.Menu(2).getSelectedItem());
		// F2 is the right soft key, Exit; F1 the left, yes: the game ends itself
		g.Type("F2");
		// Exit opens menu 3, the question that F1 then answers.
		foreach (object o in g.Until(() => ElneNia.smCurrentMenu == 3)) yield return o;
		g.Type("F1");
		// This condition never holds, so the script ends only when the run ends.
		foreach (object o in g.Until(() => false)) yield return o;
	}

	/// <summary>
	/// Records the name of every player event except volume changes, each followed by a space, so a
	/// whole sequence can be compared as one string.
	/// </summary>
	class Listener : PlayerListener
	{
		public string Events = "";
		public void playerUpdate(Player player, JString e, java.lang.Object data)
		{
			if (e != PlayerListenerVars.VOLUME_CHANGED)
				Events += (string)e + " ";
		}
	}

	/// <summary>
	/// Polls until the condition holds or ms milliseconds pass, processing kernel messages and
	/// sleeping 5 ms on each pass.
	/// </summary>
	static void Pump(Func<bool> until, int ms)
	{
		for (Stopwatch w = Stopwatch.StartNew(); !until() && w.ElapsedMilliseconds < ms; System.Threading.Thread.Sleep(5))
			Kernel.PumpMessages();
	}

	[Fact]
	public void WavPlaysThroughWaveOutByteForByteWithStopStartAndLoops()
	{
		string played = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wave-out.pcm");
		System.IO.File.Delete(played);
		Environment.SetEnvironmentVariable("COREDLL_WAVE_OUT", played);
		// 96 kHz 16-bit stereo, 384000 bytes a second: twice 80000 bytes outlast the four 32 KiB buffers.
		byte[] pcm = Enumerable.Range(0, 80000).Select(i => (byte)(i * 7 + i / 251)).ToArray();
		Player player = Wav(pcm, 96000);
		Listener listener = new Listener();
		player.addPlayerListener(listener);
		// With a loop count of 2 the clip plays twice, which is why the file should hold pcm
		// twice.
		player.setLoopCount(2);
		Kernel.PumpMessages();
		player.start();
		// Stops partway through the first pass: more than 50000 of its 80000 bytes have been
		// written.
		Pump(() => new FileInfo(played).Exists && new FileInfo(played).Length > 50000, 2000);
		player.stop();
		// Stopping leaves the player in PREFETCHED, and the file length must stay the same for 200
		// ms, so no more buffers are written while it is stopped.
		Assert.Equal(PlayerVars.PREFETCHED, player.getState());
		long stopped = new FileInfo(played).Length;
		Pump(() => false, 200);
		Assert.Equal(stopped, new FileInfo(played).Length);
		player.start();
		Pump(() => player.getState() == PlayerVars.PREFETCHED, 3000);
		// Restarting resumes where playback stopped. The second pass adds endOfMedia then started,
		// and the end of the last pass adds endOfMedia.
		Assert.Equal("started stopped started endOfMedia started endOfMedia ", listener.Events);
		byte[] bytes = System.IO.File.ReadAllBytes(played);
		// The file holds exactly two copies of pcm in a row, so stopping and restarting neither
		// dropped nor repeated any bytes. Anything written after them is zero.
		Assert.Equal(pcm.Concat(pcm), bytes.Take(2 * pcm.Length));
		Assert.All(bytes.Skip(2 * pcm.Length), b => Assert.Equal(0, b));
		player.close();

		// A clip shorter than a buffer plays as many times as its loop count says, then silence
		System.IO.File.Delete(played);
		// 8000 bytes at 24000 Hz, 4 bytes a frame, is 96000 bytes a second, so about 83 ms a pass,
		// well under one buffer.
		byte[] clip = pcm.Take(8000).ToArray();
		player = Wav(clip, 24000);
		player.addPlayerListener(listener = new Listener());
		player.setLoopCount(3);
		player.start();
		Pump(() => player.getState() == PlayerVars.PREFETCHED, 3000);
		Assert.Equal("started endOfMedia started endOfMedia started endOfMedia ", listener.Events);
		bytes = System.IO.File.ReadAllBytes(played);
		Assert.Equal(clip.Concat(clip).Concat(clip), bytes.Take(3 * clip.Length));
		Assert.All(bytes.Skip(3 * clip.Length), b => Assert.Equal(0, b));

		// Started again after its end, it plays from the beginning, and muted it stays silent
		VolumeControl volume = (VolumeControl)player.getControl("VolumeControl");
		volume.setMute(true);
		// The current length marks where the replay's bytes begin in the file.
		long at = new FileInfo(played).Length;
		listener.Events = "";
		player.start();
		volume.setLevel(30);
		// Setting a level while muted still leaves the private device's volume at 0.
		Assert.Equal(0, ((WaveDevice)player.GetType().GetField("m_device", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(player)).getVolume());
		Pump(() => player.getState() == PlayerVars.PREFETCHED, 3000);
		Assert.Equal("started endOfMedia started endOfMedia started endOfMedia ", listener.Events);
		// The bytes written for the muted replay are still three copies of the clip, so mute works
		// through the device volume and not by changing the samples.
		Assert.Equal(clip.Concat(clip).Concat(clip), System.IO.File.ReadAllBytes(played).Skip((int)at).Take(3 * clip.Length));
		player.close();
		// Cleared so later runs in the process do not write to this file.
		Environment.SetEnvironmentVariable("COREDLL_WAVE_OUT", null);
	}

	// 16-bit stereo PCM at that rate
	static Player Wav(byte[] pcm, int rate)
	{
		MemoryStream wav = new MemoryStream();
		BinaryWriter w = new BinaryWriter(wav);
		// Writes a 44-byte header in little-endian order: chunk size 36 plus the data length,
		// format 1, two channels, the rate, rate * 4 bytes a second, 4-byte frames and 16 bits a
		// sample, followed by the data length and the data.
		w.Write(0x46464952); w.Write(36 + pcm.Length); w.Write(0x45564157); w.Write(0x20746D66); w.Write(16);
		w.Write((short)1); w.Write((short)2); w.Write(rate); w.Write(rate * 4); w.Write((short)4); w.Write((short)16);
		w.Write(0x61746164); w.Write(pcm.Length); w.Write(pcm);
		// Java byte arrays are signed, so each byte is reinterpreted unchecked, for example 200
		// becomes -56.
		return Manager.createPlayer(new ByteArrayInputStream(Array.ConvertAll(wav.ToArray(), b => unchecked((sbyte)b))), "audio/wav");
	}
}
