/*
 * Defines a delayed area attack that waits about half a second, then damages each opposing object
 * and player within 125 units of its position and destroys itself. RunAttackObjectSequence is
 * called repeatedly. The first call only sets the Shockwaves state, and later calls report Normal
 * until the accumulated time passes TIMETOEXPLOSION. The call that passes it applies damage and
 * pushback, then sets Destroyed. It returns 1 when anything was hit and 0 otherwise.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class ShockWaves : AttackObject
    {
        public Vector2 AttackPosition = Vector2.Zero;

        public static float SPEED = 2.0f;
        public static float TIMETOEXPLOSION = 0.5f;
        public static float MAXDISTANCETRAVELLED = 700.0f;
        public static int BULLETWIDTH = 8;
        public static int BULLETHEIGHT = 12;

        public static int DAMAGE = 10;
        public static float ATTACKCIRCLERADIUS = 125f;

        float currentDistanceTravelled;
        Vector2 direction;



        /// <summary>
        /// Seconds accumulated across all calls, including the first one that only sets the
        /// Shockwaves state.
        /// </summary>
        public float attackTimer = 0f;

        public bool firstRun = true;

        
        public ShockWaves()
        {
            DEFAULT_FILE = "Sprites/bullet";
            Damage = 10;
            Name = "Fire Circle";
        }

        public ShockWaves(Texture2D tex)
            : this()
        {
            Texture = tex;

            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 0, 0, 0, 0));
            FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10;
        }

        public ShockWaves(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            // The wave is centred on the owner's sprite centre at creation and does not move
            // afterwards in this class.
            Position = Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center;

            // Facing vector from rotation: rotation 0 gives (0, -1), straight up on screen, and
            // rotation π/2 gives (1, 0).
            direction.X = (float)Math.Sin((double)o.AnimatedSprite.Rotation);
            
            direction.Y = -1 * (float)Math.Cos((double)o.AnimatedSprite.Rotation);

            Damage = dam;
            
        }

        
        
        public override string GetFileName()
        {
            return DEFAULT_FILE;
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            int amount = 0;
            attackTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            float distance;
            if (firstRun)
            {
                firstRun = false;
                currentState = State.Shockwaves;
                return amount;
            }
            else if (attackTimer > TIMETOEXPLOSION)
            {
                // Allies are skipped only for the "zombies" and "humans" allegiances, so any other
                // allegiance value is hit regardless. Hits subtract the static DAMAGE, not the
                // per-instance Damage set by the constructor.
                foreach (GameObject g in goList)
                {
                    if (g == owner)
                        continue;
                    if ((owner.allegiance == "zombies" && g.allegiance == "zombies") || (owner.allegiance == "humans" && g.allegiance == "humans"))
                    {

                        continue;
                    }
                    distance = CollisionFunctions.CalculateDistanceBtwRotating(g.AnimatedSprite, this);

                    if (distance > ATTACKCIRCLERADIUS)
                        continue;

                    g.HitPoints -= DAMAGE;
                    amount = 1;
                    HitObjects.Add(g);
                }
                // Players are handled apart from goList. Invisible or invulnerable players are
                // spared. A hit player is pushed for 0.5 s along the unit vector from the owner's
                // centre to theirs.
                foreach (MainCharacter m in players)
                {
                    if (m.Invisibility)
                        continue;
                    if (owner.allegiance != m.allegiance)
                    {
                        distance = CollisionFunctions.CalculateDistanceBtwRotating(m.AnimatedSprite, this);
                        if (distance < ATTACKCIRCLERADIUS)
                        {
                            if (!m.PositiveEffect.Invulnerable && !m.Invisibility && !m.Invulnerable)
                            {
                                m.HitPoints -= DAMAGE;

                                amount = 1;
                                HitObjects.Add(m);
                                m.PushBack = true;
                                m.PushBackTime = 0.5f;
                                Vector2 m1 = (m.AnimatedSprite.Position + m.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                                m1.Normalize();
                                m.PushBackDirection = m1;
                            }
                        }
                    }
                }
                currentState = State.Destroyed;
                return amount;
            }
            else
            {
                currentState = State.Normal;
                return amount;
            }
        }
    }
}
