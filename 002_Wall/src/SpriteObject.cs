/*
 * Turns packed animation resources into flat short arrays, keeps a shared static cache of images
 * built from palette-indexed or raw pixel resources, and steps and draws a sprite's frames.
 * loadAnimation parses a resource into a header, a per-frame table of pointer and delay, and
 * per-frame collision-box and renderable entries. Each image renderable is resolved through
 * loadImageIntoChache, which generates a PNG in memory with createPng and stores it in parallel
 * static slot arrays. The constructor and freeResources raise and lower per-slot reference counts,
 * and freeResources drops slots whose count reaches zero. initialize must run before any indexed
 * image is built, because it loads the palettes and EMPTY_IMAGE.
 */
using System;
using java.lang;
using java.util;
using java.io;
using javax.microedition.lcdui;
using javax.microedition.lcdui.game;
using com.nokia.mid.ui;

/// <summary>
/// Instance fields hold the playback state of one sprite; all image, palette and CRC data is static
/// and shared by every instance.
/// </summary>
public class SpriteObject
{
	public const int TYPE_ANIMATION = 0;
	public const int TYPE_SPRITE = 1;

	public const int RENDERABLE_TYPE_IMAGE = 0;
	public const int RENDERABLE_TYPE_FILLEDRECT = 1;
	public const int RENDERABLE_TYPE_RECT = 2;
	public const int RENDERABLE_TYPE_LINE = 3;
	public const int RENDERABLE_TYPE_FILLEDCIRCLE = 4;
	public const int RENDERABLE_TYPE_FILLEDTRIANGLE = 5;

	// Frame data: 4 bytes + 1 byte + 1 byte for plugins
	public const int FRAMECOUNT = 4; // short
	/// <summary>
	/// Header of each animation array: indices 0 to 3 hold pivot X and Y, width and height, and
	/// index FRAMECOUNT holds the number of frames.
	/// </summary>
	public const int X = 0;
	public const int Y = 1;
	public const int WIDTH = 2;
	public const int HEIGHT = 3;
	/// <summary>
	/// From here on, each frame j owns two shorts: index 6 + 2j holds the frame's data offset and
	/// index 7 + 2j holds its delay. With 3 frames the frame data therefore starts at index 12.
	/// </summary>
	public const int FRAME_POINTER_START = 6;

	// Collision data
	public const int COLLISION_BOX_LEN = 5;

	public const int CIRCLE_ACCURANCY = 1;
	public const int TRIANGLE_ACCURANCY = 1;

	private const int PIXELS_INDEXED = -1;

	/// <summary>
	/// A stored image word keeps the cache slot or palette id in bits 0 to 10, the scale minus one
	/// in bits 11 and 12, and the transformation from bit 13 up.
	/// </summary>
	private static int PALETTE_ID_MASK = 2047; // 011111 11111
	private static int FRAMEPOINTER_MASK = 32767;

	/// <summary>
	/// In the resource header this bit selects byte coordinates. In a loaded frame table the same
	/// bit marks a frame entry that reuses another frame's data, which makes that short negative.
	/// </summary>
	public static int SMALL_COORDINATE_BIT = 32768; // coordinates use bytes instead of shorts
	public static int ANIMATION_BIT = 16384; // there are multiple animations in an animation

	// flags for transformations
	// flags for modifying the image (scaling, flipping), 3 bits
	private const int TRANSFORMATION_BIT = 13;
	/// <summary>
	/// Transformation values are bit flags, so 3 means both flips.
	/// </summary>
	public const int TRANSFORMATION_NONE = 0;
	public const int TRANSFORMATION_FLIP_HORIZONTAL = 1;
	public const int TRANSFORMATION_FLIP_VERTICAL = 2;

	/// <summary>
	/// Scale minus one is stored from this bit, so scales 1 to 4 fit below TRANSFORMATION_BIT.
	/// </summary>
	private const int SCALING_BIT = 11;
	// 2 BITS UNUSED

	private static bool USE_NOKIAUI_TRANSFORMATIONS = Statics.USE_NOKIA_UI_API;
	/// <summary>
	/// The Nokia API takes precedence, so at most one of the two realtime paths is active.
	/// </summary>
	private static bool USE_MIDP2_TRANSFORMATIONS = Statics.USE_MIDP2 && !USE_NOKIAUI_TRANSFORMATIONS;
	private static bool USE_REALTIME_TRANSFORMATIONS = (USE_MIDP2_TRANSFORMATIONS || USE_NOKIAUI_TRANSFORMATIONS);

	private static bool MANUAL_ALPHA_IMAGE_MIRRORING = Statics.MANUAL_ALPHA_IMAGE_MIRRORING;

	private static bool BREW_TRANSPARENCY = false;

	/// <summary>
	/// smImages, smImageReferences, smImageIDs and smPaletteIndices are parallel arrays indexed by
	/// cache slot. A freed slot has a null image and an ID of -1.
	/// </summary>
	private static Image[] smImages = new Image[0];
	private static int[] smImageReferences = new int[0]; // references to the images
	private static int[] smImageIDs = new int[0];

	/// <summary>
	/// Per slot, the composite key built in loadImageIntoChache (palette, scale and any baked
	/// transformation) that the slot's image was generated with.
	/// </summary>
	private static int[] smPaletteIndices = new int[0];

	/// <summary>
	/// Number of slots currently marked free with ID -1. When it is zero, loadImageIntoChache grows
	/// the arrays instead.
	/// </summary>
	private static int smFreeImageSlots = 0;

	/// <summary>
	/// One array per palette, each colour packed as 0xRRGGBBFF by initialize.
	/// </summary>
	private static int[][] smPalettes;

	/// <summary>
	/// Palette ids 254 and 255 are not palettes; they select raw 24-bit or 32-bit pixel data in
	/// getImage.
	/// </summary>
	private static int PIXELS_24BIT = 254;
	private static int PIXELS_32BIT = 255;

	/// <summary>
	/// A 1x1 transparent image built by initialize and returned for resource id -1.
	/// </summary>
	private static Image EMPTY_IMAGE;

	private static int[] smCrcTable;

	/// <summary>
	/// True selects generated PNGs from palette-indexed data. False selects PNG bytes read directly
	/// from resources.
	/// </summary>
	private static bool mNoImageFormat = true;

	public short[][] mAnimations;
	public int mCurrentAnimationIndex = 0;
	public int mCurrentFrameIndex = 0;
	/// <summary>
	/// Offset in the current animation array of the current frame's collision-box count, already
	/// stripped of the shared-frame bit.
	/// </summary>
	public int mCurrentFramePointer = 0;
	/// <summary>
	/// Delay of the current frame, compared against mElapsedTime in logicUpdate. Single-frame
	/// resources get short.MaxValue.
	/// </summary>
	private int mDelay = 0;
	private int mElapsedTime = 0;
	/// <summary>
	/// When true, logicUpdate advances at most one frame per call; when false, it carries leftover
	/// time and may skip frames.
	/// </summary>
	private bool mForceEachFrame = true;
	private bool mLoopAnimation = true;
	private bool mFinished = false;

	private short[] movement;

	/// <summary>
	/// Offsets added to the draw position, set by setMovement.
	/// </summary>
	public short mMovementX;

	public short mMovementY;

	/// <summary>
	/// Each non-null animation has its images' reference counts raised before playback starts at
	/// animation 0 and frame 0, with every frame forced. A null entry is allowed and is simply
	/// skipped.
	/// </summary>
	public SpriteObject(short[][] animations, bool loop)
	{
		this.mAnimations = animations;

		int i = animations.Length;
		while (--i >= 0)
		{
			short[] animation = animations[i];
			if (animation != null)
			{
				modImgRefCounter(animation, 1);
			}
		}

		this.setAnimation(0, loop, true);
	}

	public SpriteObject(short[] animation, bool loop) : this(new short[][] {animation}, loop)
	{
	}

