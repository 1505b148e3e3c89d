/*
 * Defines the Iron and Mithril ore items. Each is a DefaultOre that stacks to 50, names itself
 * through getInfo and uses getTile to point back to the tile type it comes from. The location
 * constructor creates a dropped item at a pixel position with a random starting velocity, the same
 * form the tiles' breakTile methods use. The parameterless constructor leaves both at their
 * defaults.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace TileEngine.items.tiles.material
{
    class IronItem : ores.DefaultOre
    {
        public IronItem() { }

        /// <summary>
        /// The location is in world pixels, matching the x * tileSize position that breakTile
        /// passes.
        /// </summary>
        public IronItem(Vector2 location)
        {
            this.location = location;
            this.velocity = getRandomVelocity();
        }
        public override Texture2D getTexture()
        {
            return Textures.ironItem;
        }

        public override int getStackMax()
        {
            return 50;
        }

        public override string[] getInfo()
        {
            return new string[1]{"Iron Ore"};
        }

        public override System.Type getTile()
        {
            return typeof(TileEngine.tiles.material.Iron);
        }
    }
    class MithrilItem : ores.DefaultOre
    {
        public MithrilItem() { }

        public MithrilItem(Vector2 location)
        {
            this.location = location;
            this.velocity = getRandomVelocity();
        }

        public override Texture2D getTexture()
        {
            return Textures.mithrilItem;
        }

        public override int getStackMax()
        {
            return 50;
        }

        public override string[] getInfo()
        {
            return new string[1] { "Mithril Ore" };
        }

        public override System.Type getTile()
        {
            return typeof(TileEngine.tiles.material.Mithril);
        }
    }
    
}
