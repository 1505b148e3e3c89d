/*
 * A one-tile copper ore block that picks its sprite from which of its four neighbours are filled,
 * turns into Empty and drops a CopperItem when broken, is fully dark in its own light, has
 * hardness 10 and absorbs 0.7 of light.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine.items;
using TileEngine.items.tiles.material;

namespace TileEngine.tiles.material
{
    internal class Copper : DefaultTile
    {
        public Copper(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public Copper() { }

        public override void draw(SpriteBatch spriteBatch, Point destinationPoint, Color tint)
        {
            // Bits 8 up, 4 right, 2 down and 1 left select one of 16 cells in a 4×4 grid of
            // 20-pixel sprites: filled above and below gives 10, which is column 2, row 2, source
            // (40, 40).
            int offset = 0;

            if (Global.currentWorld.tiles[x, y - 1].tile.GetType() != typeof (Empty)) offset += 8;
            if (Global.currentWorld.tiles[x + 1, y].tile.GetType() != typeof (Empty)) offset += 4;
            if (Global.currentWorld.tiles[x, y + 1].tile.GetType() != typeof (Empty)) offset += 2;
            if (Global.currentWorld.tiles[x - 1, y].tile.GetType() != typeof (Empty)) offset++;

            spriteBatch.Draw(Textures.copper,
                             new Rectangle(destinationPoint.X, destinationPoint.Y, 20, 20),
                             new Rectangle(offset%4*20, offset/4*20, 20,
                                           20), tint);
        }

        public override bool breakTile()
        {
            Global.currentWorld.tiles[x, y].tile = new Empty(x, y);
            // The drop spawns at the tile's top-left pixel, which is the grid coordinates times
            // the tile size.
            Global.currentWorld.items.Add(new CopperItem(new Vector2(x*Global.tileSize.X, y*Global.tileSize.Y)));
            return true;
        }

        public override System.Type getItemType()
        {
            return typeof (CopperItem);
        }

        public override Color getLight()
        {
            return Color.Black;
        }

        public override int getWidht()
        {
            return 0; //zero because here just one tile
        }

        public override int getHeight()
        {
            return 0; //zero because here just one tile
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
