/*
 * An attack object that only overrides inherited defaults: file and sound paths, one damage point
 * and its name.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class StrongerAttack : AttackObject
    {
        public StrongerAttack()
            : base()
        {
            DEFAULT_FILE = "Sprites/bullet";
            Damage = 1;
            Name = "Stronger Attack";
            DEFAULT_SOUND = "Sounds/gunfire";
        }
    }
}
