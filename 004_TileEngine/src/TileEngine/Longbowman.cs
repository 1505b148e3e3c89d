/*
 * Defines a zombie-allied enemy with 7 hit points, 100 experience and a single Bullet attack,
 * which spawns into a CommonZombie. The parameterless constructor sets stats and attacks. The
 * texture constructor chains to it, then builds a 64x64 animated sprite and its frame sequences,
 * so LoadFrameSequences runs only once AnimatedSprite exists. TargetHit switches the object to its
 * dead animation and state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace TileEngine
{
    class Longbowman : GameObject
    {
        public static string DEFAULT_FILE = "Sprites/longbowman";
        

        bool releaseAttackObject = false;

        float distanceTravelled = 0f;

        bool movingDirectly = false;

        

        public Longbowman()
        {
            Name = "Longbowman";

            allegiance = "zombies";

            spawnInto = "CommonZombie";


            Direction = Vector2.Zero;
            Attacks.Add(new Attack(new Bullet(), 500, 1.5f, this, false, "attack", 0, 0f,2));
            HitPoints = 7;
            Experience = 100;
            BlockedInts.Add(-2);
        }

        public Longbowman(Texture2D texture)
            : this()
        {
            AnimatedSprite = new AnimatedSprite(texture, 64, 64,4);
            LoadFrameSequences();
            
        }

        /// <summary>
        /// Each sheet row is 64 pixels tall. Walk rows at y 0, 64, 128 and 192 hold four frames
        /// (up, right, down, left), and attack rows at 256 to 448 hold two frames in the same
        /// order, so ATTACKLEFT starts at y = 7 × 64 = 448. The "default" sequence is indexed
        /// before any AddFrameSequence call, so it has to come from AnimatedSprite.
        /// </summary>
        void LoadFrameSequences()
        {
            AnimatedSprite.FrameSequences["default"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("WALKUP", new FrameAnimationSequence(4, 64, 64, 0, 0));
            AnimatedSprite.FrameSequences["WALKUP"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("WALKRIGHT", new FrameAnimationSequence(4, 64, 64, 0, 64));
            AnimatedSprite.FrameSequences["WALKRIGHT"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("WALKDOWN", new FrameAnimationSequence(4, 64, 64, 0, 128));
            AnimatedSprite.FrameSequences["WALKDOWN"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("WALKLEFT", new FrameAnimationSequence(4, 64, 64, 0, 192));
            AnimatedSprite.FrameSequences["WALKLEFT"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("ATTACKUP", new FrameAnimationSequence(2, 64, 64, 0, 256));
            // Attacks animate at 1.5 frames per second, so a two-frame attack cycle lasts about
            // 1.33 seconds.
            AnimatedSprite.FrameSequences["ATTACKUP"].FramesPerSecond = 1.5f;
            AnimatedSprite.AddFrameSequence("ATTACKRIGHT", new FrameAnimationSequence(2, 64, 64, 0, 320));
            AnimatedSprite.FrameSequences["ATTACKRIGHT"].FramesPerSecond = 1.5f;
            AnimatedSprite.AddFrameSequence("ATTACKDOWN", new FrameAnimationSequence(2, 64, 64, 0, 384));
            AnimatedSprite.FrameSequences["ATTACKDOWN"].FramesPerSecond = 1.5f;
            AnimatedSprite.AddFrameSequence("ATTACKLEFT", new FrameAnimationSequence(2, 64, 64, 0, 448));
            AnimatedSprite.FrameSequences["ATTACKLEFT"].FramesPerSecond = 1.5f;
            AnimatedSprite.Speed = 2.5f;
            NoRotate = true;
        }

        /// <summary>
        /// Sets the dead animation name, Alive and ActionState together, so all three agree once
        /// the enemy is killed.
        /// </summary>
        public override void TargetHit()
        {
            AnimatedSprite.CurrentFrameSequenceName = "dead";
            Alive = false;
            ActionState = State.Dead;
        }

        void GetPath()
        {



        }
    }
}
