/*
 * Three particle effects built on ParticleSystem: two that spread bursts along a straight line at
 * an angle, and one that bursts around a single point. Each overrides InitializeConstants to set
 * its speed, lifetime, count and spin ranges. Each overrides InitializeParticle so that particles
 * slow to a stop over their lifetime. Each overrides Update to emit new bursts whenever
 * TimeTillExplosion falls below zero, then reset it to TimeBetweenExplosions. The line systems
 * turn a radius into a count of evenly spaced burst points in their constructors, and Update reads
 * that count back.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace TileEngine
{
    /// <summary>
    /// Used for explosions/sound waves that always come out in a line
    /// </summary>
    public class SoundWaveParticleSystem : ParticleSystem
    {
        /// <summary>
        /// Length of the line in units; FindNumberOfEffects divides it by the spacing, so it must
        /// hold the radius before that call.
        /// </summary>
        private float distance = 100;
        private float currentAngle = 0;
        private float incrementAngle = 0;
        /// <summary>
        /// Angle in radians; offsets use (sin, -cos), so 0 points toward negative Y and the angle
        /// turns toward positive X.
        /// </summary>
        private float direction = 0f;
        private float spaceBetweenExplosions = 32f;

        public SoundWaveParticleSystem(Vector2 location, Texture2D tex, int radius)
            : base(location, tex, radius)
        {
        }
        public SoundWaveParticleSystem(Vector2 location, Texture2D tex, int radius, int startRadius)
            : base(location, tex, radius, startRadius)
        {
        }

        /// <summary>
        /// Example with radius 100: 100 / 32 truncates to 3 effects, so the pool holds 3 ×
        /// maxNumParticles particles. Where then moves 32 units along the line and the count drops
        /// to 2, so Update emits at 0, 32 and 64 past the new Where, which is 32, 64 and 96 from
        /// the given location.
        /// </summary>
        public SoundWaveParticleSystem(Vector2 location, Texture2D tex, int radius, float direction)
            : base(location, tex, radius)
        {
            this.direction = direction;

            // One spacing step along direction, used below to skip the burst point that sits on
            // the emitter itself.
            Vector2 sum = new Vector2();
            sum.X = spaceBetweenExplosions * (float)Math.Sin(direction);
            sum.Y = spaceBetweenExplosions * (float)Math.Cos(direction) * -1;

            distance = radius;
            HowManyEffects = FindNumberOfEffects();
            
            // The pool gets one block of maxNumParticles for each burst point, so the array and
            // queue hold enough for a full line per emission.
            Particles = new Particle[HowManyEffects * maxNumParticles];
            FreeParticles = new Queue<Particle>(HowManyEffects * maxNumParticles);

            //The free particles are all at the beginning

            for (int i = 0; i < Particles.Length; i++)
            {
                Particles[i] = new Particle();
                FreeParticles.Enqueue(Particles[i]);
            }

            //Now we have to take the first effect off because the sprite overlaps with the explosion, that's why we subtract it from the
            //range
            distance -= Vector2.Distance(Where, Where + sum);
            Where += sum;
            // A radius under 32 gives 0 effects and then -1 here, so the loop in Update never runs
            // and nothing is emitted.
            HowManyEffects -= 1;           
        }
        protected override void InitializeConstants()
        {
            HowManyEffects = FindNumberOfEffects();
            minInitialSpeed = 2;
            maxInitialSpeed = 10;
            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;
            minLifetime = 0.5f;
            maxLifetime = 1.0f;
            minScale = 1.0f;
            maxScale = 1.0f;
            minNumParticles = 1;
            maxNumParticles = 2;
            minRotationSpeed = 0f;
            maxRotationSpeed = 0f;  
        }

        /// <summary>
        /// Integer cast truncates toward zero, so a partial spacing at the end of the line is
        /// dropped.
        /// </summary>
        protected int FindNumberOfEffects()
        {
            int aSolution = 0;
            aSolution = (int)((distance) / (spaceBetweenExplosions));
            return aSolution;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // Constant acceleration that cancels the starting velocity over exactly Lifetime
            // seconds; velocity (6, 0) with lifetime 0.5 gives acceleration (-12, 0).
            p.Acceleration = -p.Velocity / p.Lifetime;
            // Orients every particle sprite along the line rather than at a random angle.
            p.Rotation = direction;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (TimeTillExplosion < 0)
            {
                Vector2 currentPosition = Vector2.Zero;

                //Need to start from the top left corner because catching up
                for (int i = HowManyEffects; i >=0; i--)
                {
                    currentPosition.X = (i * spaceBetweenExplosions) * (float)Math.Sin(direction);
                    currentPosition.Y = (i * spaceBetweenExplosions) * (float)Math.Cos(direction) * -1;

                    // Offsets are computed from the origin and then shifted by Where, which the
                    // constructor has already moved one step out.
                    currentPosition = currentPosition + Where;

                    currentAngle = currentAngle + incrementAngle;

                    this.AddParticles(currentPosition);
                }

                // Resetting only after the whole line is emitted keeps every point of one wave on
                // the same timer tick.
                TimeTillExplosion = TimeBetweenExplosions;
            }
           
        }
    }

    /// <summary>
    /// Used for explosions that burst around a single point
    /// </summary>
    public class ExplosionParticleSystem : ParticleSystem
    {
        
        public ExplosionParticleSystem(int howManyEffects, Vector2 location,
            Texture2D tex) : base(howManyEffects, location, tex)
        {
 
        }

        protected override void InitializeConstants()
        {
            minInitialSpeed = 2;
            maxInitialSpeed = 3;
            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;
            minLifetime = 0.5f;
            maxLifetime = 1.0f;
            minScale = 1.0f;
            maxScale = 1.0f;
            minNumParticles = 3;
            maxNumParticles = 5;
            // Spin up to a quarter turn per second either way gives the burst a tumbling look; the
            // line and wave systems differ here.
            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            p.Acceleration = -p.Velocity / p.Lifetime;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (TimeTillExplosion < 0)
            {
                Vector2 location = Vector2.Zero;
                 // The burst centre is jittered by up to 5 units on each axis, so repeated bursts
                 // do not land on the exact same pixel.
                 location.X = RandomFunctions.RandomBetween(Where.X - 5, Where.X + 5);
                location.Y = RandomFunctions.RandomBetween(Where.Y - 5, Where.Y + 5);

                this.AddParticles(location);
                
                TimeTillExplosion = TimeBetweenExplosions;
            }
        }
       
    }
    /// <summary>
    /// Used for weapons that shoot out multiple bullets where the bullets should always go out in exactly a line getting wider
    /// as it goes out
    /// </summary>
    public class ExplosionLineParticleSystem : ParticleSystem
    {
        private float distance = 100;
        private float currentAngle = 0;
        private float incrementAngle = 0;
        private float direction = 0f;
        /// <summary>
        /// Tighter spacing than the sound wave (25 instead of 32) puts more burst points on a line
        /// of the same radius.
        /// </summary>
        private float spaceBetweenExplosions = 25f;

        public ExplosionLineParticleSystem(Vector2 location, Texture2D tex, int radius)
            : base(location, tex, radius)
        {
        }
        public ExplosionLineParticleSystem(Vector2 location, Texture2D tex, int radius, int startRadius)          
            : base(location, tex, radius, startRadius)
        {
        }

        /// <summary>
        /// Radius 100 gives 100 / 25 = 4 effects, reduced to 3 below, so Update places 4 bursts at
        /// 25, 50, 75 and 100 units from the given location.
        /// </summary>
        public ExplosionLineParticleSystem(Vector2 location, Texture2D tex, int radius, float direction)
            : base(location, tex, radius)
        {
            this.direction = direction;

            Vector2 sum = new Vector2();
            sum.X = spaceBetweenExplosions * (float)Math.Sin(direction);
            sum.Y = spaceBetweenExplosions * (float)Math.Cos(direction) * -1;

            // distance is set from radius before Initialize, so anything computed from it there,
            // such as FindNumberOfEffects in InitializeConstants, sees the radius instead of the
            // default 100.
            distance = radius;
            Initialize();

            distance -= Vector2.Distance(Where, Where + sum);

            // Skips the point that overlaps the emitter sprite; the spacing is also taken off
            // distance to match.
            Where += sum;
            HowManyEffects -= 1;            
        }
        protected override void InitializeConstants()
        {
            HowManyEffects = FindNumberOfEffects();
            minInitialSpeed = 2;
            maxInitialSpeed = 10;
            minAcceleration = 0.0f;
            maxAcceleration = 0.0f;
            minLifetime = 0.9f;
            maxLifetime = 1.0f;
            minScale = 1.0f;
            maxScale = 1.0f;
            // Two or three particles per point, across up to five points, keeps the line's total
            // particle count modest.
            minNumParticles = 2;
            maxNumParticles = 3;
            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;  
        }

        protected int FindNumberOfEffects()
        {
            int aSolution = 0;
            aSolution = (int)((distance) / (spaceBetweenExplosions));
            return aSolution;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // Unlike the sound wave, rotation is left to the base setup, so these particles keep
            // their own random spin.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (TimeTillExplosion < 0)
            {
                Vector2 currentPosition = Vector2.Zero;

                //Need to start from the top left corner because catching up
                for (int i = HowManyEffects; i >=0; i--)
                {
                    currentPosition.X = (i * spaceBetweenExplosions) * (float)Math.Sin(direction);
                    currentPosition.Y = (i * spaceBetweenExplosions) * (float)Math.Cos(direction) * -1;

                    currentPosition = currentPosition + Where;

                    currentAngle = currentAngle + incrementAngle;

                    this.AddParticles(currentPosition);
                }

                TimeTillExplosion = TimeBetweenExplosions;
            }
           
        }
    }
}
