/*
 * Grass tile that picks its sprite from a 16-cell sheet based on which neighbours are solid. When
 * broken it becomes Empty and drops a DirtItem rather than a grass item. Drawing and breaking both
 * read and change Global.currentWorld at this tile's stored x and y.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine.tiles;
using TileEngine.items.tiles.material;

namespace TileEngine.tiles.material
{
    class Grass:DefaultTile
    {
        public Grass()
        {

        }
        /// <summary>
        /// Stores the tile's grid position. draw and breakTile use it to look up neighbours and to
        /// replace this cell.
        /// </summary>
        public Grass(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public override void draw(SpriteBatch spriteBatch, Point destinationPoint, Color tint)
        {
            // Builds a 4-bit mask: up 8, right 4, down 2, left 1, each set when that neighbour is
            // not Empty. Neighbours are read without bounds checks, so the tile must not sit on
            // the grid edge.
            int num = 0;
            if (Global.currentWorld.tiles[x, y - 1].tile.GetType() != typeof(Empty))
                num += 8;
            if (Global.currentWorld.tiles[x + 1, y].tile.GetType() != typeof(Empty))
                num += 4;
            if (Global.currentWorld.tiles[x, y + 1].tile.GetType() != typeof(Empty))
                num += 2;
            if (Global.currentWorld.tiles[x - 1, y].tile.GetType() != typeof(Empty))
                num += 1;
            // Cell column is num % 4 and row is num / 4; with up and left solid, num is 9, giving
            // source (20, 40).
            spriteBatch.Draw(Textures.grass, new Rectangle((int)destinationPoint.X, (int)destinationPoint.Y, Global.tileSize.X, Global.tileSize.Y), new Rectangle((num % 4) * 20, (num / 4) * 20, 20, 20), tint);
        }

        public override bool breakTile()
        {
            // Replaces this cell with Empty before the drop is added, so the neighbour masks of
            // nearby tiles change on their next draw.
            Global.currentWorld.tiles[x, y].tile = new Empty(x,y);
            // Drop position is the tile's pixel corner: grid (3, 5) with 20-pixel tiles gives (60,
            // 100).
            Global.currentWorld.items.Add(new DirtItem(new Vector2(x * Global.tileSize.X, y * Global.tileSize.Y)));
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

        /// <summary>
        /// Returns 0 for width and also for height.
        /// </summary>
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
        /// <summary>
        /// Grass absorbs 0.7 of light, the same as titanium and more than platinum's 0.5.
        /// </summary>
        public override double getLightAbsorption()
        {
            return 0.7;
        }

        /// <summary>
        /// Needed when a tile moves or is cloned, since draw and breakTile act on the stored
        /// position.
        /// </summary>
        public override void setCoord(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

    }
}
