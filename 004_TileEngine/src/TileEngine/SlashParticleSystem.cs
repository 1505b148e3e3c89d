/*
 * A particle effect that shows one still copy of its texture at Where for 0.3 seconds, and adds it
 * again each time the explosion timer runs out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// The mark a slash leaves where it struck: a short flash of the slash texture.
    /// </summary>
    public class SlashParticleSystem : ParticleSystem
    {
        public SlashParticleSystem(int howManyEffects, Vector2 location, Texture2D tex)
            : base(howManyEffects, location, tex)
        {
        }

        /// <summary>
        /// Every minimum equals its maximum, so nothing varies: one particle, scale 1, a lifetime
        /// of 0.3 seconds, and no speed, acceleration or spin.
        /// </summary>
        protected override void InitializeConstants()
        {
            minInitialSpeed = 0;
            maxInitialSpeed = 0;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = .3f;
            maxLifetime = .3f;

            minScale = 1;
            maxScale = 1;

            minNumParticles = 1;
            maxNumParticles = 1;

            minRotationSpeed = 0;
            maxRotationSpeed = 0;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // This check runs after base.Update. Resetting the timer to TimeBetweenExplosions
            // makes the next burst wait a full interval.
            if (TimeTillExplosion < 0)
            {
                AddParticles(Where);
                TimeTillExplosion = TimeBetweenExplosions;
            }
        }
    }
}
