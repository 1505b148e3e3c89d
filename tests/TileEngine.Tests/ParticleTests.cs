/*
 * Steps particle systems with World.Frame (1/60 s each) and inspects their particles. An explosion
 * bursts a few particles near its origin, then retires all of them within two seconds. A line
 * system lays its burst along its direction. A small effect is drawn through a camera into a 32x32
 * render target, and the pixels are read back to find it.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine;
using Xunit;

namespace TileEngine.Tests
{
    public class ParticleTests
    {
        // an explosion of two effects, as the game makes one where a bomb goes off
        [Fact]
        public void ParticleSystemSpawnsItsParticlesAndRetiresThem()
        {
            // No texture is needed because nothing is drawn; every particle starts inactive until
            // the first Update.
            ExplosionParticleSystem system = new ExplosionParticleSystem(2, new Vector2(300, 200), null);
            Assert.All(system.Particles, p => Assert.False(p.Active));

            system.Update(World.Frame());
            Particle[] burst = system.Particles.Where(p => p.Active).ToArray();
            // The first update is expected to wake 3 to 5 particles, all within 10 pixels of the
            // origin.
            Assert.InRange(burst.Length, 3, 5);
            Assert.All(burst, p => Assert.InRange(Vector2.Distance(p.Position, new Vector2(300, 200)), 0, 10));

            int frames = 0;
            // The 600-frame cap (10 s) ends the loop if Done never comes; the check below then
            // wants between 30 and 120 frames.
            while (!system.Done && frames < 600)
            {
                system.Update(World.Frame());
                frames++;
            }

            Assert.True(system.Done);
            Assert.Empty(system.FreeParticles);
            Assert.All(system.Particles, p => Assert.False(p.Active));
            Assert.InRange(frames / 60f, 0.5f, 2f);
        }

        // a line of explosions along the direction a flame thrower shoots
        [Fact]
        public void LineParticleSystemBurstsAlongItsDirection()
        {
            // With a direction of 0, the checks on Y place the burst up the screen from (100,
            // 500): it stays within 5 pixels of x = 100 and reaches above y = 350.
            LongExplosionLineParticleSystem system = new LongExplosionLineParticleSystem(new Vector2(100, 500), null, 200, 0f);

            system.Update(World.Frame());

            Particle[] burst = system.Particles.Where(p => p.Active).ToArray();
            Assert.NotEmpty(burst);
            Assert.All(burst, p => Assert.InRange(p.Position.X, 95, 105));
            Assert.Contains(burst, p => p.Position.Y < 350);
            Assert.All(burst, p => Assert.InRange(p.Position.Y, 270, 480));
        }
    

        // the game draws its particle systems through the camera: a living particle shows where it is in the world
        [Fact]
        public void ParticleSystemDrawsItsLivingParticlesThroughTheCamera()
        {
            GraphicsDevice device = World.Device;
            Texture2D dot = new Texture2D(device, 4, 4);
            Color[] white = new Color[16];
            for (int i = 0; i < white.Length; i++)
                white[i] = Color.White;
            dot.SetData(white);
            Camera camera = new Camera();
            // The camera at (1000, 2000) and the system at (1016, 2016) put the particle at (16,
            // 16) in the target, the pixel read below.
            camera.Position = new Vector2(1000, 2000);
            SmallEffectParticleSystem system = new SmallEffectParticleSystem(1, new Vector2(1016, 2016), dot);
            for (int i = 0; i < 15; i++)
                system.Update(World.Frame());

            RenderTarget2D target = new RenderTarget2D(device, 32, 32);
            device.SetRenderTarget(target);
            device.Clear(Color.Black);
            system.Draw(World.Frame(), new SpriteBatch(device), camera);
            device.SetRenderTarget(null);

            Color[] drawn = new Color[32 * 32];
            target.GetData(drawn);
            // Only the red channel is bounded, so the check passes whatever tint or fade the
            // particle has.
            Assert.True(drawn[16 * 32 + 16].R > 100);
            // Corner (0, 0) is far from the particle and should keep the black clear colour.
            Assert.Equal(Color.Black, drawn[0]);
        }
    }
}
