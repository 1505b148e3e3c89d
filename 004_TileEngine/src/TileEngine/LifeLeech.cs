/*
 * On its first run, this attack object takes Damage from each living, vulnerable enemy within 80
 * units of its owner's centre and adds it to the owner. It then keeps the owner flagged
 * LifeLeeching for five seconds. After that it clears the flag and reports itself destroyed.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// Drains the life of the enemies around the caster and gives it to the caster,
    /// then, while it lasts, the caster's slashes heal it by the damage they deal.
    /// </summary>
    public class LifeLeech : AttackObject
    {
        public static float ATTACKCIRCLERADIUS = 80f;
        public float TIMETOEXIST = 5.0f;
        private float existTimer = 0;
        private bool drained = false;

        public LifeLeech()
        {
            DEFAULT_FILE = "Sprites/blank";
            Name = "Life Leech";
            Description = "Drains life from nearby enemies.";
        }

        public LifeLeech(Texture2D tex)
            : this()
        {
            Texture = tex;
        }

        public LifeLeech(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            owner.LifeLeeching = true;
            Position = o.AnimatedSprite.Position;
            Damage = dam;
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            int hit = 0;
            Position = owner.AnimatedSprite.Position;

            // The drain happens only once. Later runs only follow the owner and count down the
            // time.
            if (!drained)
            {
                drained = true;
                foreach (GameObject g in goList)
                {
                    if (g.allegiance == owner.allegiance || !g.Alive || g.Invulnerable)
                        continue;
                    if (Vector2.Distance(g.AnimatedSprite.Position + g.AnimatedSprite.Center, owner.AnimatedSprite.Position + owner.AnimatedSprite.Center) > ATTACKCIRCLERADIUS)
                        continue;

                    g.HitPoints -= Damage;
                    if (g.HitPoints <= 0)
                        g.Killer = owner;
                    HitObjects.Add(g);
                    hit = 1;

                    // The cap applies after each enemy. With Damage 10, an owner at 95 of 100 and
                    // two enemies in reach, the hit points go to 105 and are capped to 100, then
                    // go to 110 and are capped to 100 again.
                    owner.HitPoints += Damage;
                    if (owner.HitPoints > owner.StartHitPoints)
                        owner.HitPoints = owner.StartHitPoints;
                }
            }

            if (existTimer > TIMETOEXIST)
            {
                owner.LifeLeeching = false;
                currentState = State.Destroyed;
            }
            else
                currentState = State.Normal;

            existTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Returns 1 only from the run that drained at least one enemy.
            return hit;
        }
    }
}
