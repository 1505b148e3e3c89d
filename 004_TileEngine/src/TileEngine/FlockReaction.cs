using System;
using Microsoft.Xna.Framework;
using System.Linq;

namespace TileEngine
{
    /// <summary>
    /// This class calculates the net influence on the currentShip from the neighbors.
    /// Calculates as a function of distance and direction of neighbors.
    /// </summary>
    public class FlockReaction
    {
        private Vector2 directionAdjustment = new Vector2();

        public FlockReaction()
        {
            directionAdjustment = Vector2.Zero;
        }

        public Vector2 DirectionAdjustment{ get { return directionAdjustment; } set { directionAdjustment = value; } }

        /// <summary>
        /// This method moves a particular object obj in direction of a influencer. Could be a positive of negative influence. The distance variable
        /// sets the limits if the influencer is too close to push away and too distant to pull in.
        /// </summary>
        public static Vector2 PushAndPullDirection(Vector2 obj, Vector2 influence, Flock flock, float distance)
        {
            Vector2 adjustment = Vector2.Zero;
            Vector2 pullDirection = Vector2.Zero;
            Vector2 pushDirection = Vector2.Zero;

            float weightPerMember = flock.PerMemberWeight;
            //affects of the members on the direction - Pull in this case
            if (distance > flock.SeparationDistance && flock.DetectionDistance > distance)
            {
                pushDirection = -(obj - influence);
                Vector2.Normalize(ref pushDirection, out pushDirection);
                pushDirection *= weightPerMember;
            }

            //affects of the members on the direction - Push in this case
            if (distance < flock.SeparationDistance && flock.DetectionDistance > distance)
            {
                pullDirection = (obj - influence);
                Vector2.Normalize(ref pullDirection, out pullDirection);
                pullDirection *= weightPerMember;
            }

            // The distance conditions exclude each other, so at most one term is non-zero.
            // Example: obj (0,0), influence (10,0) and weight 2 in the outer band give (2,0).
            adjustment = pushDirection + pullDirection;
            return adjustment;
        }



    }
}
