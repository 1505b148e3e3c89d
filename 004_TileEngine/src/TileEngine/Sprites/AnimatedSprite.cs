/*
 * Holds a texture and named FrameAnimationSequence objects, one of which is current. The current
 * sequence's rectangle is what Width, Height and every Draw method use. The first sequence added
 * becomes current, the name setter switches and restarts sequences, and Update advances only the
 * current one while IsAnimating is set. Position is the top-left of the frame and Center the
 * rotation origin measured from it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// A texture drawn one frame at a time through named frame sequences,
    /// with a position, a center to rotate around, a rotation and a speed.
    /// </summary>
    public class AnimatedSprite
    {
        /// <summary>
        /// The four-argument constructor registers the sheet's top row under this key, so that row
        /// starts as the current sequence.
        /// </summary>
        public const string DEFAULT_KEY = "default";

        private Texture2D texture;
        private Dictionary<string, FrameAnimationSequence> frameSequences = new Dictionary<string, FrameAnimationSequence>();
        private string currentFrameSequenceName = null;
        private bool isAnimating = true;
        private Vector2 position = Vector2.Zero;
        private Vector2 center = Vector2.Zero;
        private float rotation = 0f;
        private float speed = 0f;

        public AnimatedSprite()
        {
        }

        /// <summary>
        /// Treats the whole texture as one frame. The texture must not be null, since its size is
        /// read.
        /// </summary>
        public AnimatedSprite(Texture2D texture)
            : this(texture, texture.Width, texture.Height, 1)
        {
        }

        public AnimatedSprite(Texture2D texture, int width, int height, int frames)
        {
            this.texture = texture;
            AddFrameSequence(DEFAULT_KEY, new FrameAnimationSequence(frames, width, height, 0, 0));
            // Integer halves of the frame size: 32 by 32 gives (16, 16), and 33 by 33 also gives
            // (16, 16).
            center = new Vector2(width / 2, height / 2);
        }

        #region Properties

        public Texture2D Texture
        {
            get { return texture; }
            set { texture = value; }
        }

        public Dictionary<string, FrameAnimationSequence> FrameSequences
        {
            get { return frameSequences; }
        }

        public FrameAnimationSequence CurrentFrameSequence
        {
            get
            {
                // This is null only while no sequence has been added, as after the parameterless
                // constructor.
                if (currentFrameSequenceName == null)
                    return null;
                return frameSequences[currentFrameSequenceName];
            }
        }

        /// <summary>
        /// Switching to another sequence starts it from its first frame;
        /// a name no sequence was added under leaves the current one playing.
        /// </summary>
        public string CurrentFrameSequenceName
        {
            get { return currentFrameSequenceName; }
            set
            {
                // Setting the name that is already current does not restart the sequence.
                if (value != currentFrameSequenceName && frameSequences.ContainsKey(value))
                {
                    currentFrameSequenceName = value;
                    frameSequences[value].Reset();
                }
            }
        }

        public int CurrentFrame
        {
            // Throws a NullReferenceException when no sequence has been added.
            get { return CurrentFrameSequence.CurrentFrame; }
        }

        public bool IsAnimating
        {
            get { return isAnimating; }
            set { isAnimating = value; }
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Vector2 Center
        {
            get { return center; }
            set { center = value; }
        }

        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public float Speed
        {
            get { return speed; }
            set { speed = value; }
        }

        public int Width
        {
            // Follows the current sequence, so switching a 32 pixel sprite to a sequence of 64
            // pixel frames doubles Width.
            get { return CurrentFrameSequence == null ? 0 : CurrentFrameSequence.CurrentRect.Width; }
        }

        public int Height
        {
            get { return CurrentFrameSequence == null ? 0 : CurrentFrameSequence.CurrentRect.Height; }
        }

        #endregion

        public void AddFrameSequence(string name, FrameAnimationSequence sequence)
        {
            // Re-adding a name replaces its sequence without resetting it and without changing
            // which name is current.
            frameSequences[name] = sequence;
            if (currentFrameSequenceName == null)
                currentFrameSequenceName = name;
        }

        public Rectangle Rectangle()
        {
            return new Rectangle((int)position.X, (int)position.Y, Width, Height);
        }

        public void ClampToArea(int left, int top, int right, int bottom)
        {
            if (position.X < left)
                position.X = left;
            if (position.Y < top)
                position.Y = top;
            // The right and bottom checks run last, so they win in an area narrower than the
            // sprite. With left 0, right 50 and Width 64, X ends at -14.
            if (position.X > right - Width)
                position.X = right - Width;
            if (position.Y > bottom - Height)
                position.Y = bottom - Height;
        }

        public void Update(GameTime gameTime)
        {
            if (isAnimating && CurrentFrameSequence != null)
                CurrentFrameSequence.Update(gameTime);
        }

        private Rectangle? SourceRect
        {
            get
            {
                if (CurrentFrameSequence == null)
                    return null;
                return CurrentFrameSequence.CurrentRect;
            }
        }

        /// <summary>
        /// Draws the current frame rotated around its center.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            // Drawing at Position + Center with Center as the origin keeps an unrotated frame's
            // top-left at Position.
            spriteBatch.Draw(texture, position + center, SourceRect, Color.White, rotation, center, 1f, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Draws the current frame without rotation (sheets that hold a row per direction).
        /// </summary>
        public void DrawSimple(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, position, SourceRect, Color.White);
        }

        public void DrawTransparent(SpriteBatch spriteBatch)
        {
            // Multiplying the tint by 0.3 draws the frame at 30 percent strength.
            spriteBatch.Draw(texture, position + center, SourceRect, Color.White * 0.3f, rotation, center, 1f, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Draws the current frame in the cell (x, y) of a 64 pixel grid, zoomed by zoomMultiplier / zoomDivider.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, int x, int y, int zoomMultiplier, int zoomDivider)
        {
            // The cell step is computed in integers before the scale is applied. At zoom 1/3 each
            // cell steps 21 pixels while the frame is drawn 21.33 pixels wide, so cell 2 starts at
            // 42.
            Vector2 cellPosition = new Vector2(x * (64 * zoomMultiplier / zoomDivider), y * (64 * zoomMultiplier / zoomDivider));
            spriteBatch.Draw(texture, cellPosition, SourceRect, Color.White, 0f, Vector2.Zero, (float)zoomMultiplier / zoomDivider, SpriteEffects.None, 0f);
        }
    }
}
