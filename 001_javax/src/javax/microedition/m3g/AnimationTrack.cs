using java.lang;

namespace javax.microedition.m3g
{
	/// <summary>
	/// M3G texture sprite or background animation track.
	/// </summary>
	public class AnimationTrack : Object3D
	{
	    /// <summary>
		/// UV coordinate crop rectangle. The parameters of a keyframe are
		///  sx, sy, width, and height. Applicable object types: Sprite3D, Background.
		/// </summary>
		public const int CROP = 259;

		/// <summary>
		/// Alpha value. Applicable object types: Appearance; Background; Fog;
		///  various Light subclasses; Material; Sprite3D and any associated SpriteImage; 
		/// VertexBuffer's and any VertexArray's defined in it, TriangleStripArray.
		/// </summary>
		public const int ALPHA = 256;

		/// <summary>
		/// Color value in the ARGB format. This component affects the diffuse and
		///  specular reflection components in the ambient light model. Applicable object
		///  types: Background; Fog; Light; Material.
		/// </summary>
		public const int AMBIENT_COLOR = 257;

		/// <summary>
		/// Color value in the ARGB format. Applicable object types: Background; Fog; Material;
		///  Sprite3D and SpriteImage; VertexArray; VertexBuffer.
		/// </summary>
		public const int COLOR = 258;

	
		/// <summary>
		/// Fog density. The semantics depend on the fog mode. Applicable object
		///  types: Fog.
		/// </summary>
		public const int DENSITY = 260;

		/// <summary>
		/// Color value in the ARGB format. Applicable object types: Fog; Light; Material.
		/// </summary>
		public const int DIFFUSE_COLOR = 261;

		/// <summary>
		/// Color value in the ARGB format. Applicable object types: Fog; Material.
		/// </summary>
		public const int EMISSIVE_COLOR = 262;

		/// <summary>
		/// Distance to the far clipping plane. Applicable object types: Background;
		/// Fog; Light; Material.
		/// </summary>
		public const int FAR_DISTANCE = 263;

		/// <summary>
		/// Vertical field of view in degrees. Applicable object types: Appearance; Background;
		/// Fog; Light; Material.
		/// </summary>
		public const int FIELD_OF_VIEW = 264;

		/// <summary>
		/// Light intensity. No meaning by itself, so applicable for lights only.
		/// </summary>
		public const int INTENSITY = 265;

		/// <summary>
		/// Morphing weights. The defautl values are all zero. Applicable object types:
		/// MorphingMesh.
		/// </summary>
		public const int MORPH_WEIGHTS = 266;

		/// <summary>
		/// DDistance to the near clipping plane. Applicable object types: Background;
		/// Fog; Light; Material.
		/// </summary>
		public const int NEAR_DISTANCE = 267;

		/// <summary>
		/// Rotation represented as an unit quaternion [qx, qy, qz, qw], specifying the 
		/// axis of rotation as the normalization of (qx, qy, qz) and the angle theta of
		/// rotation about the axis as qw = cos(0.5 * theta). Applicable object type: Object3D.
		/// </summary>
		public const int ORIENTATION = 268;

		/// <summary>
		/// It's 1 if pick ability is enabled and 0 otherwise. Applicable object types: Node
		/// </summary>
		public const int PICKABILITY = 269;

		/// <summary>
		///  Scaling along the X,Y, and Z axes. Applicable object type: Object3D.
		/// </summary>
		public const int SCALE = 270;

		/// <summary>
		/// Specular ecponent(the first component affecting the
		/// specular reflection) in the material color model. Applicable obj
		///ect types: Material.
		/// </summary>
		public const int SHININESS = 271;

		/// <summary>
		/// Color value in the ARGB format. Applicable
		///object types: Light; Material.
		/// </summary>
		public const int SPECULAR_COLOR = 272;

		/// <summary>
		/// Spotlight angle. The default value is 0. Applicable object types: Light.
		/// </summary>
		public const int SPOT_ANGLE = 273;

		
		/// <summary>
		/// Spotlight exponent. This is used to model the distribution of light across a
		/// cone. The default value is 0. Applicable object types: Light.
		/// </summary>
		public const int SPOT_EXPONENT = 274;

		/// <summary>
		/// Translation along the X,Y, and Z axes. Applicable object type: Object3D.
		/// </summary>
		public const int TRANSLATION = 275;

		/// <summary>
		/// 1 if the node is rendered; 0 otherwise. Applicable object type: Node.
		/// </summary>
		public const int VISIBILITY = 276;



		/// <summary>
        /// Constructs new AnimationTrack.
        /// </summary>
        /// <param name="sequence">An animation sequence.</param>
        /// <param name="property">Animated property.</param>
        /// <returns>New AnimationTrack.</returns>
		public AnimationTrack(KeyframeSequence sequence, int property) : base()
		{}


		/// <summary>
		/// Gets the AnimationController which defines the timebase.
		/// </summary>
		/// <returns>Animation Controller.</returns>
		public AnimationController getController(){ return null; }


		/// <summary>
		/// Gets the KeyframeSequence.
		/// </summary>
		/// <returns>The KeyframeSequence.</returns>
		public KeyframeSequence getKeyframeSequence(){ return null; }


		/// <summary>
		/// Gets the target property.
		/// </summary>
		/// <returns>An integer indicating the target property.</returns>
		public int getTargetProperty(){ return 0; }

		/// <summary>
		/// Sets an AnimationController. 
		/// </summary>
		/// <param name="controller">An AnimationController instance.</param>
		public void setController(AnimationController controller)
		{}


	}
}
