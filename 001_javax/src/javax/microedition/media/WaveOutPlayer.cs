/*
 * Plays WAV data held in memory through a wave output device, moving through the Player states.
 * realize parses the bytes with a WAVReader. prefetch opens the device with buffers that
 * bufferCallback refills. start applies the volume and then starts or resumes the device. Listener
 * events come from both the public calls and the callback. The nested volume control maps levels 0
 * to 100 onto the device range.
 */
namespace javax.microedition.media
{
	using System;
	using System.Collections;

	using com.welbetix.waveout;

	using java.lang;
	using javax.microedition.media.control;

	/// <summary>
	/// Implements Player using the WaveOut.dll wrapper.
	/// </summary>
	internal class WaveOutPlayer : Player, Controllable
	{
		// Constants
		private const int VOLUME_CONTROL = 0;

		// Instance variables
		private int m_state = PlayerVars.UNREALIZED;
		private java.lang.String m_content = null;
		private ArrayList m_listeners = new ArrayList();
		/// <summary>
		/// Number of plays: -1 loops forever, and setLoopCount rejects 0.
		/// </summary>
		private int m_loopCount = 1;
		/// <summary>
		/// Ends of the media actually played so far. It is compared with m_loopCount to detect the
		/// last loop.
		/// </summary>
		private int m_currentLoop = 0;
		/// <summary>
		/// Ends of the media already read into buffers. Once it equals m_loopCount, buffers are
		/// filled with silence.
		/// </summary>
		private int m_loopsRead = 0;
		/// <summary>
		/// Maps each buffer to how many media ends it holds, so they are counted only after that
		/// buffer has played.
		/// </summary>
		private Hashtable m_ends = new Hashtable();
		private byte[] m_bytes = null;
		private WaveDevice m_device = null;
		private WAVReader m_reader = null;
		/// <summary>
		/// Set when the device is paused, so that start resumes the device instead of starting it
		/// again.
		/// </summary>
		private bool m_paused = false;
		private Control[] m_controls = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="file">Byte array containing the contents sound file.</param>
		/// <param name="content">Content type of the media.</param>
		internal WaveOutPlayer(byte[] file, java.lang.String content)
		{
			m_content = content;
			m_bytes = file;
			m_controls = new Control[1];
			m_controls[VOLUME_CONTROL] = new WaveOutVolumeControl(this);
		}

		public void addPlayerListener(PlayerListener playerListener)
		{	
			if (m_state == PlayerVars.CLOSED)
				throw new java.lang.IllegalStateException();
			// A listener already registered is not added twice.
			if (!m_listeners.Contains(playerListener))
				m_listeners.Add(playerListener);
		}

		public void close()
		{
			if (m_state != PlayerVars.CLOSED)
			{
				try
				{
					// The device is released before the bytes are dropped. If this fails, the
					// error becomes a MediaException and the state is left unchanged.
					this.deallocate();
					m_bytes = null;
				}
				catch (global::System.Exception e)
				{
					throw new MediaException(new java.lang.String(e.Message));
				}
				m_state = PlayerVars.CLOSED;
				this.deliverEvent(PlayerListenerVars.CLOSED, null);
			}
		}

		public void deallocate()
		{
			if (m_state == PlayerVars.CLOSED)
				throw new java.lang.IllegalStateException();
			// Only states above REALIZED hold a device. stop sends STOPPED first if the player is
			// running, and clearing m_paused makes the next start use a fresh device.
			if (m_state > PlayerVars.REALIZED)
			{
				this.stop();
				m_paused = false;
				if (m_device != null)
				{
					m_device.stop();
					m_device.close();
					m_device = null;
				}
				m_state = PlayerVars.REALIZED;
			}
		}

		public java.lang.String getContentType()
		{
			if (m_state < PlayerVars.REALIZED)
				throw new java.lang.IllegalStateException();
			return m_content;
		}

		public long getDuration()
		{
			if (m_state == PlayerVars.CLOSED)
				throw new java.lang.IllegalStateException();
			// Duration and media time are never known here, only TIME_UNKNOWN unless closed.
			return PlayerVars.TIME_UNKNOWN;
		}

		public long getMediaTime()
		{
			if (m_state == PlayerVars.CLOSED)
				throw new java.lang.IllegalStateException();
			return PlayerVars.TIME_UNKNOWN;
		}

