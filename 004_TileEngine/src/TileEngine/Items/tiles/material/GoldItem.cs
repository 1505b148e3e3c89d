/*
 * An item form of gold ore that stacks to 50, has a one-line description and names the Gold tile
 * through getTile; created at a location, it starts with a random velocity from the base class.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine.items.tiles.ores;
using TileEngine.tiles.material;

namespace TileEngine.items.tiles.material
{
    internal class GoldItem : DefaultOre
    {
        public GoldItem() { }

        public GoldItem(Vector2 location)
        {
            this.location = location;
            velocity = getRandomVelocity();
        }

        public override Texture2D getTexture()
        {
            return Textures.goldItem;
        }

        public override int getStackMax()
        {
            return 50;
        }

        public override string[] getInfo()
        {
            return new[] {"Gold Ore"};
        }

        public override System.Type getTile()
        {
            return typeof (Gold);
        }
    }
}
