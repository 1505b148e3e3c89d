using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class SmallEffectParticleSystem : ParticleSystem
    {
        #region Constructor(s)
        public SmallEffectParticleSystem(int howManyEffects, Vector2 location, Texture2D tex)
            : base(howManyEffects, location, tex)
        {

        }
        #endregion
        #region Assign Initial Values to Constants

        protected override void InitializeConstants()
        {
            minInitialSpeed = 2;
            maxInitialSpeed = 3;

            minAcceleration = 0.00f;
            maxAcceleration = 0.00f;

            minLifetime = .5f;
            maxLifetime = 1.0f;

            minScale = 1.0f;
            maxScale = 1.0f;

            minNumParticles = 1;
            maxNumParticles = 2;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;
        }
        #endregion
        #region Particle Initialization
        /// <summary>
        /// Initializes a particle, setting whatever data we need for it to animate properly over
        /// its lifetime.  This method will overload the virtual method in the base class.
        /// </summary>
        /// <param name="p">The particle to initialize.</param>
        /// <param name="where">The position on the screen to create the particle.</param>
        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            // first, call the base method to set the default values.
            base.InitializeParticle(p, where);

            // "de-accelerate" the particle so it looks like it is
            // coming out of an explosion and then slowing down.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }
        #endregion
        #region Update Method
        /// <summary>
        /// Update the particle we created above.
        /// </summary>
        /// <param name="gameTime">Used to determine fire speed.</param>
        public override void Update(GameTime gameTime)
        {
            // first update the particles in the base method.
            base.Update(gameTime);


            // if we need to create particles, do so here.
            if (TimeTillExplosion < 0)
            {
                Vector2 explosionLocation = Vector2.Zero;
                explosionLocation.X = this.Where.X;
                explosionLocation.Y = this.Where.Y;

                // add a bunch of particles there.
                AddParticles(explosionLocation);
                TimeTillExplosion = TimeBetweenExplosions; //reset current time
            }
        }
        #endregion
    }
}
