/*
 * Silver ore tile, drawn and broken the same way as Gold but with the silver sheet and a
 * SilverItem drop. It absorbs more strongly, at 0.5.
 */
namespace TileEngine.tiles.material
{
    class Silver : DefaultTile
    {
        public Silver(int x, int y)
        {
            this.x = x; this.y = y;
        }

        public Silver() { }

        public override void draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch, Microsoft.Xna.Framework.Point destinationPoint, Microsoft.Xna.Framework.Color tint)
        {
            // Same neighbour mask as Gold: solid only on the left and right gives 4 + 1 = 5, so
            // column 1, row 1 and source (20, 20).
            int variety = 0;
            if (Global.currentWorld.tiles[x, y - 1].tile.GetType() != typeof(Empty))
                variety += 8;
            if (Global.currentWorld.tiles[x + 1, y].tile.GetType() != typeof(Empty))
                variety += 4;
            if (Global.currentWorld.tiles[x, y + 1].tile.GetType() != typeof(Empty))
                variety += 2;
            if (Global.currentWorld.tiles[x - 1, y].tile.GetType() != typeof(Empty))
                variety += 1;

            spriteBatch.Draw(Textures.silver, new Microsoft.Xna.Framework.Rectangle(destinationPoint.X, destinationPoint.Y, 20, 20), new Microsoft.Xna.Framework.Rectangle(variety % 4 * 20, variety / 4 * 20, 20, 20), tint);
        }

        public override bool breakTile()
        {
             // Replacing itself with Empty first means later neighbour and lighting checks see
             // this cell as air.
             Global.currentWorld.tiles[x, y].tile = new Empty(x, y);

            //Item drop
            Global.currentWorld.items.Add(new items.tiles.material.SilverItem(new Microsoft.Xna.Framework.Vector2(x * Global.tileSize.X, y * Global.tileSize.Y)));

            return true;
        }

        public override System.Type getItemType()
        {
            return typeof(items.tiles.material.SilverItem);
        }

        /// <summary>
        /// LightEngine multiplies this in, so 200 entering the cell leaves as 100 to its
        /// neighbours.
        /// </summary>
        public override double getLightAbsorption()
        {
            return 0.5;
        }
    }
}
