#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace TileEngine
{
    /// <summary>
    /// Places a straight line of explosions starting at Where, going along direction,
    /// spaceBetweenExplosions apart.
    /// </summary>
    public class LongExplosionLineParticleSystem : ParticleSystem
    {
        // Fields
        private float distance = 200;
        private float currentAngle = 0;
        private float incrementAngle = 0;
        /// <summary>
        /// An angle of 0 points up (negative Y), because offsets use x = sin and y = -cos.
        /// </summary>
        private float direction = 0;//in radians, not degrees!
        private float spaceBetweenExplosions = 25;


		/// <param name="location">The location</param>
		/// <param name="tex">The image</param>
		/// <param name="radius">The distance covered</param>
        public LongExplosionLineParticleSystem(Vector2 location, Texture2D tex, int radius)
            : base(location, tex, radius)
        {
        }

		/// <summary>
		/// An Explosion sent out from a certain location
		/// </summary>
		/// <param name="location">Location that the Explosion is moving toward</param>
		/// <param name="tex">The Image of the Explosion</param>
		/// <param name="radius">The distance the explosion is sent</param>
		/// <param name="startRadius">How far out the explosion starts</param>
		public LongExplosionLineParticleSystem(Vector2 location, Texture2D tex, int radius, int startRadius)
			: base(location, tex, radius, startRadius)
        {
        }

		/// <summary>
		/// An Explosion in a certain direction
		/// </summary>
		/// <param name="location">location that the Explosion is sent to</param>
		/// <param name="tex">the image of the Explosion</param>
		/// <param name="radius">the distance that the explosion covers</param>
		/// <param name="direction">the direction that the explosion moves toward</param>
        public LongExplosionLineParticleSystem(Vector2 location, Texture2D tex, int radius, float direction)
            : base(location, tex, radius)
        {
            // Set before Initialize() so that anything derived from distance uses the radius and
            // not the default of 200.
            this.distance = radius;
            Initialize();
            this.direction = direction;
            Vector2 spacing = new Vector2();
            // Offset of one step along direction. Direction 0 gives (0, -25).
            spacing.X = spaceBetweenExplosions * (float)Math.Sin((double)direction);
            spacing.Y = spaceBetweenExplosions * (float)Math.Cos((double)direction) * -1;
            // Example with radius 200: 200 / 25 = 8 effects, decremented below to 7. Update's loop
            // then runs i = 7..0, giving 8 explosions from 25 to 200 pixels out from the original
            // location.
            distance -= Vector2.Distance(Where, Where + spacing);//to keep the actual distance traveled uniform
            Where += spacing;
            HowManyEffects--;//to make sure it creates the correct number of explosions
        }

        // Methods
		/// <summary>
		/// Initializes constant variables such as speed
		/// </summary>
        protected override void InitializeConstants()
        {
            this.HowManyEffects = FindNumberOfEffects();
            minInitialSpeed = 2.0f;
            maxInitialSpeed = 10.0f;
            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;

            minLifetime = 0.9f;
            maxLifetime = 1.0f;

            minScale = 1.0f;
            maxScale = 1.0f;

            minNumParticles = 2;
            maxNumParticles = 3;

            minRotationSpeed = -0.25f * MathHelper.TwoPi;
            maxRotationSpeed = 0.25f * MathHelper.TwoPi;
        }

		/// <summary>
		/// Determines the number of distinct explosions that are made
		/// </summary>
		/// <returns>The number of explosions</returns>
        protected int FindNumberOfEffects()
        {
            int numberOfEffects = 0;
            // The cast truncates, so 210 / 25 gives 8.
            numberOfEffects = (int)(distance / spaceBetweenExplosions);
            return numberOfEffects;
        }
        /// <summary>
        /// Iniializes the given particle
        /// </summary>
        /// <param name="p">The particle to be initialized</param>
        /// <param name="where">The location of the particle</param>
        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // With this acceleration, velocity + acceleration * Lifetime = 0, so each particle
            // comes to rest exactly when its lifetime ends.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }

        /// <summary>
        /// Updates all the particles and re-sends another explosion particle if 
        /// the explosion has finished
        /// </summary>
        /// <param name="gameTime">The game time since the last update</param>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // A whole line fires each time the timer drops below zero, and then the timer is
            // reset.
            if (TimeTillExplosion < 0)
            {
                Vector2 whereExplosion = Vector2.Zero;
                // The loop includes i = 0, so it makes HowManyEffects + 1 explosions, the last one
                // at Where itself.
                for (int i = HowManyEffects; i >= 0; i--)
                {

                    whereExplosion.X = i * spaceBetweenExplosions * (float)Math.Sin((double)direction);
                    whereExplosion.Y = i * spaceBetweenExplosions * (float)Math.Cos((double)direction) * -1;
                    // X and Y are reassigned before Where is added, so offsets do not build up
                    // across iterations.
                    whereExplosion += Where;
                    currentAngle += incrementAngle;
                    AddParticles(whereExplosion);
                }
                TimeTillExplosion = TimeBetweenExplosions;
            }
        }
    }
}
