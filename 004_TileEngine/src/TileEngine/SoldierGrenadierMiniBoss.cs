/*
 * A mini-boss enemy on the zombies' side, built with 150 hit points and one Grenade attack. The
 * texture constructor runs the parameterless one first, then builds the sprite and its walking and
 * attacking animations. TargetHit ends it at once by switching to the dead sequence, clearing
 * Alive and setting the Dead state.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace TileEngine
{
    class SoldierGrenadierMiniBoss : GameObject
    {
        public static string DEFAULT_FILE = "Sprites/minibosstroll";
        float AITimer = 0f;
        float attackTimer = 0f;
        bool releaseAttackObject = false;

      
        float distanceTravelled = 0f;

        bool movingDirectly = false;
        

        public SoldierGrenadierMiniBoss()
            : base() 
        {
            Name = "Rocky Abs";
            allegiance = "zombies";
            spawnInto = "ZombieGrenadier";
            this.Direction = Vector2.Zero;
            HitPoints = 150;
            // Must follow the HitPoints assignment so that the starting value copies 150.
            StartHitPoints = HitPoints;
            Attacks.Add(new Attack(new Grenade(), 300, 1.0f, this, false, "attack", 1.0f, 0.0f, 5));
            BlockedInts.Add(-2);
            MiniBoss = true;

           
        }

        public SoldierGrenadierMiniBoss(Texture2D texture)
            : this()
        {
            this.AnimatedSprite = new AnimatedSprite(texture, 64, 64, 4);
            LoadFrameSequences();
           
        }
        //load frame sequences
        private void LoadFrameSequences()
        {
            // The default sequence is only retuned here, not added, so the new sprite must already
            // hold it.
            AnimatedSprite.FrameSequences["default"].FramesPerSecond = 10f;


            // Each direction's sequence steps the last argument by 64: up 0, right 64, down 128,
            // left 192, all at 10 frames per second.
            AnimatedSprite.AddFrameSequence("WALKUP", new FrameAnimationSequence(4, 64, 64, 0, 0));
            AnimatedSprite.FrameSequences["WALKUP"].FramesPerSecond = 10f;
            AnimatedSprite.AddFrameSequence("WALKRIGHT", new FrameAnimationSequence(4, 64, 64, 0, 64));
            AnimatedSprite.FrameSequences["WALKRIGHT"].FramesPerSecond = 10f;
            AnimatedSprite.AddFrameSequence("WALKDOWN", new FrameAnimationSequence(4, 64, 64, 0, 128));
            AnimatedSprite.FrameSequences["WALKDOWN"].FramesPerSecond = 10f;
            AnimatedSprite.AddFrameSequence("WALKLEFT", new FrameAnimationSequence(4, 64, 64, 0, 192));
            AnimatedSprite.FrameSequences["WALKLEFT"].FramesPerSecond = 10f;
            // The attack sequences continue the same steps from 256 to 448 at 1 frame per second,
            // so each attack frame holds for a full second.
            AnimatedSprite.AddFrameSequence("ATTACKUP", new FrameAnimationSequence(2, 64, 64, 0, 256));
            AnimatedSprite.FrameSequences["ATTACKUP"].FramesPerSecond = 1f;
            AnimatedSprite.AddFrameSequence("ATTACKRIGHT", new FrameAnimationSequence(2, 64, 64, 0, 320));
            AnimatedSprite.FrameSequences["ATTACKRIGHT"].FramesPerSecond = 1f;
            AnimatedSprite.AddFrameSequence("ATTACKDOWN", new FrameAnimationSequence(2, 64, 64, 0, 384));
            AnimatedSprite.FrameSequences["ATTACKDOWN"].FramesPerSecond = 1f;
            AnimatedSprite.AddFrameSequence("ATTACKLEFT", new FrameAnimationSequence(2, 64, 64, 0, 448));
            AnimatedSprite.FrameSequences["ATTACKLEFT"].FramesPerSecond = 1f;
            AnimatedSprite.Speed = 2.5f;
            NoRotate = true;



        }

        /// <summary>
        /// Ignores hit points: any call kills the mini-boss outright.
        /// </summary>
        public override void TargetHit()
        {


                this.AnimatedSprite.CurrentFrameSequenceName = "dead";
                Alive = false;
                this.ActionState = State.Dead;
             
              
           
        }


         private void GetPath()
        {
           

        }
      
    }
}
