/*
 * Makes every living enemy within a fixed radius of the caster's center turn on the caster, for
 * about three seconds. Each run sets AttackedTarget and SpottedTarget on the enemies in range.
 * Only the first run also steps their AI at once, and called stays true after it. The timer then
 * decides whether the object is Destroyed, and the return value is always 0.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// A war cry: while it lasts, the enemies around the caster turn on the caster.
    /// </summary>
    public class Taunt : AttackObject
    {
        /// <summary>
        /// Because this field is static, changing it changes the reach of every Taunt. Unlike
        /// SpinningSlash, the range test compares centers only and leaves out the target's width.
        /// </summary>
        public static float ATTACKCIRCLERADIUS = 300f;
        public float TIMETOEXIST = 3.0f;
        private float existTimer = 0;
        private bool called = false;

        public Taunt()
        {
            DEFAULT_FILE = "Sprites/blank";
            Name = "Taunt";
            Description = "Draws the enemies around to the caster.";
        }

        public Taunt(Texture2D tex)
            : this()
        {
            Texture = tex;
        }

        public Taunt(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            Position = o.AnimatedSprite.Position;
            Damage = dam;
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            Position = owner.AnimatedSprite.Position;

            foreach (GameObject g in goList)
            {
                if (g.allegiance == owner.allegiance || !g.Alive)
                    continue;
                if (Vector2.Distance(g.AnimatedSprite.Position + g.AnimatedSprite.Center, owner.AnimatedSprite.Position + owner.AnimatedSprite.Center) > ATTACKCIRCLERADIUS)
                    continue;

                g.AttackedTarget = owner;
                g.flock.SpottedTarget = true;
                // the first call turns them toward the caster
                if (!called)
                    g.RunAI(gameTime, goList, players, collisionLayer);
            }
            // Set only after the loop, so every enemy in range on the first run gets its RunAI
            // call, not just the first enemy found.
            called = true;

            // The check precedes the increment, so the taunt lasts until the first run after the
            // total exceeds 3 seconds.
            if (existTimer > TIMETOEXIST)
                currentState = State.Destroyed;
            else
                currentState = State.Normal;

            existTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            return 0;
        }
    }
}
