/*
 * Fires five Bullet objects one after another from the owner's centre, aimed along the owner's
 * current rotation. The per-frame method creates nothing itself; it paces the releases by setting
 * currentState to ReleaseBullet at intervals.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace TileEngine
{
    public class RapidShot : AttackObject
    {
        public static float SPEED = 5;
        public static float MAXDISTANCETRAVELLED = 700;

        public Vector2 AttackPosition = Vector2.Zero;
        float AttackCircleRadius = 10;
        float currentDistanceTravelled;
        Vector2 direction;
        int numberOfObjectsToRelease = 3;
        int numberOfObjectsReleased = 0;
        float timeToRelease = 0;
        public RapidShot()
            : base()
        {
            DEFAULT_FILE = "Sprites/bullet";
            Damage = 1;
            Name = "Rapid Shot";
            DEFAULT_SOUND = "Sounds/gunfire";
        }
        public RapidShot(Texture2D tex) : this()
        {
            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 2, 4, 0, 0));
            FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10f;
        }
        public RapidShot(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
            direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation) * -1;
            Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center;
            // The count is fixed at five here, whatever the level or target.
            NumberObjectToCreate = 5;
            ObjectToCreate = "Bullet";
            Damage = dam;
        }
        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            // Each release needs more than 0.1 s of accumulated time, and the release call itself
            // adds none. With 0.03 s frames the timer reaches 0.12 after four calls, so the fifth
            // call releases; five bullets take 25 calls and the 26th reports Destroyed. The first
            // bullet waits as well, since timeToRelease starts at 0.
            if (NumberObjectToCreate > numberOfObjectsReleased)
            {
                if (timeToRelease > .1f)
                {
                    currentState = State.ReleaseBullet;
                    numberOfObjectsReleased++;
                    timeToRelease = 0;
                }
                else
                {
                    currentState = State.Normal;
                    timeToRelease += (float)gameTime.ElapsedGameTime.TotalSeconds;
                }
            }
            else
            {
                currentState = State.Destroyed;
            }

            return 0;
        }
    }

}
