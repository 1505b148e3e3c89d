/*
 * Requests a burst of LongSlash attacks instead of hitting anything itself. The owner constructor
 * decides how many to request and turns the owner to face its attacked target when there is one.
 * The per-frame method only reports the MultiSlash state while that request count is above zero,
 * and Destroyed after that.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace TileEngine
{
    public class MultipleSlash : AttackObject
    {
        public static float SPEED = 5;
        public static float MAXDISTANCETRAVELLED = 700;

        public Vector2 AttackPosition = Vector2.Zero;
        float AttackCircleRadius = 10;
        float currentDistanceTravelled;
        Vector2 direction;
        public MultipleSlash()
            : base()
        {
            DEFAULT_FILE = "Sprites/bullet";
            Damage = 1;
            Name = "MultipleSlash";
            Description = "Fires multiple arrows.";
            DEFAULT_SOUND = "Sounds/gunfire";
        }
        public MultipleSlash(Texture2D tex) : this()
        {
            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 2, 4, 0, 0));
            FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10f;
        }
        public MultipleSlash(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            if (owner.AttackedTarget == null)
            {
                direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
                direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation) * -1;
                NumberObjectToCreate = 3;
            }
            else
            {
                Vector2 newDirection = (owner.AttackedTarget.AnimatedSprite.Position + owner.AttackedTarget.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                newDirection.Normalize();
                direction = newDirection;
                // Adding 90 degrees to atan2 matches the (sin, -cos) direction used without a
                // target. A target straight to the right gives atan2 0 and rotation pi/2, and
                // (sin, -cos) is then (1, 0), pointing at it.
                float angle = MathHelper.ToRadians(90) + (float)Math.Atan2(newDirection.Y, newDirection.X);
                owner.AnimatedSprite.Rotation = angle;
                float distance = Vector2.Distance((owner.AnimatedSprite.Position + owner.AnimatedSprite.Center), (owner.AttackedTarget.AnimatedSprite.Position + owner.AttackedTarget.AnimatedSprite.Center));
                // With a target, the count grows with range. A target 250 away fails the 300 test
                // and passes the 200 test, giving 3; anything at 200 or closer gets 2, and
                // anything beyond 300 gets 5.
                if (distance > 300)
                {
                    NumberObjectToCreate = 5;
                }
                else
                    if (distance > 200)
                    {
                        NumberObjectToCreate = 3;
                    }
                    else
                    {
                        NumberObjectToCreate = 2;
                    }
            }
            Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center;
            
            ObjectToCreate = "LongSlash";
            Damage = dam;
        }
        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            // Neither this method nor the constructor lowers NumberObjectToCreate, so repeated
            // calls keep returning the MultiSlash state while it stays positive. The return value
            // is always 0.
            if (NumberObjectToCreate > 0)
            {
                currentState = State.MultiSlash;
            }
            else
            {
                currentState = State.Destroyed;
            }

            return 0;
        }
    }

}
