/*
 * Contract for a cell's liquid layer. The particle methods get, set or add to a float amount.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine.liquids
{
    interface Iliquid
    {
        /// <summary>
        /// Draws into a full rectangle, unlike tiles and walls, which take a point.
        /// </summary>
        void draw(SpriteBatch spriteBatch, Rectangle destinationRectangle, Color tint);
        float getParticle();
        void setParticle(float n);
        void addParticle(float n);
        double getLightAbsorption();
    }
}
