/*
 * Defines the titanium ore item: its texture, a stack limit of 50, a one-line info text, and the
 * Titanium tile type it is linked to.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine.items.tiles.ores;
using System;

namespace TileEngine.items.tiles.material
{
    class TitaniumItem : DefaultOre
    {
        public TitaniumItem()
        {
        }

        /// <summary>
        /// Creates a dropped item at a world position and gives it a random starting velocity from
        /// Defaultitem. The parameterless constructor leaves both of these at their defaults.
        /// </summary>
        public TitaniumItem(Vector2 location)
        {
            this.location = location;
            this.velocity = Defaultitem.getRandomVelocity();
        }

        public override Texture2D getTexture()
        {
            return Textures.titaniumItem;
        }

        public override int getStackMax()
        {
            return 50;
        }

        public override string[] getInfo()
        {
            return new string[1] { "Titanium Ore" };
        }

        /// <summary>
        /// Links the item back to the Titanium tile class.
        /// </summary>
        public override Type getTile()
        {
            return typeof(TileEngine.tiles.material.Titanium);
        }
    }
}
