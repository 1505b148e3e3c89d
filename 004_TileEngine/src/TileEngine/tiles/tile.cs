/*
 * Contract for a cell's main tile: drawing, breaking, item type, size, hardness, light, cloning
 * and grid position.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using TileEngine.liquids;

namespace TileEngine.tiles
{
    interface Itile
    {
        Type getItemType();
        void draw(SpriteBatch spriteBatch, Point destinationPoint, Color tint);
        bool breakTile();
        int getWidht();
        int getHeight();
        bool canDigBottom();
        bool isObstacle();
        void rightClick();
        void leftClick();
        bool isWallvisible();
        int getHardness();
        double getLightAbsorption();
        /// <summary>
        /// Implementations keep this position and use it to find their own cell in the world grid.
        /// </summary>
        void setCoord(int x, int y);
        Object Clone();
        Color getLight();
    }
}
