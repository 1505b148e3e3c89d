/*
 * Draws an explosion as rings of particle bursts spreading outward from Where. InitializeConstants
 * sets the particle ranges and uses FindNumberOfEffects to size the whole effect. After that, each
 * time Update sees TimeTillExplosion below zero, it fires one ring at currentRadius, moves the
 * next ring 20 pixels farther out and restarts the timer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class ExplosionCircleParticleSystem : ParticleSystem
    {
        private float currentRadius = 0;
        private float currentAngle = 0;
        private float incrementAngle = 0;
        private float spaceBetweenExplosions = 20;

        public ExplosionCircleParticleSystem(Vector2 location, Texture2D tex, int radius)
            : base(location, tex, radius)
        {
        }
        public ExplosionCircleParticleSystem(Vector2 location, Texture2D tex, int radius, int startRadius)
            : base(location, tex, radius, startRadius)
        {
        }

        protected override void InitializeConstants()
        {
            HowManyEffects = FindNumberOfEffects();
            currentRadius = StartRadius;
            currentAngle = 0;
            minInitialSpeed = 2;
            maxInitialSpeed = 10;
            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = .5f;
            maxLifetime = 1f;

            minScale = 1.0f;
            maxScale = 1.0f;

            minNumParticles = 3;
            maxNumParticles = 5;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

        }
        /// <summary>
        /// Adds up the truncated value of pi times r over 20 for each ring, starting at StartRadius
        /// and stepping 20 pixels, until the radius passes Radius; it stops early once the total
        /// reaches 100. Example: StartRadius 20 and Radius 60 give 3 + 6 + 9 = 18.
        /// </summary>
        protected int FindNumberOfEffects()
        {
            int numberOfEffects = 0;
            float currentRadiusHere = StartRadius;
            while (numberOfEffects < 100)
            {
                numberOfEffects += (int)(MathHelper.Pi * currentRadiusHere / spaceBetweenExplosions);
                currentRadiusHere += spaceBetweenExplosions;
                if (currentRadiusHere > Radius)
                    return numberOfEffects;
            }
            return numberOfEffects;
        }
        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // With a constant acceleration of minus velocity over lifetime, speed falls to zero
            // just as the particle expires.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (TimeTillExplosion < 0)
            {
                Vector2 currentPosition = Vector2.Zero;
                // Example: at radius 40 this gives 6, so the step is 60 degrees, and the loop
                // below runs 7 times from 0 to 360 degrees. At radius 0 the float division gives
                // infinity instead of throwing, and a single burst lands on Where.
                int howManyExplosionsFit = (int)(MathHelper.Pi * currentRadius / spaceBetweenExplosions);
                incrementAngle = 360f / howManyExplosionsFit;
                currentAngle = 0;
                while (howManyExplosionsFit >= 0)
                {
                    // Sine on X and cosine on Y put angle 0 directly below the centre in screen
                    // coordinates.
                    currentPosition.X = currentRadius * (float)System.Math.Sin(MathHelper.ToRadians(currentAngle));
                    currentPosition.Y = currentRadius * (float)System.Math.Cos(MathHelper.ToRadians(currentAngle));
                    currentPosition += Where;
                    currentAngle += incrementAngle;
                    AddParticles(currentPosition);
                    howManyExplosionsFit--;
                }
                currentRadius += spaceBetweenExplosions;
                TimeTillExplosion = TimeBetweenExplosions;
            }
        }
    }
}
