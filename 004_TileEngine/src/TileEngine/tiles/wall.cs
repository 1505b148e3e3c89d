/*
 * Contract for a cell's wall layer. It mirrors the tile contract without the dig or obstacle
 * checks and adds getTexture.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine.tiles
{
    interface Iwall
    {
        Type getItemType();
        void draw(SpriteBatch spriteBatch, Point destinationPoint, Color tint);
        bool breakTile();
        void rightClick();
        void leftClick();
        int getWidht();
        int getHeight();
        int getHardness();
        double getLightAbsorption();
        Object Clone();
        Color getLight();
        void setCoord(int x, int y);
        Texture2D getTexture();
    }
}
