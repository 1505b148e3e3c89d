/*
 * An enemy on the zombies' side with 12 hit points and one SoundWave attack. The texture
 * constructor runs the parameterless one, then builds the sprite and its direction animations.
 * TargetHit kills it on any call, switching to the dead sequence and the Dead state.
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
    class ZombieBat : Zombies
    {
        public static string DEFAULT_FILE = "Sprites/bat";

        //for attack object
        public Vector2 AttackPosition = Vector2.Zero;
        float AttackCircleRadius = 10;

        float AITimer = 0f;
        float attackAITimer = 0f;

        float distanceTravelled = 0f;

        bool movingDirectly = false;
 

        public ZombieBat()
            : base() 
        {
            Name = "ZombieBat";
            allegiance = "zombies";
            this.Direction = Vector2.Zero;
            Attacks.Add(new Attack(new SoundWave(), 110, 1f, this, false, "attack", 5.0f, 0f, 3));
            HitPoints = 12;

            // Added after the attack and hit points; the base constructor has already run, so
            // these lists exist.
            BlockedInts.Add(-2);
        }

        public ZombieBat(Texture2D texture)
            : this()
        {

            
          
            this.AnimatedSprite = new AnimatedSprite(texture, 64, 64, 4);
            LoadFrameSequences();
            
        }
        //load frame sequences
        private void LoadFrameSequences()
        {
        
            // The default sequence is retuned, not added, so the sprite must already contain it.
            AnimatedSprite.FrameSequences["default"].FramesPerSecond = 10f;


            // Walking sequences step the last argument by 64 per direction (up, right, down, left)
            // at 10 frames per second.
            AnimatedSprite.AddFrameSequence("WALKUP", new FrameAnimationSequence(4, 64, 64, 0, 0));
            AnimatedSprite.FrameSequences["WALKUP"].FramesPerSecond = 10f;
            AnimatedSprite.AddFrameSequence("WALKRIGHT", new FrameAnimationSequence(4, 64, 64, 0, 64));
            AnimatedSprite.FrameSequences["WALKRIGHT"].FramesPerSecond = 10f;
            AnimatedSprite.AddFrameSequence("WALKDOWN", new FrameAnimationSequence(4, 64, 64, 0, 128));
            AnimatedSprite.FrameSequences["WALKDOWN"].FramesPerSecond = 10f;
            AnimatedSprite.AddFrameSequence("WALKLEFT", new FrameAnimationSequence(4, 64, 64, 0, 192));
            AnimatedSprite.FrameSequences["WALKLEFT"].FramesPerSecond = 10f;
            // The attack sequences run at 3 frames per second, so each of the two frames lasts a
            // third of a second.
            AnimatedSprite.AddFrameSequence("ATTACKUP", new FrameAnimationSequence(2, 64, 64, 0, 256));
            AnimatedSprite.FrameSequences["ATTACKUP"].FramesPerSecond = 3f;
            AnimatedSprite.AddFrameSequence("ATTACKRIGHT", new FrameAnimationSequence(2, 64, 64, 0, 320));
            AnimatedSprite.FrameSequences["ATTACKRIGHT"].FramesPerSecond = 3f;
            AnimatedSprite.AddFrameSequence("ATTACKDOWN", new FrameAnimationSequence(2, 64, 64, 0, 384));
            AnimatedSprite.FrameSequences["ATTACKDOWN"].FramesPerSecond = 3f;
            AnimatedSprite.AddFrameSequence("ATTACKLEFT", new FrameAnimationSequence(2, 64, 64, 0, 448));
            AnimatedSprite.FrameSequences["ATTACKLEFT"].FramesPerSecond = 3f;
            AnimatedSprite.Speed = 2.5f;
            NoRotate = true;

        }

        public override void TargetHit()
        {


            // Hit points are not consulted; every call ends the bat.
            this.AnimatedSprite.CurrentFrameSequenceName = "dead";
            Alive = false;
            this.ActionState = State.Dead;


        }
      
    }
}
