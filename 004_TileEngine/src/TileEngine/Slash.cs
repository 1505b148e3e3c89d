/*
 * Defines a short-range melee hit placed just in front of its owner, which damages each opposing
 * living object and player inside its circle when run. The owner constructor sizes the circle to
 * the owner's sprite width and centres it that far along the owner's facing.
 * RunAttackObjectSequence applies damage, optional life leech and pushback to objects, and damage
 * or reflected damage to players. It returns 1 if anything was hit.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class Slash : AttackObject
    {
        public static float DISTANCEFROMGO = 16;
        /// <summary>
        /// Instance radius of 32, replaced by the owner's sprite width when an owner is given.
        /// </summary>
        public float ATTACKCIRCLERADIUS = 32;

        public float timeToExist = 0.1f;

        public Slash()
        {
            DEFAULT_FILE = "Sprites/circle";
            DEFAULT_SOUND = "Sounds/smack";
            Damage = 4;
            Name = "Pipe";
        }

        public Slash(Texture2D tex)
            : this()
        {
            Texture = tex;

            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 32, 32, 0, 0));
            FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 0f;
        }

        public Slash(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            float x = (float)Math.Sin((double)o.AnimatedSprite.Rotation),
                  y = -1 * (float)Math.Cos((double)o.AnimatedSprite.Rotation);
            // Example: an owner 64 wide at rotation 0 puts the slash centre 64 units above the
            // owner's centre, since the facing (0, -1) is scaled by 64.
            this.ATTACKCIRCLERADIUS = o.AnimatedSprite.Width;


            Position = new Vector2(o.AnimatedSprite.Position.X + o.AnimatedSprite.Center.X + x * ATTACKCIRCLERADIUS, o.AnimatedSprite.Position.Y + o.AnimatedSprite.Center.Y + y * ATTACKCIRCLERADIUS);

            Damage = dam;
        }

        
        

        public override string GetFileName()
        {
            return DEFAULT_FILE;
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            int amount = 0;
            // The state is set on every call; this method never sets Destroyed itself.
            currentState = State.Slash;

            

            // Hits each living object outside the owner's zombies or humans allegiance whose
            // centre lies within ATTACKCIRCLERADIUS of the slash position. The owner is excluded
            // only through sharing its own allegiance.
            foreach (GameObject g in goList)
            {
                if ((owner.allegiance == "zombies" && g.allegiance == "zombies") || (owner.allegiance == "humans" && g.allegiance == "humans"))
                {

                    continue;
                }

                if (g.Alive == false)
                {
                    continue;
                }
                Vector2 diff = (g.AnimatedSprite.Position + g.AnimatedSprite.Center) - Position;
                float length;
                length = ATTACKCIRCLERADIUS;

                if (diff.Length() > length)
                    continue;
                

                g.HitPoints -= Damage;
                amount = 1;
                HitObjects.Add(g);
                // Life leech heals the owner by the damage dealt, capped at StartHitPoints: an
                // owner at 30 of 32 with 4 damage ends at 32.
                if (owner.LifeLeeching)
                {
                    owner.HitPoints += Damage;
                    if (owner.HitPoints > owner.StartHitPoints)
                        owner.HitPoints = owner.StartHitPoints;
                }
                // Bosses take damage but are not pushed. Other targets keep their previous state
                // and enter PushBack. The push direction is the unit vector from owner to target,
                // added to any existing direction and renormalised, and each hit adds 60 to the
                // push distance.
                if (!g.Boss)
                {
                    g.PreviousActionState = g.ActionState;
                    g.ActionState = GameObject.State.PushBack;
                    if (g.PushBackDirection == Vector2.Zero)
                    {
                        Vector2 pushbackSpeed = ((g.AnimatedSprite.Position + g.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center));
                        pushbackSpeed.Normalize();
                        g.PushBackDirection = pushbackSpeed;
                        g.PushbackDistance += 60f;
                    }
                    else
                    {
                        Vector2 pushbackSpeed = (g.AnimatedSprite.Position + g.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                        pushbackSpeed.Normalize();
                        g.PushBackDirection += pushbackSpeed;
                        g.PushBackDirection.Normalize();
                        g.PushbackDistance += 60f;
                    }
                    if (g.ActionState == GameObject.State.Held)
                        g.ActionState = GameObject.State.Moving;
                }

                continue;
            }
            float distance;
            // Player reach is half the player's width plus the radius, so 32 / 2 + 64 = 80, which
            // is wider than the object test above.
            foreach (MainCharacter m in players)
            {
                if (owner.allegiance != m.allegiance)
                {
                    if (m.Invisibility)
                        continue;
                    distance = Vector2.Distance(m.AnimatedSprite.Position + m.AnimatedSprite.Center, Position);
                    float length;
                    length = m.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS;
                    if (distance < length)
                    {
                        // A player who blocks from the owner's direction, is reflecting, or is
                        // invulnerable takes no damage here.
                        if (!m.PositiveEffect.Invulnerable && !m.BlockedObject(owner.AnimatedSprite.Position + owner.AnimatedSprite.Center) && 
                            !m.ReflectingDamage && !m.Invulnerable)
                        {
                            
                            // Damage is scaled by the character class modifier and truncated: 4 ×
                            // 0.8 = 3.2 becomes 3.
                            m.HitPoints -= (int)(Damage * m.CharClass.DamageModifier);
                            amount = 1;
                            HitObjects.Add(m);
                            m.PushBack = true;
                            m.PushBackTime = 0.5f;
                            Vector2 m1 = (m.AnimatedSprite.Position + m.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                            m1.Normalize();
                            m.PushBackDirection = m1;
                            
                        }
                        else if (m.ReflectingDamage)
                        {
                            // A reflecting player sends the full unscaled Damage back to the owner
                            // instead of taking it.
                            owner.HitPoints -= ((int)((float)Damage));
                        }
                    }
                }
            }

            return amount;
        }
    }
}
