/*
 * Defines a flame attack that strikes along a straight line from its owner's center instead of
 * flying as a projectile. The owner-aware constructor fixes the origin, facing and reach from the
 * owner, turning the owner toward its current target if it has one, and LevelUp later resets reach
 * and knock-back. Each RunAttackObjectSequence call tests the object and player lists against that
 * line and applies damage, push-back or reflected damage, records hits in HitObjects and returns 1
 * if anything was hit.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace TileEngine
{
    class LongFlameThrower : AttackObject
    {
        public static float SPEED = 3.5f;
        public static int BULLETWIDTH = 8;
        public static int BULLETHEIGHT = 12;
        public static float FLAMERADIUS = 16f;
        public static float ATTACKCIRCLERADIUS = 25f;

        private float currentDistanceTravelled = 0f;
        private Vector2 direction = new Vector2();

        public Vector2 AttackPosition = Vector2.Zero;
        private Vector2 center = new Vector2(2, 2);

        /// <summary>
        /// Added to a struck non-boss object's PushbackDistance on every hit, so repeated hits
        /// stack.
        /// </summary>
        public float knockBackDistance = 0;

        public LongFlameThrower()
        {
            DEFAULT_FILE = "Sprites/explosion";
            DEFAULT_SOUND = "Sounds/smack";
            Name = "Fire Fists";
            Description = "Line of fire.";
        }

        public LongFlameThrower(Texture2D tex)
        {
            Texture = tex;
            // Gives the sprite a single-frame sequence under the default key.
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 0, 0, 0, 0));
          
        }

        public LongFlameThrower(Texture2D tex, GameObject o, int dam) : this(tex)
        {
            owner = o;
            // Without a target the owner's existing sprite rotation is kept; with one, the owner
            // is turned to face the target.
            if (owner.AttackedTarget == null)
            {
                direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
                direction.Y = (float)(Math.Cos(o.AnimatedSprite.Rotation));
            }
            else
            {
                Vector2 targetDirection = owner.AttackedTarget.AnimatedSprite.Position + owner.AttackedTarget.AnimatedSprite.Center -
                (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                targetDirection.Normalize();
                direction = targetDirection;
                // Atan2 measures from the +X axis while rotation 0 means facing up, hence the
                // added 90 degrees: a target straight to the right gives atan2 = 0, rotation =
                // pi/2, which later becomes travel direction (1, 0).
                float rotation = MathHelper.ToRadians(90) + (float)Math.Atan2(targetDirection.Y, targetDirection.X);
                owner.AnimatedSprite.Rotation = rotation;
            }

            Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center;
            // Reach is copied from the owner's current attack object, so the owner must have a
            // CurrentAttack with an attackObject here.
            DistanceToTravel = o.CurrentAttack.attackObject.DistanceToTravel;
            Rotation = owner.AnimatedSprite.Rotation;
            Damage = dam;

            // Radius is the flame line's length; by Level at construction, 3 gives 256 and 80
            // knock-back, 2 gives 192 and 40, anything else 128 and 20.
            if (Level == 3)
            {
                Radius = 256f;
                knockBackDistance = 80;
            }
            else if (Level == 2)
            {
                Radius = 192f;
                knockBackDistance = 40;
            }
            else
            {
                Radius = 128f;
                knockBackDistance = 20;
            }
        }

        public override void LevelUp(int level)
        {
            Level = level;
            // Same tiers as the constructor but shorter lines (240, 180, 120); any level other
            // than 2 or 3 falls to the lowest tier.
            if (Level == 3)
            {
                Radius = 240f;
                knockBackDistance = 80;
            }
            else if (Level == 2)
            {
                Radius = 180f;
                knockBackDistance = 40;
            }
            else
            {
                Radius = 120f;
                knockBackDistance = 20;
            }
        }

        public override string LevelUpQuote(int level)
        {
            // Only levels 1 and 2 produce a message; any other value, including 3, returns an
            // empty string.
            if (level == 2)
                return "" + Name + " distance and knock back has increased.";
            else if (level == 1)
                return "" + Name + " distance and knock back has increased.";
            else
                return "";
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players,
            GameTime gameTime)
        {
            int value = 0;

            // Unit vector along the flame, with rotation 0 pointing up (negative Y): rotation pi
            // gives (0, 1), straight down.
            Vector2 travelDirection = Vector2.Zero;
            travelDirection.X = (float)Math.Sin(Rotation);
            travelDirection.Y = (float)(Math.Cos(Rotation) * -1);

            foreach (GameObject go in goList)
            {
                if (go.Invulnerable)
                    continue;

                if (go == owner)
                    continue;
                // Only these two allegiances are exempt from friendly fire; any other pair is
                // still hit.
                if (owner.allegiance == "zombies" && go.allegiance == "zombies")
                    continue;
                if (owner.allegiance == "humans" && go.allegiance == "humans")
                    continue;

                float distance = Vector2.Distance(Position, go.AnimatedSprite.Position + go.AnimatedSprite.Center);
                // Coarse range check with a 15-pixel margin past the line's end; the player loop
                // below has no such margin.
                if (distance > Radius + 15)
                    continue;

                // Point on the flame line at the target's own distance from the origin. Example:
                // Radius 128, target 100 px away, width 32: it is hit if within FLAMERADIUS 16 +
                // 16 = 32 px of that point.
                Vector2 debugPosition = new Vector2(Position.X + distance * travelDirection.X, Position.Y + distance * travelDirection.Y);

                float shotDistance = Vector2.Distance(debugPosition, go.AnimatedSprite.Position + go.AnimatedSprite.Center);
                if (shotDistance < FLAMERADIUS + go.AnimatedSprite.Width / 2)
                {
                    go.HitPoints -= Damage;
                    if (go.HitPoints <= 0)
                        go.Killer = owner;
                    value = 1;
                    HitObjects.Add(go);

                    if (!go.Boss)
                    {
                        go.ActionState = GameObject.State.PushBack;
                        // A fresh push-back takes the owner-to-target direction; an existing one
                        // is blended by summing and renormalizing, while the distance always
                        // accumulates.
                        if (go.PushBackDirection == Vector2.Zero)
                        {
                            Vector2 d = (go.AnimatedSprite.Position + go.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                            d.Normalize();
                            go.PushBackDirection = d;
                            go.PushbackDistance += knockBackDistance;
                        }
                        else
                        {
                            Vector2 d = (go.AnimatedSprite.Position + go.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                            d.Normalize();
                            go.PushBackDirection += d;
                            go.PushBackDirection.Normalize();
                            go.PushbackDistance += knockBackDistance;
                        }
                    }
                }
            }

            foreach (MainCharacter mc in players)
            {
                if (mc.Invisibility)
                    continue;

                if (owner.allegiance != mc.allegiance)
                {
                    float distance = Vector2.Distance(Position, mc.AnimatedSprite.Position + mc.AnimatedSprite.Center);
                    if (distance < Radius)
                    {
                        Vector2 debugPosition = new Vector2(Position.X + distance * travelDirection.X, Position.Y + distance * travelDirection.Y);

                        float shotDistance = Vector2.Distance(debugPosition, mc.AnimatedSprite.Position + mc.AnimatedSprite.Center);
                        if (shotDistance < FLAMERADIUS + mc.AnimatedSprite.Width / 2)
                        {
                            // Damage lands only when no protection is active; if the player is
                            // reflecting, the owner takes the full unscaled Damage instead and
                            // nothing goes into HitObjects.
                            if (!mc.PositiveEffect.Invulnerable && !mc.BlockedObject(Position) && !mc.ReflectingDamage && !mc.Invulnerable)
                            {
                                // Damage is scaled by the class modifier and truncated: 10 damage
                                // at modifier 0.75 gives 7.
                                mc.HitPoints -= (int)(Damage * mc.CharClass.DamageModifier);
                                value = 1;
                                HitObjects.Add(mc);
                            }
                            else if (mc.ReflectingDamage)
                            {
                                owner.HitPoints -= (int)(Damage);
                            }
                        }
                    }
                }
            }

            currentState = AttackObject.State.LongFlameLine;
            return value;
        }
    }
}
