/*
 * Defines a boss enemy on top of Humans: the parameterless constructor sets its identity, 500 hit
 * points, flocking values and two attacks. The texture constructor also builds a 96-pixel animated
 * sprite and registers its walk and attack sequences. TargetHit switches it to the "dead" sequence
 * and marks it dead.
 */
namespace TileEngine
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public class FirstBoss : Humans
    {
        public static string DEFAULT_FILE = "Sprites/death";
        public FirstBoss()
        {
            this.Name = "Death";
            this.allegiance = "zombies";
            this.spawnInto = "CommonZombie";
            this.Boss = true;
            
            // Starting and current hit points are both set to 500.
            this.StartHitPoints = this.HitPoints = 500;
            this.Direction = Vector2.Zero;
            this.flock = new Flock(0, 100f, 75f, 0.25f);
            this.Attacks.Add(new Attack(new Slash(), 64, 0.4f, this, false, "closeattack", 0f, 0.6f, 5));
            this.Attacks.Add(new Attack(new MultipleSlash(), 500, 0.5f, this, false, "attack", 0f, 0.5f, 3));
            this.BlockedInts.Add(-2);
        }
            
        public FirstBoss(Texture2D texture)
            : this()
        {
            // Frames are 96 by 96, and the sequences below read from the same sheet.
            this.AnimatedSprite = new AnimatedSprite(texture, 96, 96, 4);
            this.LoadFrameSequences();
        }

        /// <summary>
        /// The last argument of each sequence steps by 96, from 0 for WALKUP to 672 for ATTACKLEFT,
        /// matching the frame height. Walks use 4 frames at 10 per second; attacks use 2 frames at
        /// 2 per second. The "default" sequence is read here but not added, so it must already
        /// exist on the sprite.
        /// </summary>
        private void LoadFrameSequences()
        {
            this.AnimatedSprite.FrameSequences["default"].FramesPerSecond = 10f;
            this.AnimatedSprite.AddFrameSequence("WALKUP", new FrameAnimationSequence(4, 96, 96, 0, 0));
            this.AnimatedSprite.FrameSequences["WALKUP"].FramesPerSecond = 10f;
            this.AnimatedSprite.AddFrameSequence("WALKRIGHT", new FrameAnimationSequence(4, 96, 96, 0, 96));
            this.AnimatedSprite.FrameSequences["WALKRIGHT"].FramesPerSecond = 10f;
            this.AnimatedSprite.AddFrameSequence("WALKDOWN", new FrameAnimationSequence(4, 96, 96, 0, 192));
            this.AnimatedSprite.FrameSequences["WALKDOWN"].FramesPerSecond = 10f;
            this.AnimatedSprite.AddFrameSequence("WALKLEFT", new FrameAnimationSequence(4, 96, 96, 0, 288));
            this.AnimatedSprite.FrameSequences["WALKLEFT"].FramesPerSecond = 10f;
            this.AnimatedSprite.AddFrameSequence("ATTACKUP", new FrameAnimationSequence(2, 96, 96, 0, 384));
            this.AnimatedSprite.FrameSequences["ATTACKUP"].FramesPerSecond = 2f;
            this.AnimatedSprite.AddFrameSequence("ATTACKRIGHT", new FrameAnimationSequence(2, 96, 96, 0, 480));
            this.AnimatedSprite.FrameSequences["ATTACKRIGHT"].FramesPerSecond = 2f;
            this.AnimatedSprite.AddFrameSequence("ATTACKDOWN", new FrameAnimationSequence(2, 96, 96, 0, 576));
            this.AnimatedSprite.FrameSequences["ATTACKDOWN"].FramesPerSecond = 2f;
            this.AnimatedSprite.AddFrameSequence("ATTACKLEFT", new FrameAnimationSequence(2, 96, 96, 0, 672));
            this.AnimatedSprite.FrameSequences["ATTACKLEFT"].FramesPerSecond = 2f;
          
            this.AnimatedSprite.Speed = 3f;
            this.NoRotate = true;
        }

        /// <summary>
        /// Switches to the "dead" sequence and marks the boss dead in both Alive and ActionState.
        /// </summary>
        public override void TargetHit()
        {
            this.AnimatedSprite.CurrentFrameSequenceName = "dead";

            this.Alive = false;
            this.ActionState = State.Dead;
        }
    }
}
