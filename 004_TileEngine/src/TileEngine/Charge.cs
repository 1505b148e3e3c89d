/*
 * An attack object that turns its owner towards the attacked target and keeps it in the Charging
 * state. Each run measures how far the owner has moved since the last run. It damages and knocks
 * back each enemy it touches, once per charge. It ends when 300 units are covered or the owner is
 * holding position.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// The caster runs at its target (the player's Charging movement carries it), knocking back and
    /// hurting every enemy it runs into, until it has run its distance or a wall stops it.
    /// </summary>
    public class Charge : AttackObject
    {
        public static float MAXDISTANCETRAVELLED = 300;

        private float currentDistanceTravelled = 0;
        private Vector2 lastOwnerPosition;

        public Charge()
        {
            DEFAULT_FILE = "Sprites/blank";
            Name = "Charge";
            Description = "Runs at the enemy, knocking back what it hits.";
        }

        public Charge(Texture2D tex)
            : this()
        {
            Texture = tex;
        }

        public Charge(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            Damage = dam;

            if (o.AttackedTarget != null)
            {
                // The vector runs from the owner's centre to the target's. Atan2 gives its angle
                // from the +X axis, and 90 degrees is added, so a target straight to the right (0
                // radians) gives a rotation of 90 degrees.
                Vector2 toTarget = (o.AttackedTarget.AnimatedSprite.Position + o.AttackedTarget.AnimatedSprite.Center) - (o.AnimatedSprite.Position + o.AnimatedSprite.Center);
                o.AnimatedSprite.Rotation = MathHelper.ToRadians(90) + (float)Math.Atan2(toTarget.Y, toTarget.X);
            }

            o.ActionState = GameObject.State.Charging;
            Position = o.AnimatedSprite.Position;
            lastOwnerPosition = o.AnimatedSprite.Position;
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            int hit = 0;
            // The distance counts only the owner's real movement between runs, so runs spent
            // blocked add nothing. At 5 units per run, the charge ends after 60 runs.
            float moved = Vector2.Distance(owner.AnimatedSprite.Position, lastOwnerPosition);
            lastOwnerPosition = owner.AnimatedSprite.Position;
            currentDistanceTravelled += moved;
            Position = owner.AnimatedSprite.Position;

            foreach (GameObject g in goList)
            {
                // HitObjects only grows during the charge, so an enemy that has been struck is
                // skipped for the rest of it.
                if (g.allegiance == owner.allegiance || !g.Alive || HitObjects.Contains(g))
                    continue;
                float distance = Vector2.Distance(g.AnimatedSprite.Position + g.AnimatedSprite.Center, owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                // The contact test: the centres must be no farther apart than half the sum of the
                // two widths. Two sprites 64 units wide touch within 64 units.
                if (distance > (g.AnimatedSprite.Width + owner.AnimatedSprite.Width) / 2)
                    continue;

                g.HitPoints -= Damage;
                if (g.HitPoints <= 0)
                    g.Killer = owner;
                HitObjects.Add(g);
                hit = 1;

                // Bosses take the damage but are not pushed. Others remember their state, get a
                // direction pointing away from the owner's centre, and have 60 units added to any
                // pushback already pending.
                if (!g.Boss)
                {
                    g.PreviousActionState = g.ActionState;
                    g.ActionState = GameObject.State.PushBack;
                    Vector2 pushBack = (g.AnimatedSprite.Position + g.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                    pushBack.Normalize();
                    g.PushBackDirection = pushBack;
                    g.PushbackDistance += 60f;
                }
            }

            // the charging movement holds its position when a wall stops it
            if (currentDistanceTravelled >= MAXDISTANCETRAVELLED || owner.ActionState == GameObject.State.HoldPosition)
            {
                // Only a Charging owner is set back to Moving, so an owner in HoldPosition keeps
                // that state.
                if (owner.ActionState == GameObject.State.Charging)
                    owner.ActionState = GameObject.State.Moving;
                currentState = State.Destroyed;
            }
            else
            {
                // The state is set again on every run, so the owner stays Charging until the end
                // condition is met.
                owner.ActionState = GameObject.State.Charging;
                currentState = State.Normal;
            }

            return hit;
        }
    }
}