	/// <summary>
	/// Parses a big-endian resource into the flat array layout described by the constants. Image
	/// renderables are loaded into the cache during the parse, but their reference counts are only
	/// raised when the array is handed to a constructor. Returns null for id -1.
	/// </summary>
	public static short[] loadAnimation(int resourceID)
	{
		if (resourceID == -1)
		{
			if (Debugger.DEBUG)
			{
				Debugger.verbose((java.lang.String)"SpriteObject: Trying to load invalid resource!");
			}

			return null;
		}

		if (Debugger.VERBOSE_ON)
		{
			Debugger.verbose((java.lang.String)("SpriteObject: Loading " + resourceID));
		}

		short[] aFrameData = null;

		int pos = 0;

		sbyte[] bytes = Toolkit.getResourceBytes(resourceID);

		// The first two bytes hold the array length in shorts plus two flag bits. For example,
		// 0xC0 0x40 sets both flags and yields a length of 64 once the flags are masked off and
		// the value is cast to short.
		int animsize = ((bytes[pos++] << 8) | (bytes[pos++] & 0xFF));

		bool animationCount = (animsize & ANIMATION_BIT) == ANIMATION_BIT;
		bool smallCoordinates = (animsize & SMALL_COORDINATE_BIT) == SMALL_COORDINATE_BIT;
		animsize = (short)(animsize & ~(SMALL_COORDINATE_BIT | ANIMATION_BIT));

		aFrameData = (short[])java.lang.TransXUtils.allocateArray(typeof(short), animsize);

		// Without the multi-animation flag there is exactly one frame, and no count byte is read.
		aFrameData[FRAMECOUNT] = 1; // default frame

		// if there are multiple animations
		if (animationCount)
		{
			aFrameData[FRAMECOUNT] = (short)(bytes[pos++]);
		}

		// if small coordinates are used
		if (smallCoordinates)
		{
			aFrameData[X] = (short)(bytes[pos++]);
			aFrameData[Y] = (short)(bytes[pos++]);
			aFrameData[WIDTH] = (short)(((bytes[pos++])) & 0x00FF);
			aFrameData[HEIGHT] = (short)(((bytes[pos++])) & 0x00FF);
		}
		else
		{
			aFrameData[X] = (short)((bytes[pos++] << 8) | (bytes[pos++] & 0x00FF));
			aFrameData[Y] = (short)((bytes[pos++] << 8) | (bytes[pos++] & 0x00FF));
			aFrameData[WIDTH] = (short)((bytes[pos++] << 8) | (bytes[pos++] & 0x00FF));
			aFrameData[HEIGHT] = (short)((bytes[pos++] << 8) | (bytes[pos++] & 0x00FF));
		}

		// Frame data begins right after the frame table, at 6 + 2 × frame count.
		short framePointer = (short)(FRAME_POINTER_START + (aFrameData[FRAMECOUNT] << 1));
		short frameKey = 0;

		for (int j = 0; j < aFrameData[FRAMECOUNT]; j++)
		{
			frameKey = framePointer; // set start for frame j

			// A jump target of -1 means the frame carries its own data. Without the flag no target
			// or delay bytes exist, so every frame is defined and gets the maximum delay.
			short frameJumpTo = -1;
			short frameDelay = short.MaxValue;

			if (animationCount)
			{
				frameJumpTo = bytes[pos++];
				frameDelay = (short)(( bytes[pos++] << 8 ) | ( bytes[pos++] & 0x00FF ));
			}

			if (frameJumpTo == -1)
			{
				int boxCount = bytes[pos++] & 0x00FF;
				int renderableCount = bytes[pos++] & 0x00FF;

				// This count heads entries of five shorts each, a type byte plus four coordinates,
				// which draw, modImgRefCounter and getCollisionBoxes all skip or report as
				// collision boxes.
				aFrameData[framePointer++] = (short)renderableCount;

				while (--renderableCount >= 0)
				{
					aFrameData[framePointer++] = (short)(bytes[pos++] & 0x00FF);

					if (smallCoordinates)
					{
						aFrameData[framePointer++] = bytes[pos++];
						aFrameData[framePointer++] = bytes[pos++];
						aFrameData[framePointer++] = (short)((bytes[pos++]) & 0x00FF);
						aFrameData[framePointer++] = (short)((bytes[pos++]) & 0x00FF);
					}
					else
					{
						aFrameData[framePointer++] = (short)(((bytes[pos++] << 8 ) | ( bytes[pos++] & 0x00FF )));
						aFrameData[framePointer++] = (short)(((bytes[pos++] << 8 ) | ( bytes[pos++] & 0x00FF )));
						aFrameData[framePointer++] = (short)(((bytes[pos++] << 8 ) | ( bytes[pos++] & 0x00FF )));
						aFrameData[framePointer++] = (short)(((bytes[pos++] << 8 ) | ( bytes[pos++] & 0x00FF )));
					}
				}

				// This count heads the entries that draw renders. Their sizes vary by type: images
				// take 4 shorts, other shapes 7, and triangles 9.
				aFrameData[framePointer++] = (short)boxCount;

				while (--boxCount >= 0)
				{
					// Type byte layout: bits 0 to 2 are the renderable type, bits 3 to 5 are the
					// scale minus one, and bits 6 and 7 are the transformation flags.
					int type = bytes[pos] & 0x07;
					aFrameData[framePointer++] = (short)type;

					int transformation = (bytes[pos] >> 6) & 0x03;
					// Scale is 1 to 8 here, although the image word only keeps two bits of scale
					// minus one.
					int colorScaling = ((bytes[pos++] >> 3) & 0x07) + 1;

					if (type == RENDERABLE_TYPE_IMAGE)
					{
						int imageResID = (bytes[pos++] << 24) | ((bytes[pos++] & 0x00FF) << 16) | ((bytes[pos++] & 0x00FF) << 8) | (((bytes[pos++])) & 0x00FF);

						// alpha image format does not contain transparency
						short transparentIndex = 0;

						if (mNoImageFormat)
						{
							// This byte is handed to the cache as the palette index, so it selects
							// the palette, or raw 24-bit or 32-bit pixels when it is 254 or 255.
							transparentIndex = (short)(((bytes[pos++])) & 0x00FF);
						}

						if (smallCoordinates)
						{
							aFrameData[framePointer++] = (short)((bytes[pos++]));
							aFrameData[framePointer++] = (short)((bytes[pos++]));
						}
						else
						{
							aFrameData[framePointer++] = (short)((bytes[pos++] << 8) | (bytes[pos++] & 0x00FF));
							aFrameData[framePointer++] = (short)((bytes[pos++] << 8) | (bytes[pos++] & 0x00FF));
						}

						// Stores the encoded cache word, a slot index plus any realtime
						// transformation bits, as the image's fourth short.
						aFrameData[framePointer++] = loadImageIntoChache(imageResID, transparentIndex, transformation, colorScaling, USE_REALTIME_TRANSFORMATIONS);
					}
					else
					{
						// The colour is kept as two shorts. The first holds the sign-extended top
						// byte, and draw recombines the pair with a shift of 16.
						aFrameData[framePointer++] = (short)((((int)(bytes[pos++]))) & 65535);
						aFrameData[framePointer++] = (short)((bytes[pos++] << 8) | (bytes[pos++] & 0x00FF));

						if (smallCoordinates)
						{
							aFrameData[framePointer++] = (short)((bytes[pos++]));
							aFrameData[framePointer++] = (short)((bytes[pos++]));

							// In byte mode a triangle stores all six signed vertex coordinates,
							// while rectangles keep signed values and the remaining types read the
							// last two as unsigned sizes.
							if (type == RENDERABLE_TYPE_FILLEDTRIANGLE)
							{
								aFrameData[framePointer++] = (short)((bytes[pos++]));
								aFrameData[framePointer++] = (short)((bytes[pos++]));
								aFrameData[framePointer++] = (short)((bytes[pos++]));
								aFrameData[framePointer++] = (short)((bytes[pos++]));
							}
							else if (type == RENDERABLE_TYPE_RECT)
							{
								aFrameData[framePointer++] = (short)((bytes[pos++]));
								aFrameData[framePointer++] = (short)((bytes[pos++]));
							}
							else
							{
								aFrameData[framePointer++] = (short)((((bytes[pos++])) & 0x00FF));
								aFrameData[framePointer++] = (short)((((bytes[pos++])) & 0x00FF));
							}
						}
						else
						{
							aFrameData[framePointer++] = (short)(((bytes[pos++] << 8) | (bytes[pos++] & 0x00FF)));
							aFrameData[framePointer++] = (short)(((bytes[pos++] << 8) | (bytes[pos++] & 0x00FF)));
							aFrameData[framePointer++] = (short)(((bytes[pos++] << 8) | (bytes[pos++] & 0x00FF)));
							aFrameData[framePointer++] = (short)(((bytes[pos++] << 8) | (bytes[pos++] & 0x00FF)));

							if (type == RENDERABLE_TYPE_FILLEDTRIANGLE)
							{
								aFrameData[framePointer++] = (short)(bytes[pos++] << 8 | (bytes[pos++] & 0x00FF));
								aFrameData[framePointer++] = (short)(bytes[pos++] << 8 | (bytes[pos++] & 0x00FF));
							}
						}
					}
				}

				// Records where frame j's data starts; frameKey was captured before any of its
				// entries were written.
				aFrameData[FRAME_POINTER_START + (j << 1)] = frameKey;
			}
			else
			{
				// A jump frame copies the target's offset with the high bit set. The target must
				// therefore be an earlier frame, whose entry is already filled in.
				// modImgRefCounter skips such frames, and readers mask the bit off.
				aFrameData[FRAME_POINTER_START + (j << 1)] = (short)(aFrameData[FRAME_POINTER_START + (frameJumpTo << 1)] | SMALL_COORDINATE_BIT);
			}

			// Written for both defined and jump frames, so each frame keeps its own delay.
			aFrameData[FRAME_POINTER_START + (j << 1) + 1] = frameDelay;
		}

		return aFrameData;
	}

