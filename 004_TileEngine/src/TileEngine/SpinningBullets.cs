/*
 * Defines an attack object that sits at its owner's sprite centre, takes its direction from the
 * owner's rotation and asks for 15 objects of type "Bullet". RunAttackObjectSequence only picks
 * the state: SpinningBullets while NumberObjectToCreate is above zero, and Destroyed once it is
 * not. It never changes the count itself.
 */
using System;using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace TileEngine
{
    public class SpinningBullets : AttackObject
    {
        public static float SPEED = 5;
        public static float MAXDISTANCETRAVELLED = 700;//What is max distance bullet can travel.

        private float currentDistanceTravelled;
        private Vector2 direction;
        public Vector2 AttackPosition = Vector2.Zero;
        private float AttackCircleRadius = 10;

        public SpinningBullets()
        {
            DEFAULT_FILE = "Sprites/arrow";
            Damage = 10;
        }

        public SpinningBullets(Texture2D tex)
            : this()
        {
            Texture = tex;

            // Uses one 16x32 frame from the sheet's top-left corner.
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 16, 32, 0, 0));
            FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10;
        }

        public SpinningBullets(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;

            // Rotation 0 gives (0, -1), so an unrotated owner faces up the screen.
            direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
            direction.Y = ((float)Math.Cos(o.AnimatedSprite.Rotation)) * -1;

            Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center;
            NumberObjectToCreate = 15;
            ObjectToCreate = "Bullet";
            Damage = dam;
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            if (NumberObjectToCreate > 0)
            {
                currentState = AttackObject.State.SpinningBullets;

            }
            else
                currentState = AttackObject.State.Destroyed;
            return 0;
        }
    }
}
