/*
 * Moves a projectile in a straight line from its owner's facing direction and damages each
 * opposing target it overlaps, passing through instead of stopping. The three constructors chain:
 * the first sets sprite, sound and damage defaults, the second adds the texture and animation, and
 * the third aims the bullet from the owner. RunAttackObjectSequence runs once per update. It first
 * marks the bullet Destroyed on a blocked cell or past the distance cap, then tests goList and
 * players for hits. On a hit it returns 1 before moving; otherwise it advances by Speed.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Linq;
#endregion

namespace TileEngine
{
    public class PiercingBullet : AttackObject
    {
        #region Fields
        /// <summary>
        /// At 5 units per move, the 700 cap is first exceeded after 141 moves (705 &gt; 700), and
        /// the bullet is destroyed on the next call.
        /// </summary>
        public static float SPEED = 5.0f;
        public static float MAXDISTANCETRAVELLED = 700.0f;
        public static int BULLETWIDTH = 4;
        public static int BULLETHEIGHT = 8;

        /// <summary>
        /// Adds Speed for each move, not the measured distance, and does not grow on frames that
        /// end in a hit.
        /// </summary>
        float currentDistanceTravelled;
        Vector2 direction;

        //for attack object
        public Vector2 AttackPosition = Vector2.Zero;
        float AttackCircleRadius = 10;

        /// <summary>
        /// Records every target already damaged by this bullet, so one that stays overlapped across
        /// several frames is hit only once.
        /// </summary>
        List<GameObject> listOfHitGos = new List<GameObject>(); 
        #endregion


             public PiercingBullet()
            : base() 
        {
            DEFAULT_FILE = "Sprites/bullet";
            this.Damage = 3;
            this.Name = "Piercing Arrow";
            this.DEFAULT_SOUND = "Sounds/gunfire";
               

        }

        public PiercingBullet(Texture2D tex)
            :this()
        {
            this.Texture = tex;
            this.AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 4, 8, 0, 0));
            this.FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10.0f;

        }

        public PiercingBullet(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            // Turns the owner's rotation into a unit heading: rotation 0 gives (0, -1), up the
            // screen, and rotation π/2 gives (1, 0).
            direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
            direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation) * -1;
            direction.Normalize();

            // Spawns at the owner's sprite centre, not at its corner.
            Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center;
            this.Damage = dam;
            this.Speed = SPEED;

        }

        #region Other Methods
        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            int ret = 0;
            //if bullet hit wall we destroy it
            if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Position)) == -1)
            {
                currentState = State.Destroyed;
            }
            //bullet only travels MAXDISTANCETRAVELLED units
            else if (currentDistanceTravelled > MAXDISTANCETRAVELLED)
            {
                currentState = State.Destroyed;
            }
           

              
            foreach (GameObject go in goList)
            { 
               
                //hit other player
                if (go.allegiance == owner.allegiance)
                {
                }
                else
                {
                    
                    if (!go.Alive)
                        continue;

                    if (listOfHitGos.Contains(go))
                        continue;

                    // Only the bullet's single position point is tested against the target's
                    // rectangle. The comparisons are strict, so a point lying exactly on an edge
                    // misses.
                    if ((this.Position.X > go.AnimatedSprite.Position.X) && (this.Position.X < (go.AnimatedSprite.Position.X + go.AnimatedSprite.Width))
                        &&
                        (this.Position.Y > go.AnimatedSprite.Position.Y) && (this.Position.Y < (go.AnimatedSprite.Position.Y + go.AnimatedSprite.Height)))
                    {
                        go.HitPoints -= this.Damage;                       
                        ret = 1;

                        
                        HitObjects.Add(go);
                                               

                        listOfHitGos.Add(go);
                        // Bosses still take damage but are never pushed back.
                        if (!go.Boss)
                        {
                            go.ActionState = GameObject.State.PushBack;


                            // A zero direction means no pushback is under way, so it points
                            // straight away from the owner's centre.
                            if (go.PushBackDirection == Vector2.Zero)
                            {
                                Vector2 dirVec = (go.AnimatedSprite.Position + go.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                                dirVec.Normalize();
                                go.PushBackDirection = dirVec;
                                go.PushbackDistance += 20;
                            }
                            else
                            {
                                // An existing push is blended with the new one and renormalised,
                                // e.g. (1,0) + (0,1) gives about (0.707, 0.707), while the
                                // distance grows by 20 each hit.
                                Vector2 dirVec = (go.AnimatedSprite.Position + go.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                                dirVec.Normalize();
                                go.PushBackDirection += dirVec;
                                go.PushBackDirection.Normalize();
                                go.PushbackDistance += 20;
                            }
                        }


                        // Returning here limits the bullet to one target per call and skips
                        // movement for that frame.
                        return ret;
                    }
                    

                }

            }

            foreach (MainCharacter mc in players)
            {

                //hit other player
                if (owner.allegiance != mc.allegiance)
                {
                

                    if ((this.Position.X > mc.AnimatedSprite.Position.X) && (this.Position.X < (mc.AnimatedSprite.Position.X + mc.AnimatedSprite.Width))
                        &&
                        (this.Position.Y > mc.AnimatedSprite.Position.Y) && (this.Position.Y < (mc.AnimatedSprite.Position.Y + mc.AnimatedSprite.Height)))
                    {
                        if (listOfHitGos.Contains(mc))
                            continue;

                        // If the player is invulnerable or blocks the shot, nothing is recorded,
                        // so the same player can still be hit on a later frame.
                        if (!mc.PositiveEffect.Invulnerable && !mc.BlockedObject(this.Position))
                        {
                            mc.HitPoints -= this.Damage;
                            ret = 1;
                            HitObjects.Add(mc);
                            listOfHitGos.Add(mc);

                            // Players are pushed back for a time of 0.1, unlike other objects,
                            // which are pushed back by distance.
                            mc.PushBack = true;
                            mc.PushBackTime = 0.1f;
                            Vector2 dirVec = (mc.AnimatedSprite.Position + mc.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                            dirVec.Normalize();
                            mc.PushBackDirection = dirVec;

                            return ret;
                        }
                    }
                }
            }

                // Direction is a unit vector, so each move covers exactly Speed units.
                this.Position += direction * Speed;
                currentDistanceTravelled += Speed;
            
            return ret;
            
        }
        #endregion
    }

}
