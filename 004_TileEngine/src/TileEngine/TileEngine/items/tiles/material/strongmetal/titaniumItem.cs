/*
 * Dropped titanium item. It is made by Titanium.breakTile at the broken tile's pixel position with
 * a random starting velocity, and it points back to the Titanium tile type.
 */
using System;
using Microsoft.Xna.Framework;
using TileEngine.tiles;
using Microsoft.Xna.Framework.Graphics;
using TileEngine.tiles.material;
using TileEngine.items.tiles.ores;

namespace TileEngine.items.tiles.material
{
    class TitaniumItem : DefaultOre
    {


        /// <summary>
        /// Parameterless form that leaves location and velocity at their defaults.
        /// </summary>
        public TitaniumItem()
        {

        }
        public TitaniumItem(Vector2 location)
        {
            this.location = location;
            this.velocity = getRandomVelocity();
        }


        public override Texture2D getTexture()
        {
            return Textures.titaniumItem;
        }

        public override int getStackMax()
        {
            // Up to 50 of these items fit in one stack.
            return 50;
        }

        public override string[] getInfo()
        {
            return new string[] { "Titanium Ore" };
        }

        public override Type getTile()
        {
            // Links the item back to its tile type, the other half of Titanium.getItemType.
            return typeof(Titanium);
        }
    }
}
