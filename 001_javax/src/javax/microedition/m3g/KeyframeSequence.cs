using System;
using java.lang;

namespace javax.microedition.m3g
{
	/// <summary>
	/// Placeholder sequence: the constructor stores nothing, so every getter returns 0 and every
	/// setter is ignored whatever was passed in.
	/// </summary>
	public class KeyframeSequence : Object3D
	{
		/// <summary>
		/// The two repeat modes (CONSTANT, LOOP) and the five interpolation types share this one
		/// numbering, so a value such as 192 must be read against the method it is passed to.
		/// </summary>
		public static int CONSTANT = 192;
		public static int LINEAR = 176;
		public static int LOOP = 193;
		public static int SLERP = 177;
		public static int SPLINE = 178;
		public static int SQUAD = 179;
		public static int STEP = 180;

		/// <summary>
		/// Constructs new KeyframeSequence.
		/// </summary>
		/// <param name="numKeyframes">Number of keyframes.</param>
		/// <param name="numComponents">Number of componets.</param>
		/// <param name="interpolation">Interpolation type.</param>
		/// <returns>New KeyframeSequence.</returns>
		public KeyframeSequence(int numKeyframes, int numComponents, int interpolation) : base()
		{}

		/// <summary>
		/// Gets component count.
		/// </summary>
		/// <returns>Count.</returns>
		public int getComponentCount(){ return 0; }

		/// <summary>
		/// Gets duration.
		/// </summary>
		/// <returns>Duration.</returns>
		public int getDuration(){ return 0; }

		/// <summary>
		/// Gets interpolation type.
		/// </summary>
		/// <returns>Interpolation type.</returns>
		public int getInterpolationType(){ return 0; }

		/// <summary>
		/// Gets keyframe index.
		/// </summary>
		/// <param name="index">Keyframe index.</param>
		/// <param name="value">Keyframe value.</param>
		/// <returns>Keyframe.</returns>
		public int getKeyframe(int index, float[] value){ return 0; }

		/// <summary>
		/// Gets keyframe count.
		/// </summary>
		/// <returns>Keyframe count.</returns>
		public int getKeyframeCount(){ return 0; }

		/// <summary>
		/// Gets Repeat mode.
		/// </summary>
		/// <returns>Repeat mode.</returns>
		public int getRepeatMode(){ return 0; }

		/// <summary>
		/// Gets valid range first keyframe index.
		/// </summary>
		/// <returns>Index.</returns>
		public int getValidRangeFirst(){ return 0; }

		/// <summary>
		/// Gets valid range last keyframe index.
		/// </summary>
		/// <returns>Keyframe index.</returns>
		public int getValidRangeLast(){ return 0; }

		/// <summary>
		/// Sets the KeyframeSequence duration. 
		/// 
		///The duration is simply the total timespan represented by the
		///KeyframeSequence. 
		///The distance between two separate keyframes is on a scale of
		///the
		///time units.
		/// </summary>
		/// <param name="duration">The duration value.</param>
		public void setDuration(int duration)
		{}


		/// <summary>
		/// Sets a keyframe.
		/// </summary>
		/// <param name="index">Keyframe index.</param>
		/// <param name="time">Time.</param>
		/// <param name="value">Keyframe.</param>
		public void setKeyframe(int index, int time, float[] value)
		{}


		/// <summary>
		/// Sets the value for RepeatMode. Valid parameters are CONSTANT or LOOP. 
		/// 
		///  If the repeat mode is CONSTANT, the first/last key 
		/// frame values can be also held infinitely outside the valid 
		/// range whereas the LOOP mode will pose the sequence 
		/// repeatedly
		/// </summary>
		/// <param name="mode">Repeat mode.</param>
		public void setRepeatMode(int mode)
		{}

		/// <summary>
		/// Sets the valid range of keyframes to first, last. 
		/// 
		/// The current keyframe to 
		/// be extracted can be anywhere in the domain: [0, duration], but it will be 
		/// limited between the input parameters first and last. If both first and last are 
		/// set to -1, it means that no valid Range has been set. Default values are -1. 
		/// </summary>
		/// <param name="first">First keyframe index.</param>
		/// <param name="last">Last keyframe index.</param>
		public void setValidRange(int first, int last)
		{}		
	}
}
