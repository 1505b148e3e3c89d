/*
 * A bullet-sprite attack object with gunfire sound, damage 1 and the name "Reduce Damage"; all
 * behaviour comes from AttackObject.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TileEngine
{
    public class ReduceDamage : AttackObject
    {
        public ReduceDamage()
            : base()
        {
            DEFAULT_FILE = "Sprites/bullet";
            Damage = 1;
            Name = "Reduce Damage";
            DEFAULT_SOUND = "Sounds/gunfire";
        }
    }
}
