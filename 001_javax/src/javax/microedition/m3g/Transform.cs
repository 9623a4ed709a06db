using System;
using java.lang;

namespace javax.microedition.m3g
{
	/// <summary>
	/// M3G Transform
	/// </summary>
	public class Transform : java.lang.Object
	{
		/// <summary>
		/// Constructs an identity transformation.
		/// </summary>
		/// <returns>New Transform.</returns>
		public Transform() : base()
		{}

		/// <summary>
		/// Constructs a copy of the given Transform.
		/// </summary>
		/// <param name="transform">Copy transform.</param>
		public Transform(Transform transform) : base()
		{}

		/// <summary>
		/// Copy the transformation matrix to output parameter <code>matrix</code>. 
		/// 
		/// The matrix is in row-major format, so that the four first elements of the 
		/// array hold the first row of the transform. The parameter 
		///<code>matrix</code> must be an array of at least 16 floats. 
		/// </summary>
		/// <param name="matrix">The output parameter for the transformation matrix.</param>
		public void get(float[] matrix)
		{}

		/// <summary>
		/// Inverts this transformation.
		/// </summary>
		public void invert()
		{}

		/// <summary>
		/// Multiplies this transformation by another one from the right.
		/// </summary>
		/// <param name="transform">The transformation to apply.</param>
		public void postMultiply(Transform transform)
		{}

		/// <summary>
		/// Rotates a transformation.
		/// </summary>
		/// <param name="angle">Angle to rotate.</param>
		/// <param name="ax">x-compant of the rotation vector.</param>
		/// <param name="ay">y-compant of the rotation vector.</param>
		/// <param name="az">z-compant of the rotation vector.</param>
		public void postRotate(float angle, float ax, float ay, float az)
		{}


		/// <summary>
		/// Applies a rotation given by a quaternion to a transformation. 
		/// 
		/// The operation performed is: 
		/// 
		/// <code>this = this * R(q)</code> 
		/// 
		/// where each instance of a quaternion [ x y z w ]  is treated as a 
		/// 4-dimensional vector in the (x,y,z,w) coordinate system in pre-multiplies. A 
		/// result is equal to rotating 
		/// by the angle represented by the normalization of [qx, qy, qz] about the 
		/// vector [qx, qy, qz]. 
		/// </summary>
		/// <param name="qx">Rotation vector x-component.</param>
		/// <param name="qy">Rotation vector y-component.</param>
		/// <param name="qz">Rotation vector z-component.</param>
		/// <param name="qw">Rotation vector w-component.</param>
		public void postRotateQuat(float qx, float qy, float qz, float qw)
		{}

		/// <summary>
		/// Applies a scale transformation to this transformation. 
		/// 
		/// This operation corresponds to post-multiplication by the matrix
		/// [sx 0 0 0; 0 sy 0 0; 0 0 sz 0; 0 0 0 1].
		/// </summary>
		/// <param name="sx">Scaling in x-direction.</param>
		/// <param name="sy">Scaling in y-direction.</param>
		/// <param name="sz">Scaling in z-direction.</param>
		public void postScale(float sx, float sy, float sz)
		{}

		/// <summary>
		/// Applies a translation to this transformation.
		/// 
		/// This operation corresponds to post-multiplication by the matrix
		/// [1 0 0 tx; 0 1 0 ty; 0 0 1 tz; 0 0 0 1].
		/// </summary>
		/// <param name="tx">Translation in x-direction.</param>
		/// <param name="ty">Translation in y-direction.</param>
		/// <param name="tz">Translation in z-direction.</param>
		public void postTranslate(float tx, float ty, float tz)
		{}

		/// <summary>
		/// Sets the transformation matrix to input parameter matrix. 
		/// 
		/// The matrix is in row-major 
		/// format, so that the four first elements of the array hold the 
		/// first row of the transform. The parameter matrix must be an array of at least 
		/// 16 floats.
		/// </summary>
		/// <param name="matrix">The new transformation matrix.</param>
		public void set(float[] matrix)
		{}

		/// <summary>
		/// Copies input parameter transform to this for assignment of transform.
		/// </summary>
		/// <param name="transform">The source transformation object.</param>
		public void set(Transform transform)
		{}

		/// <summary>
		/// Sets this transform to the identity transform.
		/// </summary>
		public void setIdentity()
		{}


		/// <summary>
		/// Returns transformation of the input vector(3-vector or 4-vector).
		/// </summary>
		/// <param name="vectors">The source and output parameter for transformed vector.</param>
		public void transform(float[] vectors)
		{}

		/// <summary>
		/// Returns transformation of the input vertex vector.
		/// </summary>
		/// <param name="_in">Sourse 3-component vertex vector.</param>
		/// <param name="_out">Output parameter for transformed vector. The size of this array is 4.</param>
		/// <param name="W">Sets the cardinality of the input vertex to 4.</param>
		public void transform(VertexArray _in, float[] _out, bool W)
		{}

		/// <summary>
		/// Transposes this transformation. 
		/// 
		/// If the matrix is 
		/// affine, the inverse can be obtained by transposing the transformation and 
		/// negating the translation vector. 
		/// </summary>
		public void transpose()
		{}


	}
}
