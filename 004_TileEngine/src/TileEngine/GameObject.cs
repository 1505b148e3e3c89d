/*
 * Models one actor in the tile world. It holds a sprite, hit points, allegiance, a list of attacks
 * and many behaviour flags, and drives them through a per-frame state machine. RunSequence
 * advances the AI timers and dispatches on ActionState to a handler. The handlers call
 * FindObjectToAttack, RunAI or RunAIForFollowing to pick a target and set a Direction or an A*
 * Path. FindBestAttack switches the object into Attacking, and Move or MoveDuringAttack computes
 * the next position against the CollisionLayer. Fields such as distanceTravelled, Path,
 * movingDirectly and AttackedTarget carry progress between frames, so each handler relies on the
 * others resetting them when the state changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// An object that appears in the game world.
    /// </summary>
    public class GameObject
    {
        private string name;    //name of this game object
        private float speakingRadius;   //how close the player has to be in order to read this game object
        private AnimatedSprite sprite; //the animated sprite object itself
        private bool alive = true; //true if object is alive
        private Vector2 direction;  // direction the sprite should move
        private Vector2 destination;    // target the sprite should move towards
        private int hitPoints = 1; // hitpoints game Object has
        private int startHitPoints = 1; // hitpoints game Object has TO START WITH
        private Vector2 motion = Vector2.Zero; //the direction and speed the sprite should move
        /// <summary>
        /// Cell coordinates returned by AStar.FindPath. Index 0 is the cell being left and index 1
        /// the next one, so every leg direction is computed as Path[1] minus Path[0]. Update and
        /// several Move branches drop the front entry as legs end, and FindBestAttack clears the
        /// list when an attack starts.
        /// </summary>
        public List<Point> Path = new List<Point>();
        /// <summary>
        /// Its SpottedTarget flag chooses between the two detection radii in FindObjectToAttack and
        /// gates target-following in RunAI. Its PushAndPullDirection supplies the steering vector
        /// used by Move and MoveAwayFromAllies.
        /// </summary>
        public Flock flock = new Flock();
        /// <summary>
        /// FindObjectToAttack compares this against the literal strings "zombies" and "humans" and
        /// against each player's allegiance to decide who may be targeted.
        /// </summary>
        public string allegiance; // goal who it should try to kill
        public FlockReaction FlockReaction = new FlockReaction();
        /// <summary>
        /// Set by FindObjectToAttack and by RunNeutralTriggerAttack on neighbouring objects.
        /// UpdateMoving clears it once the target is no longer Alive. Move, RunAI and
        /// FindBestAttack all steer or aim toward it.
        /// </summary>
        public GameObject AttackedTarget = null;
        /// <summary>
        /// Holds the latest CheckAttack result from UpdateAttacking and is exposed through
        /// ReleaseAttackObject.
        /// </summary>
        private bool releaseAttackObject = false;
        /// <summary>
        /// FindBestAttack replaces this with one entry of Attacks. Its MovingAttack flag splits
        /// UpdateAttacking into a stationary branch and a charging branch.
        /// </summary>
        public Attack currentAttack = new Attack();
        private List<Attack> attacks = new List<Attack>();
        public string spawnInto = "";
        public float chargeSpeed = 4; 
        /// <summary>
        /// Blocking, Charging and StaticCharged have no case in RunSequence, and HoldPosition has
        /// an empty case, so objects in those states get no per-frame update from this class.
        /// </summary>
        public enum State { Moving, Attacking, Marching, Resting, Held, Dead, HoldPosition, Fleeing, Following, PushBack, Blocking, Charging, StaticCharged };
        public enum OrderState { Attacking, Following, HoldPosition };
        /// <summary>
        /// Stopped suppresses position changes in Update, UpdatePushBack and UpdateFleeing.
        /// UpdateMoving runs its body only for Normal or Stopped.
        /// </summary>
        public enum MoveState { Normal, Stopped, MovingAround, MovingOutOfWay };
        /// <summary>
        /// Read by RunSequence and Move to choose behaviour. Its setter has no side effects, so
        /// callers reset timers and distances themselves when they change it.
        /// </summary>
        private State actionState = State.Moving;
        /// <summary>
        /// The state to return to when a push-back ends. The four-argument UpdatePushBack restores
        /// it and then resets it to Moving.
        /// </summary>
        private State previousActionState = State.Moving;
        private MoveState movementState = MoveState.Normal;
        /// <summary>
        /// Seconds between target and route re-evaluations. UpdateMoving and UpdateFollowing
        /// compare it against AITimer.
        /// </summary>
        public float AI_WAIT_TIME = 2.0f;
        public float ATTACK_AI_WAIT_TIME = 0.1f;
        /// <summary>
        /// Seconds spent in Resting before UpdateResting returns the object to Moving.
        /// </summary>
        public float REST_PERIOD = 1.0f;
        /// <summary>
        /// Update pops the leading Path entry when distanceTravelled reaches this value. With the
        /// default of 64, that equals one step of the 64-unit cell scaling used by RunAI's first.X
        /// * 64 conversions.
        /// </summary>
        public float MAXDISTANCETOTRAVEL = 64; // maximum distance before deciding to look for the target again
        /// <summary>
        /// March turns through SetMarchingDirection once distanceTravelled exceeds this value.
        /// </summary>
        public float MAXDISTANCETOMARCH = 100;
        /// <summary>
        /// Search radius FindObjectToAttack uses while flock.SpottedTarget is false. After any
        /// sighting, the radius shrinks to AUTOFOLLOWENEMYDETECTIONDISTANCE.
        /// </summary>
        public float ENEMYDETECTIONDISTANCE = 10000;
        public float AUTOFOLLOWENEMYDETECTIONDISTANCE = 2000;
        /// <summary>
        /// Per-frame step while pushed back. UpdatePushBack subtracts the same amount from
        /// pushbackDistance on each frame it moves. For example, a distance of 40 drops to 0 after
        /// 10 frames and below zero after 11, and only then does the state end.
        /// </summary>
        public float PUSH_BACK_SPEED = 4f;
        /// <summary>
        /// Counts seconds. It starts at 1000, so the first UpdateMoving or UpdateFollowing call is
        /// already past AI_WAIT_TIME and plans a route immediately.
        /// </summary>
        public float AITimer = 1000;
        /// <summary>
        /// Odometer shared by every mode. It tracks progress along a path leg in Update, the charge
        /// length during moving attacks and the march leg in March, and it counts down in Fleeing.
        /// Each handler resets it when it switches modes.
        /// </summary>
        public float distanceTravelled = 0;
        /// <summary>
        /// True when RunAI or RunAIForFollowing found a clear line. Update then moves every frame
        /// without needing a Path, and Move uses flock steering instead of Direction.
        /// </summary>
        public bool movingDirectly = false;
        public bool attackingDirectly = false;
        /// <summary>
        /// Starts at a random value from Engine.RandomNumber(1000, 10000). RunSequence increments
        /// it every frame, and it is zeroed whenever an attack ends.
        /// </summary>
        public float attackAITimer = Engine.RandomNumber(1000, 10000);
        private bool boss = false;
        private bool stopped = false;
        public float restTimer = 0; //delay between the time the opponent is killed to when the bot starts moving again
        private bool deathAttack = false;//this is a death attack
        private int priority = 0; // a priority to something that should be blown up before other things.  example is the crate that makes a level crumble away
        private bool reachedDestination = false;
        /// <summary>
        /// Cell indices this object may not enter. The list is passed to every collision check, to
        /// A* and to MoveDuringAttack. The constructor seeds it with -1.
        /// </summary>
        private List<int> blockedInts = new List<int>();
        private bool transparent = false;
        private bool changeToZombie = false;
        private float pushbackDistance = 0; //how far it is pushed back
        /// <summary>
        /// The direction Move follows in its PushBack branch. UpdatePushBack and UpdateFleeing zero
        /// it when their state ends.
        /// </summary>
        private Vector2 pushBackDirection = Vector2.Zero;
        private int experience = 0; //how much xp a player gets for killing it
        private bool reflectingDamage = false; //able to block damage and attacks
        private bool lifeLeeching = false; // will kill something around it if close and give it life back
        private bool invulnerable = false; // passes through walls - ghost like
        private bool invisibility = false;
        private bool bounce = false; //after taking damage a couple times, it moves away
        private int level = 1;
        private bool staticCharged = false; // shooting it will go through the object without affecting behavior
        private bool alreadyFleed;
        /// <summary>
        /// Seconds since the walking frame sequence last changed. UpdateMoving recomputes the
        /// sequence only after this exceeds 0.1, so a rotation hovering near a sector edge switches
        /// the name at most once per 0.1 seconds.
        /// </summary>
        private float timeToChange = 0;
        /// <summary>
        /// When set and the object is visible, Draw uses DrawSimple instead of the rotating Draw.
        /// </summary>
        private bool noRotate = false;
        private bool miniBoss = false;
        private GameObject killer = null;

        /// <summary>
        /// Every other constructor chains here first, so each variant gets a speaking radius of 50
        /// and treats cell index -1 as blocked unless BlockedInts is replaced. This overload leaves
        /// the sprite null.
        /// </summary>
        public GameObject()
        {
            speakingRadius = 50;
            blockedInts.Add(-1);
        }

        public GameObject(string name, Texture2D texture) : this()
        {
            this.name = name;
            this.sprite = new AnimatedSprite(texture);
        }
        public GameObject(Texture2D texture) : this("", texture) { }
        public GameObject(string name, Texture2D texture, int width, int height, int frames) : this()
        {
            this.name = name;
            this.sprite = new AnimatedSprite(texture, width, height, frames);
        }
        public GameObject(Texture2D texture, int width, int height, int frames) : this("", texture, width, height, frames) { }

        /// <summary>
        /// Uses the given sprite instance directly. Name stays null here, unlike the texture
        /// overloads, which set it to the given or empty string.
        /// </summary>
        public GameObject(AnimatedSprite s) : this()
        {
            this.sprite = s;
        }

        #region Properties

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        public bool Alive
        {
            get { return this.alive; }
            set { this.alive = value; }
        }
        public float SpeakingRadius
        {
            get { return this.speakingRadius; }
            set { this.speakingRadius = value; }
        }
        /// <summary>
        /// Nearly all behaviour reads and writes through this sprite's Position, Center, Rotation,
        /// Speed and frame sequences. An object built with the parameterless constructor needs a
        /// sprite assigned before any update or draw.
        /// </summary>
        public AnimatedSprite AnimatedSprite
        {
            get { return this.sprite; }
            set { this.sprite = value; }
        }
        public Vector2 Direction
        {
            get { return this.direction; }
            set { this.direction = value; }
        }
        public Vector2 Destination
        {
            get { return this.destination; }
            set { this.destination = value; }
        }
        /// <summary>
        /// In this class it is read only by CalculateTargetToIntercept, which scales it by the
        /// sprite's Speed.
        /// </summary>
        public Vector2 Motion
        {
            get
            {
                return this.motion;
            }
            set { this.motion = value; }
        }
        #endregion Properties

        /// <summary>
        /// Chooses one of three draw calls. Invisible objects use DrawTransparent even when
        /// NoRotate is set. Visible objects use DrawSimple when NoRotate is set and the rotating
        /// Draw otherwise.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (NoRotate && !Invisibility) sprite.DrawSimple(spriteBatch);
            else if(!Invisibility)
                sprite.Draw(spriteBatch);
            else if (Invisibility) sprite.DrawTransparent(spriteBatch);
        }

        /// <summary>
        /// Compares the distance between the two sprites' Position values, not their centres, with
        /// SpeakingRadius. The test is strict, so with the default radius an object exactly 50
        /// units away is out of range.
        /// </summary>
        public bool InSpeakingRange(AnimatedSprite sprite)
        {
            return (this.sprite.Position - sprite.Position).Length() < this.SpeakingRadius;
        }

        public bool ReleaseAttackObject
        {
            get
            {
                return releaseAttackObject;
            }
            set
            {
                releaseAttackObject = value ;
            }
        }

        public int HitPoints
        {
            get { return this.hitPoints; }
            set { this.hitPoints = value; }
        }

        public bool ReflectingDamage
        {
            get { return this.reflectingDamage; }
            set
            {
                this.reflectingDamage = value;
            }
        }

        public bool LifeLeeching
        {
            get { return this.lifeLeeching; }
            set
            {
                this.lifeLeeching = value;
            }
        }
        public bool Invulnerable
        {
            get
            {
                return this.invulnerable;
            }
            set
            {
                this.invulnerable = value;
            }
        }
        public int StartHitPoints
        {
            get { return this.startHitPoints; }
            set { this.startHitPoints = value; }
        }

        public bool Boss
        {
            get { return this.boss; }
            set { this.boss = value; }
        }

        public bool Stopped
        {
            get
            {
                return stopped;
            }
            set
            {
                stopped = value;
            }
        }

        public Attack CurrentAttack
        {
            get { return this.currentAttack; }
            set { this.currentAttack = value; }
        }

        public List<Attack> Attacks
        {
            get { return this.attacks; }
            set { this.attacks = value; }
        }

        public List<int> BlockedInts
        {
            get { return this.blockedInts; }
            set { this.blockedInts = value; }
        }

        public bool DeathAttack
        {
            get
            {
                return deathAttack;
            }
            set
            {
                deathAttack = value;
            }
        }
        public int Priority
        {
            get { return this.priority; }
            set { this.priority = value; }
        }


        public bool Transparent
        {
            get { return transparent; }
            set { transparent = value; }
        }

        public bool ChangeToZombie
        {
            get
            {
                return changeToZombie;
            }
            set
            {
                changeToZombie = value;
            }
        }

        public Vector2 PushBackDirection
        {
            get
            {
                return pushBackDirection;
            }
            set
            {
                pushBackDirection = value;
            }
        }
        /// <summary>
        /// Counted down by PUSH_BACK_SPEED on each frame the object moves in PushBack. The state
        /// ends once the value goes below zero.
        /// </summary>
        public float PushbackDistance
        {
            get { return this.pushbackDistance; }
            set { this.pushbackDistance = value; }
        }
        public int Experience
        {
            get { return this.experience; }
            set { this.experience = value; }
        }

        public bool Invisibility
        {
            get
            {
                return this.invisibility;
            }
            set
            {
                this.invisibility = value;
            }
        }
        public bool Bounce
        {
            get { return this.bounce; }
            set { this.bounce = value; }
        }

        public int Level
        {
            get { return this.level; }
            set { this.level = value; }
        }
        public bool StaticCharged
        {
            get { return this.staticCharged; }
            set { this.staticCharged = value; }
        }

        public MoveState MovementState
        {
            get { return this.movementState; }
            set { this.movementState = value; }
        }

        public State ActionState
        {
            get { return this.actionState; }
            set
            {
                this.actionState = value;
            }
        }

        public State PreviousActionState
        {
            get { return this.previousActionState; }
            set { this.previousActionState = value; }
        }

        public bool AlreadyFleed
        {
            get { return this.alreadyFleed; }
            set { this.alreadyFleed = value; }
        }

        public float TimeToChange
        {
            get { return this.timeToChange; }
            set { this.timeToChange = value; }
        }

        public bool NoRotate
        {
            get { return this.noRotate; }
            set { this.noRotate = value; }
        }
        public bool MiniBoss
        {
            get { return this.miniBoss; }
            set { this.miniBoss = value; }
        }
        public GameObject Killer
        {
            get { return this.killer; }
            set { this.killer = value; }
        }
        #region Frame Sequence Functions

        /// <summary>
        /// Maps the sprite's rotation, converted to degrees, to an attack sequence name. Rotation 0
        /// means up, because the class sets rotation to 90° plus atan2 of the heading: +x gives 90°
        /// (right) and +y gives 180° (down). For example, a target straight left yields 270° and
        /// ATTACKLEFT. A shared boundary goes to the earlier branch, so exactly 45° gives ATTACKUP.
        /// Any value of -45 or less gives ATTACKLEFT, and values above 315, such as the growing
        /// rotation of March's spin, give "default".
        /// </summary>
        public string SetAttackFrameSequence_FourDirections()
        {

                float rotation = MathHelper.ToDegrees(this.AnimatedSprite.Rotation);
                if (rotation <= 45 && rotation >= -45)
                {
                    return "ATTACKUP";
                }
                else if (rotation <= 135 && rotation >= 45)
                {
                    return "ATTACKRIGHT";
                }
                else if (rotation <= 225 && rotation >= 135)
                {
                    return "ATTACKDOWN";
                }
                else if (rotation <= 315 && rotation >= 225)
                {
                    return "ATTACKLEFT";
                }
                else if (rotation <= -45)
                {
                    return "ATTACKLEFT";
                }
                return "default";
        }

        /// <summary>
        /// Same mapping split into 45° sectors centred on multiples of 45°. For example, a
        /// down-right heading has atan2 of 45°, giving 135° and ATTACKDOWNRIGHT. Any value of -22.5
        /// or less returns ATTACKUPLEFT, and anything above 292.5 returns "default".
        /// </summary>
        public string SetAttackFrameSequence_EightDirections()
        {

            float rotation = MathHelper.ToDegrees(this.AnimatedSprite.Rotation);
            if (rotation <= 22.5 && rotation >= -22.5)
            {
                return "ATTACKUP";
            }
            else if (rotation <= 67.5 && rotation >= 22.5)
            {
                return "ATTACKUPRIGHT";
            }
            else if (rotation <= 112.5 && rotation >= 67.5)
            {
                return "ATTACKRIGHT";
            }
            else if (rotation <= 157.5 && rotation >= 112.5)
            {
                return "ATTACKDOWNRIGHT";
            }
            else if (rotation <= 202.5 && rotation >= 157.5)
            {
                return "ATTACKDOWN";
            }
            else if (rotation <= 247.5 && rotation >= 202.5)
            {
                return "ATTACKDOWNLEFT";
            }
            else if (rotation <= 292.5 && rotation >= 247.5)
            {
                return "ATTACKLEFT";
            }
            else if (rotation <= -22.5)
            {
                return "ATTACKUPLEFT";
            }
            return "default";
        }
        
        
        /// <summary>
        /// Uses the same degree ranges as SetAttackFrameSequence_FourDirections but returns WALK
        /// names. UpdateMoving, UpdateAttacking and AttackUpdate call it to restore the walk
        /// animation after a turn or an attack.
        /// </summary>
        public string SetFrameSequence_FourDirections()
        {

            float radians = MathHelper.ToDegrees(this.AnimatedSprite.Rotation);
            if (radians <= 45 && radians >= -45)
            {
                return "WALKUP";
            }
            else if (radians <= 135 && radians >= 45)
            {
                return "WALKRIGHT";
            }
            else if (radians <= 225 && radians >= 135)
            {
                return "WALKDOWN";
            }
            else if (radians <= 315 && radians >= 225)
            {
                return "WALKLEFT";
            }
            else if (radians <= -45)
            {
                return "WALKLEFT";
            }
            return "default";
        }

        /// <summary>
        /// Eight-sector WALK variant with the same 22.5° sector edges as
        /// SetAttackFrameSequence_EightDirections. Nothing in this class calls it.
        /// </summary>
        public string SetFrameSequence_EightDirections()
        {

            float radians = MathHelper.ToDegrees(this.AnimatedSprite.Rotation);
            if (radians <= 22.5 && radians >= -22.5)
            {
                return "WALKUP";
            }
            else if (radians <= 67.5 && radians >= 22.5)
            {
                return "WALKUPRIGHT";
            }
            else if (radians <= 112.5 && radians >= 67.5)
            {
                return "WALKRIGHT";
            }
            else if (radians <= 157.5 && radians >= 112.5)
            {
                return "WALKDOWNRIGHT";
            }
            else if (radians <= 202.5 && radians >= 157.5)
            {
                return "WALKDOWN";
            }
            else if (radians <= 247.5 && radians >=202.5)
            {
                return "WALKDOWNLEFT";
            }
            else if (radians <= 292.5 && radians >= 247.5)
            {
                return "WALKLEFT";
            }
            else if (radians <= -22.5)
            {
                return "WALKUPLEFT";
            }
            return "default";
        }

        
        #endregion

        #region AI

        /// <summary>
        /// Makes each object in goList within 64 units of this one, measured centre to centre,
        /// target this object and try to pick an attack against this object's centre. Objects
        /// already targeting this one are skipped, so repeated calls do not restart an attack in
        /// progress. The test is strict, so an object exactly 64 units away is not triggered.
        /// </summary>
        public void RunNeutralTriggerAttack(List<GameObject> goList,CollisionLayer collisionLayer, Rectangle safeaArea, Vector2 cameraPosition)
        {
            foreach (GameObject go in goList)
            {
                if (go.AttackedTarget == this) continue;
                if (Vector2.Distance(go.AnimatedSprite.Position + go.AnimatedSprite.Center, this.AnimatedSprite.Position + this.AnimatedSprite.Center) < 64)
                {
                    go.AttackedTarget = this;
                    go.FindBestAttack(collisionLayer, this.AnimatedSprite.Position + this.AnimatedSprite.Center, safeaArea, cameraPosition);
                }
                
                
            }
        }

        /// <summary>
        /// Per-frame entry point. Both AI timers advance by the elapsed seconds before dispatch,
        /// even in states that ignore them. AITimer is zeroed only in the Moving and Following
        /// handlers, so an object returning to Moving after a long rest or push-back re-plans on
        /// its first Moving frame.
        /// </summary>
        public void RunSequence(List<GameObject> go, GameTime gameTime, List<MainCharacter> players, CollisionLayer collisionLayer,Rectangle safeArea, Vector2 cameraPosition,string battleMapType)
        {
            AITimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            attackAITimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            switch (ActionState)
            {
                case State.Moving:
                    UpdateMoving(go, gameTime, players,collisionLayer,safeArea,cameraPosition,battleMapType);
                    break;
                case State.Attacking:
                    UpdateAttacking(go,gameTime,players,collisionLayer,safeArea,cameraPosition);
                    break;
                case State.Dead:
                    UpdateDead(go,gameTime,players,collisionLayer);
                    break;
                case State.Held:
                    UpdateHeld(go,gameTime,players,collisionLayer);
                    break;
                case State.Marching:
                    UpdateMarching(go,gameTime,players,collisionLayer);
                    break;
                case State.Resting:
                    UpdateResting(go,gameTime,players,collisionLayer);
                    break;
                case State.HoldPosition:
                    break;
                case State.Following:
                    UpdateFollowing(go,gameTime,players,collisionLayer);
                    break;
                case State.PushBack:
                    UpdatePushBack(go,gameTime,players,collisionLayer);
                    break;
                case State.Fleeing:
                    UpdateFleeing(go,gameTime,collisionLayer,players);
                    break;
            }
        }

        private void UpdateMoving(List<GameObject> go, GameTime gameTime, List<MainCharacter> players,CollisionLayer collisionLayer,Rectangle safeArea, Vector2 cameraPosition,string battleMapType)
        {
            // Any other MoveState skips the whole handler, so the object neither plans, moves nor
            // changes its walk sequence until MovementState returns to Normal or Stopped.
            if (MovementState == MoveState.Normal || MovementState == MoveState.Stopped)
            {

                // Every AI_WAIT_TIME seconds (2 by default) the target is chosen again and RunAI
                // rebuilds Direction or Path. The target search runs first so that RunAI aims at
                // the new choice.
                if (AI_WAIT_TIME < AITimer)
                {
                    FindObjectToAttack(go, players, collisionLayer, false);
                    RunAI(gameTime, go, players, collisionLayer);
                    AITimer = 0;
                   
                }
                // With a live target, FindBestAttack may switch the state to Attacking. The early
                // return then skips the walking step, so the attack begins from the current
                // position. A MainCharacter target is attacked only while this object is inside
                // the safe area, and other targets can be attacked anywhere.
                if (AttackedTarget != null && AttackedTarget.Alive)
                {
                    if (InsideSafeArea(safeArea, cameraPosition) || AttackedTarget.GetType() != typeof(MainCharacter))
                    {
                        FindBestAttack(collisionLayer, AttackedTarget.AnimatedSprite.Position+AttackedTarget.AnimatedSprite.Center,safeArea,cameraPosition);
                        if (actionState != State.Moving) return;
                    }
                    // Update performs the walk. It runs only while a live target exists, so
                    // without a target the object does not change position this frame.
                    Update(gameTime, collisionLayer, go);
                }
                else if (AttackedTarget != null && !AttackedTarget.Alive)
                {
                    // Once the target is cleared, the next timed AI tick can choose a new one. The
                    // search itself still waits for AITimer.
                    AttackedTarget = null; //delete the target
                }
                // TimeToChange accumulates only while it is below 0.1 seconds. Above that, the
                // walk sequence is recomputed every frame, and the timer resets only when the name
                // actually changes. For example, a turn from 40° to 50° switches WALKUP to
                // WALKRIGHT and zeroes the timer, so switching back must wait another 0.1 seconds.
                if (TimeToChange > .1f)
                {
                    string changedString = SetFrameSequence_FourDirections();
                    if (changedString != this.AnimatedSprite.CurrentFrameSequenceName)
                    {
                        this.AnimatedSprite.CurrentFrameSequenceName = changedString;
                        TimeToChange = 0f;
                    }
                    else
                    {
                        this.AnimatedSprite.IsAnimating = true;
                    }
                }
                else
                {
                    this.AnimatedSprite.IsAnimating = true;
                    this.TimeToChange += (float)gameTime.ElapsedGameTime.TotalSeconds;
                }
            }
        }
        private void UpdateAttacking(List<GameObject> go, GameTime gameTime, List<MainCharacter> players,CollisionLayer collisionLayer, Rectangle safeArea, Vector2 cameraPosition)
        {
            // Stationary attack. The attacker first steps away from allies (only for attacks with
            // Range 100 or more), then waits for CheckAttack to report a release. After the
            // release it waits for CheckEndAttack before returning to Moving.
            if (!CurrentAttack.MovingAttack)
            {
                MoveAwayFromAllies(collisionLayer);
                if (!CurrentAttack.AlreadyAttacked)
                {
                    // The CheckAttack result is stored every frame until the attack is marked
                    // AlreadyAttacked. The sprite animates only on frames where CheckAttack
                    // returns false.
                    ReleaseAttackObject = CurrentAttack.CheckAttack(gameTime);
                    if (ReleaseAttackObject)
                    {
                    }
                    else
                    {
                        this.AnimatedSprite.Update(gameTime);
                    }
                }
                else
                {
                    // When the attack finishes, the object returns to Moving with a walk sequence.
                    // It picks a new target if the old one is gone, and it chains straight into
                    // another attack if a live target is within some attack's range.
                    if (CurrentAttack.CheckEndAttack(gameTime))
                    {
                        ActionState = State.Moving;
                        this.AnimatedSprite.CurrentFrameSequenceName = SetFrameSequence_FourDirections();
                        attackAITimer = 0;
                        if (AttackedTarget == null || !AttackedTarget.Alive) FindObjectToAttack(go, players, collisionLayer, false);
                        if (AttackedTarget != null && AttackedTarget.Alive) FindBestAttack(collisionLayer, AttackedTarget.AnimatedSprite.Position + AttackedTarget.AnimatedSprite.Center, safeArea, cameraPosition);

                    }
                    else
                    {
                        // Between release and end, Move still runs. In Attacking it steers only
                        // when movingDirectly is set; otherwise it returns the current position,
                        // discarding a Path cell if one remains.
                        this.Move(collisionLayer, go);
                        this.AnimatedSprite.Update(gameTime);
                    }
                }
            }
            else//moving attack
            {
                // Moving (charging) attack. The release check runs until AlreadyAttacked is set,
                // while the body travels along Direction at the attack's speed.
                if (!CurrentAttack.AlreadyAttacked)
                    ReleaseAttackObject = CurrentAttack.CheckAttack(gameTime);

                // For a moving attack, FindBestAttack set DistanceToTravel to the target distance
                // plus 50, so the charge carries 50 units past that distance. For example, a
                // target 120 units away gives 170 units, which at attack speed 10 takes 17 moving
                // frames before this test fails.
                if (CurrentAttack.attackObject.DistanceToTravel > distanceTravelled)
                {
                    AttackUpdate(gameTime, collisionLayer);
                }
                else
                {
                    // The charge ends in Resting rather than Moving, so the object pauses for
                    // REST_PERIOD seconds. AlreadyAttacked and the attack clock are reset so the
                    // same Attack can fire again.
                    this.AnimatedSprite.CurrentFrameSequenceName = SetFrameSequence_FourDirections();
                    ActionState = State.Resting;
                    attackAITimer = 0;
                    distanceTravelled = 0;
                    CurrentAttack.AlreadyAttacked = false;
                    CurrentAttack.ResetCurrentTime();

                }

            }
        }

        /// <summary>
        /// Dead objects only advance their animation, with no movement or AI.
        /// </summary>
        private void UpdateDead(List<GameObject> go, GameTime gameTime, List<MainCharacter> players, CollisionLayer collisionLayer)
        {
            this.AnimatedSprite.Update(gameTime); // necessary to render death sprites in the last position it was in before death.
        }

        /// <summary>
        /// Held objects stay where they are. BeingHeld forces the "held" sequence before the sprite
        /// animates.
        /// </summary>
        private void UpdateHeld(List<GameObject> go, GameTime gameTime, List<MainCharacter> players, CollisionLayer collisionLayer)
        {
            BeingHeld(gameTime);
            this.AnimatedSprite.Update(gameTime);
        }

        /// <summary>
        /// Marches one step, then searches for a target every frame instead of waiting for AITimer
        /// as Moving does. A found target switches the state straight to Moving, leaving AITimer
        /// unchanged.
        /// </summary>
        private void UpdateMarching(List<GameObject> go, GameTime gameTime, List<MainCharacter> players, CollisionLayer collisionLayer)
        {
                March(gameTime, collisionLayer,go);
            
            this.AnimatedSprite.Update(gameTime);
            FindObjectToAttack(go, players, collisionLayer, false);
            if (AttackedTarget != null)
                actionState = State.Moving;

        }

        /// <summary>
        /// Counts restTimer up in seconds. With REST_PERIOD at 1, the first frame after more than
        /// one second has accumulated returns the object to Moving and zeroes restTimer for the
        /// next rest.
        /// </summary>
        private void UpdateResting(List<GameObject> go, GameTime gameTime, List<MainCharacter> players, CollisionLayer collisionLayer)
        {
            if (REST_PERIOD < restTimer)
            {
                restTimer = 0f;
                ActionState = State.Moving;
            }
            else
                restTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

        }

        /// <summary>
        /// Moves first, then re-plans toward Destination every AI_WAIT_TIME seconds. This handler
        /// never searches for targets.
        /// </summary>
        private void UpdateFollowing(List<GameObject> go, GameTime gameTime, List<MainCharacter> players, CollisionLayer collisionLayer)
        {
            Update(gameTime,collisionLayer,go);
            if (AI_WAIT_TIME < AITimer)
            {
                RunAIForFollowing(gameTime, go, players, collisionLayer);
                AITimer = 0;
            }
        }

        /// <summary>
        /// Flee sets distanceTravelled to 200, and each frame subtracts the distance actually
        /// moved. For example, at speed 3 the budget reaches -1 after 67 frames, and the next frame
        /// ends the flee.
        /// </summary>
        private void UpdateFleeing(List<GameObject> go, GameTime gameTime, CollisionLayer collisionLayer, List<MainCharacter> players)
        {
            // Once the budget is spent, the object returns to Moving and re-plans at once through
            // RunAI rather than waiting for AITimer.
            if (distanceTravelled < 0)
            {
                distanceTravelled = 0;
                ActionState = State.Moving;
                PreviousActionState = GameObject.State.Moving;
                PushBackDirection = Vector2.Zero;
                if (ActionState == GameObject.State.Attacking && CurrentAttack != null && CurrentAttack.attackObject.DistanceToTravel > distanceTravelled)
                    distanceTravelled = CurrentAttack.attackObject.DistanceToTravel;
                RunAI(gameTime, go, players, collisionLayer);
            }
            else
            {
                Vector2 previousPos = this.AnimatedSprite.Position;
                if (MovementState != GameObject.MoveState.Stopped)
                {
                    this.AnimatedSprite.Position = Move(collisionLayer, go);
                    // Facing follows Direction, which Move's Fleeing branch may have mirrored
                    // through TurnDirections when a step was blocked.
                    this.AnimatedSprite.Rotation = (float)MathHelper.ToRadians(90) + (float)Math.Atan2(this.Direction.Y, this.Direction.X);
                    distanceTravelled -= Vector2.Distance(previousPos, this.AnimatedSprite.Position);
                }
                this.AnimatedSprite.Update(gameTime);
            }
        }

        /// <summary>
        /// Moves one push-back step. Once pushbackDistance drops below zero it restores
        /// PreviousActionState. If that state is Attacking, distanceTravelled is raised to the
        /// attack's DistanceToTravel, so a charge interrupted by the push is treated as finished
        /// rather than resumed. RunAI then re-aims immediately.
        /// </summary>
        private void UpdatePushBack(List<GameObject> go, GameTime gameTime, List<MainCharacter> players, CollisionLayer collisionLayer)
        {
            UpdatePushBack(gameTime, collisionLayer, go);
            if (pushbackDistance < 0)
            {
                ActionState = PreviousActionState;
                PreviousActionState = GameObject.State.Moving;
                PushBackDirection = Vector2.Zero;
                if (ActionState == GameObject.State.Attacking && CurrentAttack != null && CurrentAttack.attackObject.DistanceToTravel > distanceTravelled)
                    distanceTravelled = CurrentAttack.attackObject.DistanceToTravel;
                RunAI(gameTime, go, players, collisionLayer);

            }
        }

        /// <summary>
        /// Switching the sequence and animating happen on separate frames: the first call only sets
        /// "held", and later calls advance it.
        /// </summary>
        private void BeingHeld(GameTime gameTime)
        {
            if (this.AnimatedSprite.CurrentFrameSequenceName != "held")
                this.AnimatedSprite.CurrentFrameSequenceName = "held";
            else
                this.AnimatedSprite.Update(gameTime);
        }
        /// <summary>
        /// Empty virtual hook; nothing in this class calls it.
        /// </summary>
        public virtual void TargetHit()
        {
        }

        /// <summary>
        /// Empty virtual hook; the class itself calls only the three-argument Update.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
        }

        /// <summary>
        /// Walks one step along the current route. With a Path and no direct line, it pops the
        /// front cell each time distanceTravelled reaches MAXDISTANCETOTRAVEL and aims at the next
        /// cell. When fewer than two cells remain after popping, it returns without moving. With no
        /// Path it moves only when movingDirectly is set. After moving, it shifts the sprite out of
        /// a centre cell with index -1 or -2 and turns the sprite to face Direction.
        /// </summary>
        public void Update(GameTime gameTime, CollisionLayer collisionLayer, List<GameObject> go)
        {
            this.Direction.Normalize();

            if ((Path.Count > 0) && !movingDirectly)
            {
                // For example, with distanceTravelled at 64 and Path [(3,4),(4,4),(4,5)], (3,4) is
                // dropped, Direction becomes (0,1) toward (4,5), and the odometer restarts at 0.
                if (distanceTravelled >= MAXDISTANCETOTRAVEL)
                {
                    Path.RemoveAt(0);
                    if (Path.Count > 1)
                    {
                        Point first = Path[0];
                        Point second = Path[1];
                        this.Direction = new Vector2(second.X - first.X, second.Y - first.Y);
                        distanceTravelled = 0;
                    }
                    else
                        return;
                }
            }
            else if (!movingDirectly) return;
            
            Vector2 previousPos = this.AnimatedSprite.Position;
            if (MovementState != GameObject.MoveState.Stopped)
            {
                this.AnimatedSprite.Position = Move(collisionLayer, go);
                distanceTravelled += Vector2.Distance(this.AnimatedSprite.Position, previousPos);
            }
            //check if we are on a collision block
            if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(this.AnimatedSprite.Position + this.AnimatedSprite.Center)) == -1 || collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(this.AnimatedSprite.Position + this.AnimatedSprite.Center)) == -2)
            {
                // The centre landed on a cell with index -1 or -2. The sprite is shifted by one
                // full sprite size diagonally, trying up-left, then up-right, then down-left, and
                // takes the first shifted corner whose cell index is not 1. If none qualifies it
                // goes down-right.
                if (!(collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(this.AnimatedSprite.Position - new Vector2(this.AnimatedSprite.Width, this.AnimatedSprite.Height))) == 1))
                    this.AnimatedSprite.Position = this.AnimatedSprite.Position - new Vector2(this.AnimatedSprite.Width, this.AnimatedSprite.Height);
                else if (!(collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(this.AnimatedSprite.Position - new Vector2(-this.AnimatedSprite.Width, this.AnimatedSprite.Height))) == 1))
                    this.AnimatedSprite.Position = this.AnimatedSprite.Position - new Vector2(-this.AnimatedSprite.Width, this.AnimatedSprite.Height);
                else if (!(collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(this.AnimatedSprite.Position - new Vector2(this.AnimatedSprite.Width, -this.AnimatedSprite.Height))) == 1))
                    this.AnimatedSprite.Position = this.AnimatedSprite.Position - new Vector2(this.AnimatedSprite.Width, -this.AnimatedSprite.Height);
                else
                    this.AnimatedSprite.Position = this.AnimatedSprite.Position - new Vector2(-this.AnimatedSprite.Width, -this.AnimatedSprite.Height);
            }
            // Rotation is 90° plus atan2 of Direction, so a Direction of (0,-1) gives 0, which the
            // frame-sequence helpers treat as up. The turn is skipped when the sprite sits exactly
            // on Destination.
            if (this.AnimatedSprite.Position != Destination) this.AnimatedSprite.Rotation = (float)MathHelper.ToRadians(90) + (float)Math.Atan2(this.Direction.Y, this.Direction.X);
                                this.AnimatedSprite.Update(gameTime);
                            
        }
        /// <summary>
        /// Moves through Move's PushBack branch and spends PUSH_BACK_SPEED of pushbackDistance on
        /// each frame it moves. A Stopped object neither moves nor spends distance, so its
        /// push-back waits.
        /// </summary>
        public void UpdatePushBack(GameTime gameTime, CollisionLayer collisionLayer, List<GameObject> go)
        {
            Vector2 previousPos = this.AnimatedSprite.Position;
            if (MovementState != GameObject.MoveState.Stopped)
            {
                PushBackDirection.Normalize();
                this.AnimatedSprite.Position = Move(collisionLayer, go);
                pushbackDistance -= PUSH_BACK_SPEED;
            }
            this.AnimatedSprite.Update(gameTime);
        }

        /// <summary>
        /// Advances a charging attack by one MoveDuringAttack step. A zero-length step means the
        /// next cells were blocked (MoveDuringAttack then also set distanceTravelled to 10000) or
        /// Direction or speed is zero. Either way the charge ends in Resting, just as when the
        /// distance runs out. Otherwise the step is added to distanceTravelled, which
        /// UpdateAttacking compares with the attack's DistanceToTravel.
        /// </summary>
        public void AttackUpdate(GameTime gameTime, CollisionLayer collisionLayer)
        {
            Vector2 oldPosition = this.AnimatedSprite.Position;
            this.AnimatedSprite.Position = MoveDuringAttack(collisionLayer);
            float distance = Vector2.Distance(this.AnimatedSprite.Position, oldPosition);
            if (distance == 0)
            {
                this.AnimatedSprite.CurrentFrameSequenceName = SetFrameSequence_FourDirections();
                ActionState = State.Resting;
                attackAITimer = 0;
                distanceTravelled = 0;
                CurrentAttack.AlreadyAttacked = false;
                CurrentAttack.ResetCurrentTime();
            }
            else
            {
                distanceTravelled += distance;
                this.AnimatedSprite.Rotation = (float)MathHelper.ToRadians(90) + (float)Math.Atan2(this.Direction.Y, this.Direction.X);
                this.AnimatedSprite.Update(gameTime);
            }
          
        }

        /// <summary>
        /// Empty virtual hook; the class calls only the four-argument overload.
        /// </summary>
        public virtual void RunAI()
        {
           
        }

        /// <summary>
        /// Re-aims toward AttackedTarget when not attacking, but only after flock.SpottedTarget is
        /// set. With a clear line it heads straight at the target's centre, and movingDirectly lets
        /// Update move without a path. Otherwise it asks AStar for a cell path, aims from the first
        /// cell to the second, and primes distanceTravelled with how far the centre already sits
        /// past the first cell's corner along that axis.
        /// </summary>
        public void RunAI(GameTime gameTime, List<GameObject> npcList, List<MainCharacter> players, CollisionLayer collisionLayer)
        {
            //decides which direction the sprite should turn to move towards the player
                Point previousCell = Point.Zero;

                if (AttackedTarget != null && ActionState != State.Attacking)
                {
                    if (flock.SpottedTarget)
                    {
                        // The line test runs from this sprite's centre to the target's Position,
                        // while the direct heading below uses both centres.
                        movingDirectly = Attack.ClearLineOfAttack(CollisionFunctions.CalculationCenterPosition(AnimatedSprite), AttackedTarget.AnimatedSprite.Position, collisionLayer, this.AnimatedSprite.Width, this.AnimatedSprite.Height, BlockedInts);
                        if (movingDirectly)
                        {
                            Vector2 hypoteneuse = new Vector2(CollisionFunctions.CalculationCenterPosition(AttackedTarget.AnimatedSprite).X - CollisionFunctions.CalculationCenterPosition(AnimatedSprite).X, CollisionFunctions.CalculationCenterPosition(AttackedTarget.AnimatedSprite).Y - CollisionFunctions.CalculationCenterPosition(AnimatedSprite).Y);

                            hypoteneuse.Normalize();
                            this.Direction = hypoteneuse;
                            distanceTravelled = 0;
                        }
                        else
                        {
                            Path = AStar.FindPath(CollisionFunctions.CalculationCenterPosition(this.AnimatedSprite), AttackedTarget.AnimatedSprite.Position, collisionLayer, this.AnimatedSprite.Width, this.AnimatedSprite.Height, BlockedInts);
                            if (Path.Count > 1)
                            {
                                Point first = Path[0];
                                Point second = Path[1];
                                this.Direction = new Vector2(second.X - first.X, second.Y - first.Y);
                                // Path cells are scaled by 64 to world units. For example, first
                                // cell (2,5), Direction (1,0) and centre x 150 give
                                // distanceTravelled 150 - 128 = 22, so Update pops the cell after
                                // 42 more units when MAXDISTANCETOTRAVEL is 64.
                                if (this.Direction.X > 0)
                                    distanceTravelled = CollisionFunctions.CalculationCenterPosition(AnimatedSprite).X - first.X * 64;
                                else if (this.Direction.X < 0)
                                    distanceTravelled = first.X * 64 - CollisionFunctions.CalculationCenterPosition(AnimatedSprite).X;
                                else if (this.Direction.Y > 0)
                                    distanceTravelled = CollisionFunctions.CalculationCenterPosition(AnimatedSprite).Y - first.Y * 64;
                                else if (this.Direction.Y < 0)
                                    distanceTravelled = first.Y * 64 - CollisionFunctions.CalculationCenterPosition(AnimatedSprite).Y;
                                else
                                    distanceTravelled = 0;

                            }
                            else if (Path.Count <= 1)
                                Alive = false;
                            //destroys the object when you cannot find a way
                        }
                    }

                }
                else if (AttackedTarget == null && actionState == State.Attacking && flock.SpottedTarget)//move towards from attack state if you see the target
                {
                    if (flock.SpottedTarget && AttackedTarget != null)
                    {
                        movingDirectly = Attack.ClearLineOfAttack(CollisionFunctions.CalculationCenterPosition(AnimatedSprite), AttackedTarget.AnimatedSprite.Position, collisionLayer, this.AnimatedSprite.Width, this.AnimatedSprite.Height, BlockedInts);
                        if (movingDirectly)
                        {
                            Vector2 hypoteneuse = new Vector2(AttackedTarget.AnimatedSprite.Position.X - CollisionFunctions.CalculationCenterPosition(AnimatedSprite).X, AttackedTarget.AnimatedSprite.Position.Y - CollisionFunctions.CalculationCenterPosition(AnimatedSprite).Y);

                            hypoteneuse.Normalize();
                            this.Direction = hypoteneuse;
                            distanceTravelled = 0;
                        }
                        else
                        {
                            Path = AStar.FindPath(CollisionFunctions.CalculationCenterPosition(this.AnimatedSprite), AttackedTarget.AnimatedSprite.Position, collisionLayer, this.AnimatedSprite.Width, this.AnimatedSprite.Height, BlockedInts);
                            if (Path.Count > 1)
                            {
                                if (Path[0].X == -1 && Path[0].Y == -1) Alive = false;
                                Point first = Path[0];
                                Point second = Path[1];
                                this.Direction = new Vector2(second.X - first.X, second.Y - first.Y);
                                if (this.Direction.X > 0)
                                    distanceTravelled = this.AnimatedSprite.Position.X - first.X * 64;
                                else if (this.Direction.X < 0)
                                    distanceTravelled = first.X * 64 - this.AnimatedSprite.Position.X;
                                else if (this.Direction.Y > 0)
                                    distanceTravelled = this.AnimatedSprite.Position.Y - first.Y * 64;
                                else if (this.Direction.Y < 0)
                                    distanceTravelled = first.Y * 64 - this.AnimatedSprite.Position.Y;
                                else
                                    distanceTravelled = 0;
                            }
                            else if (Path.Count <= 1)
                                Alive = false;
                            //destroys the object when you cannot find a way
                        }
                    }
                }
        }

        /// <summary>
        /// Plans toward Destination instead of a target. With a clear line it heads from this
        /// sprite's centre toward Destination. Within two sprite widths of Destination, measured
        /// from Position, it copies players[0].Direction instead, so it matches the first player's
        /// heading near the goal; players must then be non-empty. Without a clear line it follows
        /// an A* path as RunAI does, but a path of fewer than two cells zeroes Direction instead of
        /// ending the object.
        /// </summary>
        private void RunAIForFollowing(GameTime gameTime, List<GameObject> go, List<MainCharacter> players, CollisionLayer collisionLayer)
        {
                //decides which direction the sprite should turn to move towards the player
                movingDirectly = Attack.ClearLineOfAttack(CollisionFunctions.CalculationCenterPosition(AnimatedSprite), Destination, collisionLayer, this.AnimatedSprite.Width, this.AnimatedSprite.Height, BlockedInts);
                if (movingDirectly)
                {
                    Vector2 vector2;
                    float distance = Vector2.Distance(AnimatedSprite.Position,Destination);
                    // For example, with a sprite width of 32 the threshold is 64, so a follower 50
                    // units from Destination takes the player's direction and one 80 units away
                    // aims at Destination.
                    if(distance<AnimatedSprite.Width*2)
                        vector2 = players[0].Direction;
                    else
                        vector2 = new Vector2(Destination.X - CollisionFunctions.CalculationCenterPosition(AnimatedSprite).X, Destination.Y - CollisionFunctions.CalculationCenterPosition(AnimatedSprite).Y);
                    vector2.Normalize();
                    this.Direction = vector2;
                    distanceTravelled = 0;
                }
                else
                {
                    Path = AStar.FindPath(CollisionFunctions.CalculationCenterPosition(this.AnimatedSprite), Destination, collisionLayer, this.AnimatedSprite.Width, this.AnimatedSprite.Height, BlockedInts);

                    if (Path.Count > 1)
                    {
                        Point first = Path[0];
                        Point second = Path[1];
                        this.Direction = new Vector2(second.X - first.X, second.Y - first.Y);
                        if (this.Direction.X > 0)
                            distanceTravelled = CollisionFunctions.CalculationCenterPosition(AnimatedSprite).X - first.X * 64;
                        else if (this.Direction.X < 0)
                            distanceTravelled = first.X * 64 - CollisionFunctions.CalculationCenterPosition(AnimatedSprite).X;
                        else if (this.Direction.Y > 0)
                            distanceTravelled = CollisionFunctions.CalculationCenterPosition(AnimatedSprite).Y - first.Y * 64;
                        else if (this.Direction.Y < 0)
                            distanceTravelled = first.Y * 64 - CollisionFunctions.CalculationCenterPosition(AnimatedSprite).Y;
                        else
                            distanceTravelled = 0;
                    }
                    else
                        this.Direction = Vector2.Zero;
                }
        }

        /// <summary>
        /// Clears AttackedTarget, then looks for the nearest candidate within a radius. Each
        /// accepted candidate shrinks the radius to its own distance, so any later candidate must
        /// be strictly closer. Non-player objects need an unobstructed view unless this object's
        /// allegiance is "zombies", and their allegiance is not checked. Any hit sets
        /// flock.SpottedTarget, which narrows the next search to AUTOFOLLOWENEMYDETECTIONDISTANCE.
        /// </summary>
        public void FindObjectToAttack(List<GameObject> npcList, List<MainCharacter> players, CollisionLayer collisionLayer, bool attackAnyTarget)
        {
            AttackedTarget = null;
            float distance ;
            if(flock.SpottedTarget)
                distance = AUTOFOLLOWENEMYDETECTIONDISTANCE;
            else
                distance = ENEMYDETECTIONDISTANCE;

            
            foreach (GameObject go in npcList)
                {
                    if (!go.Alive) continue;
                    if (Vector2.Distance(go.AnimatedSprite.Position + go.AnimatedSprite.Center, this.AnimatedSprite.Position + this.AnimatedSprite.Center) < distance)
                    {
                        if (allegiance == "zombies" || ViewNotObstructed(collisionLayer, go))
                        {
                            AttackedTarget = go;
                            distance = Vector2.Distance(go.AnimatedSprite.Position + go.AnimatedSprite.Center, this.AnimatedSprite.Position + this.AnimatedSprite.Center);
                            flock.SpottedTarget = true;
                        }
                    }
                    
                }
            // Players are checked against the same shrinking radius, skipping dead ones and those
            // sharing this allegiance. A "humans" object takes any closer player; other objects
            // take a closer player only if its allegiance is not "zombies". For example, if a
            // non-player target was found at 300, a player at 250 replaces it and one at 350 does
            // not.
            foreach (GameObject player in players)
            {
                if (player.allegiance == allegiance || !player.Alive) continue;//if player is on the same side as this GameObject then dont attack
                if (Vector2.Distance(player.AnimatedSprite.Position + player.AnimatedSprite.Center, this.AnimatedSprite.Position + this.AnimatedSprite.Center) < distance && allegiance == "humans")
                {
                        AttackedTarget = player;
                        distance = Vector2.Distance(player.AnimatedSprite.Position + player.AnimatedSprite.Center, this.AnimatedSprite.Position + this.AnimatedSprite.Center);
                        flock.SpottedTarget = true;
                }
                else
                if (Vector2.Distance(player.AnimatedSprite.Position + player.AnimatedSprite.Center, this.AnimatedSprite.Position + this.AnimatedSprite.Center) < distance && player.allegiance != "zombies")//only doesnt attack them when it is another type of zombie
                {
                    AttackedTarget = player;
                    distance = Vector2.Distance(player.AnimatedSprite.Position + player.AnimatedSprite.Center, this.AnimatedSprite.Position + this.AnimatedSprite.Center);
                    flock.SpottedTarget = true;
                }
            }
        }

        /// <summary>
        /// Samples the line between the two centres every 64 units, starting at this object's own
        /// centre. Each sample is converted to a cell, and a cell index of -1 means obstructed. For
        /// example, targets 150 units apart are sampled at 0, 64 and 128 (remaining distance 150,
        /// 86, 22, then -42 stops), so the target's own position is not sampled. A distance of zero
        /// returns true without sampling.
        /// </summary>
        public bool ViewNotObstructed(CollisionLayer collisionLayer, GameObject go)
        {
            float distance = Vector2.Distance(this.AnimatedSprite.Position + this.AnimatedSprite.Center, go.AnimatedSprite.Position+go.AnimatedSprite.Center);
            Vector2 tempPos = this.AnimatedSprite.Position+this.AnimatedSprite.Center;
            Vector2 tempDirection = go.AnimatedSprite.Position + go.AnimatedSprite.Center - (this.AnimatedSprite.Position+this.AnimatedSprite.Center);
            tempDirection.Normalize();
            int index = 0;
            while(distance>0)
            {
                index = collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(tempPos));
                if (index == -1)
                    return false;
                distance -= 64;
                tempPos += 64*tempDirection;
            }
            return true;
        }

        //attacks the object that is closest to this object that can be reached in one attack move
        private bool FindBestAttack(CollisionLayer collisionLayer, Vector2 closestEnemy, Rectangle safeArea, Vector2 cameraPosition)
        {
            // Scans Attacks for the one with the smallest Range that still exceeds the distance to
            // the target, provided the view is unobstructed or the attack travels through
            // everything. Each qualifying attack overwrites the previous choice because
            // minimumDistanceToAttack only shrinks. For example, with the target 90 away and
            // ranges 200, 100 and 50 in that order, 200 is taken, then 100 replaces it, and 50 is
            // out of range. Returns true when an attack was chosen.
            bool attacking = false;
            float minimumDistanceToAttack = 10000;
            float distanceToTarget = Vector2.Distance(this.AnimatedSprite.Position+this.AnimatedSprite.Center, closestEnemy);
            foreach (Attack attack in Attacks)//finds the best attack for the shortest distance
            {
                if ((distanceToTarget < attack.Range) && (minimumDistanceToAttack > attack.Range) && (ViewNotObstructed(collisionLayer, AttackedTarget) || attack.TravelsThroughAll))
                {
                    if ((InsideSafeArea(safeArea,cameraPosition)) || (AttackedTarget != null && AttackedTarget.GetType() != typeof(MainCharacter)))
                    {
                        ActionState = State.Attacking;
                        // Uses the same 90°-plus-atan2 convention as movement, so
                        // SetAttackFrameSequence_FourDirections picks the facing toward the target
                        // centre.
                        float angle = MathHelper.ToRadians(90) + (float)Math.Atan2(closestEnemy.Y - (this.AnimatedSprite.Position.Y + this.AnimatedSprite.Center.Y), closestEnemy.X - (this.AnimatedSprite.Position.X + this.AnimatedSprite.Center.X));
                        this.AnimatedSprite.Rotation = angle;
                        this.AnimatedSprite.CurrentFrameSequenceName = SetAttackFrameSequence_FourDirections();
                        CurrentAttack = attack;
                        // DistanceToTravel records the target distance, and charging attacks add
                        // 50. UpdateAttacking ends the charge once distanceTravelled reaches that
                        // total. Clearing Path means the walk after the attack depends on a fresh
                        // plan.
                        CurrentAttack.attackObject.DistanceToTravel = distanceToTarget;
                        if (CurrentAttack.MovingAttack)
                            CurrentAttack.attackObject.DistanceToTravel += 50;
                        Path.Clear();
                        minimumDistanceToAttack = attack.Range;
                        attacking = true;
                        distanceTravelled = 0;
                        CurrentAttack.ResetCurrentTime();
                    }
                }
            }
            return attacking;
        }

        /// <summary>
        /// Returns true when the point lies less than 90° either side of the sprite's facing, that
        /// is, in front of it. The facing is rebuilt from Rotation as (sin, -cos), which inverts
        /// the 90°-plus-atan2 convention, so rotation 0 faces (0,-1). The dot product is clamped at
        /// 1 so a rounding excess cannot make Acos return NaN. For example, a point straight to the
        /// right of a sprite with rotation 0 gives a dot product of 0, which is 90°, so the result
        /// is false.
        /// </summary>
        public bool LineofSight(Vector2 vector2)
        {
            Vector2 vectorA = new Vector2(vector2.X - (this.AnimatedSprite.Position.X + this.AnimatedSprite.Center.X), vector2.Y - (this.AnimatedSprite.Position.Y + this.AnimatedSprite.Center.Y));
            Vector2 vectorB = Vector2.Zero;
            vectorB.X = (float)Math.Sin(this.AnimatedSprite.Rotation);//top x
            vectorB.Y = (float)Math.Cos(this.AnimatedSprite.Rotation) * -1;//requires a -1 for some reason because y is inversed
            vectorA.Normalize();
            vectorB.Normalize();
            double division = (double)(vectorA.X * vectorB.X) + (double)(vectorA.Y * vectorB.Y);
            if (division > 1)
                division = 1;
            double angleToTarget = Math.Acos(division);
            angleToTarget = MathHelper.ToDegrees((float)angleToTarget);
            if (angleToTarget < 90)
                return true;
            else
                return false;

        }

        //go in a certain direction until it hits a wall, then turn and go in another direction
        private void March(GameTime gameTime, CollisionLayer collisionLayer, List<GameObject> go)
        {
            // With nonzero speed the object walks along Direction, starting downward (0,1) if it
            // has none. It turns through SetMarchingDirection after MAXDISTANCETOMARCH units, or
            // whenever CheckCollisionWithCollisionLayer rejects the new position, in which case it
            // stays in place this frame. With zero speed it instead spins 0.05 radians per call
            // and points Direction along the new facing.
            Vector2 previousPosition;
            if (this.AnimatedSprite.Speed != 0)
            {
                movingDirectly = false;
                if (distanceTravelled > MAXDISTANCETOMARCH) SetMarchingDirection();
                if (this.Direction == Vector2.Zero) this.Direction = new Vector2(0, 1);

                // This product only tests for a zero step; Move computes the actual new position
                // itself.
                Vector2 movement = this.Direction * this.AnimatedSprite.Speed;
                if (movement != Vector2.Zero)
                {
                    previousPosition = this.AnimatedSprite.Position;
                    this.AnimatedSprite.Position = Move(collisionLayer, go);
                    if (!CollisionFunctions.CheckCollisionWithCollisionLayer(this, this.AnimatedSprite.Position, collisionLayer, BlockedInts))
                    {
                        this.AnimatedSprite.Position = previousPosition;
                        SetMarchingDirection();
                    }
                    else
                    {
                        distanceTravelled += Vector2.Distance(this.AnimatedSprite.Position, previousPosition);
                        this.AnimatedSprite.Rotation = (float)MathHelper.ToRadians(90) + (float)Math.Atan2(this.Direction.Y, this.Direction.X);

                       
                    }

                    this.AnimatedSprite.Update(gameTime);
                }
            }
            else//spinning attack
            {
                this.AnimatedSprite.Rotation = this.AnimatedSprite.Rotation + .05f;
                float x = (float)Math.Sin(this.AnimatedSprite.Rotation);
                float y = (float)Math.Cos(this.AnimatedSprite.Rotation) * -1;
                this.Direction = new Vector2(x, y);
                this.Direction.Normalize();
            }
        }

        /// <summary>
        /// Cycles the axis directions down, right, up, left, then down again. Any other Direction,
        /// including a diagonal left by the spin branch, resets to down. distanceTravelled restarts
        /// so each leg is measured afresh.
        /// </summary>
        private void SetMarchingDirection()
        {
            if (this.Direction.X == 0 && this.Direction.Y == 1)
                this.Direction = new Vector2(1, 0);
            else if (this.Direction.X == 1 && this.Direction.Y == 0)
                this.Direction = new Vector2(0, -1);
            else if (this.Direction.X == 0 && this.Direction.Y == -1)
                this.Direction = new Vector2(-1, 0);
            else
                this.Direction = new Vector2(0, 1);

            distanceTravelled = 0;
        }

       

        /// <summary>
        /// Returns the next position for the current state, and callers assign it to the sprite.
        /// Some branches also change Path, Direction, distanceTravelled or AITimer as a side
        /// effect. Branches are tried in order: push-back, direct chase (any state except
        /// Following), stepping along Direction in Marching or Moving, fleeing, direct following,
        /// path following, and finally staying put while discarding a Path cell if one remains.
        /// </summary>
        private Vector2 Move(CollisionLayer collisionLayer, List<GameObject> go)
        {
            Vector2 position;
            // Push-back ignores speed and route: it steps PUSH_BACK_SPEED along pushBackDirection,
            // and a rejected step is replaced by ChangeMovementBasedOnCollisions.
            if (ActionState == State.PushBack)
            {

                position = this.AnimatedSprite.Position + pushBackDirection * PUSH_BACK_SPEED;
                if (!CollisionFunctions.CheckCollisionWithCollisionLayer(this, position, collisionLayer, BlockedInts))
                {
                    position = CollisionFunctions.ChangeMovementBasedOnCollisions(this, collisionLayer, BlockedInts);
                }
                return position;
            }
            else if (movingDirectly && ActionState != State.Following)
            {
                float modifySpeed = 1;

                // Within 100 units of the target, measured centre to centre, the chase triples
                // speed and heads straight for the target's Position. A step that changes position
                // is returned at once. A step that leaves the sprite in place falls through to
                // flock steering, with the tripled speed still applied. The slide correction
                // applies only in Moving.
                if ((AttackedTarget != null) && Vector2.Distance(this.AnimatedSprite.Position+this.AnimatedSprite.Center,AttackedTarget.AnimatedSprite.Position+AttackedTarget.AnimatedSprite.Center) < 100)
                {
                    modifySpeed = 3;
                    Vector2 temp = new Vector2(AttackedTarget.AnimatedSprite.Position.X - this.AnimatedSprite.Position.X, AttackedTarget.AnimatedSprite.Position.Y - this.AnimatedSprite.Position.Y);

                    temp.Normalize();
                    position = this.AnimatedSprite.Position + temp * this.AnimatedSprite.Speed*modifySpeed;
                    if (!CollisionFunctions.CheckCollisionWithCollisionLayer(this, position, collisionLayer, BlockedInts) && ActionState == State.Moving)
                    {
                        position = CollisionFunctions.SlideOffOfCollision(this, collisionLayer, BlockedInts);
                    }
                    if (position != this.AnimatedSprite.Position) return position;
                }

                    // Flock steering comes first. When it yields zero, the direction to the target
                    // is used instead, and if the resulting step still leaves the sprite in place,
                    // the straight step toward the target is tried once more.
                    Vector2 pushAndPullVector = flock.PushAndPullDirection(this);
                    if (pushAndPullVector == Vector2.Zero && AttackedTarget!=null)
                        pushAndPullVector = new Vector2(AttackedTarget.AnimatedSprite.Position.X - this.AnimatedSprite.Position.X, AttackedTarget.AnimatedSprite.Position.Y - this.AnimatedSprite.Position.Y);
                    pushAndPullVector.Normalize();
                    position = this.AnimatedSprite.Position + pushAndPullVector * this.AnimatedSprite.Speed * modifySpeed;

                    if (!CollisionFunctions.CheckCollisionWithCollisionLayer(this, position, collisionLayer, BlockedInts) && ActionState == State.Moving)
                    {
                        position = CollisionFunctions.SlideOffOfCollision(this, collisionLayer, BlockedInts);
                    }
                    if (position == this.AnimatedSprite.Position && AttackedTarget != null)
                    {
                        Vector2 temp = new Vector2(AttackedTarget.AnimatedSprite.Position.X - this.AnimatedSprite.Position.X, AttackedTarget.AnimatedSprite.Position.Y - this.AnimatedSprite.Position.Y);

                        temp.Normalize();
                        position = this.AnimatedSprite.Position + temp * this.AnimatedSprite.Speed * modifySpeed;
                        if (!CollisionFunctions.CheckCollisionWithCollisionLayer(this, position, collisionLayer, BlockedInts) && ActionState == State.Moving)
                        {
                            position = CollisionFunctions.SlideOffOfCollision(this, collisionLayer, BlockedInts);
                        }
                    }
                    
                    return position;
            }
            else if (ActionState == State.Marching || ActionState == State.Moving)
            {
                //adjust our position
                position = this.AnimatedSprite.Position + this.Direction * this.AnimatedSprite.Speed;

                //adjust our position if there is an issue with a collision
                bool hasCollision = CollisionFunctions.CheckCollisionWithCollisionLayer(this,position,collisionLayer,BlockedInts);
                // The straight step was rejected and more than two path cells remain. If the
                // current position itself is rejected, MoveOutOfBlockedArea moves the sprite out.
                // Otherwise the leading cell is dropped and Direction is re-aimed along the next
                // leg. If that step is also rejected, AITimer is pushed just past AI_WAIT_TIME so
                // the next UpdateMoving re-plans at once.
                if (!hasCollision && ActionState == State.Moving && Path.Count>2)
                {
                    if (!CollisionFunctions.CheckCollisionWithCollisionLayer(this, this.AnimatedSprite.Position, collisionLayer, BlockedInts) && ActionState == State.Moving)
                        position = CollisionFunctions.MoveOutOfBlockedArea(this, collisionLayer);
                    else
                    {
                        Path.RemoveAt(0);
                        distanceTravelled = 0;
                        this.Direction = new Vector2(Path[1].X - Path[0].X, Path[1].Y - Path[0].Y);
                        position = this.AnimatedSprite.Position + this.Direction * this.AnimatedSprite.Speed;
                        if (!CollisionFunctions.CheckCollisionWithCollisionLayer(this, position, collisionLayer, BlockedInts) && ActionState == State.Moving)
                        {
                            AITimer = AI_WAIT_TIME+.01f;
                        }
                    }
                }
                else if (!hasCollision)
                    position = this.AnimatedSprite.Position + this.Direction * this.AnimatedSprite.Speed;
                
                return position;
            }
            else if (actionState == State.Fleeing)
            {
                // Makes up to five attempts at a step that changes position, mirroring Direction
                // through TurnDirections after each failed attempt. If all attempts fail, the
                // current position is returned and UpdateFleeing spends none of the flee budget.
                position = this.AnimatedSprite.Position;
                int breakOut = 0;
                while (position == this.AnimatedSprite.Position)
                {
                    if (breakOut > 4)
                    {
                        break;
                    }
                    position = this.AnimatedSprite.Position + this.Direction * this.AnimatedSprite.Speed;
                    if (!CollisionFunctions.CheckCollisionWithCollisionLayer(this, position, collisionLayer, BlockedInts)) position = CollisionFunctions.SlideOffOfCollision(this, collisionLayer, BlockedInts);
                    if (position == this.AnimatedSprite.Position)
                    {
                        this.Direction = TurnDirections();
                    }
                   
                    breakOut++;
                }
                return position;
            }
            else if (ActionState == State.Following && movingDirectly)
            { 
                // Following with a clear line snaps onto Destination once it is closer than one
                // step, so the follower lands exactly on it. Otherwise it steers by flock, falling
                // back to the straight line to Destination.
                float distance = Vector2.Distance(this.AnimatedSprite.Position,Destination);
                if (distance < this.AnimatedSprite.Speed)
                {
                    return Destination;
                }
                else
                {
                    Vector2 pushAndPullVector = flock.PushAndPullDirection(this);
                    if (pushAndPullVector == Vector2.Zero)
                        pushAndPullVector = new Vector2(Destination.X - this.AnimatedSprite.Position.X,Destination.Y - this.AnimatedSprite.Position.Y);

                    pushAndPullVector.Normalize();
                    position = this.AnimatedSprite.Position + pushAndPullVector * this.AnimatedSprite.Speed;

                    if (!CollisionFunctions.CheckCollisionWithCollisionLayer(this, position, collisionLayer, BlockedInts))
                    {
                        position = CollisionFunctions.SlideOffOfCollision(this, collisionLayer, BlockedInts);
                    }
                    return position;
                }
            }
            else if (ActionState == State.Following)
            {
                // Path following. When a step leaves the sprite in place and more than two cells
                // remain, the front cell is dropped and Direction is aimed along the next leg; the
                // position for this frame stays unchanged.
                position = this.AnimatedSprite.Position + this.Direction * this.AnimatedSprite.Speed;
                if (!CollisionFunctions.CheckCollisionWithCollisionLayer(this, position, collisionLayer, BlockedInts)) position = CollisionFunctions.SlideOffOfCollision(this, collisionLayer, BlockedInts);
                if (position == this.AnimatedSprite.Position && Path.Count>2)
                {
                    Path.RemoveAt(0);
                    this.Direction = new Vector2(Path[1].X - Path[0].X, Path[1].Y - Path[0].Y);
                }
                return position;
            }
            else if (!movingDirectly && Path.Count > 0)
            {
                // Reached by states not handled above, such as Attacking. Each call discards one
                // path cell and returns the current position, so the route shrinks while the
                // object stands still.
                Path.RemoveAt(0);
                return this.AnimatedSprite.Position;
            }
            else
                return this.AnimatedSprite.Position;
        }

        /// <summary>
        /// Runs while a stationary attack plays. Attacks with Range 100 or more nudge the attacker
        /// one speed-step along the flock's push/pull vector, which is not normalised here, and
        /// slide instead when the step is rejected. Shorter-range attacks leave the attacker where
        /// it is.
        /// </summary>
        private void MoveAwayFromAllies(CollisionLayer collisionLayer)
        {
            if (currentAttack.Range < 100) return;
            Vector2 vector2 = flock.PushAndPullDirection(this);
            Vector2 position = this.AnimatedSprite.Position + vector2 * this.AnimatedSprite.Speed;
            if (!CollisionFunctions.CheckCollisionWithCollisionLayer(this, position, collisionLayer, BlockedInts))
            {
                this.AnimatedSprite.Position = CollisionFunctions.SlideOffOfCollision(this, collisionLayer, BlockedInts);
            }
            else
                this.AnimatedSprite.Position = position;
        }

        /// <summary>
        /// Multiplies Direction component by component by (-1,1) or (1,-1), depending on whether
        /// RandomFunctions.RandomInt(1, 3) returns 1. For example, (1,0) becomes (-1,0) or stays
        /// (1,0), so an axis-aligned Direction can come back unchanged and the caller's retry loop
        /// tries again.
        /// </summary>
        private Vector2 TurnDirections()
        {

            Vector2 vector2 = Vector2.Zero;
            int randomNum = RandomFunctions.RandomInt(1, 3);
            if (randomNum == 1)
            {
                vector2 = new Vector2(-1, 1);
            }
            else
            {
                vector2 = new Vector2(1, -1);
            }

            return Direction * vector2;

        }

        /// <summary>
        /// Returns one speed-step along tempdirection if the destination cell's index is anything
        /// other than 1, and the current position otherwise. Nothing in this class calls it.
        /// </summary>
        private Vector2 FindOpenSpace(CollisionLayer collisionLayer, Vector2 tempdirection)
        {
            Vector2 position = this.AnimatedSprite.Position + tempdirection * this.AnimatedSprite.Speed;
            if (!(collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(position)) == 1))
            {
                return position;
            }
            else return this.AnimatedSprite.Position;
        }

        /// <summary>
        /// Proposes one step along Direction at the attack's Speed. Invulnerable objects skip the
        /// cell checks entirely. Otherwise, the cells under the new centre and under the four
        /// corners of the sprite box around that centre are tested against BlockedInts. Any match
        /// returns the old position and sets distanceTravelled to 10000. AttackUpdate then sees a
        /// zero-length step and ends the charge.
        /// </summary>
        private Vector2 MoveDuringAttack(CollisionLayer collisionLayer)
        {
            Vector2 position = this.AnimatedSprite.Position + this.Direction * CurrentAttack.Speed;
            if (Invulnerable)
                return position;
            Vector2 center = position + this.AnimatedSprite.Center;

            //create four points around the center of our sprite
            List<Point> points = new List<Point>();
            points.Add(Engine.ConvertPositionToCell(center));
            points.Add(Engine.ConvertPositionToCell(new Vector2(center.X - this.AnimatedSprite.Width / 2, center.Y - this.AnimatedSprite.Height / 2)));
            points.Add(Engine.ConvertPositionToCell(new Vector2(center.X - this.AnimatedSprite.Width / 2, center.Y + this.AnimatedSprite.Height / 2)));
            points.Add(Engine.ConvertPositionToCell(new Vector2(center.X + this.AnimatedSprite.Width / 2, center.Y - this.AnimatedSprite.Height / 2)));
            points.Add(Engine.ConvertPositionToCell(new Vector2(center.X + this.AnimatedSprite.Width / 2, center.Y + this.AnimatedSprite.Height / 2)));

            //check if each point is on a blocked cell
            foreach (Point point in points)
            {
                foreach (int num in BlockedInts)
                {
                    if (collisionLayer.GetCellIndex(point) == num) 
                    {
                        distanceTravelled = 10000;
                        return this.AnimatedSprite.Position;
                    }
                }
            }

            //no collisions would result from the new motion, so return it
            return position;
        }

        /// <summary>
        /// True while the current sequence shows its last frame (index NumberFrames - 1), so the
        /// result depends only on how far the animation has advanced.
        /// </summary>
        public bool TimeToLayDeadIsOver(GameTime gameTime)
        {
            if (this.AnimatedSprite.CurrentFrameSequence.CurrentFrame == this.AnimatedSprite.CurrentFrameSequence.NumberFrames - 1)   
                return true;
            else
                return false;
        }

        #endregion AI
        #region Zombie Commands
        /// <summary>
        /// Searches for a point, treated as a centre, whose own cell and the cells half a width or
        /// half a height away along each axis match none of blockedInts. On a clash, the offset
        /// moves through CollisionFunctions.RotatePoints in 64-unit steps from the original
        /// position. The search ends when a spot is free, or when the rotation comes back to (0,0),
        /// which returns the original position.
        /// </summary>
        public static Vector2 SpawnPosition(Vector2 position, CollisionLayer collisionLayer, int width, int height, List<int> blockedInts)
        {
            Vector2 returnVector = position;
            List<Point> points = new List<Point>();
            bool searchingForPlace = true;
            bool foundPlace = true;
            Point rotation = new Point(0, 0);
            while (searchingForPlace)
            {
                points.Clear();
                foundPlace = true;
                points.Add(new Point((int)returnVector.X / 64, (int)returnVector.Y / 64));
                points.Add(new Point((int)returnVector.X / 64, (int)((returnVector.Y - height / 2) / 64)));
                points.Add(new Point((int)returnVector.X / 64, (int)((returnVector.Y + height / 2) / 64)));
                points.Add(new Point((int)((returnVector.X - width / 2) / 64), (int)(returnVector.Y / 64)));
                points.Add(new Point((int)((returnVector.X + width / 2) / 64), (int)(returnVector.Y / 64)));

                foreach (Point point in points)
                {
                    foreach (int num in blockedInts)
                    {
                        if (collisionLayer.GetCellIndex(point) == num)
                        {
                            foundPlace = false;
                        }
                    }
                }
                if (!foundPlace)
                {
                    rotation = CollisionFunctions.RotatePoints(rotation);
                    returnVector = position + new Vector2(rotation.X * 64, rotation.Y * 64);
                }
                else
                    searchingForPlace = false;
                if (rotation == new Point(0, 0))
                    searchingForPlace = false;
            }

            return returnVector;
        }

        /// <summary>
        /// Places numberZombies[i] objects for each texture in a square spiral of cells around the
        /// first player's cell, sets each to HoldPosition, and adds each to both lists.
        /// numberZombies needs an entry for every texture. Each ring starts at corner (-d,-d),
        /// walks right, down, left and up, and on returning to that corner grows by one. For
        /// example, the first eight fill ring 1 as (-1,-1), (0,-1), (1,-1), (1,0), (1,1), (0,1),
        /// (-1,1), (-1,0), and the ninth starts ring 2 at (-2,-2). The player's own cell is never
        /// used.
        /// </summary>
        public static void StartPosition(List<GameObject> zombieList, List<GameObject> renderList, List<MainCharacter> players, List<int> numberZombies, List<Texture2D> oneofEachZombie)
        {
            //center around main player
            int xModifier = 0;
            int yModifier = 0;
            int distance = 1;
            Point zombieCenterAroundPlayer = Engine.ConvertPositionToCell(players[0].AnimatedSprite.Position);
            xModifier = -distance;
            yModifier = -distance;
            int xIncrement = 1;//start by going right
            int yIncrement = 0;
            int zombieCount = 0;
            int amountOfEachZombie = 0;
            foreach (Texture2D texture in oneofEachZombie)
            {
                amountOfEachZombie = numberZombies[zombieCount];
                for (; amountOfEachZombie > 0; amountOfEachZombie--)
                {
                    GameObject temp = new GameObject();
                    temp = ListofGameObjects.GetGameObjectFromTexture(texture);
                    temp.AnimatedSprite.Position = new Vector2(64 * (zombieCenterAroundPlayer.X + xModifier), 64 * (zombieCenterAroundPlayer.Y + yModifier));
                    temp.ActionState = GameObject.State.HoldPosition;
                    zombieList.Add(temp);
                    renderList.Add(temp);
                    xModifier += xIncrement;
                    yModifier += yIncrement;
                    if (xModifier == -distance && yModifier == -distance)
                    {
                        distance++;
                        xModifier = -distance;
                        yModifier = -distance;
                        xIncrement = 1;
                        yIncrement = 0;
                    }
                    else if (xModifier == distance && yModifier == -distance)
                    {
                        xIncrement = 0;
                        yIncrement = 1;
                    }
                    else if (xModifier == distance && yModifier == distance)
                    {
                        xIncrement = -1;
                        yIncrement = 0;
                    }
                    else if (xModifier == -distance && yModifier == distance)
                    {
                        xIncrement = 0;
                        yIncrement = -1;
                    }
                }
                zombieCount++;
            }

        }

        /// <summary>
        /// Averages the sprites' Position values rather than Position + Center. An empty list
        /// returns Vector2.Zero instead of dividing by zero.
        /// </summary>
        public static Vector2 FindCenter(List<GameObject> zombieList)//finds the center of all the zombies at a certain point in time
        {
            float center_x = 0;
            float center_y = 0;
            float totalX = 0;
            float totalY = 0;
            int total = zombieList.Count;
            foreach (GameObject go in zombieList)
            {
                totalX += go.AnimatedSprite.Position.X;
                totalY += go.AnimatedSprite.Position.Y;
            }
            if (total == 0)
                return Vector2.Zero;
            center_x = totalX / total;
            center_y = totalY / total;
            return new Vector2(center_x, center_y);
        }
        #endregion Zombie Commands

        /// <summary>
        /// Copies position, path, target and direction from another object. Path is assigned by
        /// reference, so both objects then share and modify the same list.
        /// </summary>
        public void SetValuesFromOtherGameObject(GameObject gameObject)
        {
            this.AnimatedSprite.Position = gameObject.AnimatedSprite.Position;
            this.Path = gameObject.Path;
            this.AttackedTarget = gameObject.AttackedTarget;
            this.Direction = gameObject.Direction;
        }
        #region Static Functions

        /// <summary>
        /// Predicts where to aim at gameObject. The travel time is approximated as the distance
        /// from the projectile to the target's centre divided by the sum of projectile and target
        /// speeds, and the target's centre is advanced by Motion times Speed for that time. For
        /// example, distance 300, attack speed 8 and target speed 2 give a time of 30; with Motion
        /// (1,0) the aim point is 60 units right of the centre.
        /// </summary>
        public static Vector2 CalculateTargetToIntercept(GameObject gameObject, AttackObject attackObject)
        {
            Vector2 position = gameObject.AnimatedSprite.Position + gameObject.AnimatedSprite.Center;
            Vector2 motion = gameObject.Motion * gameObject.AnimatedSprite.Speed;
            Vector2 distanceToTarget = position - attackObject.Position;
            float enemyMovingSpeed = gameObject.AnimatedSprite.Speed;
            float distance = distanceToTarget.Length() / (attackObject.Speed + enemyMovingSpeed);//this is the time expressed in terms of the speed
            Vector2 posToEnemy = position + motion * distance;
            return posToEnemy;
        }

        /// <summary>
        /// Picks a spawn cell on a line of cells along one of the camera view's edges, trying up to
        /// four randomly chosen sides. Each side's candidate cells are sampled at random. A cell
        /// whose index is neither -1 nor -2 is returned if AStar reports a clear path from its
        /// centre (the corner plus 32,32) to goal for a 64×64 body, but the first such cell without
        /// a clear path abandons that side. The result is a cell corner (cell × 64), and
        /// Vector2.Zero means no side produced a point.
        /// </summary>
        public static Vector2 FindPlaceToSpawn(CollisionLayer collisionLayer, Camera camera, int width, int height, Vector2 goal)
        {
            int num = RandomFunctions.RandomInt(1, 5);
            int xCoord = width + (int)camera.Position.X;
            int yCoord = (int)camera.Position.Y;
            int counter = 4;
            List<int> blocked = new List<int>();
            List<int> sides = new List<int>();
            sides.Add(0);
            sides.Add(1);
            sides.Add(2);
            sides.Add(3);
            blocked.Add(-1);// nothing in cell
            blocked.Add(-2);
            while (counter > 0)
            {

                num = RandomFunctions.RandomInt(0, sides.Count);
                List<Vector2> points = new List<Vector2>();
                Point point;
                int rnd;
                switch (sides[num])
                {
                    case 0://add points from left to right at the top
                        {
                            // Builds a vertical column at camera x plus width, from the camera's
                            // top downward. The other cases build the left column from the bottom
                            // upward, the top row left to right, and the bottom row right to left,
                            // all snapped to cell corners.
                            xCoord = width + (int)camera.Position.X;
                            yCoord = (int)camera.Position.Y;
                            point = Engine.ConvertPositionToCell(new Vector2(xCoord, yCoord));
                            xCoord = point.X * 64;
                            yCoord = point.Y * 64;
                            while (yCoord < height + (int)camera.Position.Y)
                            {
                                points.Add(new Vector2(xCoord, yCoord));
                                yCoord += 64;
                            }
                            while (points.Count > 1)
                            {
                                rnd = RandomFunctions.RandomInt(0, points.Count);
                                // Cells with index -1 or -2 are rejected as candidates and are
                                // also passed to AStar as blocked. A rejected cell is removed so
                                // it is not drawn again.
                                if ((collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(points[rnd])) != -1 && (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(points[rnd])) != -2)))
                                {
                                    if (AStar.PathIsClearForGameObjectToSpawn(points[rnd] + new Vector2(32, 32), goal, collisionLayer, 64, 64, blocked) == true)
                                        return points[rnd];
                                    else
                                    {
                                        sides.Remove(0);
                                        break;
                                    }
                                }
                                points.Remove(points[rnd]);
                            }
                            sides.Remove(0);
                            break;
                        }
                    case 1://add points from top to bottom on the left
                        {
                            xCoord = (int)camera.Position.X;
                            yCoord = height + (int)camera.Position.Y;
                            point = Engine.ConvertPositionToCell(new Vector2(xCoord, yCoord));
                            xCoord = point.X * 64;
                            yCoord = point.Y * 64;
                            while (yCoord > (int)camera.Position.Y)
                            {
                                points.Add(new Vector2(xCoord, yCoord));
                                yCoord -= 64;
                            }
                            while (points.Count > 1)
                            {
                                rnd = RandomFunctions.RandomInt(0, points.Count);
                                if ((collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(points[rnd])) != -1 && (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(points[rnd])) != -2)))
                                {
                                    if (AStar.PathIsClearForGameObjectToSpawn(points[rnd] + new Vector2(32, 32), goal, collisionLayer, 64, 64, blocked) == true)
                                        return points[rnd];
                                    else
                                    {
                                        sides.Remove(1);
                                        break;
                                    }
                                }
                                points.Remove(points[rnd]);
                            }
                            sides.Remove(1);
                            break;
                        }

                    case 2://add points from right to left on the bottom of the screen
                        {
                            xCoord = (int)camera.Position.X;
                            yCoord = (int)camera.Position.Y;
                            point = Engine.ConvertPositionToCell(new Vector2(xCoord, yCoord));
                            xCoord = point.X * 64;
                            yCoord = point.Y * 64;
                            while (xCoord < width + (int)camera.Position.X)
                            {
                                points.Add(new Vector2(xCoord, yCoord));
                                xCoord += 64;
                            }
                            while (points.Count > 1)
                            {
                                rnd = RandomFunctions.RandomInt(0, points.Count);
                                if ((collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(points[rnd])) != -1 && (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(points[rnd])) != -2)))
                                {
                                    if (AStar.PathIsClearForGameObjectToSpawn(points[rnd] + new Vector2(32, 32), goal, collisionLayer, 64, 64, blocked) == true)
                                        return points[rnd];
                                    else
                                    {
                                        sides.Remove(2);
                                        break;
                                    }
                                }
                                points.Remove(points[rnd]);
                            }
                            sides.Remove(2);
                            break;
                        }
                    case 3://add points from bottom to top on the right side
                        {
                            xCoord = width + (int)camera.Position.X;
                            yCoord = height + (int)camera.Position.Y;
                            point = Engine.ConvertPositionToCell(new Vector2(xCoord, yCoord));
                            xCoord = point.X * 64;
                            yCoord = point.Y * 64;
                            while (xCoord > (int)camera.Position.X)
                            {
                                points.Add(new Vector2(xCoord, yCoord));
                                xCoord -= 64;
                            }
                            while (points.Count > 1)
                            {
                                rnd = RandomFunctions.RandomInt(0, points.Count);
                                if ((collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(points[rnd])) != -1 && (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(points[rnd])) != -2)))
                                {
                                    if (AStar.PathIsClearForGameObjectToSpawn(points[rnd] + new Vector2(32, 32), goal, collisionLayer, 64, 64, blocked) == true)
                                        return points[rnd];
                                    else
                                    {
                                        sides.Remove(3);
                                        break;
                                    }
                                }
                                points.Remove(points[rnd]);
                            }
                            sides.Remove(3);
                            break;
                        }

                }
                counter--;
            }
            return Vector2.Zero;
        }

        /// <summary>
        /// Converts the sprite box to screen space by subtracting the camera position and requires
        /// all four edges to lie strictly inside safeArea, so touching an edge counts as outside.
        /// For example, with a safe area 800 wide starting at 0, a 32-wide sprite at screen x 768
        /// has its right edge at 800, which is not less than 800, so it is outside.
        /// </summary>
        private bool InsideSafeArea(Rectangle safeArea, Vector2 cameraPosition)
        {
            if ((int)(this.AnimatedSprite.Position.X - cameraPosition.X) > safeArea.Left
                && (int)(this.AnimatedSprite.Position.Y - cameraPosition.Y) > safeArea.Top
                && (int)(this.AnimatedSprite.Position.X - cameraPosition.X + this.AnimatedSprite.Width) < safeArea.Right
                && (int)(this.AnimatedSprite.Position.Y - cameraPosition.Y + this.AnimatedSprite.Height) < safeArea.Bottom)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Treats pos as cell coordinates and returns that cell's world corner by scaling by 64;
        /// for example, (3,5) becomes (192,320).
        /// </summary>
        public static Vector2 FindPlaceToSpawnNearPosition(CollisionLayer collisionLayer, Vector2 pos, List<GameObject> list)
        {
            return pos*64;
        }

        /// <summary>
        /// Reverses Direction and enters Fleeing with a 200-unit budget that UpdateFleeing counts
        /// down. movingDirectly is cleared because Move checks the direct-chase branch before the
        /// Fleeing branch.
        /// </summary>
        public void Flee()
        {
            this.Direction *= new Vector2(-1, -1);
            ActionState = State.Fleeing;
            distanceTravelled = 200;
            alreadyFleed = true;
            movingDirectly = false;
        }

        /// <summary>
        /// Returns false once the sprite's row (Position.Y / 64) is beyond a third of height, and
        /// true otherwise. For example, height 30 gives a limit of 10 by integer division, so a
        /// sprite at y 700 (row 10.9) returns false.
        /// </summary>
        public bool CheckNotOverWall(int height)//test to see if you can pass a wall like a ghost
        {
            Vector2 position = this.AnimatedSprite.Position;
            position /= 64;
            if (height/3 < position.Y)
                return false;
            return true;
        }
        #endregion Static Functions
    }
}
