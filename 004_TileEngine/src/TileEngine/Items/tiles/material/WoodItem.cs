/*
 * A wood item that stacks to 50, has a two-line description and starts with a random velocity when
 * created at a location; getTile reports the Dirt tile type.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine.items.tiles.ores;
using TileEngine.tiles.material;

namespace TileEngine.items.tiles.material
{
    internal class WoodItem : DefaultOre
    {
        public WoodItem() { }

        public WoodItem(Vector2 location)
        {
            this.location = location;
            velocity = getRandomVelocity();
        }

        public override Texture2D getTexture()
        {
            return Textures.woodItem;
        }

        public override int getStackMax()
        {
            return 50;
        }

        public override string[] getInfo()
        {
            return new[] {"Wood", "Not Placable"};
        }

        public override System.Type getTile()
        {
            return typeof (Dirt);
        }
    }
}
