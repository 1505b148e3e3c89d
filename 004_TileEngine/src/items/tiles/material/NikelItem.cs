/*
 * Inventory item for Nikel ore that stacks to 50 and shows a one-line info text; getTile ties it
 * to the Nikel tile type it stands for.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using TileEngine.items;
using TileEngine.items.tiles.ores;

namespace TileEngine.items.tiles.material
{
    class NikelItem : DefaultOre
    {
        public NikelItem()
            : base()
        {
        }
        /// <summary>
        /// Used for drops: the item appears at the given pixel position and starts moving with a
        /// velocity from Defaultitem.getRandomVelocity.
        /// </summary>
        public NikelItem(Vector2 location)
            : base()
        {
            this.location = location;
            this.velocity = Defaultitem.getRandomVelocity();
        }
        public override Texture2D getTexture()
        {
            return Textures.nikelItem;
        }
        public override int getStackMax()
        {
            return 50;
        }
        public override string[] getInfo()
        {
            string[] str = new string[1];
            str[0] = "Nikel Ore";
            return str;
        }
        public override Type getTile()
        {
            return typeof(TileEngine.tiles.material.Nikel);
        }
    }
}
