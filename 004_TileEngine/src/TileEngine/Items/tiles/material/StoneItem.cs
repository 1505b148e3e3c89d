/*
 * A stone item that stacks to 50 and has a two-line description; it derives directly from
 * Defaultitem, overrides no getTile, and starts with a random velocity when created at a location.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine.items.tiles.ores;
using TileEngine.tiles.material;

namespace TileEngine.items.tiles.material
{
    internal class StoneItem : Defaultitem
    {
        public StoneItem() { }

        public StoneItem(Vector2 location)
        {
            this.location = location;
            velocity = getRandomVelocity();
        }

        public override Texture2D getTexture()
        {
            return Textures.stoneItem;
        }

        public override int getStackMax()
        {
            return 50;
        }

        public override string[] getInfo()
        {
            return new[] {"Stone", "Not rock"};
        }
    }
}
