/*
 * Crome ore tile. It draws by joining with neighbouring cells whose tile is not Empty. When broken
 * it replaces itself with Empty and drops a CromeItem at the cell's pixel position. The
 * parameterless constructor leaves x and y at 0 until they are set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine.items;
using TileEngine.items.tiles.material;
using System;
using TileEngine.items.tiles;

namespace TileEngine.tiles.material
{
    class Crome : DefaultTile
    {
        public Crome(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public Crome()
        {
        }

        public override void draw(SpriteBatch spriteBatch, Point destinationPoint, Color tint)
        {
            int tileType = 0;
            // A neighbour joins when its tile's exact type differs from Empty, so every other tile
            // type connects. The sum 0..15 picks the source cell in the same way as
            // DefaultWall.draw.
            if (Global.currentWorld.tiles[x, y - 1].tile.GetType() != typeof(Empty))
                tileType += 8;
            if (Global.currentWorld.tiles[x + 1, y].tile.GetType() != typeof(Empty))
                tileType += 4;
            if (Global.currentWorld.tiles[x, y + 1].tile.GetType() != typeof(Empty))
                tileType += 2;
            if (Global.currentWorld.tiles[x - 1, y].tile.GetType() != typeof(Empty))
                tileType += 1;
            spriteBatch.Draw(Textures.crome, new Rectangle(destinationPoint.X, destinationPoint.Y, 20, 20), new Rectangle((tileType % 4) * 20, (tileType / 4) * 20, 20, 20), tint);
        }

        public override bool breakTile()
        {
            // The cell is cleared first, then the item is spawned at the tile's pixel position.
            // With a 20 by 20 tile size, tile (3, 4) drops at (60, 80).
            Global.currentWorld.tiles[x, y].tile = new Empty(x, y);
            Global.currentWorld.items.Add((Iitem)new CromeItem(new Vector2(x * Global.tileSize.X, y * Global.tileSize.Y)));
            // Returning true reports that the tile was broken.
            return true;
        }

        public override Type getItemType()
        {
            return typeof(CromeItem);
        }

        public override double getLightAbsorption()
        {
            return 0.5;
        }
    }
}
