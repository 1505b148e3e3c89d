/*
 * Strikes every living, vulnerable enemy of another allegiance whose center is within
 * ATTACKCIRCLERADIUS of the caster's cursor. It then hands the run to the inherited TeleportFire
 * sequence. The strike happens only when the owner is a MainCharacter; for any other owner only
 * the base sequence runs. The returned value reports this class's own strikes, and the base call's
 * result is discarded.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// The caster leaves as lightning: it strikes the enemies around the cursor, then the
    /// caster is carried there (the game moves its owner to the cursor on Teleport).
    /// </summary>
    public class TeleportLightning : TeleportFire
    {
        public static float ATTACKCIRCLERADIUS = 64;

        public TeleportLightning()
        {
            Name = "Lightning Teleport";
            Description = "Strikes the enemies at the cursor and teleports there.";
        }

        public TeleportLightning(Texture2D tex, GameObject o, int dam)
            : base(tex, o, dam)
        {
            Name = "Lightning Teleport";
            Description = "Strikes the enemies at the cursor and teleports there.";
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            int hit = 0;
            MainCharacter caster = owner as MainCharacter;
            if (caster != null)
            {
                // The strike point is the cursor offset by 8 pixels on each axis. With the cursor
                // at (100, 200) it is (108, 208), so an enemy centered at (150, 208), 42 pixels
                // away, is hit, and one at (180, 208), 72 away, is not.
                Position = caster.CursorVector + new Vector2(8, 8);
                foreach (GameObject g in goList)
                {
                    if (g.allegiance == owner.allegiance || !g.Alive || g.Invulnerable)
                        continue;
                    if (Vector2.Distance(g.AnimatedSprite.Position + g.AnimatedSprite.Center, Position) > ATTACKCIRCLERADIUS)
                        continue;

                    g.HitPoints -= Damage;
                    if (g.HitPoints <= 0)
                        g.Killer = owner;
                    HitObjects.Add(g);
                    hit = 1;
                }
            }
            base.RunAttackObjectSequence(goList, neutList, collisionLayer, players, gameTime);
            return hit;
        }
    }
}
