/*
 * A liquid with fixed light absorption 0.95 and a particle amount, starting at 10, that other code
 * reads, sets or adds to. Each draw call shows the next of three liquid textures in turn, always
 * tinted red rather than by the tint argument.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine.liquids
{
    internal class Lava : Iliquid
    {
        private int spriteFrame = 0;
        private float particle = 10;

        public double getLightAbsorption()
        {
            return 0.95;
        }

        public float getParticle()
        {
            return particle;
        }

        public void setParticle(float n)
        {
            particle = n;
        }

        public void addParticle(float n)
        {
            particle += n;
        }

        public void draw(SpriteBatch spriteBatch, Rectangle destinationRectangle, Color tint)
        {
            spriteBatch.Draw(Textures.liquid[spriteFrame], destinationRectangle, Color.Red);
            spriteFrame = (spriteFrame + 1)%3;
        }
    }
}
