/*
 * Platinum ore tile. It picks a cell from the platinum sheet using the same 4-bit neighbour mask
 * as grass. When broken it becomes Empty and drops a PlatinumItem, and it absorbs 0.5 of light.
 * Other behaviour comes from DefaultTile.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine.items.tiles.material;

namespace TileEngine.tiles.material
{
    class Platinum : DefaultTile
    {
        public Platinum(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
        public Platinum()
        {

        }

        public override void draw(SpriteBatch spriteBatch, Point destinationPoint, Color tint)
        {
            // Mask bits are up 8, right 4, down 2, left 1, set for each neighbour that is not
            // Empty; the tile must not be on the grid edge.
            int num = 0;
            if (Global.currentWorld.tiles[x, y - 1].tile.GetType() != typeof(Empty))
                num += 8;
            if (Global.currentWorld.tiles[x + 1, y].tile.GetType() != typeof(Empty))
                num += 4;
            if (Global.currentWorld.tiles[x, y + 1].tile.GetType() != typeof(Empty))
                num += 2;
            if (Global.currentWorld.tiles[x - 1, y].tile.GetType() != typeof(Empty))
                num += 1;

            // Destination and source cells are both 20 pixels here, whatever Global.tileSize
            // holds; for example a mask of 6 gives source (40, 20).
            spriteBatch.Draw(Textures.platinum, new Rectangle((int)destinationPoint.X, (int)destinationPoint.Y, 20, 20), new Rectangle((num % 4) * 20, (num / 4) * 20, 20, 20), tint);
        }

        public override bool breakTile()
        {
            // Empties the cell, then drops the matching item at the tile's pixel corner.
            Global.currentWorld.tiles[x, y].tile = new Empty(x,y);
            Global.currentWorld.items.Add(new PlatinumItem(new Vector2(x * Global.tileSize.X, y * Global.tileSize.Y)));
            return true;
        }
        public override Type getItemType()
        {
            return typeof(PlatinumItem);
        }
        public override double getLightAbsorption()
        {
            return 0.5;
        }
    }
}
