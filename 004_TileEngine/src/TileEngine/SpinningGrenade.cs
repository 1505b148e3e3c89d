/*
 * A thrown attack object that neither moves nor hits anything itself; each update it only reports
 * whether it still has objects to create. The three-argument constructor places it at the owner's
 * centre, aims it from the owner's rotation, and sets it to create 15 ExplodingBullet objects with
 * the given damage.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Linq;
#endregion

namespace TileEngine
{
    class SpinningGrenade : AttackObject
    {
        #region Fields
        public static float SPEED = 5.0f;
        public static float MAXDISTANCETRAVELLED = 700.0f;
       

        float currentDistanceTravelled;
        Vector2 direction;

        //for attack object
        public Vector2 AttackPosition = Vector2.Zero;
        float AttackCircleRadius = 10;


        #endregion


             public SpinningGrenade()
            : base() 
        {
            DEFAULT_FILE = "Sprites/boulder";
            // A default only; the three-argument constructor replaces it with its dam argument.
            Damage = 10;
        }

        public SpinningGrenade(Texture2D tex)
            :this()
        {
            this.Texture = tex;
            this.AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 64, 64, 0, 0));
            this.FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10.0f;

        }

        public SpinningGrenade(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            // (sin, -cos) of the rotation is already unit length: rotation π gives (0, 1),
            // straight down the screen.
            direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
            direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation) * -1;
            
            Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center;
            this.NumberObjectToCreate = 15;
           
            this.ObjectToCreate = "ExplodingBullet";
            this.Damage = dam;

        }

        #region Other Methods
        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {

            // The state is SpinningBullets while NumberObjectToCreate is above 0 and Destroyed
            // once it is 0 or less. This method never changes the count and always returns 0.
            if(NumberObjectToCreate > 0)
            {
               
                currentState = State.SpinningBullets;

            }
            else
            {
                currentState = State.Destroyed;
            }

            return 0;
        }
        #endregion
    }

}
