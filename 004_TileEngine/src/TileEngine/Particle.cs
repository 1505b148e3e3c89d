/*
 * Holds a particle's state and steps it forward. Initialize resets it and gives it a random
 * starting rotation, Update advances it, and Active turns false once its time reaches its
 * lifetime.
 */
using Microsoft.Xna.Framework;

namespace TileEngine
{
    /// <summary>
    /// One particle of a particle system: it moves, spins and lives for its lifetime.
    /// </summary>
    public class Particle
    {
        public Vector2 Position;
        public Vector2 Velocity;
        public Vector2 Acceleration;
        public float Lifetime;
        public float TimeSinceStart;
        public float Scale;
        public float Rotation;
        public float RotationSpeed;

        public bool Active
        {
            get { return TimeSinceStart < Lifetime; }
        }

        public void Initialize(Vector2 position, Vector2 velocity, Vector2 acceleration,
            float lifetime, float scale, float rotationSpeed)
        {
            this.Position = position;
            this.Velocity = velocity;
            this.Acceleration = acceleration;
            this.Lifetime = lifetime;
            this.Scale = scale;
            this.RotationSpeed = rotationSpeed;
            this.TimeSinceStart = 0.0f;
            this.Rotation = RandomFunctions.RandomBetween(0, MathHelper.TwoPi);
        }

        public void Update(float dt)
        {
            // Velocity is updated before position. One step with velocity 0, acceleration 10 and
            // dt 0.1 gives a velocity of 1 and moves the particle 0.1 units.
            Velocity += Acceleration * dt;
            Position += Velocity * dt;
            Rotation += RotationSpeed * dt;
            TimeSinceStart += dt;
        }
    }
}
