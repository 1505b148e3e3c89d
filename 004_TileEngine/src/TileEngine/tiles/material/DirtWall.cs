/*
 * Represents a dirt background wall at one grid cell. Breaking it empties that cell's wall slot in
 * the current world and drops a dirt item at the cell's pixel position. The other overrides return
 * fixed values.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine.tiles;
using TileEngine.items;
using System;
using TileEngine.items.tiles.material;
using TileEngine.items.tiles;

namespace TileEngine.tiles.material
{
    class DirtWall : DefaultWall
    {
        public DirtWall(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
        public override bool breakTile()
        {
            Global.currentWorld.tiles[x, y].wall = null;
            // Grid coordinates become pixels by multiplying by Global.tileSize, e.g. cell (3, 5)
            // with 16x16 tiles gives (48, 80).
            Global.currentWorld.items.Add((Iitem)new DirtItem(new Vector2(x * Global.tileSize.X, y * Global.tileSize.Y)));
            return true;
        }

        public override Type getItemType()
        {
            return typeof(DirtItem);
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
            return 0.9;
        }

        /// <summary>
        /// breakTile reads these fields, so stale coordinates would clear and drop at the wrong
        /// cell.
        /// </summary>
        public override void setCoord(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public override Texture2D getTexture()
        {
            return Textures.dirtWall;
        }
    }
}