	/// <summary>
	/// The environment bytes begin with a table of big-endian offsets, two bytes per id; movement
	/// id 3, for example, reads bytes 6 and 7. At that offset, a 0 type byte is followed by two
	/// shorts that become the X and Y draw offsets; other types leave the offsets unchanged.
	/// </summary>
	public virtual void setMovement(sbyte[] environment, int movementId)
	{
		if (movementId == -1)
		{
			return;
		}

		int pos = movementId << 1;

		// The second read uses pos after the increment, so the two bytes are the pair at the id's
		// table slot.
		pos = (int)(environment[pos++] << 8 | environment[pos] & 0xFF);
		if (environment[pos++] == 0) //physics environment
		{
			this.mMovementX = (short)(environment[pos++] << 8 | environment[pos++] & 0xFF);
			this.mMovementY = (short)(environment[pos++] << 8 | environment[pos] & 0xFF);
		}
	}

	/// <summary>
	/// Returns one array per id, in the same order, with null wherever loadAnimation returned null,
	/// such as for id -1.
	/// </summary>
	public static short[][] loadAnimations(int[] resourceIDs)
	{
		short[][] animations = (short[][])java.lang.TransXUtils.allocateArray(typeof(short), resourceIDs.Length, -1);

		int i = resourceIDs.Length;
		while (--i >= 0)
		{
			animations[i] = loadAnimation(resourceIDs[i]);
		}

		return animations;
	}

	/**
	 * Gets the animations data. Used by an emitter to position the sprite.
	 * Do not modify the given data!!!
	 * 
	 * @return an array of data
	 */
	public virtual short[] getCurrentAnimationData()
	{
		return this.mAnimations[this.mCurrentAnimationIndex];
	}

	/**
	 * 
	 * @return the offset in the animation data that points to the collision boxes
	 */
	public virtual int getCollisionBoxes()
	{
		if (this.mAnimations[this.mCurrentAnimationIndex] == null)
		{
			return -1;
		}

		// Callers read the box count at this offset, followed by five shorts per box.
		return this.mCurrentFramePointer;
	}

	/// <summary>
	/// Adds the elapsed time and advances frames while it reaches the current delay, so each delay
	/// must be positive for the loop to end.
	/// </summary>
	public virtual void logicUpdate(int deltaTime)
	{
		if (this.mAnimations[this.mCurrentAnimationIndex] == null)
		{
			return;
		}

		if (Debugger.DEBUG && deltaTime == 0)
		{
			Debugger.verbose((java.lang.String)"a_deltaTime is 0 - that shouldn't haven happened");
		}

		this.mElapsedTime += deltaTime;
		while (this.mElapsedTime >= this.mDelay)
		{
			if (this.mForceEachFrame)
			{
				// Dropping the remainder makes one frame per call. With a delay of 100 and 250
				// accumulated, one frame advances and the time restarts at 0.
				this.mElapsedTime = 0;
			}
			else
			{
				// Keeping the remainder lets long updates catch up. With a delay of 100 and 250
				// accumulated, two frames advance and 50 remains.
				this.mElapsedTime -= this.mDelay;
			}

			this.shiftFrame();
		}

	}

	/// <summary>
	/// The given point is where the pivot lands: the pivot is subtracted and the movement offset
	/// added before every renderable is drawn relative to it.
	/// </summary>
	public virtual void draw(Graphics g, int x, int y)
	{
		short[] animation = this.mAnimations[this.mCurrentAnimationIndex];

		if (animation == null)
		{
			return;
		}

		x -= animation[X];
		y -= animation[Y];

		x += mMovementX;
		y += mMovementY;

		// Skips the collision boxes, five shorts each; the following pre-increment then lands on
		// the renderable count.
		int framePointer = this.mCurrentFramePointer + (animation[this.mCurrentFramePointer] * COLLISION_BOX_LEN);
		int renderableCount = animation[++framePointer];

		while (--renderableCount >= 0)
		{
			int type = animation[++framePointer];

			if (type == RENDERABLE_TYPE_IMAGE)
			{
				short imgX = animation[++framePointer];
				short imgY = animation[++framePointer];

				short paletteIndex = animation[++framePointer];

				// The top bits hold only realtime transformation flags. Transformations baked into
				// the image by the cache leave these bits at zero in the stored word, so the plain
				// draw path is taken.
				int transformation = java.lang.TransXUtils.unsignedShiftRight(paletteIndex, TRANSFORMATION_BIT);
				paletteIndex &= (short)PALETTE_ID_MASK;

				Image img = smImages[paletteIndex];

				if (USE_REALTIME_TRANSFORMATIONS && transformation != 0)
				{
					if (USE_NOKIAUI_TRANSFORMATIONS)
					{
						DirectGraphics dg = DirectUtils.getDirectGraphics(g);

						int transformationFlags = 0;

						if ((transformation & 0x01) != 0)
						{
							transformationFlags = DirectGraphicsVars.FLIP_HORIZONTAL;
						}

						if ((transformation & 0x02) != 0)
						{
							transformationFlags |= DirectGraphicsVars.FLIP_VERTICAL;
						}

						dg.drawImage(img, x + imgX, y + imgY, Graphics.TOP | Graphics.LEFT, transformationFlags);
					}
					else if (USE_MIDP2_TRANSFORMATIONS)
					{
						int transformationFlags = 0;

						if ((transformation & 0x01) != 0)
						{
							transformationFlags = Sprite.TRANS_MIRROR;
						}

						if ((transformation & 0x02) != 0)
						{
							// In MIDP 2, TRANS_MIRROR_ROT180 is a vertical mirror, and OR-ing it
							// with TRANS_MIRROR gives TRANS_ROT180, which is both flips.
							transformationFlags |= Sprite.TRANS_MIRROR_ROT180;
						}

						g.drawRegion(img, 0, 0, img.getWidth(), img.getHeight(), transformationFlags, x + imgX, y + imgY, Graphics.TOP | Graphics.LEFT);
					}
				}
				else
				{
					g.drawImage(img, x + imgX, y + imgY, Graphics.TOP | Graphics.LEFT);
				}
			}
			else
			{
				// Rebuilds the 32-bit colour from the two stored shorts; the mask keeps the low
				// short from sign-extending over the high half.
				int upper = (short)animation[++framePointer] << 16;

				int color = upper | (short)animation[++framePointer] & 0x0000FFFF;
				g.setColor(color);

				if (type == RENDERABLE_TYPE_LINE)
				{
					g.drawLine(x + animation[++framePointer], y + animation[++framePointer], x + animation[++framePointer], y + animation[++framePointer]);
				}
				else if (type == RENDERABLE_TYPE_RECT)
				{
					g.drawRect(x + animation[++framePointer], y + animation[++framePointer], animation[++framePointer], animation[++framePointer]);
				}
				else if (type == RENDERABLE_TYPE_FILLEDRECT)
				{
					g.fillRect(x + animation[++framePointer], y + animation[++framePointer], animation[++framePointer], animation[++framePointer]);
				}
				else if (type == RENDERABLE_TYPE_FILLEDCIRCLE)
				{
					// For circles the four values are the centre followed by the X and Y radii.
					SpriteObject.fillEllipse(g, x + animation[++framePointer], y + animation[++framePointer], (short)animation[++framePointer], animation[++framePointer], 1);
				}
				else if (type == RENDERABLE_TYPE_FILLEDTRIANGLE)
				{
					SpriteObject.fillTriangle(g, x + animation[++framePointer], y + animation[++framePointer], x + animation[++framePointer], y + animation[++framePointer], x + animation[++framePointer], y + animation[++framePointer], 1);
				}
			}
		}
	}

