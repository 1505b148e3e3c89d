#region File Description
//-----------------------------------------------------------------------------
// CommonZombie.cs
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace TileEngine
{
    /// <summary>
    /// A common zombie enemy with a short-range bite attack.
    /// </summary>
    public class CommonZombie : Zombies
    {
        public static string DEFAULT_FILE = "Sprites/zombie1";
        public Vector2 AttackPosition = Vector2.Zero;

        private float AttackCircleRadius = 10.0f;
        private float AITimer = 0.0f;
        private float attackAITimer = 0.0f;

        private float distanceTravelled = 0.0f;
        private bool movingDirectly = false;

        /// <summary>
        /// Sets the name, allegiance, a zero direction, the flocking values and 10 hit points, then
        /// adds the bite attack.
        /// </summary>
        public CommonZombie()
        {
            Name = "CommonZombie";
            allegiance = "zombies";
            this.Direction = Vector2.Zero;
            flock = new Flock(0, 100.0f, 75.0f, 0.25f);
            HitPoints = 10;
            // The bite has range 20, no movement, the name "attack", speed 0, no wait after a hit
            // and a 0.5 s windup. Under CheckAttack it therefore bites about every half second
            // plus a couple of frames.
            Attacks.Add(new Attack(new BiteMark(), 20, 0.0f, this, false, "attack", 0.0f, 0.5f));
        }

        /// <summary>
        /// Chains to the parameterless constructor first so the bite attack exists before
        /// LoadFrameSequences reads Attacks[0].
        /// </summary>
        public CommonZombie(Texture2D texture)
            :this()
        {
            this.AnimatedSprite = new AnimatedSprite(texture, 32, 32, 4);
            LoadFrameSequences();
        }       

        private void LoadFrameSequences()
        {
            // Each walk row has two frames at 10 fps. The last argument steps by 32 per direction:
            // 0, 32, 64, 96.
            this.AnimatedSprite.AddFrameSequence("WALKUP", new FrameAnimationSequence(2, 32, 32, 0, 0));
            this.AnimatedSprite.FrameSequences["WALKUP"].FramesPerSecond = 10;

            this.AnimatedSprite.AddFrameSequence("WALKDOWN", new FrameAnimationSequence(2, 32, 32, 0, 32));
            this.AnimatedSprite.FrameSequences["WALKDOWN"].FramesPerSecond = 10;     

            this.AnimatedSprite.AddFrameSequence("WALKRIGHT", new FrameAnimationSequence(2, 32, 32, 0, 64));
            this.AnimatedSprite.FrameSequences["WALKRIGHT"].FramesPerSecond = 10;

            this.AnimatedSprite.AddFrameSequence("WALKLEFT", new FrameAnimationSequence(2, 32, 32, 0, 96));
            this.AnimatedSprite.FrameSequences["WALKLEFT"].FramesPerSecond = 10;

            // Each attack pose has one frame at 3 fps. Each last argument equals the previous one
            // plus the previous row's third argument: 128+50=178, 178+50=228, 228+42=270.
            this.AnimatedSprite.AddFrameSequence("ATTACKUP", new FrameAnimationSequence(1, 46, 50, 0, 128));
            this.AnimatedSprite.FrameSequences["ATTACKUP"].FramesPerSecond = 3.0f;

            this.AnimatedSprite.AddFrameSequence("ATTACKDOWN", new FrameAnimationSequence(1, 46, 50, 00, 178));
            this.AnimatedSprite.FrameSequences["ATTACKDOWN"].FramesPerSecond = 3.0f;

            this.AnimatedSprite.AddFrameSequence("ATTACKRIGHT", new FrameAnimationSequence(1, 56, 42, 0, 228));
            this.AnimatedSprite.FrameSequences["ATTACKRIGHT"].FramesPerSecond = 3.0f;

            this.AnimatedSprite.AddFrameSequence("ATTACKLEFT", new FrameAnimationSequence(1, 56, 42, 0, 270));
            this.AnimatedSprite.FrameSequences["ATTACKLEFT"].FramesPerSecond = 3.0f;

            this.AnimatedSprite.AddFrameSequence("attack", new FrameAnimationSequence(4, 32, 32, 0, 32));
            // The frame rate is frames divided by windup time, 4 / 0.5 = 8 fps, so the four-frame
            // sequence plays once across the bite's windup.
            this.AnimatedSprite.FrameSequences["attack"].FramesPerSecond = this.AnimatedSprite.FrameSequences["attack"].NumberFrames / Attacks[0].TimeBeforeAttack;

            this.AnimatedSprite.AddFrameSequence("dead", new FrameAnimationSequence(2, 64, 32, 0, 64));
            // Two frames at 0.5 fps take 4 seconds to show once.
            this.AnimatedSprite.FrameSequences["dead"].FramesPerSecond = 0.5f;

            this.AnimatedSprite.Speed = 2.5f;

        

        }           

        /// <summary>
        /// Does not read HitPoints. Each call switches to the dead animation and marks the zombie
        /// not alive and in the Dead state.
        /// </summary>
        public override void TargetHit()
        {
            this.AnimatedSprite.CurrentFrameSequenceName = "dead";
            Alive = false;            
            ActionState = State.Dead;
        }

       
        private void GetPath()
        {

                       
        }
    }        
}
