/*
 * Fireball is a projectile that starts at the front edge of its owner and moves in a straight line
 * each frame. It is destroyed when it hits something, travels too far or reaches cell index -1.
 * The three-argument constructor sets its position and direction from the owner's rotation. A boss
 * aiming at a moving MainCharacter instead aims along an intercept point. RunAttackObjectSequence
 * checks hits in a fixed order: opposing game objects, then opposing players, then neutral
 * objects. The first hit ends that frame before any movement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage ;


namespace TileEngine
{
    /// <summary>
    /// A projectile AttackObject fired from the front of its owner
    /// that damages opposing objects, players and neutral objects
    /// </summary>
    public class Fireball : AttackObject
    {
        #region Constants and Fields
        /// <summary>
        /// Copied into Speed by the default constructor, so changing it affects only fireballs
        /// created afterwards.
        /// </summary>
        public static float SPEED = 5;
        /// <summary>
        /// Compared against currentDistanceTravelled, which grows by Speed each frame; at speed 5
        /// the distance reaches 705 after 141 moves, so the 142nd call marks the fireball
        /// destroyed.
        /// </summary>
        public static float MAXDISTANCETRAVELLED = 700;
        public static int BULLETWIDTH = 4;
        public static int BULLETHEIGHT = 8;
        /// <summary>
        /// Counts the distance moved so far, in the same units as Speed; only incremented on frames
        /// where nothing was hit.
        /// </summary>
        private float currentDistanceTravelled = 0;
        /// <summary>
        /// Unit vector along the owner's facing, (sin r, -cos r), so rotation 0 moves toward
        /// negative Y; it stays zero unless the owner-based constructor sets it.
        /// </summary>
        private Vector2 direction;
        public Vector2 AttackPosition = Vector2.Zero;
        #endregion

        #region Initialization
        /// <summary>
        /// Sets up a default fireball attack object.
        /// </summary>

        public Fireball() : base()
        {

            DEFAULT_FILE = "Sprites/fireball";

            Name = "Fireball";
            DEFAULT_SOUND = "Sounds/gunfire";

            // Speed is read every frame by RunAttackObjectSequence to move the fireball and
            // advance the travelled distance.
            Speed = SPEED;
        }
        public Fireball(Texture2D tex)
            : this()
        {
            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(2, 64, 64, 0, 0));
            // Center is the point used for the hit tests in RunAttackObjectSequence and is
            // subtracted when placing the fireball at spawn.
            Center = new Vector2(32, 32);
            FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10;
            IsAnimating = true;

        }

        public Fireball(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {

            // owner must be set here, because RunAttackObjectSequence reads its allegiance,
            // position and hit points on every frame.
            owner = o;
            Damage = dam;
            float sin, negCos;
            if (owner.Boss)
            {
                // Leading the shot only happens when the target's exact runtime type is
                // MainCharacter and it is moving; otherwise the boss fires straight ahead like any
                // other owner.
                if (o.AttackedTarget.GetType() == typeof(MainCharacter) && o.AttackedTarget.Motion != Vector2.Zero)
                {
                    sin = (float)Math.Sin((double)o.AnimatedSprite.Rotation);
                    negCos = (float)Math.Cos((double)o.AnimatedSprite.Rotation) * -1;
                    // Puts the fireball's center half the owner's width out from the owner's
                    // center along its facing; at rotation 0, sin is 0 and negCos is -1, so it
                    // spawns at the owner's top edge.
                    this.Position = new Vector2(o.AnimatedSprite.Position.X + o.AnimatedSprite.Center.X + sin * (o.AnimatedSprite.Width / 2.0f) - this.Center.X,
           o.AnimatedSprite.Position.Y + o.AnimatedSprite.Center.Y + negCos * (o.AnimatedSprite.Width / 2.0f) - this.Center.Y);
                    // Position must already be set, since the intercept is computed from where
                    // this fireball starts.
                    Vector2 tempTarget = GameObject.CalculateTargetToIntercept(o.AttackedTarget, this);
                    Rotation = o.AnimatedSprite.Rotation;
                    Vector2 tempDirection = tempTarget - Position;
                    tempDirection.Normalize();
                    direction = tempDirection;
                }
                else
                {
                    sin = (float)Math.Sin((double)o.AnimatedSprite.Rotation);
                    negCos = (float)Math.Cos((double)o.AnimatedSprite.Rotation) * -1;
                    this.Position = new Vector2(o.AnimatedSprite.Position.X + o.AnimatedSprite.Center.X + sin * (o.AnimatedSprite.Width / 2.0f) - this.Center.X,
               o.AnimatedSprite.Position.Y + o.AnimatedSprite.Center.Y + negCos * (o.AnimatedSprite.Width / 2.0f) - this.Center.Y);
                    // Non-leading shots fly along the owner's facing, using the same sin and
                    // negated cosine as the spawn offset.
                    direction.X = (float)Math.Sin((double)o.AnimatedSprite.Rotation);
                    direction.Y = (float)Math.Cos((double)o.AnimatedSprite.Rotation) * -1;
                    this.Rotation = o.AnimatedSprite.Rotation;
                }
            }
            else
            {
                sin = (float)Math.Sin((double)o.AnimatedSprite.Rotation);
                negCos = (float)Math.Cos((double)o.AnimatedSprite.Rotation) * -1;
                this.Position = new Vector2(o.AnimatedSprite.Position.X + o.AnimatedSprite.Center.X + sin * (o.AnimatedSprite.Width / 2.0f) - this.Center.X,
           o.AnimatedSprite.Position.Y + o.AnimatedSprite.Center.Y + negCos * (o.AnimatedSprite.Width / 2.0f) - this.Center.Y);
                direction.X = (float)Math.Sin((double)o.AnimatedSprite.Rotation);
                direction.Y = (float)Math.Cos((double)o.AnimatedSprite.Rotation) * -1;
                this.Rotation = o.AnimatedSprite.Rotation;
            }

        }
        #endregion
        #region Destruction

        #endregion
        #region Allegiances

        #endregion

        #region Conversions

        #endregion

        #region Update
        /// <summary>
        /// Updates the attack by one frame
        /// </summary>
        public override int RunAttackObjectSequence(List<GameObject> goList,
            List<GameObject> neutList, CollisionLayer collisionLayer,
            List<MainCharacter> players, GameTime gameTime)
        {
            int retVal = 0;

            // A cell index of -1 only marks the fireball destroyed; the collision checks and
            // movement below still run this frame.
            if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Position)) == -1)
            {
                currentState = State.Destroyed;
            }
            else if (currentDistanceTravelled > MAXDISTANCETRAVELLED)
            {
                currentState = State.Destroyed;
            }

            GameObject currentObj;
            Vector2 shockWave;
            float radius;
            // A hit requires the fireball's center point to lie strictly inside the target
            // sprite's rectangle; allies, dead and invulnerable objects are skipped.
            foreach (GameObject go in goList)
            {
                currentObj = go;
                if (currentObj.allegiance == owner.allegiance)
                    continue;
                if (!currentObj.Alive)
                    continue;
                if (currentObj.Invulnerable)
                    continue;

                if (Position.X + Center.X > currentObj.AnimatedSprite.Position.X &&
                    Position.X + Center.X < currentObj.AnimatedSprite.Position.X + currentObj.AnimatedSprite.Width &&
                    Position.Y + Center.Y > currentObj.AnimatedSprite.Position.Y && 
                    Position.Y + Center.Y < currentObj.AnimatedSprite.Position.Y + currentObj.AnimatedSprite.Height)
                {
                    // Only the first object hit is damaged, because the method returns straight
                    // after it.
                    currentState = State.Destroyed;
                    retVal = 1;
                    HitObjects.Add(currentObj);
                    currentObj.HitPoints -= Damage;
                    // Bosses lose hit points but are never pushed back.
                    if (!currentObj.Boss)
                    {
                        currentObj.ActionState = GameObject.State.PushBack;
                        // A fresh push points from the owner's center to the target's center.
                        if (currentObj.PushBackDirection == Vector2.Zero)
                        {
                            Vector2 tempPushBack = (currentObj.AnimatedSprite.Position + currentObj.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                            tempPushBack.Normalize();
                            currentObj.PushBackDirection = tempPushBack;
                            currentObj.PushbackDistance += 20;
                        }
                        else
                        {
                            // If the target is already being pushed, the new direction is added to
                            // the old one and the distance grows by another 20; for example (1,0)
                            // plus (0,1) gives (1,1), about (0.707, 0.707) once normalized.
                            Vector2 tempPushBack = (currentObj.AnimatedSprite.Position + currentObj.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                            tempPushBack.Normalize();
                            currentObj.PushBackDirection += tempPushBack;
                            currentObj.PushBackDirection.Normalize();
                            currentObj.PushbackDistance += 20;
                        }
                    }
                    return retVal;

                }
            }
            foreach (MainCharacter c in players)
            {
                if (owner.allegiance != c.allegiance)
                {
                    // Invisible players are skipped entirely, so the fireball flies through them.
                    if (c.Invisibility)
                        continue;
                    if (Position.X + Center.X > c.AnimatedSprite.Position.X &&
                        Position.X + Center.X < c.AnimatedSprite.Position.X + c.AnimatedSprite.Width &&
                        Position.Y + Center.Y > c.AnimatedSprite.Position.Y &&
                        Position.Y + Center.Y < c.AnimatedSprite.Position.Y + c.AnimatedSprite.Height)
                    {

                        // Damage is scaled by the character class modifier and truncated to an
                        // int; for example, Damage 3 with modifier 1.5 removes 4 hit points.
                        if (!c.PositiveEffect.Invulnerable && !c.BlockedObject(Position) && !c.ReflectingDamage && !c.Invulnerable)
                        {

                            c.HitPoints -= (int)(Damage * c.CharClass.DamageModifier);
                            c.PushBack = true;
                            retVal = 1;
                            HitObjects.Add(c);
                            c.PushBackTime = .1f;
                            Vector2 tempPushBack = (c.AnimatedSprite.Position + c.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                            tempPushBack.Normalize();
                            c.PushBackDirection = tempPushBack;
                        }
                        else if (c.ReflectingDamage)
                        {
                            owner.HitPoints -= Damage;
                        }
                        // Any contact with an opposing visible player destroys the fireball, even
                        // when it was blocked or did no damage.
                        currentState = State.Destroyed;
                        return retVal;
                    }
                }
            }

            foreach (GameObject neut in neutList)
            {
                currentObj = neut;
                // Neutral hits use a circle test: a hit happens when the fireball's Position, not
                // its center, is within half the object's width of the object's sprite center.
                shockWave = (currentObj.AnimatedSprite.Position + currentObj.AnimatedSprite.Center) - this.Position;
                radius = (currentObj.AnimatedSprite.Width / 2);
                if (shockWave.Length() > radius || currentObj.Transparent)
                {
                    continue;
                }
                else
                {
                    currentObj.HitPoints -= Damage;
                    currentObj.ActionState = GameObject.State.Moving;
                   currentState = State.Destroyed;
                    // Hitting a neutral object returns 0, unlike hits on objects and players,
                    // which return 1.
                    return 0;
                }
            }
                // Reached only when nothing was hit, so a fireball never moves on the frame it
                // hits something.
                Position += direction * Speed;
                currentDistanceTravelled += Speed;

            return retVal;
        }
        #endregion Update


        #region Input
        #endregion

        #region Output
        #endregion
    }
}
