/*
 * Flies an arrow in a straight line from its owner's center and explodes it once, on the update
 * after it touches a target, reaches a blocked cell or outruns its range. RunAttackObjectSequence
 * has two phases keyed on currentState. Flight sets State.Explosion and returns 0, and the next
 * call runs Explode, which damages the enemies and opposing players in the blast and then sets
 * State.Destroyed. Damage is therefore dealt one update after contact, at the spot the arrow
 * reached.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// An arrow that explodes where it strikes (an enemy, a wall or the end of its flight),
    /// damaging everything around that spot.
    /// </summary>
    public class ExplodingBullet : AttackObject
    {
        public static float SPEED = 5;
        public static float MAXDISTANCETRAVELLED = 500;
        public static float ATTACKCIRCLERADIUS = 48;

        private float currentDistanceTravelled;
        private Vector2 direction;

        public ExplodingBullet()
        {
            DEFAULT_FILE = "Sprites/arrowgrenade";
            Name = "Exploding Arrow";
            Description = "Arrow that explodes where it strikes.";
            DEFAULT_SOUND = "Sounds/gunfire";

            Speed = SPEED;
        }

        public ExplodingBullet(Texture2D tex)
            : this()
        {
            Texture = tex;

            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 16, 32, 0, 0));

            Center = new Vector2(8, 16);
        }

        public ExplodingBullet(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;

            // Rotation 0 aims up the screen (negative Y). A quarter turn (π/2) aims right, because
            // sin gives 1 and -cos gives 0.
            direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
            direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation) * -1;
            direction.Normalize();

            Rotation = o.AnimatedSprite.Rotation;
            // Places the arrow so its own center (8, 16) sits on the owner's center.
            Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center - Center;

            Damage = dam;
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList,
            CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            if (currentState == State.Explosion)
                return Explode(goList, players);

            // At SPEED 5 and a 500 pixel range, an unstopped arrow explodes after 101 flight
            // updates (505 pixels). Speed is copied from SPEED at construction.
            Position += direction * Speed;
            currentDistanceTravelled += Speed;

            if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Position + Center)) == -1 ||
                currentDistanceTravelled > MAXDISTANCETRAVELLED)
                currentState = State.Explosion;

            foreach (GameObject g in goList)
            {
                // Unlike Explode, this test does not skip invulnerable enemies, so they still stop
                // the arrow even though the blast passes over them.
                if (g.allegiance == owner.allegiance || !g.Alive)
                    continue;
                if (Vector2.Distance(g.AnimatedSprite.Position + g.AnimatedSprite.Center, Position + Center) < g.AnimatedSprite.Width / 2)
                    currentState = State.Explosion;
            }

            foreach (MainCharacter m in players)
            {
                if (m.allegiance == owner.allegiance || m.Invisibility)
                    continue;
                if (Vector2.Distance(m.AnimatedSprite.Position + m.AnimatedSprite.Center, Position + Center) < m.AnimatedSprite.Width / 2)
                    currentState = State.Explosion;
            }

            return 0;
        }

        private int Explode(List<GameObject> goList, List<MainCharacter> players)
        {
            int hit = 0;

            foreach (GameObject g in goList)
            {
                if (g.allegiance == owner.allegiance || !g.Alive || g.Invulnerable)
                    continue;
                // The blast reaches anything whose center is within half its width plus
                // ATTACKCIRCLERADIUS, so a 32 pixel wide enemy is hit up to 64 pixels from the
                // arrow's center.
                if (Vector2.Distance(g.AnimatedSprite.Position + g.AnimatedSprite.Center, Position + Center) > g.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS)
                    continue;

                g.HitPoints -= Damage;
                if (g.HitPoints <= 0)
                    g.Killer = owner;
                HitObjects.Add(g);
                hit = 1;
            }

            foreach (MainCharacter m in players)
            {
                if (m.allegiance == owner.allegiance || m.Invisibility)
                    continue;
                if (Vector2.Distance(m.AnimatedSprite.Position + m.AnimatedSprite.Center, Position + Center) > m.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS)
                    continue;

                // A player who reflects damage takes none, and the owner loses the full, unscaled
                // Damage instead. A player exempted by any of the other checks takes nothing.
                if (!m.PositiveEffect.Invulnerable && !m.BlockedObject(Position) && !m.ReflectingDamage && !m.Invulnerable)
                {
                    // The cast truncates, so Damage 5 with a modifier of 0.5 costs 2 hit points.
                    m.HitPoints -= (int)(Damage * m.CharClass.DamageModifier);
                    HitObjects.Add(m);
                    hit = 1;
                }
                else if (m.ReflectingDamage)
                {
                    owner.HitPoints -= Damage;
                }
            }

            currentState = State.Destroyed;
            return hit;
        }
    }
}
