using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// Bursts of particles of one texture around a place. A system holds particles for
    /// HowManyEffects bursts of at most maxNumParticles each; every burst takes its particles
    /// from the free ones, and the system is done once all have been used and have died.
    /// Subclasses set the constants and decide where and when to burst.
    /// </summary>
    public abstract class ParticleSystem
    {
        private Texture2D texture;
        private Vector2 where;
        private int howManyEffects = 1;
        private float radius = 0;
        private float startRadius = 0;
        private float timeTillExplosion = 0f;
        private float timeBetweenExplosions = 0.1f;
        private bool done = false;
        private Particle[] particles;
        private Queue<Particle> freeParticles;

        protected float minInitialSpeed;
        protected float maxInitialSpeed;
        protected float minAcceleration;
        protected float maxAcceleration;
        protected float minLifetime;
        protected float maxLifetime;
        protected float minScale;
        protected float maxScale;
        protected int minNumParticles;
        protected int maxNumParticles;
        protected float minRotationSpeed;
        protected float maxRotationSpeed;

        /// <summary>
        /// Only this constructor sets howManyEffects. The radius constructors leave it at 1.
        /// </summary>
        protected ParticleSystem(int howManyEffects, Vector2 location, Texture2D tex)
        {
            this.howManyEffects = howManyEffects;
            SetTexture(location, tex);
            // Initialize calls the abstract InitializeConstants from the base constructor, before
            // any subclass constructor body runs. Subclass constants must not depend on fields set
            // there.
            Initialize();
        }

        protected ParticleSystem(Vector2 location, Texture2D tex, int radius)
            : this(location, tex, radius, 0)
        {
        }

        protected ParticleSystem(Vector2 location, Texture2D tex, int radius, int startRadius)
        {
            this.radius = radius;
            this.startRadius = startRadius;
            SetTexture(location, tex);
            Initialize();
        }

        private void SetTexture(Vector2 location, Texture2D tex)
        {
            where = location;
            texture = tex;
        }

        #region Properties

        public Vector2 Where
        {
            get { return where; }
            set { where = value; }
        }

        public int HowManyEffects
        {
            get { return howManyEffects; }
            set { howManyEffects = value; }
        }

        public float Radius
        {
            get { return radius; }
            set { radius = value; }
        }

        public float StartRadius
        {
            get { return startRadius; }
            set { startRadius = value; }
        }

        public float TimeTillExplosion
        {
            get { return timeTillExplosion; }
            set { timeTillExplosion = value; }
        }

        public float TimeBetweenExplosions
        {
            get { return timeBetweenExplosions; }
            set { timeBetweenExplosions = value; }
        }

        public bool Done
        {
            get { return done; }
            set { done = value; }
        }

        public Particle[] Particles
        {
            get { return particles; }
            set { particles = value; }
        }

        public Queue<Particle> FreeParticles
        {
            get { return freeParticles; }
            set { freeParticles = value; }
        }

        #endregion

        /// <summary>
        /// Sets the constants and makes the particles for all the effects, all of them free.
        /// </summary>
        public void Initialize()
        {
            InitializeConstants();

            // The pool is sized once, for example 3 effects × 20 particles = 60. Changing
            // HowManyEffects later has no effect until Initialize is called again.
            particles = new Particle[howManyEffects * maxNumParticles];
            freeParticles = new Queue<Particle>(howManyEffects * maxNumParticles);
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new Particle();
                freeParticles.Enqueue(particles[i]);
            }
        }

        protected abstract void InitializeConstants();

        /// <summary>
        /// Starts a burst of between minNumParticles and maxNumParticles at where, as long as free particles last.
        /// </summary>
        protected void AddParticles(Vector2 where)
        {
            int numParticles = RandomFunctions.RandomInt(minNumParticles, maxNumParticles + 1);
            // The loop stops when the pool runs dry, so a late burst can be smaller than asked or
            // empty.
            for (int i = 0; i < numParticles && freeParticles.Count > 0; i++)
            {
                // Particles are never put back in the queue, so each one is used once and the
                // system's total is fixed.
                Particle p = freeParticles.Dequeue();
                InitializeParticle(p, where);
            }
        }

        protected virtual void InitializeParticle(Particle p, Vector2 where)
        {
            float angle = RandomFunctions.RandomBetween(0, MathHelper.TwoPi);
            // Acceleration points along the same unit direction as the velocity, so a negative
            // acceleration slows a particle down.
            Vector2 direction = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));

            float velocity = RandomFunctions.RandomBetween(minInitialSpeed, maxInitialSpeed);
            float acceleration = RandomFunctions.RandomBetween(minAcceleration, maxAcceleration);
            float lifetime = RandomFunctions.RandomBetween(minLifetime, maxLifetime);
            float scale = RandomFunctions.RandomBetween(minScale, maxScale);
            float rotationSpeed = RandomFunctions.RandomBetween(minRotationSpeed, maxRotationSpeed);

            p.Initialize(where, velocity * direction, acceleration * direction, lifetime, scale, rotationSpeed);
        }

        /// <summary>
        /// Moves the living particles on, counts down to the next burst and
        /// marks the system done when every particle has been used and has died.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // The timer only counts down here. Subclasses decide when to burst and reset it.
            timeTillExplosion -= dt;

            bool anyActive = false;
            foreach (Particle p in particles)
            {
                if (p.Active)
                {
                    p.Update(dt);
                    anyActive = true;
                }
            }

            // Done needs both an empty pool and no living particle. If the bursts never use up the
            // pool, Done is never set.
            if (!anyActive && freeParticles.Count == 0)
                done = true;
        }

        /// <summary>
        /// Draws the living particles in the world seen by the camera, fading in and out over their lives.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Camera camera)
        {
            // The origin is the texture's centre, so particles spin and scale about their middle.
            Vector2 origin = new Vector2(texture.Width / 2, texture.Height / 2);
            // The camera's transform is applied, so particle positions are in world coordinates.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, camera.TransformMatrix);

            foreach (Particle p in particles)
            {
                if (!p.Active)
                    continue;

                // This value runs from 0 towards 1 over the particle's life.
                float normalizedLifetime = p.TimeSinceStart / p.Lifetime;
                // Alpha is 0 at birth, 1 at mid-life and back to 0 at death. At a quarter of the
                // life it is 4 × 0.25 × 0.75 = 0.75.
                float alpha = 4 * normalizedLifetime * (1 - normalizedLifetime);
                // A particle grows from 75% to 100% of its scale over its life.
                float scale = p.Scale * (.75f + .25f * normalizedLifetime);

                spriteBatch.Draw(texture, p.Position, null, Color.White * alpha, p.Rotation, origin, scale, SpriteEffects.None, 0.0f);
            }

            spriteBatch.End();
        }
    }
}
