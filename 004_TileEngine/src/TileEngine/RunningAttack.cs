/*
 * Defines a basic attack object whose defaults are a bullet sprite, a gunfire sound and 1 damage.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class RunningAttack : AttackObject
    {
        public RunningAttack()
        {
            DEFAULT_FILE = "Sprites/bullet";
            Damage = 1;
            Name = "Running Attack";
            DEFAULT_SOUND = "Sounds/gunfire";
        }
    }
}
