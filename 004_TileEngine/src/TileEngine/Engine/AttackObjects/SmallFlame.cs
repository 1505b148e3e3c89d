/*
 * A short-lived flame that stays attached to its owner rather than flying. On each run it reads
 * the owner's current facing and places itself DistanceToTravel ahead of the owner's sprite
 * center. It then damages every enemy and player within range in one pass, and finally switches to
 * the small-effect state. Unlike Bullet it does not stop at the first target and does not check
 * the map or neutral objects.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class SmallFlame : AttackObject
    {
        /// <summary>
        /// Copied into Speed by the parameterless constructor. The flame's position comes from its
        /// owner, not from this speed.
        /// </summary>
        public static float SPEED = 3.5f;
        public static float MAXDISTANCETRAVELLED = 700;
        public static int BULLETWIDTH = 8;
        public static int BULLETHEIGHT = 12;
        /// <summary>
        /// Serves both as the Center offset and as the flame's own radius in the enemy circle test.
        /// </summary>
        public static float ATTACKCIRCLERADIUS = 16;

        private float currentDistanceTravelled;

        public Vector2 AttackPosition = Vector2.Zero;

        private Vector2 direction;

        public SmallFlame()
        {
            DEFAULT_FILE = "Sprites/explosion";
            Name = "Small Flame";

            Speed = SPEED;
        }

        public SmallFlame(Texture2D tex)
            : this()
        {
            Texture = tex;

            // Center is (16,16), so Position + Center is the middle of the 32×32 attack circle.
            Center = new Vector2(ATTACKCIRCLERADIUS, ATTACKCIRCLERADIUS);
        }

        public SmallFlame(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            Damage = dam;
            // This starting position is placed at the origin and replaced on the first run.
            Position = Vector2.Zero;
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList,
            CollisionLayer collisionLayer, List<MainCharacter> players,GameTime gameTime)
        {
            int toReturn = 0;

            direction.X = (float)Math.Sin(owner.AnimatedSprite.Rotation);
            direction.Y = (float)Math.Cos(owner.AnimatedSprite.Rotation) * -1;
            direction.Normalize();

            // For example, with rotation 0 and a DistanceToTravel of 30, the flame sits 30 pixels
            // above the owner's center.
            Position = direction * DistanceToTravel +
                (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);

            // Check if this attack should hit anyone in the 
            foreach (GameObject go in goList)
            {
                if (go == owner)
                {
                    continue;
                }
                // Same-side targets are skipped only for the two named sides. A target with any
                // other allegiance is hit even if it matches the owner's.
                if (owner.allegiance == "zombies" && go.allegiance == "zombies" ||
                    owner.allegiance == "humans" && go.allegiance == "humans")
                {
                    continue;
                }

                float distance = Vector2.Distance(
                    (go.AnimatedSprite.Position + go.AnimatedSprite.Center),
                    (Position + Center));

                // Circle-against-circle test. A 64-wide enemy gives 32 + 16 = 48, and a distance
                // of exactly 48 still counts as a hit.
                float combineRad = go.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS;

                if (distance > combineRad)
                {
                    continue;
                }

                // Every enemy in range takes damage on this run, and the loop continues to the
                // next one.
                go.HitPoints -= Damage;
                toReturn = 1;
                HitObjects.Add(go);
            }

            // Check if the attack hits the player
            foreach (MainCharacter go in players)
            {
                if (owner.allegiance != go.allegiance)
                {
                    Vector2 distanceAttBox = new Vector2(ATTACKCIRCLERADIUS, ATTACKCIRCLERADIUS);
                    Vector2 distance = (go.AnimatedSprite.Position + go.AnimatedSprite.Center) -
                        (Position + Center);
                    float combineRad = go.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS;

                    // Players use a fixed reach: the length of (16,16), about 22.6. A player hits
                    // only when strictly closer than that.
                    if (distance.Length() < distanceAttBox.Length())
                    {
                        // Only the positive-effect invulnerability protects a player here, and the
                        // damage is not scaled by the class modifier.
                        if (!go.PositiveEffect.Invulnerable)
                        {
                            go.HitPoints -= Damage;
                            toReturn = 1;
                            HitObjects.Add(go);
                        }
                    }
                }
            }

            // The state is set whether or not anything was hit.
            currentState = State.SmallEffect;
            return toReturn;
        }
    }
}
