using System;

namespace java.lang
{
	/// <summary> A utility class containing useful static mathematical constants and functions.</summary>
	public class Math:java.lang.Object
	{
		/// <summary> The double value that is closer than any other to the base of the natural
		/// logarithms, e.
		/// </summary>
		public const double E = global::System.Math.E;
		
		/// <summary> The double value that is closer than any other to the ratio of the
		/// circumference of a circle to its diameter, pi.
		/// </summary>
		public const double PI = global::System.Math.PI;
		
		/// <summary> Gets the absolute value of a number</summary>
		/// <param name="a">the number to compute the absolute value of
		/// </param>
		/// <returns> absolute value of a
		/// </returns>
		public static double abs(double a)
		{
			return global::System.Math.Abs(a);
		}
		
		/// <summary> Gets the absolute value of a number</summary>
		/// <param name="a">the number to compute the absolute value of
		/// </param>
		/// <returns> absolute value of a
		/// </returns>
		public static float abs(float a)
		{
			return (float) global::System.Math.Abs(a);
		}
		
		/// <summary> Gets the absolute value of a number</summary>
		/// <param name="a">the number to compute the absolute value of
		/// </param>
		/// <returns> absolute value of a
		/// </returns>
		public static int abs(int a)
		{
			// System.Math.Abs throws OverflowException for int.MinValue because +2147483648 does
			// not fit.
			return global::System.Math.Abs(a);
		}
		
		/// <summary> Gets the absolute value of a number</summary>
		/// <param name="a">the number to compute the absolute value of
		/// </param>
		/// <returns> absolute value of a
		/// </returns>
		public static long abs(long a)
		{
			// Throws OverflowException for long.MinValue for the same reason.
			return global::System.Math.Abs(a);
		}
		
		/// <summary> Computes the ceil of x. The ceil is the smallest double-precision number
		/// with an integral value that is greater than or equal to x.
		/// </summary>
		public static double ceil(double a)
		{
			return global::System.Math.Ceiling(a);
		}
		
		/// <summary> Computes the trigonometric cosine of an angle.</summary>
		/// <param name="a">an angle in radians
		/// </param>
		/// <returns> the cosine of a
		/// </returns>
		public static double cos(double a)
		{
			return global::System.Math.Cos(a);
		}
		
		/// <summary> Computes the floor of x. The floor is the largest double-precision number
		/// with an integral value that is less than or equal to x.
		/// </summary>
		public static double floor(double a)
		{
			return global::System.Math.Floor(a);
		}
			
		/// <summary> Gets the greater of two double values</summary>
		/// <param name="a">first value
		/// </param>
		/// <param name="b">second value
		/// </param>
		/// <returns> greater value of a and b
		/// </returns>
		public static double max(double a, double b)
		{
			return global::System.Math.Max(a, b);
		}
		
		/// <summary> Gets the greater of two float values</summary>
		/// <param name="a">first value
		/// </param>
		/// <param name="b">second value
		/// </param>
		/// <returns> greater value of a and b
		/// </returns>
		public static float max(float a, float b)
		{
			return (float) global::System.Math.Max(a, b);
		}
		
		/// <summary> Gets the greater of two int values</summary>
		/// <param name="a">first value
		/// </param>
		/// <param name="b">second value
		/// </param>
		/// <returns> greater value of a and b
		/// </returns>
		public static int max(int a, int b)
		{
			return global::System.Math.Max(a, b);
		}
		
		/// <summary> Gets the greater of two long values</summary>
		/// <param name="a">first value
		/// </param>
		/// <param name="b">second value
		/// </param>
		/// <returns> greater value of a and b
		/// </returns>
		public static long max(long a, long b)
		{
			return global::System.Math.Max(a, b);
		}
		
		/// <summary> Gets the lesser of two double values</summary>
		/// <param name="a">first value
		/// </param>
		/// <param name="b">second value
		/// </param>
		/// <returns> lesser value of a and b
		/// </returns>
		public static double min(double a, double b)
		{
			return global::System.Math.Min(a, b);
		}
		
		/// <summary> Gets the lesser of two float values</summary>
		/// <param name="a">first value
		/// </param>
		/// <param name="b">second value
		/// </param>
		/// <returns> lesser value of a and b
		/// </returns>
		public static float min(float a, float b)
		{
			return (float) global::System.Math.Min(a, b);
		}
		
		/// <summary> Gets the lesser of two int values</summary>
		/// <param name="a">first value
		/// </param>
		/// <param name="b">second value
		/// </param>
		/// <returns> lesser value of a and b
		/// </returns>
		public static int min(int a, int b)
		{
			return global::System.Math.Min(a, b);
		}
		
		/// <summary> Gets the lesser of two long values</summary>
		/// <param name="a">first value
		/// </param>
		/// <param name="b">second value
		/// </param>
		/// <returns> lesser value of a and b
		/// </returns>
		public static long min(long a, long b)
		{
			return global::System.Math.Min(a, b);
		}
		
		/// <summary> Computes the trigonometric sine of an angle.</summary>
		/// <param name="a">an angle in radians
		/// </param>
		/// <returns> the sine of a
		/// </returns>
		public static double sin(double a)
		{
			return global::System.Math.Sin(a);
		}
		
		/// <summary> Computes the square root of a number</summary>
		/// <param name="a">a positive number
		/// </param>
		/// <returns> square_root(a), 
		/// or NaN if the argument is NaN or less than zero
		/// </returns>
		public static double sqrt(double a)
		{
			// A negative argument or NaN gives NaN; no exception is thrown.
			return global::System.Math.Sqrt(a);
		}
		
		/// <summary> Computes the trigonometric tangent of an angle.</summary>
		/// <param name="a">an angle in radians
		/// </param>
		/// <returns> tangent of a
		/// </returns>
		public static double tan(double a)
		{
			return global::System.Math.Tan(a);
		}
		
		/// <summary>Converts angle in radians to angle in degrees.</summary>
		/// <param name="angrad">Angle in radians.
		/// </param>
		/// <returns> Angle in degrees.
		/// </returns>
		public static double toDegrees(double angrad)
		{
			// The multiplication comes first. For example, PI gives 180 and PI / 2 gives 90.
			return angrad * 180.0d / PI;
		}
		
		/// <summary>Converts angle in degrees to angle in radians.</summary>
		/// <param name="angdeg">Angle in degrees.
		/// </param>
		/// <returns> Angle in radians.
		/// </returns>
		public static double toRadians(double angdeg)
		{
			// For example, 180 gives PI, and 90 gives about 1.5708.
			return angdeg * PI / 180.0d;
		}
		
		/// <summary>
		/// Only static members, so no instances.
		/// </summary>
		private Math()
		{
		}
	}
}