	/// <summary>
	/// A null animation at the index leaves the old frame state in place. Otherwise playback
	/// restarts at frame 0 with the given flags.
	/// </summary>
	public virtual void setAnimation(int index, bool looping, bool forceEachFrame)
	{
		this.mCurrentAnimationIndex = index;

		short[] currentAnimation = this.mAnimations[this.mCurrentAnimationIndex];
		if (currentAnimation == null)
		{
			return;
		}

		this.mFinished = false;

		this.setAnimationFrame(0);
		this.mLoopAnimation = looping;
		this.mForceEachFrame = forceEachFrame;
	}

	public virtual int getCurrentAnimationIndex()
	{
		return this.mCurrentAnimationIndex;
	}

	public virtual int getAnimationCount()
	{
		return this.mAnimations.Length;
	}

	/// <summary>
	/// Jumps straight to a frame and resets the timer and the finished flag. The index is only
	/// range-checked when assertions are enabled.
	/// </summary>
	public virtual void setAnimationFrame(int frameIndex)
	{
		short[] animation = this.mAnimations[this.mCurrentAnimationIndex];
		if (animation == null)
		{
			return;
		}

		if (Debugger.ASSERT_ON && frameIndex >= animation[FRAMECOUNT])
		{
			throw new java.lang.RuntimeException((java.lang.String)("Frame index " + frameIndex + " >= " + animation[FRAMECOUNT] + " (frame count)"));
		}

		this.mCurrentFrameIndex = frameIndex;
		// The mask clears the shared-frame bit, giving the real data offset for jump frames too.
		this.mCurrentFramePointer = animation[FRAME_POINTER_START + (this.mCurrentFrameIndex << 1)] & FRAMEPOINTER_MASK;

		this.mDelay = animation[FRAME_POINTER_START + (this.mCurrentFrameIndex << 1) + 1];
		this.mFinished = false;
		this.mElapsedTime = 0;
	}

	public virtual int getCurrentFrameIndex()
	{
		return this.mCurrentFrameIndex;
	}

	/// <summary>
	/// Looping animations never report finished; an index pointing to a null animation always does.
	/// </summary>
	public virtual bool isFinishedAnimation()
	{
		if (this.mAnimations[this.mCurrentAnimationIndex] == null)
		{
			return true;
		}

		return !this.mLoopAnimation && this.mFinished;
	}

	/// <summary>
	/// These four getters return 0 when the current animation is null, otherwise the header values
	/// at indices 0 to 3.
	/// </summary>
	public virtual int getPivotX()
	{
		short[] animation = this.mAnimations[this.mCurrentAnimationIndex];
		if (animation == null)
		{
			return 0;
		}

		return animation[0];
	}

	public virtual int getPivotY()
	{
		short[] animation = this.mAnimations[this.mCurrentAnimationIndex];
		if (animation == null)
		{
			return 0;
		}

		return animation[1];
	}

	public virtual int getWidth()
	{
		short[] animation = this.mAnimations[this.mCurrentAnimationIndex];
		if (animation == null)
		{
			return 0;
		}

		return animation[2];
	}

	public virtual int getHeight()
	{
		short[] animation = this.mAnimations[this.mCurrentAnimationIndex];
		if (animation == null)
		{
			return 0;
		}

		return animation[3];
	}

	/// <summary>
	/// Releases this sprite's references and then evicts every cached slot whose count is at or
	/// below zero. This includes images loaded by loadAnimation but never passed to a constructor.
	/// A second call does nothing, because mAnimations is nulled.
	/// </summary>
	public virtual void freeResources()
	{
		if (this.mAnimations != null)
		{
			int i = this.mAnimations.Length;
			while (--i >= 0)
			{
				modImgRefCounter(this.mAnimations[i], -1);
			}

			this.mAnimations = null;

			if (!Statics.DISABLE_FREE_IMAGE_RESOURCES)
			{
				int j = smImageReferences.Length;
				while (--j >= 0)
				{
					// Freed slots get ID -1 so that loadImageIntoChache can find and reuse them.
					if (smImageReferences[j] <= 0 && smImages[j] != null)
					{
						smImageReferences[j] = 0;
						smImages[j] = null;
						smImageIDs[j] = -1;
						smFreeImageSlots++;
					}
				}
			}
		}
	}

	/// <summary>
	/// Moves to the next frame. Past the end it wraps to 0 when looping; otherwise it stays on the
	/// last frame and marks the animation finished.
	/// </summary>
	private void shiftFrame()
	{
		short[] animation = this.mAnimations[this.mCurrentAnimationIndex];
		int frameCount = animation[FRAMECOUNT];

		if (++mCurrentFrameIndex >= frameCount)
		{
			if (this.mLoopAnimation)
			{
				this.mCurrentFrameIndex = 0;
			}
			else
			{
				this.mFinished = true;
				this.mCurrentFrameIndex = frameCount - 1;
			}
		}

		// update variables
		int index = FRAME_POINTER_START + (this.mCurrentFrameIndex << 1);
		// Reloads the pointer and delay from the frame table, masking off the shared-frame bit.
		this.mCurrentFramePointer = animation[index++] & FRAMEPOINTER_MASK;
		this.mDelay = animation[index];

		if (Debugger.ASSERT_ON && this.mDelay <= 0)
		{
			throw new java.lang.RuntimeException((java.lang.String)("Delay for frame " + this.mCurrentFrameIndex + " <= 0"));
		}
	}

	/// <summary>
	/// Builds EMPTY_IMAGE and, for the indexed format, reads a stream of palette resource ids and
	/// expands each three-byte RGB resource into packed colours.
	/// </summary>
	public static void initialize()
	{
		// A 1x1 indexed PNG whose single pixel uses palette entry 0. createPng always gives that
		// entry zero alpha, so the image is transparent.
		sbyte[] emptyPng = createPng(new int[2], new sbyte[1], 1, 1, -1, 0, 0, 1);
		EMPTY_IMAGE = Image.createImage(emptyPng, 0, emptyPng.Length);

		if (mNoImageFormat)
		{
			// load palettes
			DataInputStream paletteStream = Toolkit.getResourceStream(328253);

			// The stream starts with the palette count, followed by one resource id per palette.
			int numPals = paletteStream.readInt();
			smPalettes = (int[][])java.lang.TransXUtils.allocateArray(typeof(int), numPals, -1);

			for (int i = 0; i < smPalettes.Length; i++)
			{
				int rid = paletteStream.readInt();
				sbyte[] bytes = Toolkit.getResourceBytes(rid);

				int cols = bytes.Length / 3;
				smPalettes[i] = (int[])java.lang.TransXUtils.allocateArray(typeof(int), cols);

				for (int k = 0; k < cols; k++)
				{
					// Packs each colour as RGB in the top three bytes with 0xFF below; createPng
					// reads it back using shifts of 24, 16 and 8.
					smPalettes[i][k] = (bytes[k * 3] & 0xFF) << 24 | (bytes[k * 3 + 1] & 0xFF) << 16 | (bytes[k * 3 + 2] & 0xFF) << 8 | 0x000000FF;

					if (BREW_TRANSPARENCY)
					{
						// When enabled, colours equal to the reserved key colour are nudged by one
						// in blue, so that only entry 0 carries the key.
						if (smPalettes[i][k] == unchecked((int)0xFF00FFFF))
						{
							smPalettes[i][k] = unchecked((int)0xFF00FEFF);
						}
					}
				}

				if (BREW_TRANSPARENCY)
				{
					smPalettes[i][0] = unchecked((int)0xFF00FFFF);
				}
			}

			paletteStream.close();
		}
	}

