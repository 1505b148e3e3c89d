/*
 * Titanium ore tile that draws with the neighbour-mask method, turns into Empty and drops a
 * TitaniumItem when broken, and absorbs 0.7 of light. Other behaviour comes from DefaultTile.
 */
using System;
using TileEngine.tiles;
using TileEngine.liquids;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine.items;
using TileEngine.items.tiles.material;

namespace TileEngine.tiles.material
{
    class Titanium:DefaultTile
    {
        public Titanium(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
        public Titanium()
        {

        }

        public override void draw(SpriteBatch spriteBatch, Point destinationPoint, Color tint)
        {
            // Up 8, right 4, down 2, left 1, each counted when that neighbour is not Empty; the
            // neighbours must lie inside the grid.
            int num = 0;
            if (Global.currentWorld.tiles[x, y - 1].tile.GetType() != typeof(Empty))
                    num += 8;
            if (Global.currentWorld.tiles[x + 1, y].tile.GetType() != typeof(Empty))
                    num += 4;
            if (Global.currentWorld.tiles[x, y + 1].tile.GetType() != typeof(Empty))
                    num += 2;
            if (Global.currentWorld.tiles[x - 1, y].tile.GetType() != typeof(Empty))
                    num += 1;
            
            // The source cell is sized by Global.tileSize but the destination is a fixed 20
            // pixels; a mask of 15 gives source (60, 60).
            spriteBatch.Draw(Textures.titanium, new Rectangle((int)destinationPoint.X, (int)destinationPoint.Y, 20, 20), new Rectangle((num % 4) * Global.tileSize.X, (num / 4) * Global.tileSize.Y, Global.tileSize.X, Global.tileSize.Y), tint);
        }

        public override bool breakTile()
        {
            // Empties the cell, then drops a TitaniumItem at (x * tileSize.X, y * tileSize.Y).
            Global.currentWorld.tiles[x, y].tile = new Empty(x,y);
            Global.currentWorld.items.Add(new TitaniumItem(new Vector2(x * Global.tileSize.X, y * Global.tileSize.Y)));
            return true;
        }
        public override Type getItemType()
        {
            return typeof(TitaniumItem);
        }
        public override double getLightAbsorption()
        {
            return 0.7;
        }
    }
}
