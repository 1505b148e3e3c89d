/*
 * Gold ore tile. It draws an edge variant chosen from its four neighbours and breaks into an Empty
 * tile plus a dropped GoldItem. Its Black getLight seeds no light, and light passing through keeps
 * 70% of its value.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine.items;
using TileEngine.items.tiles.material;

namespace TileEngine.tiles.material
{
    class Gold : DefaultTile
    {
        public Gold(int x, int y)
        {
            this.x = x; this.y = y;
        }
        public Gold() { }

        public override void draw(SpriteBatch spriteBatch, Point destinationPoint, Color tint)
        {
            // A bitmask of solid neighbours: 8 above, 4 right, 2 below, 1 left. The sheet is a 4 ×
            // 4 grid of 20-pixel cells read at column variety % 4 and row variety / 4. Solid above
            // and below gives 10, so the source is (40, 40).
            int variety = 0;
            if (Global.currentWorld.tiles[x, y - 1].tile.GetType() != typeof(Empty))
                variety += 8;
            if (Global.currentWorld.tiles[x + 1, y].tile.GetType() != typeof(Empty))
                variety += 4;
            if (Global.currentWorld.tiles[x, y + 1].tile.GetType() != typeof(Empty))
                variety += 2;
            if (Global.currentWorld.tiles[x - 1, y].tile.GetType() != typeof(Empty))
                variety += 1;

            spriteBatch.Draw(Textures.gold, new Rectangle(destinationPoint.X, destinationPoint.Y, 20, 20), new Rectangle(variety % 4 * 20, variety / 4 * 20, 20, 20), tint);

        }

        public override bool breakTile()
        {
             // The tile replaces itself in the world first, then drops its item at its own pixel
             // position.
             Global.currentWorld.tiles[x, y].tile = new Empty(x, y);

            //Item drop
            Global.currentWorld.items.Add(new GoldItem(new Vector2(x * Global.tileSize.X, y * Global.tileSize.Y)));

            return true;
        }

        public override System.Type getItemType()
        {
            return typeof(GoldItem);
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
