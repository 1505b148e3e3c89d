/*
 * Default tile behaviour: solid, steppable, diggable, unbreakable, with no dropped item, hardness
 * 0, light absorption 0.5 and no emitted light. Subclasses override only what differs. draw picks
 * a sprite from a 4×4 atlas of 20-pixel cells, using a bitmask of which of the four neighbours are
 * non-Empty. isWallvisible tests the same neighbours. Both read the map around x and y, so those
 * must equal the cell the tile occupies.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace TileEngine.tiles
{
    class DefaultTile:Itile
    {
        /// <summary>
        /// Map cell indices; set through setCoord or a subclass constructor.
        /// </summary>
        public int x;
        public int y;

      
        public virtual bool isWallvisible()
        {
            // True when any of the four neighbours is non-Empty.
            if (Global.currentWorld.tiles[x, y - 1].tile.GetType() != typeof(Empty))
                return true;

            if (Global.currentWorld.tiles[x + 1, y].tile.GetType() != typeof(Empty))
                return true;

            if (Global.currentWorld.tiles[x, y + 1].tile.GetType() != typeof(Empty))
                return true;

            if (Global.currentWorld.tiles[x - 1, y].tile.GetType() != typeof(Empty))
                return true;
            return false;
        }

        public virtual bool isObstacle()
        {
            return true;
        }
        public virtual bool isStep()
        {
            return true;
        }
        public virtual bool canDigBottom()
        {
            return true;
        }
        public virtual Type getItemType()
        {
            return null;
        }


        public virtual void draw(SpriteBatch spriteBatch, Point destinationPoint, Color tint)
        {


            // Mask bits are up 8, right 4, down 2 and left 1; the atlas column is i % 4 and the
            // row is i / 4. With neighbours above and to the left, i = 9, which gives column 1,
            // row 2 and a source at (20, 40).
            int i = 0;
            if (Global.currentWorld.tiles[x, y - 1].tile.GetType() != typeof(Empty)) i += 8;
            if (Global.currentWorld.tiles[x + 1, y].tile.GetType() != typeof(Empty)) i += 4;
            if (Global.currentWorld.tiles[x, y + 1].tile.GetType() != typeof(Empty)) i += 2;
            if (Global.currentWorld.tiles[x - 1, y].tile.GetType() != typeof(Empty)) i += 1;

           
            spriteBatch.Draw(getTexture(), new Rectangle(destinationPoint.X, destinationPoint.Y, Global.tileSize.X, Global.tileSize.Y), new Rectangle((i % 4) * 20, (i / 4) * 20, Global.tileSize.X, Global.tileSize.Y), tint);
        }

        /// <summary>
        /// The base tile leaves the map unchanged and returns false.
        /// </summary>
        public virtual bool breakTile()
        {
            return false;
        }
        public virtual void rightClick()
        {
        }
        public virtual void leftClick()
        {
        }

        public virtual int getWidht()
        {
            return Global.tileSize.X;
        }


        public virtual int getHeight()
        {
            return Global.tileSize.Y;
        }


        public virtual int getHardness()
        {
            return 0;
        }

        public virtual double getLightAbsorption()
        {
            return 0.5;
        }


        public virtual Texture2D getTexture()
        {
            return null;
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy: x and y are copied, and reference fields are
        /// shared.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();

        }

        /// <summary>
        /// Black means the tile emits no light.
        /// </summary>
        public virtual Color getLight()
        {
            return Color.Black;
        }
        public virtual void setCoord(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public virtual bool isPlacable()
        {
            return true;
        }
    }
}
