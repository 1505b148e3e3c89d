/*
 * Draws the player's HUD as three 100 by 20 bar frames at y 30, 60 and 90, for health, mana and
 * XP. Each frame gets a translucent fill scaled to current over maximum, a "current/max" number
 * and a label to its left. The player's values are read again on every draw call, so the bars
 * follow changes with no extra bookkeeping. A hover label appears beside the cursor when it is
 * over the health or mana bar. draw must be called between the SpriteBatch's Begin and End.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace TileEngine
{
    class Status
    {
        public Player player;

        public Status(Player player)
        {
            this.player = player;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            int mouseX = Mouse.GetState().X;
            int mouseY = Mouse.GetState().Y;
            spriteBatch.Draw(Textures.bar, new Rectangle(70,30, 100, 20), Color.White);
            spriteBatch.Draw(Textures.bar, new Rectangle(70,60, 100, 20), Color.White);
            spriteBatch.Draw(Textures.bar, new Rectangle(70,90, 100, 20), Color.White);
            // The fill sits 1 pixel inside the frame and is at most 98 pixels wide. For example,
            // health 50 of 100 gives 98 * 50 / 100 = 49 pixels. The multiplication happens before
            // the division. Alpha 150 makes the fill partly see-through.
            spriteBatch.Draw(Textures.healthBar, new Rectangle(71, 31, (int)(98 * player.health / player.getHealthMax()), 18), new Color(255, 255, 255, 150));
            spriteBatch.Draw(Textures.manaBar, new Rectangle(71, 61, (int)(98 * player.mana / player.getManaMax()), 18), new Color(255, 255, 255, 150));
            spriteBatch.Draw(Textures.xpBar, new Rectangle(71, 91, (int)(98 * player.xp / player.nextXP), 18), new Color(255, 255, 255, 150));
            // The cast truncates, so a health of 37.8 is shown as 37.
            spriteBatch.DrawString(Textures.font10, ((int)player.health).ToString() + "/" + player.getHealthMax(), new Vector2(73, 30), Color.Black);
            spriteBatch.DrawString(Textures.font10, ((int)player.mana).ToString() + "/" + player.getManaMax(), new Vector2(73, 60), Color.Black);
            spriteBatch.DrawString(Textures.font10, ((int)player.xp).ToString() + "/" + ((int)player.nextXP), new Vector2(73, 90), Color.Black);
            spriteBatch.DrawString(Textures.font10, "Health:", new Vector2(10, 30), Color.White);
            spriteBatch.DrawString(Textures.font10, "Mana:", new Vector2(26, 60), Color.White);
            spriteBatch.DrawString(Textures.font10, "XP:", new Vector2(42, 90), Color.White);
            // The strict bounds 70..170 and 30..50 or 60..80 match the health and mana frames
            // without their edge pixels. The XP bar has no hover label.
            if (mouseX < 170 && mouseX > 70)
            {
                if (mouseY < 50 && mouseY > 30)
                {
                    // The label is drawn 10 pixels right of and below the cursor.
                    spriteBatch.DrawString(Textures.font10Bold, "HP Regen:", new Vector2(mouseX + 10, mouseY + 10), Color.White);
                }
                if (mouseY < 80 && mouseY > 60)
                    spriteBatch.DrawString(Textures.font10Bold, "Mana Regen:", new Vector2(mouseX + 10, mouseY + 10), Color.White);

            }
            
        }
    }
}
