/*
 * Places a blast at the owner's current attack target, plays its animation, and once
 * TIMETOEXPLOSION seconds have built up, damages nearby game objects and damages and pushes back
 * opposing players. RunAttackObjectSequence must be called every frame, because attackTimer only
 * grows there. It returns 1 when anything was hit and 0 otherwise, and sets currentState so the
 * caller can tell waiting (Normal) from exploded (SmallEffect).
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace TileEngine
{
    public class Mortar : AttackObject
    {
        public static float SPEED = 2f;
        /// <summary>
        /// Measured in seconds and compared against attackTimer.
        /// </summary>
        public static float TIMETOEXPLOSION = 1f;
        public static float MAXDISTANCETRAVELLED = 700f;
        public static int BULLETWIDTH = 8;
        public static int BULLETHEIGHT = 12;
        public Vector2 AttackPosition = Vector2.Zero;
        /// <summary>
        /// In pixels; for game objects it is added to the target's half width, while players are
        /// tested against a fixed circle built from it.
        /// </summary>
        public float ATTACKCIRCLERADIUS = 25;
        private float currentDistanceTravelled;
        private Vector2 direction;

        public float attackTimer = 0f;
        public bool firstRun = true;
        public int count = 0;

        public override String GetFileName() { return DEFAULT_FILE; }

        public Mortar()
            : base()
        {
            this.DEFAULT_FILE = "Sprites/mortar";
            Damage = 10;
            Name = "Stomp";
            Description = "Knocks back and deals damage.";
            // Positions are top-left corners, so this offset is added to Position in both distance
            // checks to measure from the sprite's middle.
            this.Center = new Vector2(16, 16);
        }

        public Mortar(Texture2D tex)
            : this()
        {
            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY,
                              new FrameAnimationSequence(4, 32, 32, 0, 0)
                              );

            FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 4.0f;
        }
        public Mortar(Texture2D tex, GameObject o, int dam) : this(tex)
        {
            this.owner = o;
            // The blast lands where the target stands when the mortar is created and does not
            // follow it later; the owner must have an AttackedTarget.
            Position = o.AttackedTarget.AnimatedSprite.Position;
            // Rotation 0 gives direction (0, -1), which points up the screen.
            this.direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
            this.direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation)*-1;
            Damage = dam;
            IsAnimating = true;
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            int retVal = 0;
            // At 60 frames per second about 0.0167 is added per call, so the blast fires after
            // roughly 60 calls.
            attackTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            Update(gameTime);
            if (attackTimer > TIMETOEXPLOSION)
            {


                //damage objects
                foreach (GameObject o in goList)
                {
                    //forget about damaging your owner.
                    if (o == this.owner)
                        continue;
                    // Only the "zombies" and "humans" values are treated as teams; objects with
                    // any other allegiance are never skipped here.
                    if (owner.allegiance == "zombies" && o.allegiance == "zombies" || owner.allegiance == "humans" && o.allegiance == "humans")
                        continue;
                    float distance = Vector2.Distance(o.AnimatedSprite.Position + o.AnimatedSprite.Center, Position + Center);
                    // Example: a 32-wide object gives 16 + 25 = 41, so a centre 40 px away is hit
                    // and one 42 px away is not.
                    float radius = o.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS;

                    //if the gameObject is too far away on the following axis
                    if (distance > radius)
                        continue;

                    //damage i hit the target square on.
                    o.HitPoints -= Damage;
                    // Stays 1 if any single object was hit.
                    retVal = 1;
                    HitObjects.Add(o);

                }

                // Players get a separate pass, which includes protection checks and knockback.
                foreach (MainCharacter o in players)
                {
                    if (owner.allegiance != o.allegiance)
                    {
                        if (o.Invisibility)
                            continue;
                        Vector2 TempAttackCircleRadius = new Vector2(ATTACKCIRCLERADIUS, ATTACKCIRCLERADIUS);
                        Vector2 distance = o.AnimatedSprite.Position + o.AnimatedSprite.Center - (this.Position + this.Center);
                        float radius = o.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS;

                        // Uses the length of (25, 25), about 35.36, as the cutoff, so a player
                        // centre 30 px away is hit and one 36 px away is not.
                        if (distance.Length() < TempAttackCircleRadius.Length())
                        {
                            if (!o.PositiveEffect.Invulnerable && !o.BlockedObject(Position) && !o.ReflectingDamage && !o.Invulnerable)
                            {
                                //damage i hit the target square on.
                                o.HitPoints -= (int)(Damage * o.CharClass.DamageModifier);
                                //push them back
                                o.PushBack = true;
                                retVal = 1;
                                HitObjects.Add(o);
                                o.PushBackTime = .1f;
                                // Knockback points from the owner's centre toward the player, not
                                // from the blast, and is then normalised to unit length.
                                Vector2 tempDirection = o.AnimatedSprite.Position + o.AnimatedSprite.Center - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                                tempDirection.Normalize();
                                o.PushBackDirection = tempDirection;
                            }
                        }
                    }
                }


                // SmallEffect is set only on exploding calls.
                currentState = State.SmallEffect;
                return retVal;
            }
            else
            {
                currentState = State.Normal;
                return retVal;
            }
        }

        

    }
}
