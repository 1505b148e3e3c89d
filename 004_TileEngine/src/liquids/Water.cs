/*
 * A liquid cell whose fill level, particle, reaches 10 when the cell is full. It absorbs light by
 * 0.9 in LightEngine and draws as an animated, semi-transparent sprite.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace TileEngine.liquids
{
    class Water : Iliquid
    {
        int spriteFrame = 0;

        float particle = 10f;

        public double getLightAbsorption()
        {
            return 0.9;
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
            // A partial cell draws particle * 2 pixels tall from the bottom: particle 4 gives an
            // 8-pixel strip starting at Y + 12. The cast truncates before doubling, so 4.7 also
            // gives 8.
            if(particle>=10)
                spriteBatch.Draw(Textures.liquid[spriteFrame / 20], new Rectangle(destinationRectangle.X, destinationRectangle.Y, 20, 20), new Color(tint.R, tint.G, tint.B, (byte)190));
            else
                spriteBatch.Draw(Textures.liquid[spriteFrame / 20], new Rectangle(destinationRectangle.X, destinationRectangle.Y + 20 - (int)particle * 2, 20, (int)particle*2), new Color(tint.R, tint.G, tint.B, (byte)190));
            // The counter advances by 2 per draw and wraps at 60, so spriteFrame / 20 shows frames
            // 0, 1 and 2 for 10 draws each.
            spriteFrame = (spriteFrame+2) % 60;
        }
    }
}
