/*
 * Cobalt block tile. It draws itself with a sprite chosen by which neighbours are solid. When
 * broken it becomes an Empty tile and drops a CobaltItem at its pixel position. Its hardness is 10
 * and it absorbs 0.7 of light.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using TileEngine.items;
using TileEngine.inventory;

namespace TileEngine.tiles.material
{
    class Cobalt : DefaultTile
    {
        public Cobalt(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
        public Cobalt()
        {
        }
        public override void draw(SpriteBatch spriteBatch, Point destinationPoint, Color tint)
        {

            // Bitmask of non-empty neighbours: up 8, right 4, down 2, left 1, giving a value from
            // 0 to 15.
            int index = 0;

            if (Global.currentWorld.tiles[x, y - 1].tile.GetType() != typeof(Empty)) index += 8;
            if (Global.currentWorld.tiles[x + 1, y].tile.GetType() != typeof(Empty)) index += 4;
            if (Global.currentWorld.tiles[x, y + 1].tile.GetType() != typeof(Empty)) index += 2;
            if (Global.currentWorld.tiles[x - 1, y].tile.GetType() != typeof(Empty)) index += 1;

            // The index picks a 20-pixel cell in a 4-by-4 sheet, at column index % 4 and row index
            // / 4, so up plus left (9) reads from (20, 40).
            spriteBatch.Draw(Textures.cobalt, new Rectangle(destinationPoint.X, destinationPoint.Y, 20, 20), new Rectangle(index % 4 * 20, index / 4 * 20, 20, 20), tint);

        }
        public override bool breakTile()
        {
            Global.currentWorld.tiles[x, y].tile = new Empty(x, y);
            // Tile coordinates are scaled by Global.tileSize to place the drop in pixels.
            Global.currentWorld.items.Add(new items.tiles.material.CobaltItem(new Vector2(x * Global.tileSize.X, y * Global.tileSize.Y)));
            return true;
        }
        public override Type getItemType()
        {
            return typeof(items.tiles.material.CobaltItem);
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
    }
}
