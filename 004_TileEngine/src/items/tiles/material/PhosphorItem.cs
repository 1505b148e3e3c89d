/*
 * Defines the Phosphor ore item: a DefaultOre that stacks to 50, is labelled "Phosphor Ore" and
 * links through getTile to the Phosphor tile. Its location constructor spawns it moving at a
 * random velocity.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace TileEngine.items.tiles.material
{
    class PhosphorItem : ores.DefaultOre
    {
        public PhosphorItem() { }

        public PhosphorItem(Vector2 location)
        {
            this.location = location;
            this.velocity = getRandomVelocity();
        }

        public override Texture2D getTexture()
        {
            return Textures.phosphorItem;
        }

        public override int getStackMax()
        {
            return 50;
        }

        public override string[] getInfo()
        {
            return new string[1] { "Phosphor Ore" };
        }

        public override System.Type getTile()
        {
            return typeof(TileEngine.tiles.material.Phosphor);
        }
    }
}