		public int getState()
		{
			return m_state;
		}

		/// <summary>
		/// Called by the wave device when a buffer needs refilling: first for each buffer at start,
		/// then each time the device has played one. Each end of the media counts when the buffer
		/// that holds it has been played; a buffer holds several when the media is shorter. The
		/// reader may wrap around to the start as often as loops are left to read; a loop count of
		/// -1 means loop forever. For example, with a loop count of 3, two wraps are left while
		/// m_loopsRead is 0. Once every loop is read, the buffers are filled with silence.
		/// </summary>
		private void bufferCallback(WaveDevice device, WaveBuffer buffer)
		{
			for (int ends = m_ends.Contains(buffer) ? (int)m_ends[buffer] : 0; ends > 0; ends--)
			{
				this.deliverEvent(PlayerListenerVars.END_OF_MEDIA, new java.lang.Long(PlayerVars.TIME_UNKNOWN));
				// After the last loop the device pauses, and neither STARTED nor STOPPED is sent.
				if (m_loopCount != -1 && ++m_currentLoop == m_loopCount)
				{
					// For example, with a loop count of 2 the first end sends STARTED. The second
					// makes m_currentLoop 2, so the device pauses.
					m_paused = true;
					m_device.pause();
					m_state = PlayerVars.PREFETCHED;
				}
				else
					this.deliverEvent(PlayerListenerVars.STARTED, new java.lang.Long(PlayerVars.TIME_UNKNOWN));
			}
			int read = 0;
			if (m_loopsRead == m_loopCount)
				Array.Clear(buffer.Bytes, 0, buffer.Bytes.Length);
			else
				read = m_reader.getNextBytes(buffer.Bytes, m_loopCount == -1 ? -1 : m_loopCount - 1 - m_loopsRead);
			m_loopsRead += read;
			// The entry is overwritten on every refill, so each buffer reports only the ends from
			// its latest fill.
			m_ends[buffer] = read;
		}

		public void prefetch()
		{
			this.realize();

			if (m_state == PlayerVars.REALIZED)
			{
				try
				{
					// Four buffers of 32768 bytes each let the device play one while others wait
					// filled.
					WaveBuffer[] buffers = new WaveBuffer[4];
					for (int i = 0; i < buffers.Length; i++)
						buffers[i] = new WaveBuffer(32768);
					// A FormatException from opening the device becomes a MediaException, and the
					// state stays REALIZED.
					m_device = new WaveDevice(m_reader.getFormat(),
							buffers,
							new WaveBufferFiller(bufferCallback));
				}
				catch (global::System.FormatException e)
				{
					throw new MediaException(new java.lang.String(e.Message));
				}
				m_state = PlayerVars.PREFETCHED;
			}
		}

		public void realize()
		{
			if (m_state == PlayerVars.CLOSED)
				throw new java.lang.IllegalStateException();
			if (m_state == PlayerVars.UNREALIZED)
			{
				try
				{
					// The WAVReader parses the bytes here. On a FormatException the player stays
					// UNREALIZED.
					m_reader = new WAVReader(m_bytes);
				}
				catch (global::System.FormatException e)
				{
					throw new MediaException(new java.lang.String(e.Message));
				}
				m_state = PlayerVars.REALIZED;
			}
		}
		
		public void removePlayerListener(PlayerListener playerListener)
		{
			if (m_state == PlayerVars.CLOSED)
				throw new java.lang.IllegalStateException();
			m_listeners.Remove(playerListener);
		}
		
		public void setLoopCount(int count)
		{
			// Loop count can't change while playing. Zero is rejected with
			// IllegalArgumentException.
			if (m_state == PlayerVars.CLOSED || m_state == PlayerVars.STARTED)
				throw new java.lang.IllegalStateException();
			if (count == 0)
				throw new java.lang.IllegalArgumentException();
			m_loopCount = count;
		}
		
		public long setMediaTime(long now)
		{
			if (m_state < PlayerVars.REALIZED)
				throw new java.lang.IllegalStateException();
			// Seeking is not possible; every call from REALIZED onward throws MediaException.
			throw new MediaException();
		}

