/*
 * A one-tile dirt block drawn by the base tile code from Textures.dirt; breaking it puts an Empty
 * tile in its grid cell and drops a DirtItem at that cell's pixel position.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine.items;
using TileEngine.items.tiles.material;

namespace TileEngine.tiles.material
{
    internal class Dirt : DefaultTile
    {
        public Dirt(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public Dirt() { }

        public override Texture2D getTexture()
        {
            return Textures.dirt;
        }

        public override bool breakTile()
        {
            Global.currentWorld.tiles[x, y].tile = new Empty(x, y);
            Global.currentWorld.items.Add(new DirtItem(new Vector2(x*Global.tileSize.X, y*Global.tileSize.Y)));
            return true;
        }

        public override System.Type getItemType()
        {
            return typeof (DirtItem);
        }

        public override Color getLight()
        {
            return Color.Black;
        }

        public override int getWidht()
        {
            return 0;
        }

        public override int getHeight()
        {
            return 0;
        }

        public override int getHardness()
        {
            return 10;
        }

        public override double getLightAbsorption()
        {
            return 0.7;
        }

        /// <summary>
        /// Updates the grid coordinates that breakTile uses to find its cell and place the drop, so
        /// a Dirt moved to another cell needs its new position set here.
        /// </summary>
        public override void setCoord(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
