/*
 * A tree trunk tile. Breaking one cell empties it and recursively breaks the connected vertical
 * run of tree tiles above and below it, and each broken cell drops a wood item. It is passable,
 * lets the wall behind it show, cannot be dug from below, and draws a canopy sprite instead of a
 * trunk segment when the cell above is empty.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using TileEngine.tiles;
using TileEngine.liquids;
using TileEngine.items.tiles.material;

namespace TileEngine.tiles.material
{
    class Tree : DefaultTile
    {
        public Tree(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public Tree()
        {

        }
        public override Texture2D getTexture()
        {
            return Textures.tree;
        }
        public override bool breakTile()
        {
            // The cell is emptied before recursing, so a neighbour's own breakTile sees Empty here
            // and does not call back into this cell, which ends the chain.
            Global.currentWorld.tiles[x, y].tile = new Empty(x, y);
            if (Global.currentWorld.tiles[x, y + 1].tile.GetType() == typeof(Tree))
                Global.currentWorld.tiles[x, y + 1].tile.breakTile();
            if (Global.currentWorld.tiles[x, y - 1].tile.GetType() == typeof(Tree))
                Global.currentWorld.tiles[x, y - 1].tile.breakTile();
            Global.currentWorld.items.Add(new WoodItem(new Vector2(x * Global.tileSize.X, y * Global.tileSize.Y)));
            return true;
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
        public override bool isWallvisible()
        {
            return true;
        }
        public override bool isObstacle()
        {
            return false;
        }
        public override bool canDigBottom()
        {
            return false;
        }
        public override void draw(SpriteBatch spriteBatch, Point destinationPoint, Color tint)
        {
            // The object's hash code chooses one of up to eight trunk variants, laid out four per
            // row, so each instance keeps a fixed look.
            int num = GetHashCode() % 8;
            if (Global.currentWorld.tiles[x, y - 1].tile.GetType() == typeof(Empty))
            {
                // For the topmost trunk cell, the canopy is drawn at half scale, with its origin
                // offset so that it sits over the trunk.
                spriteBatch.Draw(Textures.treeTop, new Vector2(destinationPoint.X, destinationPoint.Y), null, tint, 0, new Vector2(100 - Global.tileSize.X, 140), .5f, SpriteEffects.None, 0);
            }
            else
                spriteBatch.Draw(getTexture(), new Rectangle((int)destinationPoint.X, (int)destinationPoint.Y, Global.tileSize.X, Global.tileSize.Y), new Rectangle((num % 4) * 20, (num / 4) * 20, Global.tileSize.X, Global.tileSize.Y), tint);
        }


        public override void setCoord(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

    }
}
