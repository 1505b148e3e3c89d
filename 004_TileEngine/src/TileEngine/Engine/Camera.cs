/*
 * Tracks the top-left corner of the view in world space and turns it into a translation matrix for
 * drawing. The camera can follow a sprite, either snapping to centre it or gliding 10 units per
 * call while TransitionCamera is set. It can also centre on a point or glide toward Destination.
 * For player-driven scrolling, each player's requested shift comes from CheckForCameraScroll and
 * is merged by TakeBiggestInput. AllPlayerOnMovingHalf then vetoes axes, ControlCameraSpeed caps
 * the step at 5, and ClampToArea keeps the position inside the level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace TileEngine
{
    public class Camera
    {
        /// <summary>
        /// World coordinates of the view's top-left corner; the matrix subtracts this from
        /// everything drawn.
        /// </summary>
        public Vector2 Position = Vector2.Zero;
        /// <summary>
        /// Used as the Z component of the translation rather than as a scale factor.
        /// </summary>
        public float zoom = 0;
        private bool transitionCamera = false;
        private Vector2 destination = Vector2.Zero;

        public bool TransitionCamera
        {
            get { return transitionCamera; }
            set { transitionCamera = value; }
        }

        public Vector2 Destination
        {
            get { return destination; }
            set { destination = value; }
        }

        public Matrix TransformMatrix
        {
            get
            {
                // Shifting by -Position makes a world point equal to Position appear at screen
                // (0,0).
                return Matrix.CreateTranslation(new Vector3(-Position, zoom));
            }
        }

        // An override to lock to a sprite
        public void LockToTarget(AnimatedSprite sprite, int screenWidth, int screenHeight)
        {
            if (TransitionCamera)
            {
                // This local hides the Destination field, and this path neither reads nor sets
                // that field.
                Vector2 destination = new Vector2(sprite.Position.X + sprite.CurrentFrameSequence.CurrentRect.Width / 2
                    - screenWidth / 2, sprite.Position.Y + sprite.CurrentFrameSequence.CurrentRect.Height / 2 - screenHeight / 2);
                Vector2 direction = destination - Position;
                // Normalizing is skipped on a zero vector, so an already-centred camera stays put.
                if (direction != Vector2.Zero)
                    direction.Normalize();

                Position.X = Position.X + (direction.X * 10);
                Position.Y = Position.Y + (direction.Y * 10);

                // Once within one step of the target the transition ends, and later calls snap
                // through the else branch.
                if (Vector2.Distance(destination, Position) <= 10)
                    TransitionCamera = false;
            }
            else
            {
                Position.X = sprite.Position.X + sprite.CurrentFrameSequence.CurrentRect.Width / 2
                    - screenWidth / 2;
                Position.Y = sprite.Position.Y + sprite.CurrentFrameSequence.CurrentRect.Height / 2
                    - screenHeight / 2;
            }  
        }

        public void LockToTarget(Vector2 goToPosition, int screenWidth, int screenHeight)
        {
            // The fixed 32 and 64 offsets shift the given point before centring; a point at
            // (100,100) on an 800x600 screen puts Position at (-268,-136).
            Position.X = goToPosition.X + 32 -
                screenWidth / 2;
            Position.Y = goToPosition.Y + 64 -
                screenHeight / 2;
        }

        public void ClampToArea(int width, int height)
        {
            // Upper bounds are applied first; with a negative width or height, the lower clamp to
            // 0 then wins.
            if (Position.X > width) Position.X = width;
            if (Position.Y > height) Position.Y = height;
            
            if (Position.X < 0) Position.X = 0;
            if (Position.Y < 0) Position.Y = 0;
        }

        public void ScrollToEnd(int width, int height)
        {
            // Advances one unit per call along X only.
            Position.X += 1;
        }

        /// <summary>
        /// Returns how far the camera should move so that the player's centre stays at least 300
        /// units inside the left and right edges of the rectangle and 200 inside the top and
        /// bottom. Outside first runs, the step is limited to the player's own movement so the
        /// camera keeps pace instead of jumping.
        /// </summary>
        public Vector2 CheckForCameraScroll(MainCharacter mainChar, Rectangle rectangle, Vector2 amountChanged, bool firstRun)
        {
            Vector2 charPos = new Vector2(mainChar.AnimatedSprite.Position.X +
                    mainChar.AnimatedSprite.CurrentFrameSequence.CurrentRect.Width / 2,
                    mainChar.AnimatedSprite.Position.Y + mainChar.AnimatedSprite.CurrentFrameSequence.CurrentRect.Height / 2); // Center
            Vector2 changeToCamera = Vector2.Zero;
            Vector2 cameraPosition = Position;

            // A player who did not move causes no scroll except on the first run.
            if (!firstRun && amountChanged == Vector2.Zero)
                return Vector2.Zero;

            //Work on x axis first
            if (charPos.X - cameraPosition.X < rectangle.Left + 300)
            {
                // A player heading right while inside the left margin is already leaving it, so
                // the camera holds.
                if (amountChanged.X > 0)
                    changeToCamera.X = 0;
                else
                {
                    // speed of camera will be tempered by 300 units from the wall of scroll at the beginning
                    changeToCamera.X = (charPos.X - Position.X) - (rectangle.Left + 300);
                    // Example with Left 0: a player at screen x 250 moving -4 gives 250 - 300 =
                    // -50, which is limited to -4. On the first run the full -50 is kept.
                    if (changeToCamera.X < amountChanged.X && !firstRun)
                        changeToCamera.X = amountChanged.X;
                }
            }
            //otherwise, if it's getting close to the right side
            else if (charPos.X - cameraPosition.X > rectangle.Right - 300)
            {
                if (amountChanged.X < 0)
                    changeToCamera.X = 0;
                else
                {
                    // Positive here; for example Right 800 and screen x 560 give 560 - 500 = 60,
                    // limited to the player's step.
                    changeToCamera.X = (charPos.X - Position.X) - (rectangle.Right - 300);
                    if (changeToCamera.X > amountChanged.X && !firstRun)
                        changeToCamera.X = amountChanged.X;
                }
            }

            //then the y axis
            if (charPos.Y - cameraPosition.Y < rectangle.Top + 200)
            {
                if (amountChanged.Y > 0)
                    changeToCamera.Y = 0;
                else
                {
                    // The same rule as X, with a 200-unit margin.
                    changeToCamera.Y = (charPos.Y - Position.Y) - (rectangle.Top + 200);
                    if (changeToCamera.Y < amountChanged.Y && !firstRun)
                        changeToCamera.Y = amountChanged.Y;
                }
            }
            else if (charPos.Y - cameraPosition.Y > rectangle.Bottom - 200)
            {
                if (amountChanged.Y < 0)
                    changeToCamera.Y = 0;
                else
                {
                    changeToCamera.Y = (charPos.Y - Position.Y) - (rectangle.Bottom - 200);
                    if (changeToCamera.Y > amountChanged.Y && !firstRun)
                        changeToCamera.Y = amountChanged.Y;
                }
            }

            return changeToCamera;
        }

        public Vector2 ControlCameraSpeed(Vector2 cameraChange)
        {
            // Caps each axis to the range -5 to 5; for example (12,-8) becomes (5,-5), and zero
            // components stay zero.
            if (cameraChange.X > 0)
                cameraChange.X = (float)System.Math.Min(cameraChange.X, 5);
            else if (cameraChange.X < 0)
                cameraChange.X = (float)System.Math.Max(cameraChange.X, -5);

            if (cameraChange.Y > 0)
                cameraChange.Y = (float)System.Math.Min(cameraChange.Y, 5);
            else if (cameraChange.Y < 0)
                cameraChange.Y = (float)System.Math.Max(cameraChange.Y, -5);

            return cameraChange;
        }

        /// <summary>
        /// Merges one player's request into the running total per axis. Same-sign requests keep the
        /// larger magnitude (3 and 5 give 5), while opposite signs add (3 and -2 give 1). A zero
        /// request leaves the total unchanged.
        /// </summary>
        public Vector2 TakeBiggestInput(Vector2 cameraChange, Vector2 totalCameraChange)
        {
            if (totalCameraChange == Vector2.Zero)
                return cameraChange;
            if (cameraChange == Vector2.Zero)
                return totalCameraChange;

            if (totalCameraChange.X == 0 && cameraChange.X != 0)
                totalCameraChange.X = cameraChange.X;
            else if (totalCameraChange.X > 0 && cameraChange.X > totalCameraChange.X)
            {
                totalCameraChange.X = cameraChange.X;
            }
            else if (totalCameraChange.X < 0 && cameraChange.X < totalCameraChange.X)
            {
                totalCameraChange.X = cameraChange.X;
            }
            else if (cameraChange.X > 0 && totalCameraChange.X < 0)
            {
                // Opposite pulls partly cancel, so players at both edges hold the camera between
                // them.
                totalCameraChange.X = cameraChange.X + totalCameraChange.X;
            }
            else if (cameraChange.X < 0 && totalCameraChange.X > 0)
            {
                totalCameraChange.X = cameraChange.X + totalCameraChange.X;
            }

            if (totalCameraChange.Y == 0 && cameraChange.Y != 0)
                totalCameraChange.Y = cameraChange.Y;
            else if (totalCameraChange.Y > 0 && cameraChange.Y > totalCameraChange.Y)
            {
                totalCameraChange.Y = cameraChange.Y;
            }
            else if (totalCameraChange.Y < 0 && cameraChange.Y < totalCameraChange.Y)
            {
                totalCameraChange.Y = cameraChange.Y;
            }
            else if (cameraChange.Y > 0 && totalCameraChange.Y < 0)
            {
                totalCameraChange.Y = cameraChange.Y + totalCameraChange.Y;
            }
            else if (cameraChange.Y < 0 && totalCameraChange.Y > 0)
            {
                totalCameraChange.Y = cameraChange.Y + totalCameraChange.Y;
            }

            return totalCameraChange;
        }

        public void CenterOnDestination()
        {
            Vector2 direction = Destination - Position;
            direction.Normalize();
            // Stops only when within 10 units without snapping, so it can rest up to 10 units
            // short of Destination.
            if (Vector2.Distance(Destination, Position) > 10)
            {
                Position.X = Position.X + (direction.X * 10);
                Position.Y = Position.Y + (direction.Y * 10);
            }
        }

        /// <summary>
        /// Zeroes an axis if any player sits on the half of the screen opposite to the move. For
        /// example, with width 800 and change.X 3, a player at screen x 300 (below 400) cancels the
        /// X scroll, so scrolling needs every player on the leading half.
        /// </summary>
        public Vector2 AllPlayerOnMovingHalf(List<MainCharacter> players, int width, int height, Vector2 change)
        {
            foreach(MainCharacter player in players)
            {
                Vector2 charPos = new Vector2(player.AnimatedSprite.Position.X +
                    player.AnimatedSprite.CurrentFrameSequence.CurrentRect.Width / 2,
                    player.AnimatedSprite.Position.Y + player.AnimatedSprite.CurrentFrameSequence.CurrentRect.Height / 2); // Center

                if (change.X > 0 && charPos.X - Position.X < width / 2)
                    change.X = 0;
                else if (change.X < 0 && charPos.X - Position.X > width / 2)
                    change.X = 0;

                if (change.Y > 0 && charPos.Y - Position.Y < height / 2)
                    change.Y = 0;
                else if (change.Y < 0 && charPos.Y - Position.Y > height / 2)
                    change.Y = 0;
            }

            return change;
        }
    }
}
