/*
 * Makes a sound attack that strikes at once along the owner's current facing instead of travelling
 * over time. Each target within 110 pixels of the wave's origin is measured. A point at that same
 * distance along the facing is projected, and the target is hit if its centre is within 32 pixels
 * plus half its width of that point. Hostile game objects take damage and build up pushback.
 * Opposing visible players take damage scaled by their class unless protected, and reflecting
 * players send the damage back to the owner. The run returns 1 if anything was hit and leaves the
 * state as SoundWaveLine.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace TileEngine
{
    /// <summary>
    /// Hit targets are added to HitObjects during the run.
    /// </summary>
    class SoundWave : AttackObject
    {
        public static float SPEED = 3.5f;
        public static float MAXDISTANCETRAVELLED = 110;
        public static int BULLETWIDTH = 8;
        public static int BULLETHEIGHT = 12;
        private float currentDistanceTravelled = 0;
        private Vector2 direction;
        public Vector2 AttackPosition = Vector2.Zero;
        /// <summary>
        /// FLAMERADIUS is the hit radius used around each projected point.
        /// </summary>
        public static float FLAMERADIUS = 32.0f;
        public static float ATTACKCIRCLERADIUS = 32.0f;
        private Vector2 center = new Vector2(2, 2);
        public SoundWave()
        {
            DEFAULT_FILE = "Sprites/soundwave";
            Name = "SoundWave";
            Damage = 5;
        }
        public SoundWave(Texture2D tex) : this()
        {
            Texture = tex;
            // One frame 64 wide and 16 high, taken from the texture's top-left corner.
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 64, 16, 0, 0));
            
        }
        public SoundWave(Texture2D tex, GameObject o, int dam) : this(tex)
        {
          
            owner = o;
            direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
            direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation);
            
            // The origin is fixed at the owner's centre when the wave is created. The facing is
            // read from the owner again at run time.
            Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center;

            Damage = dam;
        }
        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            int returnValue = 0;

            // DistanceToTravel is reset to the full range on every run.
            DistanceToTravel = MAXDISTANCETRAVELLED;

            //X = p_x + l*sin(sa)
            //Y = p_y + l*cos(sa)

            Vector2 AttackDirection = Vector2.Zero;
            // Sine and negated cosine give a facing vector in which rotation 0 points up the
            // screen, (0,-1).
            AttackDirection.X = (float)Math.Sin(owner.AnimatedSprite.Rotation);
            AttackDirection.Y = (float)Math.Cos(owner.AnimatedSprite.Rotation);
            AttackDirection.Y *= -1;

            foreach (GameObject o in goList)
            {
                // The owner is skipped first, and then any object on the owner's side.
                if (o == owner)
                    continue;

                if ((owner.allegiance == "zombies" && o.allegiance == "zombies") || (owner.allegiance == "humans" && o.allegiance == "humans"))
                    continue;

                float distance = Vector2.Distance(Position, o.AnimatedSprite.Position + o.AnimatedSprite.Center);
                // Game objects exactly 110 pixels away are still tested, but players at that
                // distance are skipped by the >= check below.
                if (distance > MAXDISTANCETRAVELLED)
                    continue;
                // Example: origin (100,100), facing (0,-1), target centre (100,40). The distance
                // is 60, so the projected point is (100,40) and it lies on the target: hit. A
                // target at (160,100) with width 32 is also 60 away, but it is 84.9 from (100,40),
                // which is more than 48: miss.
                Vector2 AttackPosition = new Vector2(Position.X + distance * AttackDirection.X, Position.Y + distance * AttackDirection.Y);

                float lengthOfCircSect = Vector2.Distance(AttackPosition, o.AnimatedSprite.Position + o.AnimatedSprite.Center);
                if (lengthOfCircSect < FLAMERADIUS + o.AnimatedSprite.Width / 2)
                {
                    o.HitPoints -= Damage;
                    returnValue = 1;
                    HitObjects.Add(o);

                    // The state before pushback is saved so it can be restored after pushback.
                    o.PreviousActionState = o.ActionState;
                    o.ActionState = GameObject.State.PushBack;

                    // On the first push the direction is the unit vector from the owner's centre
                    // to the target. On later pushes the new direction is added and the sum is
                    // normalized, so several waves blend their directions. Each hit adds 60 to the
                    // pushback distance either way.
                    if (o.PushBackDirection == Vector2.Zero)
                    {

                        Vector2 distsBetweenObjects = (o.AnimatedSprite.Position + o.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                        distsBetweenObjects.Normalize();
                        o.PushBackDirection = distsBetweenObjects;
                        o.PushbackDistance += 60;
                    }
                    else
                    {
                        Vector2 distsBetweenObjects = (o.AnimatedSprite.Position + o.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                        distsBetweenObjects.Normalize();
                        o.PushBackDirection += distsBetweenObjects;
                        o.PushBackDirection.Normalize();
                        o.PushbackDistance += 60;
                    }
                    if (o.ActionState == GameObject.State.Held)
                        o.ActionState = GameObject.State.Moving;
                   
                }

            }


            foreach (MainCharacter player in players)
            {
                // Invisible players and players on the owner's side are never tested.
                if (player.Invisibility == true)
                    continue;

                if (owner.allegiance == player.allegiance)
                    continue;

                float distance = Vector2.Distance(Position, player.AnimatedSprite.Position + player.AnimatedSprite.Center);
                if (distance >= MAXDISTANCETRAVELLED)
                    continue;

                Vector2 AttackPosition = new Vector2(Position.X + distance * AttackDirection.X, Position.Y + distance * AttackDirection.Y);

                float lengthOfCircSect = Vector2.Distance(AttackPosition, player.AnimatedSprite.Position + player.AnimatedSprite.Center);
                if (lengthOfCircSect < FLAMERADIUS + player.AnimatedSprite.Width / 2)
                {
                    // Damage lands only if the player is not invulnerable in either form, is not
                    // blocking from the owner's centre, and is not reflecting.
                    if (!(player.PositiveEffect.Invulnerable) && !player.BlockedObject(owner.AnimatedSprite.Position + owner.AnimatedSprite.Center) && !player.ReflectingDamage && !player.Invulnerable)
                    {
                        // The class modifier scales the damage and the result is truncated; for
                        // example 5 × 1.5 = 7.5 becomes 7.
                        player.HitPoints -= (int)(Damage * player.CharClass.DamageModifier);
                        returnValue = 1;
                        HitObjects.Add(player);

                        // Players are pushed by a flag, a half-second timer and a fresh direction,
                        // not by the distance buildup used for game objects.
                        player.PushBack = true;
                        player.PushBackTime = 0.5f;
                        Vector2 distsBetweenObjects = (player.AnimatedSprite.Position + player.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                        distsBetweenObjects.Normalize();
                        player.PushBackDirection = (distsBetweenObjects);
                    }
                    else if (player.ReflectingDamage)
                    {
                        owner.HitPoints -= Damage;
                    }

                }

            }

            // The state is set whether or not anything was hit.
            this.currentState = State.SoundWaveLine;

            return returnValue;
        }


    }
}
