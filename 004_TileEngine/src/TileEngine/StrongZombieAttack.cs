/*
 * Presets an AttackObject with the bullet sprite, 1 damage and the gunfire sound, which
 * SoundFunctions.ReturnSoundEffect resolves to list index 1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class StrongZombieAttack : AttackObject
    {
        public StrongZombieAttack()
        {
            DEFAULT_FILE = "Sprites/bullet";
            Damage = 1;
            Name = "Strong Zombie";
            DEFAULT_SOUND = "Sounds/gunfire";
        }

    }
}
