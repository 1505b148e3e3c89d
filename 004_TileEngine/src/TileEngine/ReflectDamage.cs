/*
 * Marks its owner as reflecting damage for a fixed span of game time, then clears the mark. The
 * full constructor sets owner.ReflectingDamage. Each run moves the object onto the owner and adds
 * the frame's elapsed seconds to existTimer. Once that total passes TIMETOEXIST, the run clears
 * the flag and marks the object Destroyed. While the flag is set, SpinningSlash takes its Damage
 * off its own owner instead of off the player.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// While it lasts, the damage meant for the caster goes back to whoever dealt it (the attacks check ReflectingDamage).
    /// </summary>
    public class ReflectDamage : AttackObject
    {
        public float TIMETOEXIST = 5.0f;
        private float existTimer = 0;

        public ReflectDamage()
        {
            DEFAULT_FILE = "Sprites/blank";
            Name = "Reflect Damage";
            Description = "Sends the damage taken back to the attacker.";
        }

        public ReflectDamage(Texture2D tex)
            : this()
        {
            Texture = tex;
        }

        public ReflectDamage(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            owner.ReflectingDamage = true;
            Position = o.AnimatedSprite.Position;
            Damage = dam;
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            Position = owner.AnimatedSprite.Position;

            // The check comes before the increment, so the object ends on the first run after the
            // total exceeds 5 seconds: at 60 runs a second, that is about the 302nd run.
            if (existTimer > TIMETOEXIST)
            {
                owner.ReflectingDamage = false;
                currentState = State.Destroyed;
            }
            else
                currentState = State.Normal;

            existTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            return 0;
        }
    }
}
