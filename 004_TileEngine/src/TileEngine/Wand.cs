using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// A bolt of magic shot from a wand: it flies straight and hurts the first enemy it meets.
    /// </summary>
    public class Wand : Bullet
    {
        /// <summary>
        /// This sets the same sprite, name and description as the other constructor, but gives no
        /// texture, owner or damage.
        /// </summary>
        public Wand()
        {
            DEFAULT_FILE = "Sprites/bluemagic";
            Name = "Wand";
            Description = "Shoots a bolt of magic.";
        }

        public Wand(Texture2D tex, GameObject o, int dam)
            : base(tex, o, dam)
        {
            DEFAULT_FILE = "Sprites/bluemagic";
            Name = "Wand";
            Description = "Shoots a bolt of magic.";
        }
    }
}