	/// <summary>
	/// Reads an image resource whose bytes 1 to 4 name the pixel resource. In the indexed format,
	/// byte 5 selects the palette. The result is not cached.
	/// </summary>
	public static Image getImage(int resourceId, int transformation, int scale)
	{
		if (resourceId == -1)
		{
			if (Debugger.DEBUG)
			{
				Debugger.verbose((java.lang.String)"Trying to load invalid resource image!");
			}

			return EMPTY_IMAGE;
		}

		sbyte[] bytes = Toolkit.getResourceBytes(resourceId);

		int pixelResId = (bytes[1] << 24) | ((bytes[2] & 0xFF) << 16) | ((bytes[3] & 0xFF) << 8) | (((bytes[4]) & 0xFF));

		if (mNoImageFormat)
		{
			int transparentIndex = (bytes[5]) & 0xFF;
			return getImage(pixelResId, transparentIndex, transformation, scale);
		}
		else
		{
			sbyte[] pngBytes = Toolkit.getResourceBytes(pixelResId);
			return Image.createImage(pngBytes, 0, pngBytes.Length);
		}
	}

	/// <summary>
	/// Clears the whole cache, but only for the direct PNG format. In the indexed format the arrays
	/// are kept.
	/// </summary>
	public static void freeImageResources()
	{
		if (!mNoImageFormat)
		{
			SpriteObject.smImageIDs = (int[])java.lang.TransXUtils.allocateArray(typeof(int), 0);
			SpriteObject.smImages = (Image[])java.lang.TransXUtils.allocateArray(typeof(Image), 0);
			SpriteObject.smImageReferences = (int[])java.lang.TransXUtils.allocateArray(typeof(int), 0);
			SpriteObject.smFreeImageSlots = 0;

			Toolkit.freeHeap();
		}
	}

	/// <summary>
	/// Returns a cache word: the slot index, plus transformation bits when draw should flip at
	/// render time. The cache key is the pixel id together with a composite palette word, so the
	/// same pixels with another palette, scale or baked flip get their own slot.
	/// </summary>
	private static short loadImageIntoChache(int pixelDataId, int paletteIndex, int transformation, int scale, bool useRealtimeTransformations)
	{
		int order = 0;

		// With realtime flipping available, the image is generated unflipped and the flip is left
		// to draw.
		if (USE_REALTIME_TRANSFORMATIONS && useRealtimeTransformations != false && mNoImageFormat)
		{
			order = 0;
		}
		else
		{
			// Otherwise the flip is baked into the generated pixels and becomes part of the cache
			// key.
			paletteIndex |= transformation << TRANSFORMATION_BIT;
			order = transformation; // remember index
		}

		// Palette value 255 selects 32-bit pixels, which are always baked flipped here instead of
		// being flipped at draw time.
		if (MANUAL_ALPHA_IMAGE_MIRRORING && paletteIndex == 255) // 255 is treated like an indicator for alpha
		{
			paletteIndex |= transformation << TRANSFORMATION_BIT;
			order = transformation; // remember index
			useRealtimeTransformations = false;
		}

		// For example, palette 3, scale 2 and a baked horizontal flip give 3 | 2048 | 8192 =
		// 10243.
		paletteIndex |= (scale - 1 << SCALING_BIT);

		// Only the first slot holding this pixel id is compared; a key mismatch there leads to a
		// new or reused slot.
		int imageID = SpriteObject.findIndex(SpriteObject.smImageIDs, pixelDataId, 1);

		// image is not already loaded in memory
		if (imageID == -1 || smPaletteIndices[imageID] != paletteIndex)
		{
			// there is no free slot to store the image
			if (smFreeImageSlots == 0)
			{
				// With no free slot, all four parallel arrays grow by one and the new last index
				// becomes the slot.
				Image[] tempArr = new Image[smImages.Length + 1];
				java.lang.System.arraycopy(smImages, 0, tempArr, 0, smImages.Length);
				smImages = tempArr;

				SpriteObject.smImageIDs = SpriteObject.appendArray(SpriteObject.smImageIDs, new int[] {pixelDataId});
				SpriteObject.smPaletteIndices = SpriteObject.appendArray(SpriteObject.smPaletteIndices, new int[] {paletteIndex});
				SpriteObject.smImageReferences = SpriteObject.appendArray(SpriteObject.smImageReferences, new int[1]);

				imageID = SpriteObject.smImageIDs.Length - 1; // set new image slot
			}
			else
			{
				// Reuses the first slot marked -1 by freeResources.
				imageID = SpriteObject.findIndex(SpriteObject.smImageIDs, -1, 1);

				// image is stored as index in array now
				SpriteObject.smImageIDs[imageID] = pixelDataId;
				SpriteObject.smPaletteIndices[imageID] = paletteIndex;
				SpriteObject.smFreeImageSlots--;
			}
		}
		else
		{
			// Cache hit: the word is returned without touching reference counts, which are raised
			// later by the constructor.
			if (useRealtimeTransformations)
			{
				return (short)(imageID | transformation << TRANSFORMATION_BIT);
			}
			else
			{
				return (short)imageID;
			}
		}

		if (!mNoImageFormat)
		{
			sbyte[] pngBytes = Toolkit.getResourceBytes(pixelDataId);
			smImages[imageID] = Image.createImage(pngBytes, 0, pngBytes.Length);
			return (short)imageID;
		}
		else
		{
			// The full composite word goes to getImage, which masks it down to the palette id.
			smImages[imageID] = getImage(pixelDataId, paletteIndex, order, scale);
			smPaletteIndices[imageID] = paletteIndex;
		}

		if (!Statics.DAVINCI_HEAP_LOADING)
		{
			Toolkit.freeHeap();
			java.lang.System.gc();
		}

		// The same encoding as the hit path, so draw treats new and cached images alike.
		if (useRealtimeTransformations)
		{
			return (short)(imageID | transformation << TRANSFORMATION_BIT);
		}
		else
		{
			return (short)imageID;
		}
	}

	/// <summary>
	/// The pixel resource starts with the width and height as big-endian shorts. Indexed pixels
	/// start at byte 12, after eight checksum bytes that createPng may reuse, while raw 24-bit and
	/// 32-bit pixels start at byte 4.
	/// </summary>
	private static Image getImage(int pixelDataId, int paletteIndex, int transformation, int scale)
	{
		sbyte[] pixels = Toolkit.getResourceBytes(pixelDataId);

		int w = (pixels[0] << 8) | (pixels[1] & 0xFF);
		int h = (pixels[2] << 8) | (pixels[3] & 0xFF);

		sbyte[] pngBytes = null;

		if ((paletteIndex & PALETTE_ID_MASK) < PIXELS_24BIT)
		{
			pngBytes = createPng(smPalettes[paletteIndex & PALETTE_ID_MASK], pixels, w, h, -1, 12, transformation, scale);
		}
		else if ((paletteIndex & PALETTE_ID_MASK) == PIXELS_24BIT)
		{
			pngBytes = createPng(null, pixels, w, h, PIXELS_24BIT, 4, transformation, scale);
		}
		else
		{
			pngBytes = createPng(null, pixels, w, h, PIXELS_32BIT, 4, transformation, scale);
		}

		return Image.createImage(pngBytes, 0, pngBytes.Length);
	}

