/*
 * A projectile that flies in a straight line along its owner's facing. On each update it is
 * checked against enemies, then players, then neutral objects. The owner constructor turns the
 * owner's rotation into a unit direction and places the bullet at the owner's sprite center.
 * RunAttackObjectSequence applies damage to the first target whose area contains the bullet, then
 * marks the bullet destroyed and returns straight away. If nothing is hit, the bullet advances by
 * Speed and adds that step to its travelled distance.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class Bullet : AttackObject
    {
        /// <summary>
        /// Speed is copied from this in the parameterless constructor, so a change here only
        /// affects bullets constructed afterwards.
        /// </summary>
        public static float SPEED = 5;
        /// <summary>
        /// currentDistanceTravelled grows by Speed on each update that ends in movement. At 5 per
        /// step the bullet passes 700 after 141 moves, and the next update marks it destroyed.
        /// </summary>
        public static float MAXDISTANCETRAVELLED = 700;
        public static int BULLETWIDTH = 4;
        public static int BULLETHEIGHT = 8;

        /// <summary>
        /// Running total of Speed added on each movement step, compared against
        /// MAXDISTANCETRAVELLED.
        /// </summary>
        private float currentDistanceTravelled;

        /// <summary>
        /// Set once in the owner constructor from the owner's sprite rotation and not changed
        /// afterwards.
        /// </summary>
        private Vector2 direction;
        public Vector2 AttackPosition = Vector2.Zero;

        /// <summary>
        /// Only sets identity and asset paths and copies the class-wide speed; it does not set
        /// texture, owner or direction.
        /// </summary>
        public Bullet()
        {
            DEFAULT_FILE = "Sprites/arrow";
            Name = "Arrow";
            DEFAULT_SOUND = "Sounds/gunfire";

            Speed = SPEED;
        }

        public Bullet(Texture2D tex)
            : this()
        {
             Texture = tex;

            // A single 16×32 frame at the sheet origin. The Center of (8,16) is the middle of that
            // frame, and Position + Center is the point used in every box test below.
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 16, 32, 0, 0));

            Center = new Vector2(8, 16);

            FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10;
        }

        public Bullet(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;

            // In XNA screen space Y grows downward. Rotation 0 gives (0,-1), which points up, and
            // rotation π/2 gives (1,0), which points right.
            direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
            direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation) * -1;

            direction.Normalize();

            Rotation = o.AnimatedSprite.Rotation;
            // The bullet starts at the owner's sprite center, not its top-left corner.
            Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center;

            Damage = dam;
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList,
            CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            // The return value is 1 when an enemy or player was damaged, and 0 otherwise,
            // including neutral hits and reflected shots. A cell index of -1 counts as off the
            // map. These checks only set the state, so the hit tests and movement below still run
            // on this update.
            int toReturn = 0;
            // Checking if this object has traveled too far and should be destoyed
            if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Position)) == -1)
                currentState = State.Destroyed;
            else if (currentDistanceTravelled > MAXDISTANCETRAVELLED)
                currentState = State.Destroyed;

            // Check if this attack should hit anyone in the 
            foreach (GameObject go in goList)
            {
                GameObject g = (GameObject)go;

                // Only objects on a different side are considered. Dead or invulnerable ones are
                // skipped.
                if (g.allegiance != owner.allegiance)
                {
                    if (!g.Alive)
                    {
                        continue;
                    }
                    if (g.Invulnerable)
                    {
                        continue;
                    }
                    // Point-in-rectangle test of the bullet's center against the target sprite's
                    // top-left box. The inequalities are strict, so a point exactly on an edge
                    // misses.
                    if (Position.X + Center.X > g.AnimatedSprite.Position.X &&
                        Position.X + Center.X < g.AnimatedSprite.Position.X + g.AnimatedSprite.Width &&
                        Position.Y + Center.Y > g.AnimatedSprite.Position.Y &&
                        Position.Y + Center.Y < g.AnimatedSprite.Position.Y + g.AnimatedSprite.Height)
                    {
                        // The first hit ends the bullet. The early return means it damages at most
                        // one object and does not move on this update.
                        currentState = State.Destroyed;
                        toReturn = 1;
                        HitObjects.Add(g);
                        g.HitPoints -= Damage;
                        // The owner is credited as killer once hit points reach zero or below.
                        if(g.HitPoints <= 0)
                            g.Killer = this.owner;

                        // Causes the target to be pushed back when hit by the attack
                        if (!g.Boss)
                        {
                            // Bosses take damage but are never pushed back.
                            g.ActionState = GameObject.State.PushBack;
                            // A target not already being pushed gets the direction from the
                            // owner's center to its own center, and its push distance grows by 50.
                            if (g.PushBackDirection == Vector2.Zero)
                            {
                                Vector2 v = (g.AnimatedSprite.Position + g.AnimatedSprite.Center) -
                                    (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                                v.Normalize();
                                g.PushBackDirection = v;
                                g.PushbackDistance += 50;
                            }
                            else
                            {
                                // A target already being pushed has the new direction added to its
                                // current one and is given a flat distance of 50. For example, an
                                // existing (1,0) plus a new (0,1) gives (1,1) before normalizing.
                                Vector2 v = (g.AnimatedSprite.Position + g.AnimatedSprite.Center) -
                                    (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                                v.Normalize();
                                g.PushBackDirection += v;
                                g.PushBackDirection.Normalize();
                                g.PushbackDistance = 50f;
                            }
                        }
                        return toReturn;
                    }
                }
            }

            // Check if the attack hits the player
            foreach (MainCharacter g in players)
            {
                if (owner.allegiance != g.allegiance)
                {
                    // Invisible players cannot be hit and do not stop the bullet.
                    if(g.Invisibility)
                    {
                        continue;
                    }

                    if (Position.X + Center.X > g.AnimatedSprite.Position.X &&
                        Position.X + Center.X < g.AnimatedSprite.Position.X + g.AnimatedSprite.Width &&
                        Position.Y + Center.Y > g.AnimatedSprite.Position.Y &&
                        Position.Y + Center.Y < g.AnimatedSprite.Position.Y + g.AnimatedSprite.Height)
                    {
                        // Any one of the four protections blocks damage. Otherwise damage is
                        // scaled by the class modifier and truncated: 10 × 1.5 = 15, while 10 ×
                        // 0.75 = 7.5 becomes 7.
                        if (!g.PositiveEffect.Invulnerable && !g.BlockedObject(Position) && !g.ReflectingDamage && !g.Invulnerable)
                        {
                            g.HitPoints -= (int)(Damage * g.CharClass.DamageModifier);
                            g.PushBack = true;
                            toReturn = 1;

                            // Causes the target to be pushed back when hit by the attack
                            HitObjects.Add(g);
                            g.PushBackTime = 0.1f;
                            Vector2 v = (g.AnimatedSprite.Position + g.AnimatedSprite.Center) -
                                (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                            v.Normalize();
                            g.PushBackDirection = v;
                        }
                        else if(g.ReflectingDamage)
                        {
                            // A reflecting player sends the full, unscaled damage back to the
                            // owner. toReturn stays 0 in this case.
                            owner.HitPoints -= this.Damage;
                        }

                        // The bullet is spent whether the player was damaged, blocked or
                        // reflecting.
                        currentState = State.Destroyed;
                        return toReturn;
                    }
                }
            }

            // Check if the attack hits a neutral object
            foreach (GameObject go in neutList)
            {
                GameObject g = (GameObject)go;

                
                    // Neutral objects use a circle test instead of a box. It measures from the
                    // bullet's Position (without Center) to the object's center, with a radius of
                    // half the object's width. Allegiance is not checked here.
                    Vector2 distance = (g.AnimatedSprite.Position + g.AnimatedSprite.Center) - Position;
                    float combineRad = g.AnimatedSprite.Width / 2;
                    if (distance.Length() > combineRad || g.Transparent)
                    {
                    }
                    else
                    {
                        g.HitPoints -= Damage;
                        g.ActionState = GameObject.State.Moving;
                        currentState = State.Destroyed;
                        // A neutral hit destroys the bullet but returns 0.
                        return 0;
                    }
            }

            // Movement happens only when no target was hit on this update.
            Position += (direction * Speed);
            currentDistanceTravelled += Speed;  // Add the distance travelled in this update

            return toReturn;
        }
    }
}
