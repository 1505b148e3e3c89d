/*
 * An item dropped when a Dirt tile breaks: it stacks up to 50, shows a two-line description, and
 * getTile names the Dirt tile type. The location constructor gives the drop a random starting
 * velocity from the base class.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine.items.tiles.ores;
using TileEngine.tiles.material;

namespace TileEngine.items.tiles.material
{
    internal class DirtItem : DefaultOre
    {
        public DirtItem() { }

        public DirtItem(Vector2 location)
        {
            this.location = location;
            velocity = getRandomVelocity();
        }

        public override Texture2D getTexture()
        {
            return Textures.dirtItem;
        }

        public override int getStackMax()
        {
            return 50;
        }

        public override string[] getInfo()
        {
            return new[] {"Dirt", "simply \"Dirt\""};
        }

        public override System.Type getTile()
        {
            return typeof (Dirt);
        }
    }
}
