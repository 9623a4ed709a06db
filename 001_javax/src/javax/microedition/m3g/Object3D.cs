/*
 * Object3D, Transformable and Texture2D keep no state: setters and mutators do nothing, and
 * getters return 0 or null regardless of earlier calls. Output-array methods such as
 * getTranslation leave the caller's array as it was passed.
 */
namespace javax.microedition.m3g
{
	using java.lang;

	public abstract class Object3D : java.lang.Object
	{
		protected Object3D()
		{
		}
		
		public void addAnimationTrack(AnimationTrack animationTrack) {
		}
		
		public int animate(int time) {
			return 0;
		}
		
		/// <summary>
		/// Returns null rather than a copy, so callers cannot use the result as a duplicate.
		/// </summary>
		public Object3D duplicate() {
			return null;
		}
		
		public Object3D find(int userID) {
			return null;
		}
		
		public AnimationTrack getAnimationTrack(int index) {
			return null;
		}
		
		public int getAnimationTrackCount() {
			return 0;
		}
		
		/// <summary>
		/// Writes nothing into references and returns 0 whatever the array's length.
		/// </summary>
		public int getReferences(Object3D[] references) {
			return 0;
		}
		
		public int getUserID() {
			return 0;
		}
		
		public java.lang.Object getUserObject() {
			return null;
		}

		public void removeAnimationTrack(AnimationTrack animationTrack) {
		}

		public void setUserID(int userID) {
		}

		public void setUserObject(java.lang.Object userObject) {
		}

	}

	
	/// <summary>
	/// Inherits the empty Object3D members and adds transform methods that likewise do nothing.
	/// </summary>
	public class Transformable : Object3D
	{
		public void getCompositeTransform(Transform transform) {
		}
		
		public void getOrientation(float[] angleAxis) {
		}
		
		public void getScale(float[] xyz) {
		}
		
		public void getTransform(Transform transform) {
		}
		
		public void getTranslation(float[] xyz) {
		}
		
		public void postRotate(float angle, float ax, float ay, float az) {
		}
		
		public void preRotate(float angle, float ax, float ay, float az) {
		}
		
		public void scale(float sx, float sy, float sz) {
		}
		
		public void setOrientation(float angle, float ax, float ay, float az) {
		}
		
		public void setScale(float sx, float sy, float sz) {
		}
		
		public void setTransform(Transform transform) {
		}
		
		public void setTranslation(float tx, float ty, float tz) {
		}
		
		public void translate(float tx, float ty, float tz) {
		}
	}

	
	public class Texture2D : Transformable
	{
		/// <summary>
		/// These are static fields, not const, so they can be reassigned. Filter values run from
		/// 208 to 210, functions from 224 to 228, and wrap modes are 240 and 241.
		/// </summary>
		public static int FILTER_BASE_LEVEL = 208;
		public static int FILTER_LINEAR = 209;
		public static int FILTER_NEAREST = 210;
		public static int FUNC_ADD = 224;
		public static int FUNC_BLEND = 225;
		public static int FUNC_DECAL = 226;
		public static int FUNC_MODULATE = 227;
		public static int FUNC_REPLACE = 228;
		public static int WRAP_CLAMP = 240;
		public static int WRAP_REPEAT = 241;
		
		/// <summary>
		/// The image is not stored, and getImage still returns null.
		/// </summary>
		public Texture2D(Image2D image) {
		}
		
		public int getBlendColor() {
			return 0;
		}
		
		public int getBlending() {
			return 0;
		}
		
		public Image2D getImage() {
			return null;
		}
		
		public int getImageFilter() {
			return 0;
		}
		
		public int getLevelFilter() {
			return 0;
		}
		
		public int getWrappingS() {
			return 0;
		}
		
		public int getWrappingT() {
			return 0;
		}
		
		public void setBlendColor(int RGB) {
		}
		
		public void setBlending(int func) {
		}
		
		public void setFiltering(int levelFilter, int imageFilter) {
		}
		
		public void setImage(Image2D image) {
		}
		
		public void setWrapping(int wrapS, int wrapT) {
		}

	}
}
