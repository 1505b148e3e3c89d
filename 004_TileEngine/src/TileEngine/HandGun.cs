/*
 * Defines a GameObject named "Handgun" whose texture constructor builds its AnimatedSprite
 * directly instead of chaining to the other constructor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class HandGun : GameObject
    {
        public static string DEFAULT_FILE = "Sprites/handgun";
        public HandGun()
        {
            Name = "Handgun";
        }

        public HandGun(Texture2D texture)
        {
            this.AnimatedSprite = new AnimatedSprite(texture, 32, 32, 1);
            Name = "Handgun";
        }

    }
}
