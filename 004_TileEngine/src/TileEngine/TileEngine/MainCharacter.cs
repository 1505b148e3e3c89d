/*
 * Drives one gamepad-controlled character, which can lead the zombies or fight as a human. Each
 * frame UpdateGamePad must run first, because it keeps the previous and current pad snapshots that
 * the fresh-press helpers compare; the caller then runs the order, attack, grab, power-up and
 * Movement checks. Movement picks one state per frame, in the order push-back, blocking, charging,
 * then free walking, testing moves against a CollisionLayer and clamping to the camera's safe
 * area. On the zombie side the character gives Follow, Attack or Hold orders and lays zombies out
 * in rows behind itself; on the human side it matches InputAttacks moves to CharacterClass attacks
 * and levels up through that class. Contact damage starts a timed push-back, and the shared Effect
 * then grants a second of invulnerability.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TileEngine
{
    /// <summary>
    /// Extends GameObject with input from one PlayerIndex. The allegiance field starts as "zombies"
    /// and decides which branch of CheckCollisionWithGameObjects applies. charClass must be
    /// assigned before CheckHumanAttack, CheckBlock, CheckLevelUp or the skill methods run, because
    /// they read it without a null check.
    /// </summary>
    public class MainCharacter:GameObject
    {
        /// <summary>
        /// Maximum reach for CheckGrabbing, in pixels between sprite centers once the target's half
        /// width is subtracted. It is static and writable, so changing it affects every instance.
        /// </summary>
        public static  float GRAB_DISTANCE=16;

        /// <summary>
        /// Attacks available on the zombie side. The constructor adds a single bite, and
        /// CheckAttack and CheckFastAttack only ever use index 0.
        /// </summary>
        private List<Attack> zombieAttacks = new List<Attack>();

       /// <summary>
       /// Content path of this character's sprite sheet, in the same form as the FastZombie and
       /// StrongZombie paths that GenerateUpgradedZombie returns.
       /// </summary>
       public static string DEFAULT_FILE= "Sprites/zombie1";
        

        public List<Attack> ZombieAttacks
        {
            get { return zombieAttacks; }
            set { zombieAttacks = value; }
        }
        
        bool grabbing = false;
        /// <summary>
        /// Set by CheckGrabbing to the nearest grabbable human, or to null. While it is not null,
        /// Movement skips its free-walk branch and the player does not walk.
        /// </summary>
        GameObject grabbedGameObject = null;

        
        /// <summary>
        /// Last non-zero Motion. Movement saves it before zeroing Motion, so it still holds a
        /// heading on frames when the stick is idle.
        /// </summary>
        Vector2 lastMotion = Vector2.Zero;


        public bool Grabbing
        {
            get { return grabbing; }
            set { grabbing = value; }
        }

        public GameObject GrabbedGameObject
        {
            get { return grabbedGameObject; }
            set { grabbedGameObject = value; }
        }

        private bool updateZombieFollow;

        bool menuLoaded=false;

        private GameObject powerUp = null;

        /// <summary>
        /// Timed bonuses shared by push-back, power-ups and the contact checks. Its Invulnerable
        /// flag stops contact damage, and its SpeedChange is added to the sprite speed while
        /// walking.
        /// </summary>
        private Effect positiveEffect = new Effect();

        #region Properties

        public GameObject PowerUp
        {
            get { return powerUp; }
            set { powerUp = value; }
        }

        public Vector2 LastMotion
        {
            get { return lastMotion; }
            set { lastMotion = value; }

        }

        public Vector2 AttackPosition = Vector2.Zero;

        public bool MenuLoaded
        {
            get { return menuLoaded; }
            set { menuLoaded = value; }
        }

        float AttackCircleRadius = 10;

        /// <summary>
        /// While this is true, Movement drives the player along PushBackDirection instead of
        /// reading the sticks, and CheckGrabbing, CheckHumanAttack and contact damage all return
        /// early.
        /// </summary>
        bool pushBack = false;

        public bool PushBack
        {
            get { return pushBack; }
            set { pushBack = value; }
        }

        /// <summary>
        /// Seconds since CheckFollowing last rebuilt the formation. It only grows while the order
        /// is Following.
        /// </summary>
        double timeSinceLastFollow = 0;
        bool autoTarget=true;

        public bool AutoTarget
        {
            get { return autoTarget; }
            set { autoTarget = value; }
        }


       

       
        

        /// <summary>
        /// Seconds of push-back left. Movement counts it down and clears PushBack once the value
        /// drops below zero.
        /// </summary>
        float pushBackTime;

        public float PushBackTime
        {
            get { return pushBackTime; }
            set { pushBackTime = value; }
        }


        /// <summary>
        /// Order currently given to the zombies, changed by CheckOrders. The Attacking order maps
        /// to the zombies' Moving state.
        /// </summary>
        GameObject.OrderState orderState = GameObject.OrderState.Attacking;

        public GameObject.OrderState OrderState
        {
            get { return orderState; }
            set { orderState = value; }
        }

        

        public Effect PositiveEffect
        {
            get { return positiveEffect; }
            set { positiveEffect = value; }
        }

        PlayerIndex playersIndex;

       

        public PlayerIndex PlayersIndex
        {
            get { return playersIndex; }
            set { playersIndex = value; }
        }


        /// <summary>
        /// Previous and current pad snapshots. UpdateGamePad shifts new into old, so it must run
        /// exactly once per frame before any method compares them. A second call in the same frame
        /// makes both snapshots equal, and then no fresh-press test can fire.
        /// </summary>
        GamePadState oldGamePadState;
        GamePadState newGamePadState;

        /// <summary>
        /// Cursor position in pixels. UpdateCursor moves it with the right stick, CursorClampToArea
        /// bounds it, and TransportPlayerToCursor reads it.
        /// </summary>
        Vector2 cursorVector = Vector2.Zero;

        public Vector2 CursorVector
        {
            get { return cursorVector; }
            set { cursorVector = value; }
        }

        Texture2D cursor;
        public Texture2D Cursor
        {
            get { return cursor; }
            set { cursor = value; }
        }



        Dictionary<string, int> weapons = new Dictionary<string, int>();
       
        int energy;

        public int Energy
        {
            get { return energy; }
            set { energy = value; }
        }

        public int MaxEnergy
        {
            get { return maxEnergy; }
            set { maxEnergy = value; }
        }
        bool blocking = false;


        

        /// <summary>
        /// Aim direction. When the absolute values of its components sum past 0.4, its angle
        /// becomes the sprite rotation. The stick helpers return it when both sticks are centred,
        /// and a bouncing charge overwrites it with the reflected heading.
        /// </summary>
        Vector2 directionalVector = new Vector2(1, 0);

        public bool Blocking
        {
            get { return blocking; }
            set { blocking = value; }
        }

        public Vector2 DirectionalVector
        {
            get { return directionalVector; }
            set { directionalVector = value; }
        }

       

        /// <summary>
        /// Upper bound for energy. SetUpHitPointsAndEnergy copies the class maximum into it and
        /// refills energy to match.
        /// </summary>
        int maxEnergy=0;

       

        

        /// <summary>
        /// Class that owns the human attack list, the selected skill index, attack levels and the
        /// hit point and energy maxima.
        /// </summary>
        CharacterClass charClass;

        public CharacterClass CharClass
        {
            get { return charClass; }
            set { charClass = value; }
        }


        /// <summary>
        /// Turns pad input into named moves. CheckHumanAttack matches its PlayerMoves by name
        /// against the class attacks, and HoldingAttackDown scans its Moves.
        /// </summary>
        InputAttacks inputAttacks;

        public InputAttacks InputAttack
        {
            get 
            { 
                return inputAttacks;

            }
            set { inputAttacks = value; }
        }

       

        #endregion 

        /// <summary>
        /// Human attacks started by CheckHumanAttack. This class only adds entries, so anything
        /// added on earlier frames stays in the list.
        /// </summary>
        List<Attack> currentAttacks = new List<Attack>();

        public List<Attack> CurrentAttacks
        {
            get { return currentAttacks; }
            set { currentAttacks = value; }
        }


        public GamePadState NewGamePadState
        {
            get { return newGamePadState; }
            set { newGamePadState = value; }
        }

        /// <summary>
        /// Called when this character is hit. It only switches to the "dead" frame sequence and
        /// leaves HitPoints unchanged.
        /// </summary>
        public override void TargetHit()
        {
            this.AnimatedSprite.CurrentFrameSequenceName = "dead";
        }

        /// <summary>
        /// Selects the sprint control in Sprinting. True means clicking the left stick; false means
        /// holding either trigger past half way.
        /// </summary>
        private bool newControllerSetUp = true;

        public bool NewControllerSetUp
        {
            get { return newControllerSetUp; }
            set { newControllerSetUp = value; }
        }

        #region Constructors

        /// <summary>
        /// Base setup that every other constructor runs first through this(). It sets the
        /// zombie-side defaults of 5 hit points and 10 energy, facing right.
        /// </summary>
        public MainCharacter()
        {
            Name = "Player";
            allegiance = "zombies";
            this.Direction = new Vector2(1, 0);
          
            flock = new Flock(0, 100, 75, 0.25f);
            // StartHitPoints copies the initial value and later caps healing in AddHealthToChar.
            HitPoints = 5;
            StartHitPoints = HitPoints;
            // Cell values passed as BlockedInts to every collision test below, so cells marked -1
            // or -2 stop the player. SetZombiesToFollow also moves a zombie on when its slot's
            // cell index is -1.
            BlockedInts.Add(-1);
            BlockedInts.Add(-2);
            CurrentAttack = null;
            Energy = 10;
            MaxEnergy = 10;
            
            // The only zombie attack. Its name "attack" is also the frame sequence that
            // CheckAttack switches to, and LoadFrameSequences defines that sequence.
            ZombieAttacks.Add(new Attack(new BiteMark(), 20, 0.5f, this, false, "attack"));

        }

        public MainCharacter(PlayerIndex playerInd)
            :this()
        {
            playersIndex = playerInd;
            // Binds move detection to the same pad that UpdateGamePad reads. The other
            // constructors leave inputAttacks null and playersIndex at PlayerIndex.One, the enum's
            // zero value.
            InputAttack = new InputAttacks(playersIndex);
        }

        

        public MainCharacter(Texture2D texture)
            : this()
        {
            // Zombie sheet of 64 by 64 frames, four per row, using the sequences from the
            // parameterless LoadFrameSequences.
            this.AnimatedSprite = new AnimatedSprite(texture, 64, 64, 4);
            LoadFrameSequences();
        }

        public MainCharacter(string name, Texture2D texture)
            : this()
        {
            Name = name;
            // This constructor and the sized one below add no frame sequences of their own.
            this.AnimatedSprite = new AnimatedSprite(texture);
        }

        public MainCharacter(Texture2D texture, string typeOfLevel)
            : this()
        {
            this.AnimatedSprite = new AnimatedSprite(texture, 64, 64, 4);
            LoadFrameSequences(typeOfLevel);
        }

        public MainCharacter(string name, Texture2D texture, int width, int height, int frames)
            : this()
        {
            Name = name;
            this.AnimatedSprite = new AnimatedSprite(texture, width, height, frames);
        }

        public MainCharacter(Texture2D texture, int width, int height, int frames)
            : this("", texture, width, height, frames)
        {

        }

        public MainCharacter(AnimatedSprite s)
            : this()
        {
            this.AnimatedSprite = s;

        }

        #endregion

        #region LoadFrameSequences

        /// <summary>
        /// Zombie sequences. "attack" and "fastattack" use the same frames at 10 and 50 frames per
        /// second, so a fast bite plays five times quicker. "dead" holds one frame at half a frame
        /// per second. The sprite must already have a "default" sequence, because its rate is set
        /// first.
        /// </summary>
        private void LoadFrameSequences()
        {
            this.AnimatedSprite.FrameSequences["default"].FramesPerSecond = 10;
            this.AnimatedSprite.AddFrameSequence("attack", new FrameAnimationSequence(4, 64, 64, 0, 64));
            this.AnimatedSprite.FrameSequences["attack"].FramesPerSecond = 10;
            this.AnimatedSprite.AddFrameSequence("fastattack", new FrameAnimationSequence(4, 64, 64, 0, 64));
            this.AnimatedSprite.FrameSequences["fastattack"].FramesPerSecond = 50;

            this.AnimatedSprite.AddFrameSequence("dead", new FrameAnimationSequence(1, 64, 64, 0, 64));
            this.AnimatedSprite.FrameSequences["dead"].FramesPerSecond = .5f;

            this.AnimatedSprite.Speed = 1;

        }

        /// <summary>
        /// Picks the sheet layout from the level name. Only the exact string "ZombieLevel" selects
        /// the 32-pixel zombie frames; any other value, null included, falls through to the
        /// eight-direction layout.
        /// </summary>
        private void LoadFrameSequences(string typeOfLevel)
        {
            #region Zombie Level
            if (typeOfLevel == "ZombieLevel")
            {
                this.AnimatedSprite.FrameSequences["default"].FramesPerSecond = 10;
                this.AnimatedSprite.AddFrameSequence("attack", new FrameAnimationSequence(3, 32, 32, 0, 32));
                this.AnimatedSprite.FrameSequences["attack"].FramesPerSecond = 10;
                this.AnimatedSprite.AddFrameSequence("fastattack", new FrameAnimationSequence(3, 32, 32, 0, 32));
                this.AnimatedSprite.FrameSequences["fastattack"].FramesPerSecond = 50;

                this.AnimatedSprite.AddFrameSequence("dead", new FrameAnimationSequence(1, 64, 32, 0, 64));
                this.AnimatedSprite.FrameSequences["dead"].FramesPerSecond = .5f;

                // Movement multiplies Motion by this speed, so it is the step in pixels per
                // Movement call before SpeedChange and sprinting are applied.
                this.AnimatedSprite.Speed = 1.5f;

            }
            #endregion

            #region normal level 
            else
            {
                // Eight-direction layout with one sequence per compass direction. Walks use four
                // frames at 10 frames per second and attacks use two frames at 4. The last
                // argument steps by 64 for each sequence: 0 to 448 for walks and 512 to 960 for
                // attacks.
                this.AnimatedSprite.FrameSequences["default"].FramesPerSecond = 10;

                this.AnimatedSprite.AddFrameSequence("WALKUP", new FrameAnimationSequence(4, 64, 64, 0, 0));
                this.AnimatedSprite.FrameSequences["WALKUP"].FramesPerSecond = 10;

                this.AnimatedSprite.AddFrameSequence("WALKUPRIGHT", new FrameAnimationSequence(4, 64, 64, 0, 64));
                this.AnimatedSprite.FrameSequences["WALKUPRIGHT"].FramesPerSecond = 10;

                this.AnimatedSprite.AddFrameSequence("WALKRIGHT", new FrameAnimationSequence(4, 64, 64, 0, 128));
                this.AnimatedSprite.FrameSequences["WALKRIGHT"].FramesPerSecond = 10;

                this.AnimatedSprite.AddFrameSequence("WALKDOWNRIGHT", new FrameAnimationSequence(4, 64, 64, 0, 192));
                this.AnimatedSprite.FrameSequences["WALKDOWNRIGHT"].FramesPerSecond = 10;

                this.AnimatedSprite.AddFrameSequence("WALKDOWN", new FrameAnimationSequence(4, 64, 64, 0, 256));
                this.AnimatedSprite.FrameSequences["WALKDOWN"].FramesPerSecond = 10;

                this.AnimatedSprite.AddFrameSequence("WALKDOWNLEFT", new FrameAnimationSequence(4, 64, 64, 0, 320));
                this.AnimatedSprite.FrameSequences["WALKDOWNLEFT"].FramesPerSecond = 10;

                this.AnimatedSprite.AddFrameSequence("WALKLEFT", new FrameAnimationSequence(4, 64, 64, 0, 384));
                this.AnimatedSprite.FrameSequences["WALKLEFT"].FramesPerSecond = 10;

                this.AnimatedSprite.AddFrameSequence("WALKUPLEFT", new FrameAnimationSequence(4, 64, 64, 0, 448));
                this.AnimatedSprite.FrameSequences["WALKUPLEFT"].FramesPerSecond = 10;



                this.AnimatedSprite.AddFrameSequence("ATTACKUP", new FrameAnimationSequence(2, 64, 64, 0, 512));
                this.AnimatedSprite.FrameSequences["ATTACKUP"].FramesPerSecond = 4;

                this.AnimatedSprite.AddFrameSequence("ATTACKUPRIGHT", new FrameAnimationSequence(2, 64, 64, 0, 576));
                this.AnimatedSprite.FrameSequences["ATTACKUPRIGHT"].FramesPerSecond = 4;

                this.AnimatedSprite.AddFrameSequence("ATTACKRIGHT", new FrameAnimationSequence(2, 64, 64, 0, 640));
                this.AnimatedSprite.FrameSequences["ATTACKRIGHT"].FramesPerSecond = 4;

                this.AnimatedSprite.AddFrameSequence("ATTACKDOWNRIGHT", new FrameAnimationSequence(2, 64, 64, 0, 704));
                this.AnimatedSprite.FrameSequences["ATTACKDOWNRIGHT"].FramesPerSecond = 4;

                this.AnimatedSprite.AddFrameSequence("ATTACKDOWN", new FrameAnimationSequence(2, 64, 64, 0, 768));
                this.AnimatedSprite.FrameSequences["ATTACKDOWN"].FramesPerSecond = 4;

                this.AnimatedSprite.AddFrameSequence("ATTACKDOWNLEFT", new FrameAnimationSequence(2, 64, 64, 0, 832));
                this.AnimatedSprite.FrameSequences["ATTACKDOWNLEFT"].FramesPerSecond = 4;

                this.AnimatedSprite.AddFrameSequence("ATTACKLEFT", new FrameAnimationSequence(2, 64, 64, 0, 896));
                this.AnimatedSprite.FrameSequences["ATTACKLEFT"].FramesPerSecond = 4;

                this.AnimatedSprite.AddFrameSequence("ATTACKUPLEFT", new FrameAnimationSequence(2, 64, 64, 0, 960));
                this.AnimatedSprite.FrameSequences["ATTACKUPLEFT"].FramesPerSecond = 4;

                this.AnimatedSprite.Speed = 1.9f;
                // Only this layout sets NoRotate; the zombie layout leaves it unchanged.
                NoRotate = true;
            }
            #endregion

        }
        #endregion

        #region UpdateGamePad

        /// <summary>
        /// retrieves the state of the game pad
        /// </summary>
        public void UpdateGamePad()
        {
            // Order matters: new is copied into old before the pad is read, which keeps one frame
            // of history. The fresh-press helpers and FindNextTarget compare the two snapshots to
            // spot a press that began this frame.
            oldGamePadState = newGamePadState;
            newGamePadState = GamePad.GetState(playersIndex);
        }

        #endregion

        #region ChangeTextures

        /// <summary>
        /// Swaps to another sheet during play. A new AnimatedSprite is built and nothing is copied
        /// from the old one, then the sequences for the level type are reloaded.
        /// </summary>
        public void ChangeTextures(Texture2D texture, string typeOfLevel, Texture2D cursorTex)
        {
            this.AnimatedSprite = new AnimatedSprite(texture, 64, 64, 4);
            LoadFrameSequences(typeOfLevel);
            cursor = cursorTex;

        }

        #endregion
       
        #region CheckGrabbing

        /// <summary>
        /// Finds the nearest living non-zombie that is in reach and in line of sight, and marks it
        /// Held. The reach test subtracts the target's half width, but the stored best value is the
        /// raw distance. Example: with GRAB_DISTANCE 16, a target 40 pixels away with Center.X 32
        /// passes, since 40 - 32 = 8 is under 16; later targets must then have distance - Center.X
        /// under 40. During push-back nothing changes.
        /// </summary>
        public void CheckGrabbing(List<GameObject> npcList)
        {
            
            if (!PushBack)
            {
                GameObject closestGo = null;
                float closestGoValue = GRAB_DISTANCE;
                float distance;
                foreach (GameObject go in npcList)
                {
                    if (go.allegiance == "zombies") continue;
                    if (!go.Alive) continue;


                    distance = Vector2.Distance(this.AnimatedSprite.Position + this.AnimatedSprite.Center, go.AnimatedSprite.Position + go.AnimatedSprite.Center);

                    if (closestGoValue > distance - go.AnimatedSprite.Center.X && LineofSight(go.AnimatedSprite.Position + go.AnimatedSprite.Center))
                    {
                        closestGo = go;
                        closestGoValue = distance;
                    }
                }
                

                // A target that is attacking can still be grabbed unless its current attack is a
                // moving one. When no target qualifies, the grab is released by setting null.
                if (closestGo != null&&(closestGo.ActionState!=State.Attacking ||!closestGo.CurrentAttack.MovingAttack))
                {
                    GrabbedGameObject = closestGo;
                    closestGo.ActionState = GameObject.State.Held;


                    // Turns to face the grabbed target. The rotation is 90 degrees plus atan2 of
                    // the direction, the formula used throughout, so 0 means facing up the screen.
                    // A target straight to the right gives direction (1, 0), atan2 0 and rotation
                    // 90 degrees.
                    Vector2 direction = closestGo.AnimatedSprite.Position + closestGo.AnimatedSprite.Center - (this.AnimatedSprite.Position + this.AnimatedSprite.Center);
                    direction.Normalize();
                    float rotation;
                    if (direction == Vector2.Zero)
                        rotation = (float)MathHelper.ToRadians(90) + (float)Math.Atan2((double)direction.Y, (double)direction.X);
                    else
                        rotation = (float)MathHelper.ToRadians(90) + (float)Math.Atan2((double)direction.Y, (double)direction.X);

                    this.AnimatedSprite.Rotation = rotation;
                }
                else
                {
                    GrabbedGameObject = null;
                }
            
            }
        }

        #endregion

        #region CheckOrders

        /// <summary>
        /// Buttons are read as held, not as fresh presses, so the order is applied again every
        /// frame the button stays down. If several are held, X wins over Y and Y wins over B.
        /// </summary>
        public void CheckOrders(List<GameObject> zombies, Dictionary<Texture2D,int> numberOfZombiesToControl, 
            List<Texture2D> oneofEachZombie, CollisionLayer collisionLayer)
        {
            if (newGamePadState.Buttons.X == ButtonState.Pressed)
            {
                orderState = GameObject.OrderState.Following;
                SetZombiesToFollow(zombies,numberOfZombiesToControl, oneofEachZombie,collisionLayer);
            }
            else if (newGamePadState.Buttons.Y == ButtonState.Pressed)
            {
                orderState = GameObject.OrderState.Attacking;
                SetZombiesToAttack(zombies);
            }
            else if (newGamePadState.Buttons.B == ButtonState.Pressed)
            {
                orderState = GameObject.OrderState.HoldPosition;
                SetZombiesToHoldPosition(zombies);
            }
            
        }

        #endregion

       

        #region CheckFollowing

        /// <summary>
        /// While the order is Following, the formation is rebuilt once more than a second has
        /// passed, so the zombies keep up with a moving player. Time only builds up on frames that
        /// don't rebuild. At 60 frames per second a rebuild comes about every 61 frames.
        /// </summary>
        public void CheckFollowing(List<GameObject> zombieList, Dictionary<Texture2D, int> numberOfZombiesToControl, List<Texture2D> oneOfEachZombieList,CollisionLayer collisionLayer,GameTime gameTime)
        {
            if (orderState == GameObject.OrderState.Following&&timeSinceLastFollow>1)
            {
                SetZombiesToFollow(zombieList,numberOfZombiesToControl,oneOfEachZombieList,collisionLayer);
                timeSinceLastFollow = 0;
            }
            else if (orderState == GameObject.OrderState.Following)
                timeSinceLastFollow += gameTime.ElapsedGameTime.TotalSeconds;
        }

        #endregion

        #region SetZombieActionState

        /// <summary>
        /// Returns the state a zombie should take under the current order. For Following it also
        /// points the zombie's Destination at the player's sprite position, without the row offset
        /// that SetZombiesToFollow adds.
        /// </summary>
        public GameObject.State SetZombieActionState(GameObject go)
        {
            if (orderState == GameObject.OrderState.Following)
            {
                go.Destination = this.AnimatedSprite.Position;
                return GameObject.State.Following;
            }
            else if (orderState == GameObject.OrderState.HoldPosition)
                return GameObject.State.HoldPosition;
            else
                return GameObject.State.Moving;

        }

        #endregion

        #region SetHoldPosition

        /// <summary>
        /// Puts every zombie in the list into HoldPosition at once.
        /// </summary>
        private void SetZombiesToHoldPosition(List<GameObject> zombies)
        {
            foreach (GameObject go in zombies)
                go.ActionState = GameObject.State.HoldPosition;
            
        }

        #endregion

        #region SetZombiesToAttack

        /// <summary>
        /// The Attacking order puts every zombie back into Moving.
        /// </summary>
        private void SetZombiesToAttack(List<GameObject> zombies)
        {
            foreach (GameObject go in zombies)
                go.ActionState = GameObject.State.Moving;
        }

        #endregion

        #region SetZombiesToFollow

        /// <summary>
        /// Lays the zombies out in rows behind the player. The row length is the ceiling of the
        /// square root of the total count in numberZombies; for example, 10 zombies give ceil(3.16)
        /// = 4. Zombies are placed in groups by texture, in the order of oneofEachZombie, so a
        /// zombie whose texture is not in that list gets no new destination.
        /// </summary>
        private void SetZombiesToFollow(List<GameObject> zombies, Dictionary<Texture2D, int> numberZombies, List<Texture2D> oneofEachZombie, 
            CollisionLayer collisionLayer)
        {
            int tempInt = 0;
            foreach (KeyValuePair<Texture2D, int> kp in numberZombies)
                 tempInt += kp.Value;

            

             double counter =  Math.Ceiling(Math.Sqrt(tempInt));
            // With Direction (1, 0), right is (0, -1) and down is (-1, 0). Each slot is modCounter
            // widths along right and modCount widths along down, so the rows run across the
            // player's heading, behind the player.
            Vector2 right = new Vector2(this.Direction.Y, -this.Direction.X);
            Vector2 down = new Vector2(-this.Direction.X, -this.Direction.Y);

            // modCounter is the sideways slot and modCount is the row. With counter 4 the first
            // row takes slots -2, -1, 1, 2 and 3, and the next row starts at -1. With counter 3
            // the first row starts at the float -1.5, so it runs -1.5, -0.5, 0.5, 1.5, while later
            // rows restart at (int)(-1.5) = -1.
            float modCounter = 0;
            float modCount = 0;
            modCounter = (float)(-counter / 2);
            tempInt = 0;
            foreach (Texture2D tex in oneofEachZombie)
            {
                foreach (GameObject go in zombies)
                {
                    if (go.AnimatedSprite.Texture != tex)
                        continue;

                    // Slot 0 of the first row is the player's own position, so it is skipped.
                    if (modCounter == 0 && modCount == 0)
                        modCounter++;
                    go.ActionState = GameObject.State.Following;
                    go.Destination = this.AnimatedSprite.Position + modCounter * right * go.AnimatedSprite.Width + down * modCount * go.AnimatedSprite.Width;

                    // While the slot's cell index is -1, the zombie moves on to the next slot,
                    // starting a new row when the current one is full. Skipped slots are used up
                    // and are not kept for later zombies.
                    while (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(go.Destination)) == -1)
                    {
                        if (tempInt >= counter)
                        {
                            tempInt = 0;
                            modCounter = (int)(-counter / 2);
                            modCount++;

                        }
                        modCounter++;
                        tempInt++;
                        go.Destination = this.AnimatedSprite.Position + modCounter * right * go.AnimatedSprite.Width + down * modCount * go.AnimatedSprite.Width;
                    }

                    // Moves to the next slot after placing. Once tempInt reaches the row length,
                    // the row restarts one width further back.
                    if (tempInt >= counter)
                    {
                        tempInt =0;
                        modCounter = (int)(-counter / 2);
                        modCount++;

                    }
                    modCounter++;
                    tempInt++;
                }


            }

        }

        #endregion

        #region Movement

        /// <summary>
        /// Runs once per frame after the pad is read. The branches are exclusive and tested in
        /// order: push-back, blocking, charging, then free walking. Free walking adds only one
        /// condition of its own, that nothing is grabbed. CheckCollisionWithCollisionLayer
        /// returning true means the tested position is free. Each moving branch clamps the sprite
        /// to the camera's safe area before adding currentMove.
        /// </summary>
        public void Movement(CollisionLayer collisionLayer, bool freezeCamera, Camera camera,
          int tileMapWidth, int tileMapHeight, Rectangle safeArea, GameTime gameTime)
        {

            #region Set up key variables

            // Saved before Motion is zeroed below, so LastMotion keeps the last heading even on
            // idle frames.
            if (Motion != Vector2.Zero)
                lastMotion = Motion;


            // Push-back ends one frame after PushBackTime goes negative, because the countdown
            // sits at the end of the push-back branch. A time of 0.5 at 60 frames per second lasts
            // about 31 frames.
            if (PushBackTime < 0)
            {
                PushBack = false;
               
                
            }

            Motion = Vector2.Zero;
            Vector2 currentMove = Vector2.Zero;
           
            #endregion

            #region Set up Push Backs

            if (PushBack)
            {
                // Push-back moves at PUSH_BACK_SPEED along PushBackDirection and ignores the
                // sticks. If the next spot is blocked, the player stops for that frame instead of
                // sliding.
                ActionState = State.HoldPosition;
                Vector2 direction = PushBackDirection * PUSH_BACK_SPEED;
                currentMove = direction;
                if (CollisionFunctions.CheckCollisionWithCollisionLayer(this, this.AnimatedSprite.Position + currentMove, collisionLayer, BlockedInts))
                    this.AnimatedSprite.IsAnimating = true;
                else
                {
                    this.AnimatedSprite.IsAnimating = false;
                    currentMove = Vector2.Zero;
                }



                this.AnimatedSprite.ClampToArea((int)camera.Position.X + safeArea.Left,
               (int)camera.Position.Y + safeArea.Top, safeArea.Right + (int)camera.Position.X,
               safeArea.Bottom + (int)camera.Position.Y);
                if (this.AnimatedSprite.IsAnimating)
                    this.AnimatedSprite.Position += currentMove;

                PushBackTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;

                // Any push-back also grants one second of invulnerability, refreshed only once it
                // has run out. CheckCollisionWithGameObjects skips damage while that flag is set,
                // so hits do not stack during the knock-back.
                if (!PositiveEffect.Invulnerable)
                {
                    positiveEffect.ImplementInvulnerability();
                    positiveEffect.SecondsLeft = 1;

                }
            }
            #endregion

            #region Blocking

            else if (ActionState == State.Blocking)
            {
                // While blocking, the player does not move; only the facing follows
                // directionalVector.
                float rotation = (float)MathHelper.ToRadians(90) + (float)Math.Atan2((double)directionalVector.Y, (double)directionalVector.X);
                this.AnimatedSprite.Rotation = rotation;



            }
            #endregion

            #region Charging

            else if (ActionState == State.Charging)
            {
                // Charging heads where the sprite faces. X = sin(rotation) and Y = -cos(rotation)
                // reverse the rotation formula used elsewhere, so rotation 0 gives (0, -1),
                // straight up, and rotation 90 degrees gives (1, 0).
                Vector2 tempVect = Vector2.Zero;
                tempVect.X = (float)Math.Sin(this.AnimatedSprite.Rotation);
                tempVect.Y = (float)Math.Cos(this.AnimatedSprite.Rotation) * -1;

                Motion = tempVect;
                currentMove = Motion * chargeSpeed;

                if (CollisionFunctions.CheckCollisionWithCollisionLayer(this, this.AnimatedSprite.Position + currentMove, collisionLayer, BlockedInts))
                {
                    this.AnimatedSprite.IsAnimating = true;

                }
                else
                {
                    // On a blocked step with Bounce, each axis is tested on its own. A blocked
                    // axis is mirrored, and if the mirrored step is also blocked that axis is set
                    // to zero. Example: charging right into a wall with heading (1, 0) flips X to
                    // -1 and the charge carries on to the left. If both axes end at zero, the
                    // charge stops in HoldPosition.
                    if (Bounce)
                    {
                        Vector2 xDir = new Vector2(tempVect.X, 0);
                        Vector2 yDir = new Vector2(0, tempVect.Y);


                        if (!CollisionFunctions.CheckCollisionWithCollisionLayer(this, this.AnimatedSprite.Position + xDir * chargeSpeed, collisionLayer, BlockedInts))
                        {
                            tempVect.X = -tempVect.X;

                            xDir = new Vector2(tempVect.X, 0);

                            if (!CollisionFunctions.CheckCollisionWithCollisionLayer(this, this.AnimatedSprite.Position + xDir * chargeSpeed, collisionLayer, BlockedInts))
                            {
                                tempVect.X = 0;

                            }



                        }
                        if (!CollisionFunctions.CheckCollisionWithCollisionLayer(this, this.AnimatedSprite.Position + yDir * chargeSpeed, collisionLayer, BlockedInts))
                        {
                            tempVect.Y = -tempVect.Y;

                            yDir = new Vector2(0, tempVect.Y);

                            if (!CollisionFunctions.CheckCollisionWithCollisionLayer(this, this.AnimatedSprite.Position + yDir * chargeSpeed, collisionLayer, BlockedInts))
                            {
                                tempVect.Y = 0;

                            }


                        }

                        // The new heading is normalised and written to directionalVector,
                        // Direction and rotation, so the next frame's sine and cosine continue
                        // along the bounce.
                        if (tempVect != Vector2.Zero)
                        {
                            tempVect.Normalize();
                            directionalVector = tempVect;
                            float rotation = (float)MathHelper.ToRadians(90) + (float)Math.Atan2((double)directionalVector.Y, (double)directionalVector.X);
                            this.AnimatedSprite.Rotation = rotation;
                            Motion = tempVect;
                            this.Direction = tempVect;
                            currentMove = Motion * chargeSpeed;
                            this.AnimatedSprite.IsAnimating = true;
                        }
                        else
                            ActionState = State.HoldPosition;
                    }
                    else
                    {
                        // Without Bounce the charge ends at the first blocked step, after sliding
                        // as far as ChangePlayerMovementBasedOnCollisions allows.
                        currentMove = CollisionFunctions.ChangePlayerMovementBasedOnCollisions(this, collisionLayer, BlockedInts) - this.AnimatedSprite.Position;

                        this.AnimatedSprite.IsAnimating = true;

                        ActionState = State.HoldPosition;
                    }



                }
                // A step that would leave the safe area, measured relative to the camera, also
                // ends the charge; the sprite is still clamped and moved this frame.
                if (this.AnimatedSprite.Position.X + currentMove.X - camera.Position.X < safeArea.Left ||
                    this.AnimatedSprite.Position.X + currentMove.X - camera.Position.X > safeArea.Right ||
                    this.AnimatedSprite.Position.Y + currentMove.Y - camera.Position.Y < safeArea.Top ||
                     this.AnimatedSprite.Position.Y + currentMove.Y - camera.Position.Y > safeArea.Bottom)
                {
                    this.AnimatedSprite.IsAnimating = true;
                    ActionState = State.HoldPosition;
                }
                this.AnimatedSprite.ClampToArea((int)camera.Position.X + safeArea.Left,
                    (int)camera.Position.Y + safeArea.Top, safeArea.Right + (int)camera.Position.X,
                    safeArea.Bottom + (int)camera.Position.Y);

                this.AnimatedSprite.Position += currentMove;

            }


            #endregion

            #region Grabbed Object/Pushback/Action State is Blocking/Charging
            else if (GrabbedGameObject == null && !PushBack && ActionState != State.Blocking && ActionState != State.Charging)
            {
                if (newGamePadState.Triggers.Right > 2)
                {
                   
                    float rotation = (float)MathHelper.ToRadians(90) + (float)Math.Atan2((double)directionalVector.Y, (double)directionalVector.X);
                    this.AnimatedSprite.Rotation = rotation;
              
                }
                else
                {
                    // Stick up is positive Y but screen Y grows downward, so Y is negated. The
                    // D-pad takes over when the stick is centred.
                    Vector2 tempP = (newGamePadState.ThumbSticks.Left) + Vector2.Zero;
                    Motion = new Vector2(tempP.X, -tempP.Y);

                    if (Motion == Vector2.Zero)
                        Motion = GetDirectionFromGamePad();
                }

                //Rotation Shoot
                if (Math.Abs(directionalVector.X) + Math.Abs(directionalVector.Y) > .4)
                {
                

                    // Facing follows directionalVector, not the walking direction, and only
                    // changes when its components' absolute values sum past 0.4. A small aim input
                    // therefore leaves the previous rotation in place.
                    float rotation = (float)MathHelper.ToRadians(90) + (float)Math.Atan2((double)directionalVector.Y, (double)directionalVector.X);

                    this.AnimatedSprite.Rotation = rotation;
                }


                #region Check if there is movement and Update Animatino 8 Directions

                // Inputs whose absolute components sum to 0.2 or less count as idle. Anything
                // summing past 1 is normalised: (0.7, 0.7), which sums to 1.4, becomes length 1,
                // while (0.3, 0.4) keeps its smaller speed.
                if (Motion != Vector2.Zero && Math.Abs(Motion.X) + Math.Abs(Motion.Y) > .2)
                {
                    Vector2 tempMotion = Motion;

                    if (Math.Abs(tempMotion.X) + Math.Abs(tempMotion.Y) > 1)
                        tempMotion.Normalize();

                    Motion = tempMotion;
                    this.Direction = Motion;

                    // Speed is the sprite speed plus the effect's SpeedChange, doubled while
                    // Sprinting. With speed 1.9 and no bonus, the player moves 1.9 pixels per
                    // call, or 3.8 when sprinting.
                    if (Sprinting())
                        currentMove = Motion * (this.AnimatedSprite.Speed + positiveEffect.SpeedChange) * 2;
                    else
                        currentMove = Motion * (this.AnimatedSprite.Speed + positiveEffect.SpeedChange);
                  

                    if (CollisionFunctions.CheckCollisionWithCollisionLayer(this, this.AnimatedSprite.Position + currentMove, collisionLayer, BlockedInts))
                    {
                        this.AnimatedSprite.IsAnimating = true;

                    }
                    else
                    {
                        // A blocked step is replaced by the slide position that
                        // ChangePlayerMovementBasedOnCollisions returns, turned back into an
                        // offset by subtracting the current position.
                        currentMove = CollisionFunctions.ChangePlayerMovementBasedOnCollisions(this, collisionLayer, BlockedInts) - this.AnimatedSprite.Position;

                        this.AnimatedSprite.IsAnimating = true;


                    }

                    

                   // The walking sequence can only change once 0.1 seconds have passed since the
                   // last change, and never while a zombie attack is running. Small stick wobbles
                   // between two directions therefore don't switch rows every frame. TimeToChange
                   // restarts at zero on each switch.
                   if (TimeToChange > .1 && CurrentAttack == null)
                      {
                           string nextAnimation = SetFrameSequence_EightDirections();

                           if (nextAnimation != this.AnimatedSprite.CurrentFrameSequenceName)
                           {
                               this.AnimatedSprite.CurrentFrameSequenceName = nextAnimation;
                               TimeToChange = 0;
                           }
                           else
                           {
                               this.AnimatedSprite.IsAnimating = true;
                           }
                      }
                      else
                       {
                           this.AnimatedSprite.IsAnimating = true;
                           TimeToChange += (float)gameTime.ElapsedGameTime.TotalSeconds;
                      }

                    this.AnimatedSprite.ClampToArea((int)camera.Position.X + safeArea.Left,
                    (int)camera.Position.Y + safeArea.Top, safeArea.Right + (int)camera.Position.X,
                    safeArea.Bottom + (int)camera.Position.Y);

                    this.AnimatedSprite.Position += currentMove;

                }

                #endregion

                #region Stop Animation

                else if (ActionState == State.Attacking)
                    this.AnimatedSprite.IsAnimating = true;
                else if (this.AnimatedSprite.CurrentFrameSequence.CurrentFrame > 0)
                    this.AnimatedSprite.IsAnimating = true;
                else
                {
                    // When idle, the animation keeps running while attacking or until the cycle
                    // returns to frame 0, so a step is not frozen halfway. Only then is the
                    // directional sequence set and the animation stopped.
                    string nextAnimation = SetFrameSequence_EightDirections();
                    this.AnimatedSprite.CurrentFrameSequenceName = nextAnimation;

                    this.AnimatedSprite.IsAnimating = false;
                }

                #endregion
            }
            #endregion
        }

        #endregion

        #region CheckAttack

        public AttackObject CheckAttack()
        {

            // Starts the zombie bite on a fresh right-trigger press when no attack is running. The
            // caller gets the attack object to place in the world; null means no attack started.
            // CurrentAttack stays set until ReturnToDefault sees it finish.
            if (IsNewRightTriggerPress() && CurrentAttack == null)
            {

                CurrentAttack = ZombieAttacks[0];

                this.AnimatedSprite.CurrentFrameSequenceName = CurrentAttack.Name;
                CurrentAttack.AlreadyAttacked = true;
                return CurrentAttack.attackObject;

            }
            else return null;
        }

        /// <summary>
        /// Human attacks: every class attack whose name matches one of this frame's PlayerMoves
        /// starts, unless it is cooling down or its effect is already active. Energy is checked
        /// only against the selected left attack. CoolDown is set to MaxCooldown right after a
        /// match, so a move listed twice starts once when MaxCooldown is positive.
        /// </summary>
        public void CheckHumanAttack()
        {
            if (InputAttack.PlayerMoves.Count > 0)
            {
                if (PushBack)
                    return;
                if (charClass.ListOfAttacks[charClass.SelectedLeftAttackIndex].EnergyCost > Energy)
                    return;

                foreach (Attack a in CharClass.ListOfAttacks)
                {
                    foreach (Move m in InputAttack.PlayerMoves)
                    {
                        if (a.Name == m.Name)
                        {
                            if (a.CoolDown > 0)
                                continue;

                            #region Multi Do not Stack Checks

                            // A Charge while charging, a SpeedBurst while sprite speed is above 2,
                            // a StaticCharge while static charged and an InvisibilityAttack while
                            // invisible are all skipped. Types are compared exactly, so subclasses
                            // do not match.
                            if (ActionState == State.Charging && a.attackObject.GetType() == typeof(Charge))
                                continue;

                            if (this.AnimatedSprite.Speed > 2 && a.attackObject.GetType() == typeof(SpeedBurst))
                                continue;

                            if (ActionState == State.StaticCharged && a.attackObject.GetType() == typeof(StaticCharge))
                                continue;

                            if (Invisibility && a.attackObject.GetType() == typeof(InvisibilityAttack))
                                continue;
                            #endregion

                            a.CoolDown = a.MaxCooldown;
                            CurrentAttacks.Add(a);
                           
                        }
                    }



                }
                // CurrentAttacks is not cleared here, so entries left from earlier frames also
                // stop the early return.
                if (CurrentAttacks.Count == 0)
                    return;
                // The attack sequence replaces the walking one, and ActionState becomes Attacking,
                // which keeps Movement's idle branch animating.
                this.AnimatedSprite.CurrentFrameSequenceName = SetAttackFrameSequence_EightDirections();

                ActionState = State.Attacking;

                if (ActionState != State.Charging)
                {

                    //Rotation Shoot
                    if (Math.Abs(directionalVector.X) + Math.Abs(directionalVector.Y) > .4)
                    {


                        float rotation = (float)MathHelper.ToRadians(90) + (float)Math.Atan2((double)directionalVector.Y, (double)directionalVector.X);

                        this.AnimatedSprite.Rotation = rotation;
                    }



                }
            }

           
        }

        /// <summary>
        /// Same as CheckAttack but without the trigger test, so any call starts a bite when no
        /// attack is running.
        /// </summary>
        public AttackObject CheckFastAttack()
        {
            
            if (CurrentAttack == null)
            {

                CurrentAttack = ZombieAttacks[0];

                this.AnimatedSprite.CurrentFrameSequenceName = CurrentAttack.Name;
                CurrentAttack.AlreadyAttacked = true;
                return CurrentAttack.attackObject;

            }
            else return null;

            
        }


        #endregion

        #region CheckPowerUp

        /// <summary>
        /// Needs the left shoulder held and no attack running. Picks the first neutral object whose
        /// center is in the same tile cell as the player's center, stores it as the one held
        /// power-up, replacing any earlier one, and returns it; otherwise returns null.
        /// </summary>
        public GameObject CheckPowerUpPickUp(List<GameObject> neutrals)
        {
            if (newGamePadState.Buttons.LeftShoulder == ButtonState.Pressed&& CurrentAttack==null)
            {
                foreach (GameObject go in neutrals)
                {
                    if (Engine.ConvertPositionToCell(go.AnimatedSprite.Position + go.AnimatedSprite.Center) ==
                        Engine.ConvertPositionToCell(this.AnimatedSprite.Position + this.AnimatedSprite.Center))
                    {
                        powerUp = go;
                        return go;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only sets MenuLoaded; the flag is not cleared here.
        /// </summary>
        public void CheckLoadMenu()
        {
            if (newGamePadState.Buttons.Start == ButtonState.Pressed)
            {
                
                    MenuLoaded = true;
            }
        }

        /// <summary>
        /// Advances the shared effect by the frame time and returns the result of its Update.
        /// </summary>
        public bool RunEffect(GameTime gameTime)
        {
            bool runningEffect = positiveEffect.Update(gameTime);

            return runningEffect;

        }

        /// <summary>
        /// Uses the held power-up while the right shoulder is down, matching its exact type to one
        /// effect. The power-up is used up whatever its type and the method returns true; false
        /// means nothing was used. ChangeWeapons reads the same button.
        /// </summary>
        public bool CheckPowerUpUse()
        {

            if (powerUp != null)
            {
                if (newGamePadState.Buttons.RightShoulder == ButtonState.Pressed)
                {
                    if (powerUp.GetType() == typeof(Invulnerability))
                    {
                        positiveEffect.ImplementInvulnerability();
                    }
                    if (powerUp.GetType() == typeof(SpeedBonus))
                    {
                        positiveEffect.ImplementSpeedIncrease();
                    }
                    if (powerUp.GetType() == typeof(SpinningBites))
                    {
                        positiveEffect.ImplementFastAttack();
                    }
                    if (powerUp.GetType() == typeof(RandomPowerUp))
                    {
                        positiveEffect.ImplementRandomEffect();
                    }
                    powerUp = null;
                    return true;
                }
                else return false;

            }
            else return false;

        }

        /// <summary>
        /// Adds the defeated object's experience and returns that amount as text.
        /// </summary>
        public string AddExperienceToChar(GameObject go)
        {
            string experienceString = "";
            experienceString = go.Experience.ToString();
            Experience += go.Experience;
            return experienceString;
        }

        public void AddEnergyToChar(int amount)
        {
            energy += 5;
        }

        /// <summary>
        /// Heals 5 and caps the result at StartHitPoints; for example, 3 of 5 becomes 8 and is cut
        /// back to 5.
        /// </summary>
        public void AddHealthToChar(int amount)
        {
            HitPoints += 5;
            if (HitPoints > StartHitPoints)
                HitPoints = StartHitPoints;
        }




        #endregion

        #region ChangeWeapons

        /// <summary>
        /// Fresh shoulder presses step through the class's skills: left passes true and right
        /// passes false. Holding a button steps only once.
        /// </summary>
        public void ChangeWeapons()
        {
            if (IsNewLeftShoulderButtonPress())
                CharClass.SelectNextSkill(true);

            if (IsNewRightShoulderPress())
                CharClass.SelectNextSkill(false);


        }

        /// <summary>
        /// Fresh-press tests: true only on the frame the button goes down, because the previous
        /// snapshot must still show it up. The trigger versions need the old value strictly below
        /// 0.5 and the new one strictly above, so a trigger resting at exactly 0.5 never fires.
        /// </summary>
        private bool IsNewRightShoulderPress()
        {
            return newGamePadState.Buttons.RightShoulder == ButtonState.Pressed &&
            oldGamePadState.Buttons.RightShoulder == ButtonState.Released;
        }

        private bool IsNewLeftShoulderButtonPress()
        {
            return newGamePadState.Buttons.LeftShoulder == ButtonState.Pressed &&
             oldGamePadState.Buttons.LeftShoulder == ButtonState.Released;
        }

        private bool IsNewRightTriggerPress()
        {
            return newGamePadState.Triggers.Right > .5 && oldGamePadState.Triggers.Right < .5;
        }

        private bool IsNewLeftTriggerPress()
        {
            return newGamePadState.Triggers.Left > .5 && oldGamePadState.Triggers.Left < .5;
        }

        #endregion

       
        #region ReturnToDefault

        /// <summary>
        /// Ends the zombie attack once CurrentAttack.CheckAttack reports it done. The walking
        /// sequence comes back, CurrentAttack is cleared so CheckAttack can fire again, and the
        /// state returns to Moving.
        /// </summary>
        public void ReturnToDefault(GameTime gameTime)
        {
            if (CurrentAttack != null)
            {
                if (CurrentAttack.CheckAttack(gameTime))
                {

                    this.AnimatedSprite.CurrentFrameSequenceName = SetFrameSequence_EightDirections();


                    CurrentAttack = null;
                    ActionState = State.Moving;



                }
            }
        }

        #endregion

        #region CheckCollisionWithGameObjects

        /// <summary>
        /// Contact damage. It is skipped while invulnerable, invisible, charging, protected by the
        /// effect, or already pushed back. Each touching living enemy deals damage and starts a
        /// half-second push-back. With several contacts in one frame, each deals damage and the
        /// last one sets the push direction.
        /// </summary>
        public void CheckCollisionWithGameObjects(List<GameObject> humanList, List<GameObject> zombieList)
        {
            if (Invulnerable || Invisibility)
                return;
            if (ActionState == State.Charging)
                return;
            if (!PositiveEffect.Invulnerable)
            {
                if (!PushBack)
                {
                    float distance = 0;
                    float radiiSum = 0;

                    #region zombies

                    if (allegiance == "zombies")
                    {
                        foreach (GameObject gameObject in humanList)
                        {
                            GameObject go = gameObject;
                            if (!go.Alive)
                                continue;
                            distance = Vector2.Distance(go.AnimatedSprite.Position + go.AnimatedSprite.Center, this.AnimatedSprite.Position + this.AnimatedSprite.Center);
                            // Zombie-side contact needs the centers closer than half the sum of
                            // the half widths, so two 64-pixel sprites touch under (32 + 32) / 2 =
                            // 32 pixels.
                            radiiSum = (go.AnimatedSprite.Width / 2) + (this.AnimatedSprite.Width / 2);

                            radiiSum /= 2;

                            if (distance < radiiSum)
                            {

                                // Damage comes from the toucher's running attack, or from its
                                // first listed attack when none is running, so Attacks needs at
                                // least one entry.
                                if (go.CurrentAttack != null)
                                    HitPoints -= go.CurrentAttack.attackObject.Damage;
                                else
                                    HitPoints -= go.Attacks[0].attackObject.Damage;
                                PushBack = true;
                                PushBackTime = .5f;
                                Vector2 newDirection = this.AnimatedSprite.Position +
                                        this.AnimatedSprite.Center - (go.AnimatedSprite.Position + this.AnimatedSprite.Center);
                                // The push direction runs from the toucher's sprite position to
                                // the player's and is normalised.
                                newDirection.Normalize();
                                PushBackDirection = newDirection;


                            }
                        }
                    }

                    #endregion

                    #region humans
                    if (allegiance == "humans")
                    {
                        foreach (GameObject gameObject in zombieList)
                        {
                            GameObject go = gameObject;
                            if (!go.Alive)
                                continue;

                            // Human-side contact skips a zombie whose current attack's type is
                            // exactly Leap. It uses the full sum of half widths, 64 pixels for two
                            // 64-pixel sprites.
                            if (go.CurrentAttack != null && go.CurrentAttack.GetType() == typeof(Leap))
                                continue;

                            distance = Vector2.Distance(go.AnimatedSprite.Position + go.AnimatedSprite.Center, this.AnimatedSprite.Position + this.AnimatedSprite.Center);
                            radiiSum = (go.AnimatedSprite.Width / 2) + (this.AnimatedSprite.Width / 2);

                            if (distance < radiiSum)
                            {

                                if (go.CurrentAttack != null)
                                    HitPoints -= go.CurrentAttack.attackObject.Damage;
                                else
                                    HitPoints -= go.Attacks[0].attackObject.Damage;
                                PushBack = true;
                                PushBackTime = .5f;
                                Vector2 newDirection = this.AnimatedSprite.Position +
                                        this.AnimatedSprite.Center - (go.AnimatedSprite.Position + this.AnimatedSprite.Center);
                                newDirection.Normalize();
                                PushBackDirection = newDirection;


                            }
                        }
                    }
                    #endregion
                }
            }
        }

        #endregion

        #region ClampPlayerToCamera

        /// <summary>
        /// Keeps the sprite inside a box that starts at the camera position with the given width
        /// and height. With camera X 100, width 800 and sprite width 64, X may range from 100 to
        /// 836. Each axis is fixed on its own, and the left or top edge is checked first.
        /// </summary>
        public void ClampPlayerToCamera(Camera camera, int mapWidthInPixels, int mapHeightInPixels)
        {

            if (camera.Position.X > this.AnimatedSprite.Position.X)
                this.AnimatedSprite.Position = new Vector2(camera.Position.X, this.AnimatedSprite.Position.Y);
            else if (camera.Position.X + mapWidthInPixels < this.AnimatedSprite.Position.X + this.AnimatedSprite.Width)
                this.AnimatedSprite.Position = new Vector2(camera.Position.X + mapWidthInPixels - this.AnimatedSprite.Width, this.AnimatedSprite.Position.Y);

            if (camera.Position.Y > this.AnimatedSprite.Position.Y)
                this.AnimatedSprite.Position = new Vector2(this.AnimatedSprite.Position.X, camera.Position.Y);
            else if (camera.Position.Y + mapHeightInPixels < this.AnimatedSprite.Position.Y + this.AnimatedSprite.Height)
                this.AnimatedSprite.Position = new Vector2(this.AnimatedSprite.Position.X, camera.Position.Y + mapHeightInPixels - this.AnimatedSprite.Height);


        }

        #endregion

        #region CheckPlayerSquashed

        /// <summary>
        /// If the player's current position fails the collision test, as when a blocked cell
        /// overlaps it, hit points drop to zero at once.
        /// </summary>
        public void CheckPlayerSquashing(CollisionLayer collisionLayer)
        {
            if (!CollisionFunctions.CheckCollisionWithCollisionLayer(this, this.AnimatedSprite.Position, collisionLayer, BlockedInts))
                HitPoints = 0;

        }

        #endregion

        #region UpdateCursor

        /// <summary>
        /// Moves the cursor 5 pixels per call at full right-stick deflection, with Y negated for
        /// screen coordinates. CursorClampToArea keeps it in bounds afterwards.
        /// </summary>
        public void UpdateCursor()
        {
            Vector2 gamePadVector = newGamePadState.ThumbSticks.Right;
            CursorVector += new Vector2(gamePadVector.X, -gamePadVector.Y) * 5;


        }

        /// <summary>
        /// Clamps to 0 to width and 0 to height. The writes go through the cursorVector field
        /// because CursorVector returns a copy of the struct, and C# does not allow assigning to a
        /// member of that copy.
        /// </summary>
        public void CursorClampToArea(int width, int height)
        {
            if (CursorVector.X > width)
                cursorVector.X = width;
            if (CursorVector.Y > height)
                cursorVector.Y = height;
            if (CursorVector.X < 0)
                cursorVector.X = 0;
            if (CursorVector.Y < 0)
                cursorVector.Y = 0;
        }

        #endregion

        #region GetDirection

        /// <summary>
        /// D-pad direction. When both are pressed, up wins over down and right wins over left.
        /// Diagonals are normalised, so down-right gives about (0.707, 0.707).
        /// </summary>
        public Vector2 GetDirectionFromGamePad()
        {
            Vector2 tempDirection = Vector2.Zero;
            if (newGamePadState.DPad.Down == ButtonState.Pressed)
                tempDirection.Y = 1;
            if (newGamePadState.DPad.Up == ButtonState.Pressed)
                tempDirection.Y = -1;
            if (newGamePadState.DPad.Left == ButtonState.Pressed)
                tempDirection.X = -1;
            if (newGamePadState.DPad.Right == ButtonState.Pressed)
                tempDirection.X = 1;

            if (tempDirection != Vector2.Zero)
                tempDirection.Normalize();
            return tempDirection;

        }

        /// <summary>
        /// Returns the left stick with Y negated, or directionalVector when the stick is exactly
        /// centred.
        /// </summary>
        public Vector2 GetDirectionFromLeftStick()
        {
            if (newGamePadState.ThumbSticks.Left + Vector2.Zero != Vector2.Zero)
                return new Vector2(newGamePadState.ThumbSticks.Left.X, -newGamePadState.ThumbSticks.Left.Y);
            else
                return directionalVector;

        }

        /// <summary>
        /// Prefers the right stick, then the left stick, then the stored directionalVector.
        /// </summary>
        public Vector2 GetDirectionFromRightStick()
        {
            if (newGamePadState.ThumbSticks.Right + Vector2.Zero != Vector2.Zero)
                return new Vector2(newGamePadState.ThumbSticks.Right.X, -newGamePadState.ThumbSticks.Right.Y);
            else if (newGamePadState.ThumbSticks.Left + Vector2.Zero != Vector2.Zero)
                return new Vector2(newGamePadState.ThumbSticks.Left.X, -newGamePadState.ThumbSticks.Left.Y);
            else
                return directionalVector;

        }


        #endregion
        
        #region GenerateUpgradedZombie

        /// <summary>
        /// Chooses which zombie sheet to spawn from the selected left attack: exactly
        /// FastZombieAttack gives the fast zombie, anything else the strong one.
        /// </summary>
        public string GenerateUpgradedZombie()
        {

            if (charClass.ListOfAttacks[charClass.SelectedLeftAttackIndex].attackObject.GetType() == typeof(FastZombieAttack))
            {
                return FastZombie.DEFAULT_FILE;
            }
           

            return StrongZombie.DEFAULT_FILE;


        }
        #endregion
        
        #region LoadSkillsToCharacter

        /// <summary>
        /// Raises the first four class attacks until their levels in AttackLevelDictionary reach
        /// the given values. A value at or below the current level does nothing, because levels are
        /// never lowered.
        /// </summary>
        public void LoadSkillsToCharacter(int skill0, int skill1, int skill2, int skill3, int skill4, int skill5,
            int skill6, int skill7, int skill8, int skill9, int skill10)
        {
            while (skill0 > charClass.AttackLevelDictionary[charClass.ListOfAttacks[0]]) { charClass.AttackLevelUp(0); }
            while (skill1 > charClass.AttackLevelDictionary[charClass.ListOfAttacks[1]]) { charClass.AttackLevelUp(1); }
            while (skill2 > charClass.AttackLevelDictionary[charClass.ListOfAttacks[2]]) { charClass.AttackLevelUp(2); }
            while (skill3 > charClass.AttackLevelDictionary[charClass.ListOfAttacks[3]]) { charClass.AttackLevelUp(3); }
        
        }
        #endregion

        #region CheckBlock
        /// <summary>
        /// Only a WarriorClass blocks, and only while the left shoulder is held and no attack is
        /// running. Releasing the button while Blocking restores Moving and the default sequence.
        /// </summary>
        public void CheckBlock()
        {

            if (charClass.GetType() == typeof(WarriorClass) && newGamePadState.IsButtonDown(Buttons.LeftShoulder) && CurrentAttack == null)
            {
                ActionState = State.Blocking;
                this.AnimatedSprite.CurrentFrameSequenceName = "shield";

            }
            else if (ActionState == State.Blocking)
            {
                ActionState = State.Moving;
                this.AnimatedSprite.CurrentFrameSequenceName = "default";
                blocking = false;

            }
        }

        #region BlockedObject
        /// <summary>
        /// Decides whether a blocking player stops an attack at attackObjectPos. newDirection
        /// points from the attack to the player, and tempVect is the facing taken from rotation;
        /// they roughly cancel when the player faces the attack. Facing up (0, -1) with the attack
        /// above gives newDirection (0, 1) and sum (0, 0): blocked. From behind the sum is (0, -2):
        /// not blocked. From the side it is (1, -1), still blocked because the bound is inclusive.
        /// An attack at the player's center counts as blocked.
        /// </summary>
        public bool BlockedObject(Vector2 attackObjectPos)
        {
            if (ActionState != State.Blocking)
                return false;
            else
            {
                Vector2 newDirection = this.AnimatedSprite.Position +
                        this.AnimatedSprite.Center - attackObjectPos ;
                if (newDirection != Vector2.Zero)
                {
                    newDirection.Normalize();
                   
                    Vector2 tempVect = Vector2.Zero;
                    tempVect.X = (float)Math.Sin(this.AnimatedSprite.Rotation);
                    tempVect.Y = (float)Math.Cos(this.AnimatedSprite.Rotation) * -1;
                    Vector2 sum = tempVect + newDirection;


                   if (sum.X > 1 || sum.X < -1 || sum.Y > 1 || sum.Y < -1)
                        return false;
                    else return true;

                }

                return true;

            }
        }
        #endregion
        #endregion

        #region TransportPlayerToCursor
        /// <summary>
        /// Moves the player to the cursor's cell when that cell's index is not -1, setting the
        /// sprite position to the cell coordinates times 64.
        /// </summary>
        public void TransportPlayerToCursor(CollisionLayer collisionLayer)
        {
            Point collisionLayerIndex = Engine.ConvertPositionToCell(cursorVector + new Vector2(8,8));

            if (collisionLayer.GetCellIndex(collisionLayerIndex) != -1)
            {
                this.AnimatedSprite.Position = new Vector2(collisionLayerIndex.X * 64, collisionLayerIndex.Y * 64);

            }
        }
        #endregion

        #region CheckLevelUp
        /// <summary>
        /// When the class reports that Experience reaches the next level, the level rises by one,
        /// hit points and energy refill to the new maxima, and a LEVEL UP! message is queued at the
        /// player. At most one level is gained per call.
        /// </summary>
        public void CheckLevelUp(List<OnScreenMessage> onScreenMessages)
        {
            if (charClass.CheckLevelUp(Experience))
            {
                charClass.Level += 1;
                SetUpHitPointsAndEnergy();

                onScreenMessages.Add(new OnScreenMessage(this.AnimatedSprite.Position, "LEVEL UP!"));
                
            }
        }
        #endregion

        #region SetUpHitPointsAndEnergy
        /// <summary>
        /// Refills to the class maxima. StartHitPoints also caps AddHealthToChar.
        /// </summary>
        public void SetUpHitPointsAndEnergy()
        {
            StartHitPoints = charClass.GetMaxHitPoints();
            HitPoints = StartHitPoints;
            MaxEnergy = charClass.GetMaxEnergy();
            energy = maxEnergy;

        }
        #endregion

        #region IsNewAPress
        public bool IsNewAPress()
        {
            return newGamePadState.Buttons.A == ButtonState.Pressed && oldGamePadState.Buttons.A == ButtonState.Released;
        }
        #endregion

        #region FindClosestZombie

        /// <summary>
        /// Auto-targeting: finds the nearest living zombie within 1000 pixels that lies inside a
        /// cone of under 45 degrees either side of the facing and has a clear view. A current
        /// target inside the cone sets the limit to its own distance, so it stays chosen unless
        /// another zombie at that distance or nearer is in view. A current target outside the cone
        /// sets no limit.
        /// </summary>
        public void FindClosestAcceptableTarget(List<GameObject> zombieList, CollisionLayer collisionLayer)
        {
            float value = 1000f;

          

            // A target with no hit points left is dropped before anything else.
            if (AttackedTarget != null && AttackedTarget.HitPoints <= 0)
            {
                AttackedTarget = null;
            }
            else if (AttackedTarget != null)
            {
                Vector2 direction = new Vector2(AttackedTarget.AnimatedSprite.Position.X + AttackedTarget.AnimatedSprite.Center.X -
                   (this.AnimatedSprite.Position.X + this.AnimatedSprite.Center.X),
                   AttackedTarget.AnimatedSprite.Position.Y + AttackedTarget.AnimatedSprite.Center.Y -
                   (this.AnimatedSprite.Position.Y + this.AnimatedSprite.Center.Y));
                float rotation = (float)MathHelper.ToRadians(90) + (float)Math.Atan2((double)direction.Y, (double)direction.X);

                if (Math.Abs(MathHelper.ToDegrees(rotation) - MathHelper.ToDegrees(this.AnimatedSprite.Rotation)) <45)
                {
                    value = Vector2.Distance(this.AnimatedSprite.Position + this.AnimatedSprite.Center, AttackedTarget.AnimatedSprite.Position + AttackedTarget.AnimatedSprite.Center);
                }
            }
            float tempDistance;
            foreach (GameObject go in zombieList)
            {

             


                if (!go.Alive) continue;

                tempDistance = Vector2.Distance(this.AnimatedSprite.Position + this.AnimatedSprite.Center, go.AnimatedSprite.Position + go.AnimatedSprite.Center);

                if (tempDistance > value) continue;


                Vector2 direction = new Vector2(go.AnimatedSprite.Position.X + go.AnimatedSprite.Center.X -
                   (this.AnimatedSprite.Position.X + this.AnimatedSprite.Center.X),
                   go.AnimatedSprite.Position.Y + go.AnimatedSprite.Center.Y -
                   (this.AnimatedSprite.Position.Y + this.AnimatedSprite.Center.Y));
                float rotation = (float)MathHelper.ToRadians(90) + (float)Math.Atan2((double)direction.Y, (double)direction.X);

                if (Math.Abs(MathHelper.ToDegrees(rotation) - MathHelper.ToDegrees(this.AnimatedSprite.Rotation)) <  45)
                {
                    // The view check runs only for candidates that are already within the limit
                    // and inside the cone.
                    bool clearShot = ViewNotObstructed(collisionLayer,go);
                    if (clearShot)
                    {
                        value = tempDistance;
                        AttackedTarget = go;

                    }
                }
                
            

            }
            // A value above 999 means neither the kept target nor the scan set a limit, so no
            // target is left.
            if( value >999)
            AttackedTarget=null;
        }

        #endregion

        #region FindNextZombieTarget
        /// <summary>
        /// Manual targeting. A dead target, or one touching or beyond the safe area relative to the
        /// camera, is dropped first. On the frame a trigger crosses 0.4, the search steps away from
        /// the current target, forward for the right trigger and backward for the left, wrapping at
        /// the list ends. It takes the first living zombie that is fully inside the safe area.
        /// </summary>
        public void FindNextTarget(List<GameObject> zombieList, Rectangle safeArea, Vector2 cameraPosition)
        {
            int tempID1=0;
            int tempID2=0;

            if (AttackedTarget != null && !AttackedTarget.Alive)
                AttackedTarget = null;
            else if (AttackedTarget != null && 
                (
                (int)(AttackedTarget.AnimatedSprite.Position.X - cameraPosition.X) <= safeArea.Left||
                (int)(AttackedTarget.AnimatedSprite.Position.Y - cameraPosition.Y) <= safeArea.Top||
                (int)(AttackedTarget.AnimatedSprite.Position.X - cameraPosition.X+AttackedTarget.AnimatedSprite.Width)>= safeArea.Right||
                (int)(AttackedTarget.AnimatedSprite.Position.Y - cameraPosition.Y+AttackedTarget.AnimatedSprite.Height) >= safeArea.Bottom
                    )
                    )
                    
                AttackedTarget = null;
           
                if (zombieList.Count > 0 && oldGamePadState.Triggers.Right < .4f && newGamePadState.Triggers.Right>=.4f)
                {
                    if (AttackedTarget != null)
                    {
                        tempID1 = zombieList.IndexOf(AttackedTarget);
                        tempID2 = zombieList.IndexOf(AttackedTarget) + 1;
                        
                    }
                    else
                    {
                     
                         // With no target the forward search starts at index 1, wraps, and stops
                         // after checking index 0 last.
                         tempID2 =1;

                    }
                    while (tempID2 != tempID1)
                    {
                        if (tempID2 > zombieList.Count - 1)
                        {
                            tempID2 = 0;
                        }

                        // A zombie is accepted only if it is alive and strictly inside the safe
                        // area on all four sides, its width and height included.
                        if (zombieList[tempID2].HitPoints > 0 && 
                            (int)(zombieList[tempID2].AnimatedSprite.Position.X - cameraPosition.X)> safeArea.Left&&
                (int)(zombieList[tempID2].AnimatedSprite.Position.Y - cameraPosition.Y) > safeArea.Top &&
                (int)(zombieList[tempID2].AnimatedSprite.Position.X - cameraPosition.X+zombieList[tempID2].AnimatedSprite.Width)< safeArea.Right &&
                (int)(zombieList[tempID2].AnimatedSprite.Position.Y - cameraPosition.Y+zombieList[tempID2].AnimatedSprite.Height) < safeArea.Bottom)
                        {
                            AttackedTarget = zombieList[tempID2];
                            return;
                        }
                        else if (tempID2 != tempID1) tempID2 += 1;



                    }
                }

                else if (zombieList.Count > 0 && oldGamePadState.Triggers.Left < .4f && newGamePadState.Triggers.Left >= .4f)
                {

                    if (AttackedTarget != null)
                    {
                        tempID1 = zombieList.IndexOf(AttackedTarget);
                        tempID2 = zombieList.IndexOf(AttackedTarget) - 1;
                       
                    }
                    else
                        tempID2 = zombieList.Count - 1;
                    while (tempID2 != tempID1)
                    {
                        if (tempID2 < 0)
                        {
                            tempID2 = zombieList.Count - 1;
                        }

                       
                        if (zombieList[tempID2].HitPoints > 0 && 
                             (int)(zombieList[tempID2].AnimatedSprite.Position.X - cameraPosition.X)> safeArea.Left&&
                (int)(zombieList[tempID2].AnimatedSprite.Position.Y - cameraPosition.Y) > safeArea.Top &&
                (int)(zombieList[tempID2].AnimatedSprite.Position.X - cameraPosition.X+zombieList[tempID2].AnimatedSprite.Width)< safeArea.Right &&
                (int)(zombieList[tempID2].AnimatedSprite.Position.Y - cameraPosition.Y+zombieList[tempID2].AnimatedSprite.Height) < safeArea.Bottom)
                        {
                            AttackedTarget = zombieList[tempID2];
                            return;
                        }

                        else if (tempID2 != tempID1) tempID2 -= 1;

                    }
                }
           
        }

        #endregion

        #region HoldingAttackDown
        /// <summary>
        /// check to see if the attack button is pressed down for the charge attack
        /// </summary>
        /// <returns></returns>
        public bool HoldingAttackDown()
        {
            //check movements and see if any are being pressed
            bool holdingDown = false;
            // Returns true as soon as any button in any move's sequence is held; the loops stop at
            // the first match.
            foreach (Move move in inputAttacks.Moves)
            {

                foreach (Buttons button in move.Sequence)
                {
                    if (newGamePadState.IsButtonDown(button))
                        return holdingDown = true;

                }
            }
            return holdingDown;
        }
        #endregion

        #region Set up Attacks for Level

        /// <summary>
        /// Trims and levels the class attacks for a level number. Higher indices are removed first,
        /// so the lower indices still point at the same attacks. The list needs at least four
        /// entries, or RemoveAt(3) throws. Example: level 8 removes index 3 only, raises attack 0
        /// twice and raises attack 1 once; level 3 keeps two attacks and raises attack 0 once.
        /// </summary>
        public void SetUpAttacksForLevel(int currentLevel)
        {

           

            if (currentLevel < 9)
            {
                CharClass.ListOfAttacks.RemoveAt(3);
            }
            if (currentLevel < 5)
            {
                CharClass.ListOfAttacks.RemoveAt(2);
            }
            if (currentLevel < 2)
            {
                CharClass.ListOfAttacks.RemoveAt(1);
            }
            if (currentLevel > 0)
            {
                CharClass.ListOfAttacks[0].Level += 1;
            }
            if (currentLevel > 3)
            {
                CharClass.ListOfAttacks[1].Level += 1;
            }
            if (currentLevel > 7)
            {
                CharClass.ListOfAttacks[0].Level += 1;
            }
            if (currentLevel > 10)
            {
                CharClass.ListOfAttacks[2].Level += 1;
            }
            if (currentLevel > 10)
            {
                CharClass.ListOfAttacks[3].Level += 1;
            }

        }
        #endregion

        #region GetEndingQuote
        /// <summary>
        /// Reads attack names from a new instance of the same class instead of the live list, which
        /// SetUpAttacksForLevel may have trimmed; any class other than Warrior or Archer is treated
        /// as MageClass. Levels 1, 4 and 8 announce attacks 1, 2 and 3, the ones
        /// SetUpAttacksForLevel keeps from levels 2, 5 and 9 onward. Levels 0, 3 and 11 give
        /// level-up quotes using the live levels, and any other level returns an empty string.
        /// </summary>
        public string GetEndingSkillQuote(int currentLevel)
        {
            CharacterClass tempChar;
            string quote = "";
            if (CharClass.GetType() == typeof(WarriorClass)) tempChar = new WarriorClass(this);
            else if (CharClass.GetType() == typeof(ArcherClass)) tempChar = new ArcherClass(this);
            else tempChar = new MageClass(this);


            if (currentLevel == 8)
            {
                quote += Name + " learned " + tempChar.ListOfAttacks[3].attackObject.Name;
                return quote;
            }
            else if (currentLevel == 4)
            {
                quote += Name + " learned " + tempChar.ListOfAttacks[2].attackObject.Name;
                return quote;
            }
            else if (currentLevel == 1)
            {
                quote += Name + " learned " + tempChar.ListOfAttacks[1].attackObject.Name;
                return quote;
            }

            else if (currentLevel == 0)
            {
                quote = tempChar.ListOfAttacks[0].attackObject.LevelUpQuote(charClass.ListOfAttacks[0].Level);
                return quote;
            }
            else if (currentLevel == 3)
            {
                quote = tempChar.ListOfAttacks[1].attackObject.LevelUpQuote(charClass.ListOfAttacks[1].Level);
                return quote;
            }
            else if (currentLevel == 8)
            {
                quote = tempChar.ListOfAttacks[0].attackObject.LevelUpQuote(charClass.ListOfAttacks[0].Level);
                return quote;
            }
            else if (currentLevel == 11)
            {
                quote = tempChar.ListOfAttacks[2].attackObject.LevelUpQuote(charClass.ListOfAttacks[2].Level);
                quote += "\n" + tempChar.ListOfAttacks[3].attackObject.LevelUpQuote(charClass.ListOfAttacks[3].Level);
                return quote;
            }

            return "";

        }
        #endregion

        #region Sprinting

        /// <summary>
        /// The sprint control depends on NewControllerSetUp: clicking the left stick, or, in the
        /// other layout, holding either trigger past half way.
        /// </summary>
        public bool Sprinting()
        {
            if (NewControllerSetUp && NewGamePadState.IsButtonDown(Buttons.LeftStick))
                return true;
            else if (!NewControllerSetUp && (NewGamePadState.Triggers.Right > .5f || NewGamePadState.Triggers.Left > .5f))
                return true;
            else return false;

        }
        #endregion
    }
}
