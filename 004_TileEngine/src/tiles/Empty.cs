/*
 * Air tile. It draws nothing and reports White light, which calculateLights spreads from sky cells
 * next to something solid. LightEngine never applies its 0.8 absorption, because it only
 * multiplies in non-Empty tiles.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine.tiles
{
    class Empty : DefaultTile
    {
        public Empty(int x, int y)
        {
            this.x=x; this.y=y;
        }
        public Empty() { }

        public override void draw(SpriteBatch spriteBatch, Point destinationPoint, Color tint)
        {
        }

        public override double getLightAbsorption()
        {
            return 0.8;
        }

        public override Microsoft.Xna.Framework.Color getLight()
        {
            return Color.White;
        }

    }
}
