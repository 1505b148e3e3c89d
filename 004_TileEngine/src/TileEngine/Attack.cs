/*
 * Bundles an attack's tuning values (range, damage, speed, energy cost, cooldowns, level and
 * flags) with the AttackObject it launches, and times when the attack may fire. A caller ticks
 * CheckAttack each frame. It counts a windup of TimeBeforeAttack seconds, reports one firing, then
 * counts TimeBetweenAttacks before it re-arms. CheckEndAttack and ResetCurrentTime work on the
 * same currentTime and alreadyAttacked state. The constructors chain, each overload adding one or
 * two settings to the one before, and the static ClearLineOfAttack walks a straight line between
 * two points in 5-pixel steps to see whether any sampled tile is blocked.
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
using Microsoft.Xna.Framework.Storage;

namespace TileEngine
{
    /// <summary>
    /// This is a class that is used to make creating attacks possible,
    /// making the creation of all attacks easier and combining ideas
    /// like range, speed, attackObject and timeDelay into one object
    /// so that creation is easier and updating is streamlined
    /// </summary>
    public class Attack
    {
        /// <summary>
        /// This form creates a fresh AttackObject and sets no owner on it. Every other constructor
        /// takes an AttackObject and assigns its owner.
        /// </summary>
        public Attack(){
            attackObject = new AttackObject();
        }
        public AttackObject attackObject;
        private int range;
        public int Range
        {
            get { return range; }
            set { range = value; }
        }
        private int damage = 0;
        public int Damage
        {
            get { return damage; }
            set { damage = value; }
        }
        private int incrementDamage = 0;
        public int IncrementDamage
        {
            get { return incrementDamage; }
            set { incrementDamage = value;  }
        }
        private float timeBetweenAttacks;
        /// <summary>
        /// Set when CheckAttack reports a firing and cleared once TimeBetweenAttacks has passed. It
        /// decides which of the two phases currentTime is counting.
        /// </summary>
        private bool alreadyAttacked = false;
        private float timeBeforeAttack = 0.0f;
        private float currentTime = 0.0f;
        private GameObject owner;
        private bool movingAttack;
        public bool MovingAttack
        {
            get { return movingAttack; }
            set { movingAttack = value; }
        }
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private float speed;
        public float Speed
        {
            get { return speed; }
            set { speed = value; }
        }
        private int energyCost = 0;
        public int EnergyCost
        {
            get { return energyCost; }
            set { energyCost = value; }
        }
        /// <summary>
        /// CoolDown and MaxCooldown are only stored here; nothing in this class counts them down.
        /// </summary>
        private float coolDown = 0f;
        private float maxCooldown = 0f;

        public float TimeBeforeAttack
        {
            get { return timeBeforeAttack; }
            set { timeBeforeAttack = value; }
        }

        public float TimeBetweenAttacks
        {
            get { return timeBetweenAttacks; }
            set { timeBetweenAttacks = value; }
        }
        public float CoolDown
        {
            get { return coolDown; }
            set { coolDown = value; }
        }
        public float MaxCooldown
        {
            get { return maxCooldown; }
            set { maxCooldown = value; }
        }

        public bool AlreadyAttacked
        {
            get { return alreadyAttacked; }
            set { alreadyAttacked = value; }
        }

        /// <summary>
        /// Restarts whichever phase is current without touching alreadyAttacked, so a pending
        /// windup begins again from zero.
        /// </summary>
        public void ResetCurrentTime()
        {
            currentTime = 0.0f;
        }

        private bool passive = false;
        public bool Passive
        {
            get { return passive; }
            set { passive = value; }
        }
        private bool travelsThroughAll = false;
        public bool TravelsThroughAll
        {
            get { return travelsThroughAll; }
            set { travelsThroughAll = value; }
        }

        private int level = 1;
        public int Level
        {
            get { return level; }
            set { level = value; }
        }

        public Attack(AttackObject ao, int range, float timeBetweenAttacks, GameObject go)
        {
            attackObject = ao;
            // Binds the given AttackObject to the attacking GameObject. Because it is a shared
            // reference, reusing one AttackObject in two attacks leaves it owned by the last one
            // built.
            attackObject.owner = go;
            this.range = range;
            this.timeBetweenAttacks = timeBetweenAttacks;
        }

        public Attack(AttackObject ao, int range, float timeBetweenAttacks, 
            GameObject go, bool movingAttack, string name)
            :this(ao, range, timeBetweenAttacks,go)
        {
            this.movingAttack = movingAttack;
            this.name = name;
        }

        public Attack(AttackObject ao, int range, float timeBetweenAttacks,
            GameObject go, bool movingAttack, string name, float speed)
            : this(ao, range, timeBetweenAttacks, go, movingAttack, name)
        {
            this.speed = speed;
        }

        public Attack(AttackObject ao, int range, float timeBetweenAttacks,
            GameObject go, bool movingAttack, string name, float speed, float timeBeforeAttack)
            : this(ao, range, timeBetweenAttacks, go, movingAttack, name, speed)
        {
            this.timeBeforeAttack = timeBeforeAttack;
        }

        public Attack(AttackObject ao, int range, float timeBetweenAttacks,
            GameObject go, bool movingAttack, string name, float speed, float timeBeforeAttack, int dam)
            : this(ao, range, timeBetweenAttacks, go, movingAttack, name, speed, timeBeforeAttack)
        {
            damage = dam;
        }

        public Attack(AttackObject ao, int range, float timeBetweenAttacks,
            GameObject go, bool movingAttack, string name, float speed, float timeBeforeAttack, int dam, bool goesThrough)
            : this(ao, range, timeBetweenAttacks, go, movingAttack, name, speed, timeBeforeAttack, dam)
        {
            travelsThroughAll = goesThrough;
        }

        /// <summary>
        /// Chains to the damage overload, not the goesThrough one, so attacks built this way keep
        /// TravelsThroughAll false.
        /// </summary>
        public Attack(AttackObject ao, int range, float timeBetweenAttacks,
            GameObject go, bool movingAttack, string name, float speed, float timeBeforeAttack, int dam, int energy, float cooldown)
            : this(ao, range, timeBetweenAttacks, go, movingAttack, name, speed, timeBeforeAttack, dam)
        {
            MaxCooldown = cooldown;
            this.energyCost = energy;
        }

        /// <summary>
        /// The integer cooldown is widened to float and passed to the energy/cooldown overload;
        /// only the passive flag is added here.
        /// </summary>
        public Attack(AttackObject ao, int range, float timeBetweenAttacks,
            GameObject go, bool movingAttack, string name, float speed, float timeBeforeAttack, int dam, int energy, int cooldown, bool pass)
            : this(ao, range, timeBetweenAttacks, go, movingAttack, name, speed, timeBeforeAttack, dam, energy, (float)cooldown)
        {
            passive = pass;
        }


        /// <summary>
        /// Returns true only on the frame a windup completes. Each call does exactly one thing: it
        /// ends the recovery, it fires, or it adds the frame's elapsed seconds, so the re-arming
        /// and firing frames add no time. With TimeBeforeAttack 0.5 and TimeBetweenAttacks 0, one
        /// frame after a firing adds time so currentTime exceeds 0, and the next frame re-arms.
        /// About 0.5 s of frames then pass before the next firing. The comparisons are strict, so
        /// even a zero wait costs a frame.
        /// </summary>
        public bool CheckAttack(GameTime gameTime)
        {
           if (currentTime > timeBetweenAttacks && alreadyAttacked)
           {
               currentTime = 0.0f;
               alreadyAttacked = false;
           }
           else if (currentTime > timeBeforeAttack && !alreadyAttacked)
           {
               alreadyAttacked = true;
               currentTime = 0.0f;
               return true;
           }
           else
           {
               currentTime += (float)(gameTime.ElapsedGameTime.TotalSeconds);
           }
           return false;
        }

        /// <summary>
        /// Counts only the recovery. Once currentTime exceeds TimeBetweenAttacks it zeroes the
        /// timer, clears alreadyAttacked and returns true, whatever alreadyAttacked was; otherwise
        /// it adds the frame's seconds. It shares currentTime with CheckAttack, so a call to either
        /// method advances the same clock.
        /// </summary>
        public bool CheckEndAttack(GameTime gameTime)
        {
            if (currentTime > timeBetweenAttacks)
            {
                currentTime = 0.0f;
                alreadyAttacked = false;

                return true;
            }
            else
            {
                currentTime += (float)(gameTime.ElapsedGameTime.TotalSeconds);
            }
            return false;
        }

        public static bool ClearLineOfAttack(Vector2 yourPosition, Vector2 closestEnemy, CollisionLayer collisionLayer, int width, int height, List<int> blockedInts)
        {
            // Adding 90 degrees to the atan2 angle and taking (sin, -cos) yields (cos θ, sin θ),
            // the unit vector toward closestEnemy. For example, a target straight to the right
            // gives θ 0, an angle of 90° and a direction of (1, 0).
            float attackAngle = MathHelper.ToRadians(90f) + (float)Math.Atan2((double)(closestEnemy.Y - yourPosition.Y), (double)(closestEnemy.X - yourPosition.X));
            Vector2 attackingDirection = Vector2.Zero;
            attackingDirection.X = (float)Math.Sin((double)attackAngle);
            attackingDirection.Y = (float)Math.Cos((double)attackAngle) * -1f;

            float distanceTravelled = 0.0f;
            // If both points coincide the distance is 0, the loop never runs and the line is
            // reported clear.
            float distanceNeeded = Vector2.Distance(yourPosition, closestEnemy);
            Vector2 attackPosition = yourPosition;
            
            // Samples every 5 pixels, so the last sample can overshoot: a target 12 px away is
            // tested at 5, 10 and 15 px.
            while (distanceTravelled < distanceNeeded)
            {
                distanceTravelled += Vector2.Distance(attackPosition, attackPosition + (5 * attackingDirection));
                attackPosition += 5 * attackingDirection;

                List<Point> attackCells = new List<Point>();
                attackCells.Add(Engine.ConvertPositionToCell(attackPosition));
                foreach (Point cell in attackCells)
                {
                    foreach (int k in blockedInts)
                    {
                        // Any sampled cell whose collision index appears in blockedInts ends the
                        // walk as blocked. An empty blockedInts never blocks.
                        if (collisionLayer.GetCellIndex(cell) == k)
                        {                            
                            return false;
                        }
                    }
                }
                // The block test runs first, so if the target's own cell is blocked the result is
                // still false.
                if (Engine.ConvertPositionToCell(closestEnemy) == Engine.ConvertPositionToCell(attackPosition))
                {                   
                    return true;
                }
            }
            // Reached when the full distance is used up without landing in the target's cell; this
            // also counts as clear.
            return true;            
        }

    }
}
