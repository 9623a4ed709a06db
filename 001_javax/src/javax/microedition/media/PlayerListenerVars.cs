/*
 * Holds the player event names as java.lang.String objects in static readonly fields of a sealed
 * class. Each object is built once from its literal when the class initializes.
 */
using System;
using java.lang;

namespace javax.microedition.media
{
	public sealed class PlayerListenerVars
	{
		/// <summary>
		/// Each field keeps one String instance, so every caller that reads, say, STARTED receives
		/// the same object.
		/// </summary>
		public static readonly java.lang.String CLOSED = new java.lang.String("closed");
		public static readonly java.lang.String DEVICE_AVAILABLE = new java.lang.String("deviceAvailable");
		public static readonly java.lang.String DEVICE_UNAVAILABLE = new java.lang.String("deviceUnavailable");
		public static readonly java.lang.String DURATION_UPDATED = new java.lang.String("durationUpdated");
		public static readonly java.lang.String END_OF_MEDIA = new java.lang.String("endOfMedia");
		public static readonly java.lang.String ERROR = new java.lang.String("error");
		public static readonly java.lang.String STARTED = new java.lang.String("started");
		public static readonly java.lang.String STOPPED = new java.lang.String("stopped");
		public static readonly java.lang.String VOLUME_CHANGED = new java.lang.String("volumeChanged");
	}
}
