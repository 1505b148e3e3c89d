/*
 * Models a short shockwave attack that spreads out from the owner's centre in three growing
 * pulses. The constructors set damage, texture and owner, and choose the starting pulse radius
 * from Level. LevelUp later resets the same two radii. RunAttackObjectSequence runs once per
 * update. Its first call only enters the Shockwaves state. Each later call fires a pulse once the
 * running timer passes the next threshold, damaging and pushing back opposing objects and players
 * in range, and the third pulse sets the Destroyed state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace TileEngine
{
    public class Stomp : AttackObject
    {
        public Vector2 AttackPosition = Vector2.Zero;
        /// <summary>
        /// Radius of the current pulse. It starts at 80 (120 at level 2) and grows by 40 after each
        /// pulse, so a level 1 stomp reaches 80, 120 and 160.
        /// </summary>
        public float ATTACKCIRCLERADIUS = 80;
        private float currentDistanceTravelled;
        private Vector2 direction;
        public float attackTimer = 0;
        public bool firstRun = true;
        public int count = 0;
        /// <summary>
        /// Timer threshold for the next pulse. It starts at 0.1 s and rises by 0.1 s after each
        /// pulse, so pulses fire once the timer passes 0.1, 0.2 and 0.3 s.
        /// </summary>
        public float nextExplosion = 0.1f;
        public static float SPEED = 2f;
        public static float TIMETOEXPLOSION = 0.3f;
        public override string GetFileName() { return DEFAULT_FILE; }

        public Stomp()
        {
            DEFAULT_FILE = "Sprites/blank";
            Damage = 10;
            Name = "Stomp";
            Description = "Knocks back and deals damage.";
        }
        public Stomp(Texture2D tex)
            : this()
        {
            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 0, 0, 0, 0));
            FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10;
        }
        public Stomp(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;

            Position = Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center;
            // Unit facing vector where rotation 0 points up: rotation 0 gives (0, -1) and rotation
            // pi/2 gives (1, 0).
            direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
            direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation) * -1;
            Damage = dam;
            // Reads whatever Level holds at construction. Level 2 gets a starting pulse of 120 and
            // Radius 160; any other level gets 80 and 120.
            if (Level == 2)
            {
                ATTACKCIRCLERADIUS = 120;
                Radius = 160;
            }
            else
            {
                Radius = 120;
                ATTACKCIRCLERADIUS = 80;
            }
        }

        public override void LevelUp(int level)
        {
            Level = level;
            if (Level == 2)
            {
                ATTACKCIRCLERADIUS = 120;
                Radius = 160;
            }
            else
            {
                Radius = 120;
                ATTACKCIRCLERADIUS = 80;
            }
        }
        public override string LevelUpQuote(int level)
        {
            if (level == 1)
                return Name + " area of stomp has increased";
            else
                return "";
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer,
                                                                                 List<MainCharacter> players, GameTime gameTime)
        {

            attackTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            var returnValue = 0;

            // The first call deals no damage and returns 0. It only switches to the Shockwaves
            // state.
            if (firstRun)
            {
                firstRun = false;
                currentState = State.Shockwaves;
                return returnValue;
            }
            else
            {
                // At most one pulse fires per call, even if the timer has already passed several
                // thresholds.
                if (attackTimer > nextExplosion)
                {
                    foreach (GameObject go in goList)
                    {
                        //CIRCLE CHECK
                        if (go == owner)
                            continue;
                        if (owner.allegiance == "zombies" && go.allegiance == "zombies" ||
                             owner.allegiance == "humans" && go.allegiance == "humans") continue;
                        // Targets struck by an earlier pulse are skipped, so the growing rings
                        // never damage the same object twice.
                        if (HitObjects.Contains(go)) continue;
                        if (go.Invulnerable) continue;
                        var distance1 = CollisionFunctions.CalculateDistanceBtwRotating(go.AnimatedSprite, this);
                        if (distance1 > ATTACKCIRCLERADIUS)
                            continue;
                        go.HitPoints -= Damage;
                        if (go.HitPoints <= 0)
                            go.Killer = owner;
                        returnValue = 1;
                        HitObjects.Add(go);
                        // Bosses take the damage but are not pushed back.
                        if (!go.Boss)
                        {
                            go.PreviousActionState = go.ActionState;
                            go.ActionState = GameObject.State.PushBack;

                            Vector2 diff;
                            // With no pending push, the direction becomes the unit vector from the
                            // owner's centre to the target's. Otherwise it is added to the
                            // existing direction and renormalised, so an existing (1, 0) plus a
                            // new (0, 1) becomes about (0.71, 0.71). Each hit adds 60 to the push
                            // distance.
                            if (go.PushBackDirection == Vector2.Zero)
                            {
                                diff = go.AnimatedSprite.Position + go.AnimatedSprite.Center - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                                diff.Normalize();
                                go.PushBackDirection = diff;
                                go.PushbackDistance += 60;
                            }
                            else
                            {
                                diff = go.AnimatedSprite.Position + go.AnimatedSprite.Center - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                                diff.Normalize();
                                go.PushBackDirection += diff;
                                go.PushBackDirection.Normalize();
                                go.PushbackDistance += 60;
                            }
                        }
                    }
                    foreach (var player in players)
                    {
                        if (owner.allegiance != player.allegiance)
                        {
                            var distance1 = CollisionFunctions.CalculateDistanceBtwRotating(player.AnimatedSprite, this);
                            if (player.Invulnerable) continue;
                            if (player.Invisibility) continue;
                            if (HitObjects.Contains(player)) continue;

                            if (distance1 < ATTACKCIRCLERADIUS)
                            {
                                // A player under PositiveEffect.Invulnerable is neither damaged
                                // nor added to HitObjects, so a later pulse can still reach them.
                                if (!player.PositiveEffect.Invulnerable)
                                {
                                    player.HitPoints -= Damage;
                                    returnValue = 1;
                                    HitObjects.Add(player);
                                    // Player push-back lasts 0.5 s, and its direction replaces any
                                    // earlier one rather than blending with it.
                                    player.PushBack = true;
                                    player.PushBackTime = 0.5f;

                                    Vector2 diff;

                                    diff = player.AnimatedSprite.Position + player.AnimatedSprite.Center - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                                    diff.Normalize();
                                    player.PushBackDirection = diff;
                                }
                            }

                        }
                    }
                    // The third pulse returns here, before the reset to Normal below, so the stomp
                    // stays Destroyed.
                    if (count > 1)
                    {
                        currentState = State.Destroyed;
                        return returnValue;
                    }
                    else
                    {
                        count++;
                        nextExplosion += 0.1f;

                        ATTACKCIRCLERADIUS += 40;
                    }
                }

                // Reached on every later call that does not end the attack, including calls where
                // no pulse fired.
                currentState = State.Normal;
            }

            // 1 when this call damaged anything, otherwise 0.
            return returnValue;
        }
    }

}
