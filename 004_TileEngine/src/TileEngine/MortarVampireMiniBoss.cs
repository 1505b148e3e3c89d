/*
 * Defines a mini-boss enemy on the zombies side with 120 hit points, one Mortar attack, and a
 * 64x64 sprite sheet of walk and attack animations.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace TileEngine
{
    class MortarVampireMiniBoss : GameObject
    {
        public static string DEFAULT_FILE = "Sprites/minibosscannon";

        #region Constructors
        /// <summary>
        /// Sets stats only. The texture constructor chains here first, so the stats exist before
        /// the sprite is built. HitPoints copies StartHitPoints, so the start value sets both.
        /// </summary>
        public MortarVampireMiniBoss()
        {
            Name = "CannoneerO";
            allegiance = "zombies";
            spawnInto = "MortarVampire";
            StartHitPoints = 120; 
            HitPoints = StartHitPoints;
            Direction = Vector2.Zero;
            flock = new Flock(0, 100f, 75f, .25f);
            Attacks.Add(new Attack(new Mortar(), 800, 2f, this, false, "attack", 0f, 0f, 5, true));
            BlockedInts.Add(-2);
            this.MiniBoss = true;
        }

        public MortarVampireMiniBoss(Texture2D texture)
            : this()
        {
            AnimatedSprite = new AnimatedSprite(texture, 64, 64, 4);
            LoadFrameSequences();
        }
        #endregion


        #region Load File Sequence
        private void LoadFrameSequences()
        {
            // The sheet holds 64-pixel rows from y 0 to 448. There are four walking rows of four
            // frames at 10 frames per second, then four attack rows of two frames at 3, each row
            // one facing in the order up, right, down, left.
            AnimatedSprite.FrameSequences["default"].FramesPerSecond = 10f;

            AnimatedSprite.AddFrameSequence("WALKUP", new FrameAnimationSequence(4, 64, 64, 0, 0));
            AnimatedSprite.FrameSequences["WALKUP"].FramesPerSecond = 10f;
            AnimatedSprite.AddFrameSequence("WALKRIGHT", new FrameAnimationSequence(4, 64, 64, 0, 64));
            AnimatedSprite.FrameSequences["WALKRIGHT"].FramesPerSecond = 10f;
            AnimatedSprite.AddFrameSequence("WALKDOWN", new FrameAnimationSequence(4, 64, 64, 0, 128));
            AnimatedSprite.FrameSequences["WALKDOWN"].FramesPerSecond = 10f;
            AnimatedSprite.AddFrameSequence("WALKLEFT", new FrameAnimationSequence(4, 64, 64, 0, 192));
            AnimatedSprite.FrameSequences["WALKLEFT"].FramesPerSecond = 10f;
            AnimatedSprite.AddFrameSequence("ATTACKUP", new FrameAnimationSequence(2, 64, 64, 0, 256));
            AnimatedSprite.FrameSequences["ATTACKUP"].FramesPerSecond = 3f;
            AnimatedSprite.AddFrameSequence("ATTACKRIGHT", new FrameAnimationSequence(2, 64, 64, 0, 320));
            AnimatedSprite.FrameSequences["ATTACKRIGHT"].FramesPerSecond = 3f;
            AnimatedSprite.AddFrameSequence("ATTACKDOWN", new FrameAnimationSequence(2, 64, 64, 0, 384));
            AnimatedSprite.FrameSequences["ATTACKDOWN"].FramesPerSecond = 3f;
            AnimatedSprite.AddFrameSequence("ATTACKLEFT", new FrameAnimationSequence(2, 64, 64, 0, 448));
            AnimatedSprite.FrameSequences["ATTACKLEFT"].FramesPerSecond = 3f;
            // Speed goes on the sprite, so it is set only when the texture constructor builds one.
            AnimatedSprite.Speed = 3f;

            NoRotate = true;
        }
        #endregion


        /// <summary>
        /// Called when the health of the enemy drops to or below 0 
        /// </summary>
        public override void TargetHit()
        {
            // Sets the dead animation, clears Alive and sets the Dead action state; the object
            // itself is not removed here.
            this.AnimatedSprite.CurrentFrameSequenceName = "dead";
            Alive = false;
            ActionState = State.Dead;
            
        }

    }
}
