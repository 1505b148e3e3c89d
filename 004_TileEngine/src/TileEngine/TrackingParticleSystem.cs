/*
 * A ParticleSystem whose particles stay pinned to its Where point and which emits a small burst
 * near that point whenever TimeTillExplosion drops below zero. InitializeConstants sets bursts of
 * 3 to 5 particles that live half a second. InitializeParticle gives each particle an acceleration
 * opposing its velocity, and Update applies the pinning after the base update each frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class TrackingParticleSystem : ParticleSystem
    {
        public TrackingParticleSystem(int howManyEffects, Vector2 location, Texture2D tex)
            : base(howManyEffects, location, tex)
        {
        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 2;
            maxInitialSpeed = 3;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = .5f;
            maxLifetime = .5f;

            minScale = 1;
            maxScale = 1;

            minNumParticles = 3;
            maxNumParticles = 5;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            // This runs after the base setup, so it replaces the zero acceleration range from
            // InitializeConstants. Applied over the full 0.5 s lifetime, -velocity / lifetime
            // cancels the starting velocity; a speed of 2 gets an acceleration of 4 against it.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            foreach (Particle p in Particles)
            {
                // Overrides any movement the base update applied, so every particle sits exactly
                // on Where.
                p.Position = Where;
            }
            if (TimeTillExplosion < 0)
            {
                Vector2 location = Vector2.Zero;
                // The new burst lands at a random point within 5 pixels of Where on each axis, and
                // the timer then restarts from TimeBetweenExplosions.
                location.X = RandomFunctions.RandomBetween(Where.X - 5, Where.X + 5);
                location.Y = RandomFunctions.RandomBetween(Where.Y - 5, Where.Y + 5);
                
                AddParticles(location);
                TimeTillExplosion = TimeBetweenExplosions;
            }
        }
    }
}
