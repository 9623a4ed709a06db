/*
 * Declares the MIDP sprite transform codes that DotNetGraphics.drawRegion switches on to pick
 * rotation and mirroring. The constructors and setters have empty bodies and keep no state, and
 * the queries return only false or 0.
 */
namespace javax.microedition.lcdui.game
{
    public class Sprite : Layer
    {
        /// <summary>
        /// drawRegion also uses this path for any value not listed here.
        /// </summary>
        public const int TRANS_NONE = 0;

        /// <summary>
        /// drawRegion draws this from the image's pre-rotated bitmap with width and height swapped.
        /// </summary>
        public const int TRANS_ROT90 = 5;

        /// <summary>
        /// Drawn from the unrotated bitmap, flipped on both axes.
        /// </summary>
        public const int TRANS_ROT180 = 3;

        /// <summary>
        /// Uses the pre-rotated bitmap, flipped vertically.
        /// </summary>
        public const int TRANS_ROT270 = 6;

        /// <summary>
        /// Drawn from the unrotated bitmap, flipped horizontally.
        /// </summary>
        public const int TRANS_MIRROR = 2;

        /// <summary>
        /// Drawn from the unrotated bitmap, flipped vertically.
        /// </summary>
        public const int TRANS_MIRROR_ROT180 = 1;

        /// <summary>
        /// Uses the pre-rotated bitmap, flipped on both axes.
        /// </summary>
        public const int TRANS_MIRROR_ROT90 = 7;

        /// <summary>
        /// Uses the pre-rotated bitmap with no flip.
        /// </summary>
        public const int TRANS_MIRROR_ROT270 = 4;

        public Sprite(javax.microedition.lcdui.Image image)
        {
        }

        public Sprite(javax.microedition.lcdui.Image image, int frameWidth, int frameHeight)
        {
        }

        public Sprite(javax.microedition.lcdui.game.Sprite s)
        {
        }

        public bool collidesWith(javax.microedition.lcdui.Image image, int x, int y, bool pixelLevel)
        {
            // Always reports no collision, whatever the image, position or pixelLevel flag.
            return false;
        }

        public bool collidesWith(javax.microedition.lcdui.game.Sprite s, bool pixelLevel)
        {
            return false;
        }

        public bool collidesWith(javax.microedition.lcdui.game.TiledLayer t, bool pixelLevel)
        {
            return false;
        }

        public void defineCollisionRectangle(int x, int y, int width, int height)
        {
        }

        public void defineReferencePixel(int x, int y)
        {
        }

        public int getFrame()
        {
            // The frame queries and reference-pixel queries all return 0.
            return 0;
        }

        public int getFrameSequenceLength()
        {
            return 0;
        }

        public int getRawFrameCount()
        {
            return 0;
        }

        public int getRefPixelX()
        {
            return 0;
        }

        public int getRefPixelY()
        {
            return 0;
        }

        public void nextFrame()
        {
        }

        public override void paint(javax.microedition.lcdui.Graphics g)
        {
        }

        public void prevFrame()
        {
        }

        public void setFrame(int sequenceIndex)
        {
        }

        public void setFrameSequence(int[] sequence)
        {
        }

        public void setImage(javax.microedition.lcdui.Image img, int frameWidth, int frameHeight)
        {
        }

        public void setRefPixelPosition(int x, int y)
        {
        }

        public void setTransform(int transform)
        {
        }
    }
}
