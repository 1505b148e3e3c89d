/*
 * A liquid with light absorption 0.3 and a particle amount, starting at 10, that callers read, set
 * or add to.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine.liquids
{
    internal class Oil : Iliquid
    {
        private int spriteFrame = 0;
        private float particle = 10;

        public double getLightAbsorption()
        {
            return 0.3;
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
            // spriteFrame steps by 2 and wraps at 60; divided by 20, it picks textures 0 to 2,
            // each shown for 10 draw calls and tinted a translucent dark grey.
            spriteBatch.Draw(Textures.liquid[spriteFrame/20], destinationRectangle, new Color(50, 50, 50, 220));
            spriteFrame = (spriteFrame + 2)%60;
        }
    }
}
