/*
 * Defines an ordinary vampire enemy on the zombie side with 15 hit points and a single teleport
 * attack. The texture constructor chains to the parameterless one for these stats, then builds a
 * 64-pixel sprite and its eight directional animations. TargetHit marks it dead.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TileEngine
{
    /// <summary>
    /// The class has no access modifier, so it is internal to its assembly, unlike the public
    /// BabyBoss.
    /// </summary>
    class CommonVampire : Zombies
    {
        public static string DEFAULT_FILE = "Sprites/mummy";

        public CommonVampire() : base()
        {
            Name = "CommonVampire";
            allegiance = "zombies";
			// spawnInto is set to this class's own name, where BabyBoss uses "CommonZombie".
			spawnInto = "CommonVampire";
            Boss = false;
            StartHitPoints = 15;
            // HitPoints follows StartHitPoints, so each vampire starts at its full 15.
            HitPoints = StartHitPoints;
            Direction = Vector2.Zero;
            flock = new Flock(0, 100.0f, 75.0f, 0.25f);
            Attacks.Add(new Attack(new TeleportVampire(), 800, 1f, this, true, "attack", 6f, 0f, 3, true));
            BlockedInts.Add(-2);
        }

        /// <summary>
        /// Constructor for the CommonVampire
        /// </summary>
        /// <param name="texture">The CommonVampire sprite</param>
        public CommonVampire(Texture2D texture) : this()
        {
            // The sprite is created before LoadFrameSequences because that method reads and
            // extends it.
            AnimatedSprite = new AnimatedSprite(texture, 64, 64, 4);

            LoadFrameSequences();
        }

        /// <summary>
        /// Loads the animations for the CommonVampire
        /// </summary>
        private void LoadFrameSequences()
        {
            // The "default" sequence is indexed before any add, so the AnimatedSprite constructor
            // must already have created it.
            this.AnimatedSprite.FrameSequences["default"].FramesPerSecond = 10;
            // Offsets step by the 64-pixel frame height. Walks take the first four bands (0 to
            // 192) and attacks the next four (256 to 448). A change of frame size here means
            // changing every offset to match.
            AnimatedSprite.AddFrameSequence("WALKUP", new FrameAnimationSequence(4, 64, 64, 0, 0));
            this.AnimatedSprite.FrameSequences["WALKUP"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("WALKRIGHT", new FrameAnimationSequence(4, 64, 64, 0, 64));
            this.AnimatedSprite.FrameSequences["WALKRIGHT"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("WALKDOWN", new FrameAnimationSequence(4, 64, 64, 0, 128));
            this.AnimatedSprite.FrameSequences["WALKDOWN"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("WALKLEFT", new FrameAnimationSequence(4, 64, 64, 0, 192));
            this.AnimatedSprite.FrameSequences["WALKLEFT"].FramesPerSecond = 10;

            AnimatedSprite.AddFrameSequence("ATTACKUP", new FrameAnimationSequence(2, 64, 64, 0, 256));
            this.AnimatedSprite.FrameSequences["ATTACKUP"].FramesPerSecond = 3;
            AnimatedSprite.AddFrameSequence("ATTACKRIGHT", new FrameAnimationSequence(2, 64, 64, 0, 320));
            this.AnimatedSprite.FrameSequences["ATTACKRIGHT"].FramesPerSecond = 3;
            AnimatedSprite.AddFrameSequence("ATTACKDOWN", new FrameAnimationSequence(2, 64, 64, 0, 384));
            this.AnimatedSprite.FrameSequences["ATTACKDOWN"].FramesPerSecond = 3;
            AnimatedSprite.AddFrameSequence("ATTACKLEFT", new FrameAnimationSequence(2, 64, 64, 0, 448));
            this.AnimatedSprite.FrameSequences["ATTACKLEFT"].FramesPerSecond = 3;
            AnimatedSprite.Speed = 3f;
            NoRotate = true;
        }

        /// <summary>
        /// Sets this GameObject as dead
        /// </summary>
        public override void TargetHit()
        {
            // Dead is recorded three ways, as the animation name, the Alive flag and the action
            // state.
            AnimatedSprite.CurrentFrameSequenceName = "dead";
            Alive = false;
            ActionState = State.Dead;
        }
    }
}