		public void start()
		{
			// After the last loop has played, the media starts again from the beginning.
			if (m_loopCount != -1 && m_currentLoop >= m_loopCount)
			{
				// deallocate drops the old device and returns to REALIZED. The reader rewinds and
				// both counters reset, so prefetch below opens a new device from the start.
				this.deallocate();
				m_reader.reset();
				m_currentLoop = m_loopsRead = 0;
			}
			this.prefetch();

			if (m_state == PlayerVars.PREFETCHED)
			{
				WaveOutVolumeControl volumeCtrl = (WaveOutVolumeControl)m_controls[VOLUME_CONTROL];
				// The device volume is read only while the level is still -1. After that, the
				// stored level or 0 for mute is applied.
				volumeCtrl.getDevice();
				volumeCtrl.setDevice(volumeCtrl.isMuted() ? 0 : volumeCtrl.getLevel());
				if (m_paused)
					m_device.resume();
				else
					m_device.start();
				m_state = PlayerVars.STARTED;
				this.deliverEvent(PlayerListenerVars.STARTED, new java.lang.Long(PlayerVars.TIME_UNKNOWN));
			}
		}

		public void stop()
		{	
			if (m_state == PlayerVars.CLOSED)
				throw new java.lang.IllegalStateException();
			if (m_state == PlayerVars.STARTED)
			{
				// Pausing rather than stopping lets a later start resume from the current
				// position.
				m_paused = true;
				if (m_device != null)
					m_device.pause();
				m_state = PlayerVars.PREFETCHED;
				this.deliverEvent(PlayerListenerVars.STOPPED, new java.lang.Long(PlayerVars.TIME_UNKNOWN));
			}
		}

		public Control getControl(java.lang.String controlType)
		{
			if (controlType == null)
				throw new java.lang.IllegalArgumentException();
			if (m_state < PlayerVars.REALIZED)
				throw new java.lang.IllegalStateException();
			
			// Both the short name and the full class name of VolumeControl are accepted; any other
			// type gives null.
			switch (controlType.m_string)
			{
				case "VolumeControl":
				case "javax.microedition.media.control.VolumeControl":
					return m_controls[VOLUME_CONTROL];
				default:
					return null;
			}
		}

		public Control[] getControls()
		{
			if (m_state < PlayerVars.REALIZED)
				throw new java.lang.IllegalStateException();
			return m_controls;
		}

		private void deliverEvent(java.lang.String playerEvent, java.lang.Object eventData)
		{
			// Listeners are called in registration order. Adding or removing one during
			// playerUpdate makes the ArrayList enumeration throw.
			foreach(PlayerListener listener in m_listeners)
				listener.playerUpdate(this, playerEvent, eventData);
		}

		private class WaveOutVolumeControl : java.lang.Object, VolumeControl, Control
		{
			/// <summary>
			/// Top of the device volume range, which maps to level 100.
			/// </summary>
			private const int MAX_VOLUME = 65535; 

			private WaveOutPlayer m_controllee;

			private bool m_muted;
			private int m_level;

			public WaveOutVolumeControl (WaveOutPlayer controllee)
			{
				m_controllee = controllee;
				m_muted = false;
				// -1 means the level has not yet been read from the device. getDevice fills it in
				// at the first start.
				m_level = -1;
			}

			public int getLevel()
			{
				return m_level;
			}

			public bool isMuted()
			{
				return m_muted;
			}

			public int setLevel(int level)
			{
				// Levels are clamped to 0..100, and the clamped value is returned. For example,
				// 150 becomes 100.
				level = global::System.Math.Max(0, global::System.Math.Min(100, level));
				if (level != m_level)
				{
					m_level = level;
					if (!m_muted)
						this.setDevice(m_level);
				}
				return level;
			}

			public void setMute(bool mute)
			{
				if (mute && !m_muted)
				{
					m_muted = true;
					this.setDevice(0);
				}
				else if (!mute && m_muted)
				{
					m_muted = false; 
					this.setDevice(m_level);
				}
			}

			public void getDevice()
			{
				if (m_level == -1)
					m_level = (int)((m_controllee.m_device.getVolume() * 100) / MAX_VOLUME);
			}

			public void setDevice(int level)
			{
				if (m_controllee.m_device != null)
				{
					// For example, level 50 gives 3276750 / 100 = 32767. Without a device nothing
					// is set and no event is sent, so a level set earlier is applied at start.
					m_controllee.m_device.setVolume((level * MAX_VOLUME) / 100);
					m_controllee.deliverEvent(PlayerListenerVars.VOLUME_CHANGED, this);
				}
			}
		}
	}
}