	/// <summary>
	/// Walks every frame's renderables and adds inc to the reference count of each image slot used.
	/// Frames marked as shared are skipped, so shared data is counted once.
	/// </summary>
	private static void modImgRefCounter(short[] animation, int inc)
	{
		int frameCount = animation[FRAMECOUNT];
		int firstBoxType = 0;

		while (--frameCount >= 0)
		{
			int framePointer = animation[FRAME_POINTER_START + (frameCount << 1)];

			// Shared-frame entries have the high bit set and are therefore negative as shorts.
			if (framePointer >= 0)
			{
				// Steps past the collision-box count and its five-short entries to reach the
				// renderable count.
				framePointer += (animation[framePointer] * COLLISION_BOX_LEN) + 1;

				int boxCount = animation[framePointer++];

				while (--boxCount >= 0)
				{
					firstBoxType = animation[framePointer];
					if (firstBoxType == RENDERABLE_TYPE_IMAGE)
					{
						// An image entry is type, x, y and slot word, so the slot word sits at
						// offset 3, and the post-increment lands on the next entry.
						framePointer += 3;
						int imageID = (animation[framePointer++] & PALETTE_ID_MASK);
						smImageReferences[imageID] += inc;
					}
					else
					{
						// Other shapes take type, two colour shorts and four values, making 7;
						// triangles add two more.
						framePointer += 7;
						if (firstBoxType == RENDERABLE_TYPE_FILLEDTRIANGLE)
						{
							framePointer += 2;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns -1 if the value cannot be found within the given object
	/// </summary>
	private static int findIndex(int[] arr, int val, int inc)
	{
		if (arr == null)
		{
			return -1;
		}

		// Returns the first index holding val, checking only every inc-th element.
		for (int i = 0; i < arr.Length; i += inc)
		{
			if (arr[i] == val)
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Returns a new array holding array followed by filler; a null array counts as empty.
	/// </summary>
	private static int[] appendArray(int[] array, int[] filler)
	{
		int currLen = array == null ? 0 : array.Length;
		int[] newArr = (int[])java.lang.TransXUtils.allocateArray(typeof(int), currLen + filler.Length);

		if (array != null)
		{
			java.lang.System.arraycopy(array, 0, newArr, 0, array.Length);
		}

		java.lang.System.arraycopy(filler, 0, newArr, currLen, filler.Length);

		return newArr;
	}

	/// <summary>
	/// Fills the ellipse one row pair at a time. Each row from the top down to the centre finds the
	/// widest half-width that fits inside, draws it, and mirrors it below the centre. radiusX must
	/// not be zero, because it is used as a divisor.
	/// </summary>
	public static void fillEllipse(Graphics g, int centerX, int centerY, int radiusX, int radiusY, int accuracy)
	{
		int cShift = 8;
		int radYSq = radiusY * radiusY;
		// 8-bit fixed point: the test at dx becomes (dx·ry/rx)² ≤ ry² − dy². For rx 4 and ry 2,
		// ratioSq is 128² = 16384.
		int ratioSq = (radiusY << cShift) / radiusX;
		ratioSq *= ratioSq;

		for (int dy = -radiusY; dy <= 0; dy += accuracy)
		{
			int value = radYSq - dy * dy;

			for (int dx = radiusX; dx >= 0; dx -= accuracy)
			{
				// Tracing rx 4 and ry 2: the top row gets half-width 0, the next gets 3 (2 ≤ 3),
				// and the centre row gets 4 (4 ≤ 4), giving widths 1, 7 and 9.
				if (((dx * dx * ratioSq) >> (cShift << 1)) <= value)
				{
					g.fillRect(centerX - dx - 1, centerY + dy, (dx << 1) + 1, accuracy);
					g.fillRect(centerX - dx - 1, centerY - dy - (accuracy - 1), (dx << 1) + 1, accuracy);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Scanline fill. The vertices are sorted by y, then rows from y0 to y1 are filled between the
	/// long edge v0→v2 and the edge v0→v1, and rows from y1 to y2 between the long edge and v1→v2.
	/// The last row of each part is exclusive.
	/// </summary>
	public static void fillTriangle(Graphics g, int x0, int y0, int x1, int y1, int x2, int y2, int accuracy)
	{
		int cShift = 16;
		int t0 = y0; // on finishing, y0 will be the smalles
		if (t0 > y2)
		{
			y0 = y2;
			y2 = t0;

			t0 = x0;
			x0 = x2;
			x2 = t0;
		}

		if (y0 > y1)
		{
			t0 = y1;
			y1 = y0;
			y0 = t0;

			t0 = x1;
			x1 = x0;
			x0 = t0;
		}

		if (y1 > y2)
		{
			t0 = y1;
			y1 = y2;
			y2 = t0;

			t0 = x1;
			x1 = x2;
			x2 = t0;
		}

		// X values become 16.16 fixed point, so coordinates must stay within about ±32767 to fit
		// in an int.
		x0 <<= cShift;
		x1 <<= cShift;
		x2 <<= cShift;

		int d1 = 0;
		int d2 = 0;
		int d3 = 0;

		// Per-step X increments of the three edges; dividing by at least 1 keeps flat edges from
		// dividing by zero.
		int id1 = (x2 - x0) * accuracy / java.lang.Math.max(y2 - y0, 1);
		int id2 = (x1 - x0) * accuracy / java.lang.Math.max(y1 - y0, 1);
		int id3 = (x2 - x1) * accuracy / java.lang.Math.max(y2 - y1, 1);

		d1 = x0;
		d2 = d1;
		d3 = y0;

		int y1prim = y1;

		// The edge with the smaller slope is on the left. For (0,0), (10,10) and (0,20), id1 is 0
		// and id2 is 65536, so d1 is the left edge and the rows widen by one pixel each.
		if (id1 <= id2)
		{
			while (d3 < y1prim)
			{
				g.fillRect(d1 >> cShift, d3, (d2 >> cShift) - (d1 >> cShift), accuracy);

				d1 += id1;
				d2 += id2;

				d3 += accuracy;
			}
		}
		else
		{
			while (d3 < y1prim)
			{
				g.fillRect(d2 >> cShift, d3, (d1 >> cShift) - (d2 >> cShift), accuracy);

				d1 += id1;
				d2 += id2;

				d3 += accuracy;
			}
		}

		// The lower part restarts the short edge exactly at vertex 1 and keeps d1 running down the
		// long edge.
		y1prim = y2;
		d2 = x1;

		// Chooses which edge is on the left, just as in the upper part.
		if (d2 < d1)
		{
			while (d3 < y1prim)
			{
				g.fillRect(d2 >> cShift, d3, (d1 >> cShift) - (d2 >> cShift), accuracy);

				d1 += id1;
				d2 += id3;

				d3 += accuracy;
			}
		}
		else
		{
			while (d3 < y1prim)
			{
				g.fillRect(d1 >> cShift, d3, (d2 >> cShift) - (d1 >> cShift), accuracy);

				d1 += id1;
				d2 += id3;

				d3 += accuracy;
			}
		}
	}

	/// <param name="palette">if null indexed pixels are stored in <code>pixels</code></param>
	/// <param name="paletteType"> -1 (indexed), PIXELS_24BIT or PIXELS_32BIT
	/// </param>
	/// <param name="pixelStartOffset"> offset within <code>pixels</code> where pixels actually start</param>
	/// <param name="transformation"> TRANSFORMATION_NONE, TRANSFORMATION_FLIP_HORIZONTAL and TRANSFORMATION_FLIP_VERTICAL are supported</param>
	public static sbyte[] createPng(int[] palette, sbyte[] pixels, int w, int h, int paletteType, int pixelStartOffset, int transformation, int scale)
	{
		// Builds a complete PNG in memory, using uncompressed deflate blocks, with optional flips
		// and whole-number upscaling by repeating pixels. Indexed output writes PLTE and a
		// one-entry tRNS that makes palette entry 0 transparent; raw input is written as 8-bit
		// RGBA.
		bool flipHorizontal = (transformation & TRANSFORMATION_FLIP_HORIZONTAL) > 0;
		bool flipVertical = (transformation & TRANSFORMATION_FLIP_VERTICAL) > 0;

		// indexed images may carry precomputed checksums
		bool optimized = paletteType == -1 && pixelStartOffset != 0;

		int PNG_SIGNATURE_LENGTH = 8;

		int HEADER_CHUNK_LENGTH = 4;
		int HEADER_LABEL_LENGTH = 4;
		int HEADER_CONTENT_LENGTH = 13;
		int HEADER_CRC_LENGTH = 4;

		int PALETTE_CHUNK_LENGTH = 0;

		int IMAGEDATA_HEADER = 4;
		int IMAGEDATA_BUFFERSIZE = 2;
		int IMAGEDATA_COMPLEMENT = 2;
		int IMAGEDATA_BLOCKBYTE_COUNT = 1;

		int CLOSE_LENGTH = 12;

		int NUM_RGB = 3;
		int NUM_TRANSPARENT = 1;

		// bytes per pixel written into the png
		int channels = 4;
		// bytes per pixel within pixels
		int pixelChannels = 4;

		// Indexed output writes one byte per pixel, and the palette requires PLTE and tRNS chunks.
		if (paletteType == -1)
		{
			channels = 1;
			pixelChannels = 1;
			// That is 3n + 12 bytes for PLTE and 1 + 12 bytes for tRNS.
			PALETTE_CHUNK_LENGTH = (NUM_RGB * palette.Length) + HEADER_CHUNK_LENGTH + HEADER_LABEL_LENGTH + HEADER_CRC_LENGTH + NUM_TRANSPARENT + HEADER_CHUNK_LENGTH + HEADER_LABEL_LENGTH + HEADER_CRC_LENGTH;
		}

		if (paletteType == PIXELS_24BIT)
		{
			pixelChannels = NUM_RGB;
		}

		int maxPixelData = 65531;
		int l = w;

		h *= scale;
		w *= scale;

		// Each stored block holds whole scanlines, each scanline being one filter byte plus the
		// pixels. For an indexed width of 10, 65531 is trimmed to 65527, a multiple of 11.
		maxPixelData = maxPixelData - (maxPixelData % (w * channels + 1));

		// Uncompressed size, including one filter byte per row; the block count rounds up.
		int leninflatedblocks = w * h * channels + h;

		// calculate the number of inflate blocks
		int inflateblocks = ((leninflatedblocks - 1) / maxPixelData) + 1;

		// calculate the length of the IDAT chunk
		int lenidat = IMAGEDATA_HEADER + IMAGEDATA_BUFFERSIZE + leninflatedblocks + inflateblocks * (IMAGEDATA_BLOCKBYTE_COUNT + IMAGEDATA_BUFFERSIZE + IMAGEDATA_COMPLEMENT);

		System.Type sbytes = typeof(sbyte);

		// The total size: signature, IHDR, optional palette chunks, IDAT length and label, the
		// zlib stream, IDAT CRC and the 12-byte IEND. All unwritten bytes stay 0.
		sbyte[] png = (sbyte[])java.lang.TransXUtils.allocateArray(sbytes, PNG_SIGNATURE_LENGTH + HEADER_CHUNK_LENGTH + HEADER_LABEL_LENGTH + HEADER_CONTENT_LENGTH + HEADER_CRC_LENGTH + PALETTE_CHUNK_LENGTH + HEADER_CHUNK_LENGTH + HEADER_LABEL_LENGTH + lenidat + HEADER_CRC_LENGTH + CLOSE_LENGTH);

		png[0] = unchecked((sbyte)0x89);
		png[1] = 0x50;
		png[2] = 0x4e;
		png[3] = 0x47;
		png[4] = 0x0d;
		png[5] = 0x0a;
		png[6] = 0x1a;
		png[7] = 0x0a;

		// Only the low byte of the IHDR length is set, because the upper three are already 0.
		png[PNG_SIGNATURE_LENGTH + 3] = (sbyte)HEADER_CONTENT_LENGTH;

		png[PNG_SIGNATURE_LENGTH + HEADER_CHUNK_LENGTH] = 0x49; // I
		png[PNG_SIGNATURE_LENGTH + HEADER_CHUNK_LENGTH + 1] = 0x48; // H
		png[PNG_SIGNATURE_LENGTH + HEADER_CHUNK_LENGTH + 2] = 0x44; // D
		png[PNG_SIGNATURE_LENGTH + HEADER_CHUNK_LENGTH + 3] = 0x52; // R

		int s_index = PNG_SIGNATURE_LENGTH + HEADER_CHUNK_LENGTH + HEADER_LABEL_LENGTH;
		png[s_index++] = 0;
		png[s_index++] = 0;
		png[s_index++] = (sbyte)(w >> 8);
		png[s_index++] = (sbyte)w;

		png[s_index++] = 0;
		png[s_index++] = 0;
		png[s_index++] = (sbyte)(h >> 8);
		png[s_index++] = (sbyte)h;

		// bit depth
		png[s_index++] = 8;

		// colour type, indexed or RGB + transparency
		if (paletteType == -1)
		{
			png[s_index++] = 3;
		}
		else
		{
			// Colour type 6 is RGBA; compression, filter and interlace stay at their zeroed
			// defaults.
			png[s_index++] = 6;
		}

		// compression = 0
		// filtering = 0
		// interlaced = 0

		// HEADER CRC HAS TO BE DONE AFTER (w,h) CHANNEL CHANGE
		int crc = crc32(png, 29 - HEADER_CONTENT_LENGTH - HEADER_LABEL_LENGTH, HEADER_LABEL_LENGTH + HEADER_CONTENT_LENGTH);
		// The CRC covers the IHDR label and content, bytes 12 to 28, and is stored at bytes 29 to
		// 32.
		png[29] = (sbyte)(crc >> 24);
		png[30] = (sbyte)(crc >> 16);
		png[31] = (sbyte)(crc >> 8);
		png[32] = (sbyte)crc;

		s_index = 33;

		if (paletteType == -1)
		{
			// PALETTE LENGTH
			int palLength = palette.Length * NUM_RGB;
			// PLTE starts at byte 33; only the low two length bytes are written.
			png[35] = (sbyte)(palLength >> 8);
			png[36] = (sbyte)palLength;

			// PALETTE LABEL
			png[37] = 0x50; // P
			png[38] = 0x4c; // L
			png[39] = 0x54; // T
			png[40] = 0x45; // E

			s_index = 41;

			// PALETTE
			for (int p = 0; p < palette.Length; p++)
			{
				// Writes the R, G and B bytes of each packed colour and drops the low alpha byte.
				png[s_index++] = (sbyte)(palette[p] >> 24);
				png[s_index++] = (sbyte)(palette[p] >> 16);
				png[s_index++] = (sbyte)(palette[p] >> 8);
			}

			// PALETTE CRC
			// CRC goes from label until end of palette
			crc = crc32(png, s_index - palLength - HEADER_LABEL_LENGTH, palLength + HEADER_LABEL_LENGTH);
			png[s_index++] = (sbyte)TransXUtils.unsignedShiftRight(crc, 24);
			png[s_index++] = (sbyte)TransXUtils.unsignedShiftRight(crc, 16);
			png[s_index++] = (sbyte)TransXUtils.unsignedShiftRight(crc, 8);
			png[s_index++] = (sbyte)crc;

			// TRANSPARENCY LENGTH
			s_index += 3;
			// The tRNS length is 1, and its single data byte is later skipped and left at 0,
			// giving entry 0 zero alpha.
			png[s_index++] = (sbyte)NUM_TRANSPARENT;

			// TRANSPARENCY HEADER
			png[s_index++] = 0x74; // t
			png[s_index++] = 0x52; // R
			png[s_index++] = 0x4e; // N
			png[s_index++] = 0x53; // S

			s_index++;

			// TRANSPARENCY CRC
			crc = crc32(png, s_index - (HEADER_LABEL_LENGTH + NUM_TRANSPARENT), HEADER_LABEL_LENGTH + NUM_TRANSPARENT);
			png[s_index++] = (sbyte)TransXUtils.unsignedShiftRight(crc, 24);
			png[s_index++] = (sbyte)TransXUtils.unsignedShiftRight(crc, 16);
			png[s_index++] = (sbyte)TransXUtils.unsignedShiftRight(crc, 8);
			png[s_index++] = (sbyte)crc;
		}

		// IDAT chunk
		png[s_index++] = (sbyte)(lenidat >> 24);
		png[s_index++] = (sbyte)(lenidat >> 16);
		png[s_index++] = (sbyte)(lenidat >> 8);
		png[s_index++] = (sbyte)lenidat;

		// Marks the IDAT label, so the CRC later covers the label and all the data.
		int s_idat = s_index;

		// chunk header
		png[s_index++] = 0x49;
		png[s_index++] = 0x44;
		png[s_index++] = 0x41;
		png[s_index++] = 0x54;

		// IMAGE DATA STARTS HERE

		// compression method
		png[s_index++] = 0x78;
		png[s_index++] = 0x01;

		// s1 carries the running Adler-32, starting at 1; s2 is the byte count of the current
		// block.
		int s1 = 1;
		int s2 = maxPixelData;
		int pix_value = 0;
		int complement = 0;
		int scanline_end = 0;
		int i = 0;

		for (int block = 0; block < inflateblocks; block++)
		{
			// Is this the last block?
			if (block == inflateblocks - 1)
			{
				// Yes it is, set remaining pixel
				png[s_index++] = 0x01;
				// The last block holds what remains after the full blocks. For example, 410 - 0 *
				// 65518 = 410.
				s2 = leninflatedblocks - block * maxPixelData;
			}
			else
			{
				png[s_index++] = 0x00;
			}

			// Set block buffer size
			png[s_index++] = (sbyte)s2;
			// Deflate stored-block LEN and NLEN are little-endian, unlike the PNG fields.
			png[s_index++] = (sbyte)(s2 >> 8);

			// calculate complement
			complement = s2 ^ 0xffff;

			// complement
			png[s_index++] = (sbyte)complement;
			png[s_index++] = (sbyte)(complement >> 8);

			pix_value = 0;
			scanline_end = 0;

			// The row counter persists across blocks; each row writes a filter byte of 0, meaning
			// none, and then its pixels.
			for (; i < h && pix_value < s2; i++)
			{
				pix_value++;
				png[s_index++] = 0;

				// Source row for output row i. With scale 2 and a flipped height of 8, row 5 reads
				// source row (8 − 5 − 1) / 2 = 1.
				scanline_end = flipVertical ? h - i - 1 : i;

				if (scale != 1)
				{
					scanline_end /= scale;
				}

				scanline_end *= l;

				for (int j = 0; j < w; j++)
				{
					int currentPixel = flipHorizontal ? w - j - 1 : j;

					if (scale != 1)
					{
						currentPixel /= scale;
					}

					// l is the unscaled width, so the row start and pixel index address the
					// original pixel data.
					int arrayIndex = pixelStartOffset + (scanline_end + currentPixel) * pixelChannels;
					png[s_index++] = pixels[arrayIndex++];

					if (paletteType != -1)
					{
						png[s_index++] = pixels[arrayIndex++];
						png[s_index++] = pixels[arrayIndex++];

						if (paletteType == PIXELS_32BIT)
						{
							png[s_index++] = pixels[arrayIndex];
						}
						else
						{
							// 24-bit input gets a fully opaque alpha byte.
							png[s_index++] = (sbyte)~0x0;
						}
					}

					pix_value += channels;
				}
			}

			// Updates the checksum over just this block's pixel bytes, since the block header was
			// written before them.
			s1 = adler32(png, s_index - s2, s2, s1);
		}

		if (optimized == true && USE_REALTIME_TRANSFORMATIONS == false && scale == 1 && transformation == 0)
		{
			// Copies the precomputed Adler-32 and IDAT CRC from bytes 4 to 11 of the pixel
			// resource. This applies only to unscaled, unflipped output, since scaling or flipping
			// changes the bytes they cover.
			png[s_index++] = pixels[4];
			png[s_index++] = pixels[5];
			png[s_index++] = pixels[6];
			png[s_index++] = pixels[7];
			png[s_index++] = pixels[8];
			png[s_index++] = pixels[9];
			png[s_index++] = pixels[10];
			png[s_index++] = pixels[11];
		}
		else
		{
			// Write adler32 of image data into the png file
			png[s_index++] = (sbyte)TransXUtils.unsignedShiftRight(s1, 24);
			png[s_index++] = (sbyte)TransXUtils.unsignedShiftRight(s1, 16);
			png[s_index++] = (sbyte)TransXUtils.unsignedShiftRight(s1, 8);
			png[s_index++] = (sbyte)s1;
			// IDAT CRC
			crc = crc32(png, s_idat, s_index - s_idat);
			png[s_index++] = (sbyte)TransXUtils.unsignedShiftRight(crc, 24);
			png[s_index++] = (sbyte)TransXUtils.unsignedShiftRight(crc, 16);
			png[s_index++] = (sbyte)TransXUtils.unsignedShiftRight(crc, 8);
			png[s_index++] = (sbyte)crc;
		}

		// length
		s_index += 4;

		// png end
		png[s_index++] = 0x49; // I
		// IEND has a zero length and a fixed CRC, so it is written as constants.
		png[s_index++] = 0x45; // E
		png[s_index++] = 0x4e; // N
		png[s_index++] = 0x44; // D
		png[s_index++] = unchecked((sbyte)0xAE); // crc
		png[s_index++] = 0x42;
		png[s_index++] = 0x60;
		png[s_index] = unchecked((sbyte)0x82);

		return png;
	}

	/// <summary>
	/// Continues an Adler-32 from a previous value. Both sums are reduced modulo 65521 after each
	/// byte, and the result packs s2 above s1.
	/// </summary>
	public static int adler32(sbyte[] buf, int start, int len, int adler)
	{
		int s2 = TransXUtils.unsignedShiftRight(adler, 16);
		int s1 = (adler & 0xFFFF);

		len += start;

		for (int i = start; i < len; i++)
		{
			s1 = (s1 + (buf[i] & 0xff)) % 65521;
			s2 = (s2 + s1) % 65521;
		}

		return (s2 << 16) + s1;
	}

	// CRC calculation is part of the png file format
	// chunks consists of length, name, data, crc
	// crc covers name and data of the chunk
	private static int crc32(sbyte[] buf, int off, int len)
	{
		// Standard PNG CRC-32 over len bytes. The table for the reflected polynomial 0xEDB88320 is
		// built on first use, and the register starts at all ones and is inverted at the end.
		int c = 0;
		int n = 0;

		if (smCrcTable == null)
		{
			if (Debugger.VERBOSE_ON)
			{
				Debugger.verbose((java.lang.String)"crc table created");
			}

			smCrcTable = (int[])java.lang.TransXUtils.allocateArray(typeof(int), 256);

			// create table
			for (n = 0; n < 256; n++)
			{
				c = n;

				for (int k = 0; k < 8; k++)
				{
					if ((c & 1) != 0)
					{
						c = unchecked((int)0xedb88320) ^ (TransXUtils.unsignedShiftRight(c, 1));
					}
					else
					{
						c = (TransXUtils.unsignedShiftRight(c, 1));
					}

					smCrcTable[n] = c;
				}
			}
		}

		c = -1;

		len += off;
		while (off < len)
		{
			c = smCrcTable[(c ^ buf[off]) & 0xff] ^ (TransXUtils.unsignedShiftRight(c, 8));
			off++;
		}

		return ~c;
	}

	/// <summary>
	/// Drops the table; crc32 rebuilds it on its next call.
	/// </summary>
	public static void freeCRCTable()
	{
		smCrcTable = null;
	}
}
