/*
 * Shows a text label that rises one pixel and advances its frame counter on each draw call,
 * growing in, holding at full size, then shrinking away.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine;

namespace TileEngine
{
    class PopupText
    {
        Color color;
        string text;
        Vector2 position;
        public int frame=0;
        public PopupText(Color color, string text, Vector2 position)
        {
            this.position = position;
            this.color=color;
            this.text=text;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            position.Y--;
            // The counter stops at 110, past the last drawn frame of 104, so it cannot grow
            // without bound.
            if(frame<110)
                frame++;
            // Frames 1 to 4 scale from 0.2 to 0.8, frames 5 to 99 draw at full size, and frames
            // 100 to 104 shrink from 1 to 0.2.
            if(frame<5)
                spriteBatch.DrawString(Textures.font10Bold, text, position, color,0,new Vector2(0,0),frame/5f, SpriteEffects.None, 0);
            else
                if(frame<100)
                    spriteBatch.DrawString(Textures.font10Bold, text, position, color,0,new Vector2(0,0),1, SpriteEffects.None, 0);
                else
                    if(frame<105)
                        spriteBatch.DrawString(Textures.font10Bold, text, position, color,0,new Vector2(0,0),1-(frame-100)/5f, SpriteEffects.None, 0);

        }
    }
}
