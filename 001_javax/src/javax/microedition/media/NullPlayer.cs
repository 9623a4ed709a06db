namespace javax.microedition.media
{
	using System;
	using System.Collections;

	using java.lang;

	/// <summary>
	/// A player with nothing to play, for content types the runtime cannot play. It goes through
	/// the Player states and sends the listener events as a player of empty media does: started
	/// media reaches its end at once, once for each loop.
	/// </summary>
	internal class NullPlayer : Player
	{
		// Instance variables
		private int m_state = PlayerVars.UNREALIZED;
		private java.lang.String m_content = null;
		private ArrayList m_listeners = new ArrayList();
		private int m_loopCount = 1;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="content">Content type of the media.</param>
		public NullPlayer(java.lang.String content)
		{
			m_content = content;
		}

		/// <summary>
		/// A null listener is ignored, as Player says.
		/// </summary>
		public void addPlayerListener(PlayerListener playerListener)
		{
			if (m_state == PlayerVars.CLOSED)
				throw new java.lang.IllegalStateException();
			if (playerListener != null && !m_listeners.Contains(playerListener))
				m_listeners.Add(playerListener);
		}

		public void close()
		{
			if (m_state != PlayerVars.CLOSED)
			{
				this.deallocate();
				m_state = PlayerVars.CLOSED;
				this.deliverEvent(PlayerListenerVars.CLOSED, null);
			}
		}

		public void deallocate()
		{
			if (m_state == PlayerVars.CLOSED)
				throw new java.lang.IllegalStateException();
			if (m_state > PlayerVars.REALIZED)
			{
				this.stop();
				m_state = PlayerVars.REALIZED;
			}
		}

		public java.lang.String getContentType()
		{
			if (m_state < PlayerVars.REALIZED)
				throw new java.lang.IllegalStateException();
			return m_content;
		}

		/// <summary>
		/// Empty media lasts no time, so its duration and media time are always 0.
		/// </summary>
		public long getDuration()
		{
			if (m_state == PlayerVars.CLOSED)
				throw new java.lang.IllegalStateException();
			return 0;
		}

		public long getMediaTime()
		{
			if (m_state == PlayerVars.CLOSED)
				throw new java.lang.IllegalStateException();
			return 0;
		}

		public int getState()
		{
			return m_state;
		}

		public void prefetch()
		{
			this.realize();

			if (m_state == PlayerVars.REALIZED)
				m_state = PlayerVars.PREFETCHED;
		}

		public void realize()
		{
			if (m_state == PlayerVars.CLOSED)
				throw new java.lang.IllegalStateException();
			if (m_state == PlayerVars.UNREALIZED)
				m_state = PlayerVars.REALIZED;
		}

		public void removePlayerListener(PlayerListener playerListener)
		{
			if (m_state == PlayerVars.CLOSED)
				throw new java.lang.IllegalStateException();
			m_listeners.Remove(playerListener);
		}

		/// <summary>
		/// Zero is rejected. -1 means loop without end, and other values give the total number of
		/// plays.
		/// </summary>
		public void setLoopCount(int count)
		{
			if (m_state == PlayerVars.CLOSED || m_state == PlayerVars.STARTED)
				throw new java.lang.IllegalStateException();
			if (count == 0)
				throw new java.lang.IllegalArgumentException();
			m_loopCount = count;
		}

		/// <summary>
		/// Any time is clamped to the only one there is, 0.
		/// </summary>
		public long setMediaTime(long now)
		{
			if (m_state < PlayerVars.REALIZED)
				throw new java.lang.IllegalStateException();
			return 0;
		}

		/// <summary>
		/// The media ends as soon as it starts: END_OF_MEDIA follows STARTED for each loop, a loop
		/// back sends STARTED again, and after the last one the player is PREFETCHED again. Looping
		/// without end keeps the player STARTED until stop.
		/// </summary>
		public void start()
		{
			this.prefetch();

			if (m_state == PlayerVars.PREFETCHED)
			{
				m_state = PlayerVars.STARTED;
				this.deliverEvent(PlayerListenerVars.STARTED, new java.lang.Long(0));
				if (m_loopCount == -1)
					return;
				for (int loop = 1; ; loop++)
				{
					this.deliverEvent(PlayerListenerVars.END_OF_MEDIA, new java.lang.Long(0));
					if (loop >= m_loopCount)
						break;
					this.deliverEvent(PlayerListenerVars.STARTED, new java.lang.Long(0));
				}
				m_state = PlayerVars.PREFETCHED;
			}
		}

		public void stop()
		{
			if (m_state == PlayerVars.CLOSED)
				throw new java.lang.IllegalStateException();
			if (m_state == PlayerVars.STARTED)
			{
				m_state = PlayerVars.PREFETCHED;
				this.deliverEvent(PlayerListenerVars.STOPPED, new java.lang.Long(0));
			}
		}

		/// <summary>
		/// There are no controls: every name gives null.
		/// </summary>
		public Control getControl(java.lang.String controlType)
		{
			if (controlType == null)
				throw new java.lang.IllegalArgumentException();
			if (m_state < PlayerVars.REALIZED)
				throw new java.lang.IllegalStateException();
			return null;
		}

		public Control[] getControls()
		{
			if (m_state < PlayerVars.REALIZED)
				throw new java.lang.IllegalStateException();
			return new Control[0];
		}

		/// <summary>
		/// Events run synchronously on the caller's thread.
		/// </summary>
		private void deliverEvent(java.lang.String playerEvent, java.lang.Object eventData)
		{
			foreach(PlayerListener listener in m_listeners)
				listener.playerUpdate(this, playerEvent, eventData);
		}
	}
}
