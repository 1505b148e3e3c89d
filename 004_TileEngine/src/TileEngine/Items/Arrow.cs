/*
 * Moves a straight-line projectile and resolves what it hits, one step per RunAttackObjectSequence
 * call. The owner-based constructor aims it along the owner sprite's rotation and starts it at the
 * owner sprite's center. Each call first flags it destroyed if it left the collision layer or went
 * past its range. It then tests enemies, opposing players and neutral objects in that order and
 * stops at the first hit. If nothing was hit, it advances by SPEED. A hit is passed back to the
 * caller through target HitPoints, HitObjects, pushback fields and the Destroyed state.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TileEngine
{
    public class StrongBullet : AttackObject
    {
        /// <summary>
        /// Grows by SPEED each step and is checked before the move, so with 5 and 700 the range
        /// check first succeeds on the 142nd call, when 705 has been travelled.
        /// </summary>
        private float currentDistanceTravelled;
        private Vector2 direction;
        public static float SPEED = 5.0f;
        public static float MAXDISTANCETRAVELLED = 700.0f;
        public Vector2 AttackPosition = Vector2.Zero;
        public static int BULLETWIDTH = 4;
        public static int BULLETHEIGHT = 8;
        float AttackCircleRadius = 10f;
        public StrongBullet() : base()
        {
            DEFAULT_FILE = "Sprites/bullet";
            // Default damage; the owner-based constructor replaces it with its dam argument.
            Damage = 3;
            Name = "Strong Arrow";
            DEFAULT_SOUND = "Sounds/gunfire";
        }

        public StrongBullet(Texture2D tex) : this()
        {
            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 4, 8, 0, 0));
            FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10.0f;
        }

        public StrongBullet(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            // Rotation 0 gives (0, -1), straight up in screen coordinates where Y grows downward,
            // and a quarter turn (pi/2) gives (1, about 0), to the right; the vector is already
            // unit length, so Normalize only absorbs rounding.
            direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
            direction.Y = (float)(Math.Cos(o.AnimatedSprite.Rotation) * -1);
            direction.Normalize();

            Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center;
            Damage = dam;
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            int killCount = 0;

            // Leaving the map or the range only flags the bullet, and the rest of the call still
            // runs, so it can still hit something or move once more this step.
            if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Position)) == -1)
            {
                currentState = State.Destroyed;
            }
            else if (currentDistanceTravelled > MAXDISTANCETRAVELLED)
            {
                currentState = State.Destroyed;
            }

            foreach (GameObject gameObject in goList)
            {
                GameObject character = gameObject;

                if (character.allegiance == owner.allegiance)
                    continue;

                if (!character.Alive)
                    continue;

                // Point-in-rectangle test of the bullet position against the target sprite's box;
                // the comparisons are strict, so a position exactly on an edge misses.
                if (Position.X > character.AnimatedSprite.Position.X && Position.X < character.AnimatedSprite.Position.X + character.AnimatedSprite.Width
                    && Position.Y > character.AnimatedSprite.Position.Y && Position.Y < character.AnimatedSprite.Position.Y + character.AnimatedSprite.Height)
                {
                    currentState = State.Destroyed;

                    // Only the first matching enemy is damaged, and the method returns right
                    // after, so the bullet does not move on this step.
                    character.HitPoints -= Damage;
                    killCount = 1;
                    HitObjects.Add(character);

                    character.ActionState = GameObject.State.PushBack;
                    // A target with no pushback yet gets the unit vector from the owner's center
                    // to its own. A target already being pushed has that vector added and
                    // renormalized. In both cases 20 is added to its pushback distance.
                    if (character.PushBackDirection == Vector2.Zero)
                    {
                        Vector2 tmp = (character.AnimatedSprite.Position + character.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                        tmp.Normalize();
                        character.PushBackDirection = tmp;
                        character.PushbackDistance += 20f;
                    }
                    else
                    {
                        Vector2 tmp = (character.AnimatedSprite.Position + character.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                        tmp.Normalize();
                        character.PushBackDirection += tmp;
                        character.PushBackDirection.Normalize();
                        character.PushbackDistance += 20f;
                    }

                    return killCount;
                }
            }


            foreach (MainCharacter mainChar in players)
            {
                // Players on the owner's side fall into the empty branch and are skipped.
                if (owner.allegiance == mainChar.allegiance) { }
                else
                {
                    if (Position.X > mainChar.AnimatedSprite.Position.X && Position.X < mainChar.AnimatedSprite.Position.X + mainChar.AnimatedSprite.Width
                           && Position.Y > mainChar.AnimatedSprite.Position.Y && Position.Y < mainChar.AnimatedSprite.Position.Y + mainChar.AnimatedSprite.Height)
                    {
                        // Invulnerable players and players whose BlockedObject check is true take
                        // no damage, but the bullet is still destroyed below because it touched
                        // them.
                        if (mainChar.PositiveEffect.Invulnerable == false && !mainChar.BlockedObject(Position))
                        {
                            mainChar.HitPoints -= Damage;

                            killCount = 1;
                            HitObjects.Add(mainChar);

                            mainChar.PushBack = true;
                            mainChar.PushBackTime = 0.1f;

                            Vector2 tmp = (mainChar.AnimatedSprite.Position + mainChar.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                            tmp.Normalize();
                            mainChar.PushBackDirection = tmp;
                        }


                        currentState = State.Destroyed;
                        return killCount;
                    }
                }
            }

            foreach (GameObject o in neutList)
            {
                GameObject g = o;

                // Neutral objects use a circle test instead: a hit when the distance from the
                // bullet to the object's center is at most half its sprite width, unless the
                // object is Transparent.
                Vector2 ray = g.AnimatedSprite.Position + g.AnimatedSprite.Center - Position;
                float radii = g.AnimatedSprite.Width / 2;

                if (ray.Length() > radii || g.Transparent)
                    continue;

                // A neutral hit deals damage and destroys the bullet but leaves killCount at 0.
                g.HitPoints -= Damage;

                

                g.ActionState = GameObject.State.Moving;

                currentState = State.Destroyed;
                return killCount;

            }


            // Reached only when nothing was hit on this step.
            Position += direction * SPEED;
            currentDistanceTravelled += SPEED;
            return killCount;
        }
    }
}
