/*
 * Cuts a horizontal strip of equal frames out of a sprite sheet and steps through them by elapsed
 * game time, wrapping to the first frame after the last. AnimatedSprite keeps these by name, calls
 * Reset when switching to one, and calls Update on the current one.
 */
using Microsoft.Xna.Framework;

namespace TileEngine
{
    /// <summary>
    /// A run of frames laid side by side on a sprite sheet, starting at an offset,
    /// played at a number of frames per second and wrapping back to the first frame.
    /// </summary>
    public class FrameAnimationSequence
    {
        private Rectangle[] frames;
        private int currentFrame = 0;
        private float framesPerSecond = 0f;
        private float timeOnFrame = 0f;

        public FrameAnimationSequence(int numberFrames, int frameWidth, int frameHeight, int xOffset, int yOffset)
        {
            frames = new Rectangle[numberFrames];
            for (int i = 0; i < numberFrames; i++)
                frames[i] = new Rectangle(xOffset + frameWidth * i, yOffset, frameWidth, frameHeight);
        }

        public int NumberFrames
        {
            get { return frames.Length; }
        }

        public int CurrentFrame
        {
            get { return currentFrame; }
            set { currentFrame = value % frames.Length; }
        }

        public float FramesPerSecond
        {
            get { return framesPerSecond; }
            set { framesPerSecond = value; }
        }

        public Rectangle CurrentRect
        {
            get { return frames[currentFrame]; }
        }

        public void Reset()
        {
            currentFrame = 0;
            timeOnFrame = 0f;
        }

        public void Update(GameTime gameTime)
        {
            if (framesPerSecond <= 0)
                return;

            timeOnFrame += (float)gameTime.ElapsedGameTime.TotalSeconds;
            float timePerFrame = 1f / framesPerSecond;
            // The loop catches up on long updates: at 10 frames per second, a 0.25 second tick
            // advances two frames and keeps 0.05 seconds.
            while (timeOnFrame >= timePerFrame)
            {
                timeOnFrame -= timePerFrame;
                currentFrame = (currentFrame + 1) % frames.Length;
            }
        }
    }
}
