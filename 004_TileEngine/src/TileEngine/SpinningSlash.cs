/*
 * Damages every enemy GameObject and every opposing player whose sprite circle overlaps a circle
 * around the owner's center, and knocks non-boss enemies away. Each run recenters on the owner,
 * tests goList and then players, and records each hit in HitObjects. It returns 1 if anything was
 * hit, else 0. A player who is reflecting damage sends the slash's Damage back to the owner
 * instead.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// A slash that spins all the way around its owner, hitting every enemy within reach.
    /// </summary>
    public class SpinningSlash : AttackObject
    {
        public float ATTACKCIRCLERADIUS = 64;

        public SpinningSlash()
        {
            DEFAULT_FILE = "Sprites/soundwave";
            DEFAULT_SOUND = "Sounds/smack";
            Damage = 4;
            Name = "Spinning Slash";
            Description = "Slashes all around.";
        }

        public SpinningSlash(Texture2D tex)
            : this()
        {
            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 32, 32, 0, 0));
        }

        public SpinningSlash(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            // Reach grows with the owner and replaces the default of 64: an owner 64 pixels wide
            // gives a radius of 64.
            ATTACKCIRCLERADIUS = o.AnimatedSprite.Width;
            Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center;
            Damage = dam;
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            int amount = 0;
            currentState = State.Slash;
            Position = owner.AnimatedSprite.Position + owner.AnimatedSprite.Center;

            foreach (GameObject g in goList)
            {
                if (g.allegiance == owner.allegiance || !g.Alive)
                    continue;
                Vector2 diff = (g.AnimatedSprite.Position + g.AnimatedSprite.Center) - Position;
                // The circles overlap when the gap between centers is at most the radius plus half
                // the target's width. With radius 64 and a target 32 wide the reach is 80, so a
                // gap of 75 hits and a gap of 85 misses.
                if (diff.Length() > ATTACKCIRCLERADIUS + g.AnimatedSprite.Width / 2)
                    continue;

                g.HitPoints -= Damage;
                // Killer is set only by a hit that leaves HitPoints at zero or below.
                if (g.HitPoints <= 0)
                    g.Killer = owner;
                amount = 1;
                HitObjects.Add(g);

                // Non-boss targets are knocked straight away from the slash's center.
                // PreviousActionState keeps the state they were in, and the 60 is added to any
                // pushback distance already pending.
                if (!g.Boss)
                {
                    g.PreviousActionState = g.ActionState;
                    g.ActionState = GameObject.State.PushBack;
                    diff.Normalize();
                    g.PushBackDirection = diff;
                    g.PushbackDistance += 60f;
                }
            }

            foreach (MainCharacter m in players)
            {
                if (owner.allegiance == m.allegiance || m.Invisibility)
                    continue;
                if (Vector2.Distance(m.AnimatedSprite.Position + m.AnimatedSprite.Center, Position) > m.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS)
                    continue;

                if (!m.PositiveEffect.Invulnerable && !m.ReflectingDamage && !m.Invulnerable)
                {
                    // The player's class scales the damage and the cast truncates it: Damage 4
                    // with a modifier of 0.75 gives 3, and with 1.3 gives 5.
                    m.HitPoints -= (int)(Damage * m.CharClass.DamageModifier);
                    amount = 1;
                    HitObjects.Add(m);
                }
                else if (m.ReflectingDamage)
                {
                    // A reflecting player takes nothing, and the owner loses the unscaled Damage;
                    // this does not count as a hit. A player who is invulnerable but not
                    // reflecting is simply passed over.
                    owner.HitPoints -= Damage;
                }
            }

            return amount;
        }
    }
}
