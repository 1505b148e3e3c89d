/*
 * A particle effect that sets its own speed, lifetime, scale and count ranges, makes each particle
 * slow to rest over its lifetime, and grows every active particle's scale on each update. Every
 * 0.5 s it emits a new burst at a random point within 5 units of Where, and it marks itself Done
 * when the free particle pool is empty during an update.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
#endregion


namespace TileEngine
{
    public class StarParticleSystem:ParticleSystem
    {
        /// <summary>
        /// Seconds between bursts; Update reloads TimeTillExplosion from this after each burst.
        /// </summary>
        private float timeBetween = 0.5f;
        /// <summary>
        /// Scale added to each active particle on every Update call, tied to frame count rather
        /// than time: at 60 updates a second a particle grows by 6 per second.
        /// </summary>
        private float scaling = 0.1f;

        public StarParticleSystem(int howManyEffects, Vector2 location, Texture2D tex)
            : base(howManyEffects, location, tex)
        {

        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 2f;
            maxInitialSpeed = 3f;

            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;

            minLifetime = 1.5f;
            maxLifetime = 2.0f;

            minScale = TimeBetweenExplosions;
            maxScale = 0.2f;

            minNumParticles = 3;
            maxNumParticles = 5;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
 	         base.InitializeParticle(p, where);
            // Acceleration of minus velocity over lifetime cancels the starting speed over the
            // whole lifetime: speed 3 with lifetime 1.5 gives -2 per second squared.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }

        public override void Update(GameTime gameTime)
        {
            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
            TimeTillExplosion -= dt;
            foreach (Particle p in Particles)
            {
                if (p.Active)
                {
                    p.Update(dt);
                    // The check runs only while updating an active particle, so Done is set once
                    // no free particles remain and at least one is still live.
                    if (FreeParticles.Count == 0)
                        Done = true;
                    p.Scale += scaling;
                }
            }

            if (TimeTillExplosion < 0.0f)
            {
                Vector2 newPosition = Vector2.Zero;

                // The burst point is jittered by up to 5 units on each axis so that repeated
                // bursts do not stack on one spot.
                newPosition.X = RandomFunctions.RandomBetween(Where.X - 5, Where.X + 5);
                newPosition.Y = RandomFunctions.RandomBetween(Where.Y - 5, Where.Y + 5);

                AddParticles(newPosition);

                TimeTillExplosion = timeBetween;
            }
        }

    }
}
