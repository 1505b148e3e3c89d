/*
 * Base wall that supplies default behaviour: it is an obstacle and can be stepped on, drops no
 * item, uses an empty texture, cannot be broken and absorbs half the light. Subclasses override
 * only what differs. draw picks one of 16 sprite cells from which of the four neighbouring cells
 * hold a wall. It reads the wall's own x and y, so those must be set through setCoord or a
 * constructor before drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using TileEngine.items;

namespace TileEngine.tiles
{
    class DefaultWall : Iwall
    {
        public int x, y;
        public virtual bool isObstacle() { return true; }
        public virtual bool isStep() { return true; }
        public virtual Type getItemType() { return null; }
        public virtual Texture2D getTexture() { return Textures.empty; }
        public virtual bool breakTile() { return false; }
        public virtual void rightClick() { }
        public virtual void leftClick() { }
        public virtual int getWidht() { return Global.tileSize.X; }
        public virtual int getHeight() { return Global.tileSize.Y; }
        public virtual int getHardness() { return 0; }
        public virtual double getLightAbsorption() { return 0.5; }
        public virtual Color getLight() { return Color.Black; }

        public virtual void draw(SpriteBatch spriteBatch, Point destinationPoint, Color tint)
        {
            int tileType = 0;
            // The four neighbours are indexed at x±1 and y±1, so this requires every neighbour to
            // lie inside the tiles array.
            if (Global.currentWorld.tiles[x, y - 1].wall != null)
                tileType += 8;
            if (Global.currentWorld.tiles[x + 1, y].wall != null)
                tileType += 4;
            if (Global.currentWorld.tiles[x, y + 1].wall != null)
                tileType += 2;
            if (Global.currentWorld.tiles[x - 1, y].wall != null)
                tileType += 1;
            // The neighbour bits (up 8, right 4, down 2, left 1) select a cell in a 4 by 4 grid of
            // 20-pixel cells. Walls above and to the left give 9, which is column 9 % 4 = 1 and
            // row 9 / 4 = 2, so the source rectangle is (20, 40).
            spriteBatch.Draw(getTexture(), new Rectangle(destinationPoint.X, destinationPoint.Y, 20, 20), new Rectangle((tileType % 4) * 20, (tileType / 4) * 20, 20, 20), tint);
        }

        public object Clone()
        {
            // MemberwiseClone makes a shallow copy that keeps the same x and y.
            return this.MemberwiseClone();
        }

        public virtual void setCoord(int x, int y)
        {
            this.x = x; this.y = y;
        }
    }
}
