using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine;

namespace TileGame
{
    /// <summary>
    /// The sprite batch the game draws with: a SpriteBatch that can also place a string
    /// by its alignment to the given position (Right puts the string's right edge there).
    /// </summary>
    public class AlignedSpriteBatch : SpriteBatch
    {
        public AlignedSpriteBatch(GraphicsDevice graphicsDevice)
            : base(graphicsDevice)
        {
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, Alignment alignment)
        {
            Vector2 size = spriteFont.MeasureString(text);
            Vector2 origin = Vector2.Zero;

            if ((alignment & Alignment.Right) != 0)
                origin.X = size.X;
            else if ((alignment & Alignment.HorizontalCenter) != 0)
                origin.X = size.X / 2;

            if ((alignment & Alignment.Bottom) != 0)
                origin.Y = size.Y;
            else if ((alignment & Alignment.VerticalCenter) != 0)
                origin.Y = size.Y / 2;

            DrawString(spriteFont, text, position, color, 0, origin, 1, SpriteEffects.None, 0);
        }
    }
}
