/*
 * Declares what every item supports: two drawing modes, mouse-click and per-frame update hooks,
 * and queries for stack limit, tile type, light, texture, position and info lines.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine.items
{
    interface Iitem
    {
        void draw(SpriteBatch spriteBatch, Color tint);
        void useDraw(SpriteBatch spriteBatch, Color tint);
        int getStackMax();
        void mouseLeftClick(GameTime gametime);
        void mouseRightClick(GameTime gametime);
        void update(GameTime gameTime);
        Type getTile();
        Color getLight();
        Texture2D getTexture();
        Vector2 getLocation();
        string[] getInfo();
    }
}
