/*
 * Defines a dog enemy on the zombies side, derived from Humans, with 12 hit points, one Leap
 * attack, and the same 64x64 walk and attack sheet layout as MortarVampireMiniBoss.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace TileEngine
{
    public class SoldierDog : Humans
    {
        #region Class-Scope Variables
        public Vector2 AttackPosition = Vector2.Zero;
        float AttackCircleRadius = 10f;
        float AITimer = 0f;
        float attackAITimer = 0f;

        float distanceTravelled = 0f;
        bool movingDirectly = false;
        #endregion

        #region Constructors
        /// <summary>
        /// Sets HitPoints directly without a StartHitPoints value. The texture constructor chains
        /// here before building the sprite.
        /// </summary>
        public SoldierDog()
        {
            Name = "SoldierDog";
            allegiance = "zombies";
            spawnInto = "ZombieDog";
            Direction = Vector2.Zero;
            HitPoints = 12;
            Attacks.Add(new Attack(new Leap(), 100, 1f, this, true, "attack", 5f));
            BlockedInts.Add(-2);
        }

        public SoldierDog(Texture2D texture)
            : this()
        {
            AnimatedSprite = new AnimatedSprite(texture, 64, 64, 4);

            LoadFrameSequences();
        }
        #endregion

        #region Load File Sequence
        /// <summary>
        /// Rows are 64 pixels apart from y 0 to 448. Walking rows hold four frames at 10 per second
        /// and attack rows two frames at 3, each row one facing in the order up, right, down, left.
        /// </summary>
        private void LoadFrameSequences()
        {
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
            // Speed is set on the sprite after it exists, so it applies only when the texture
            // constructor runs.
            AnimatedSprite.Speed = 3f;

            NoRotate = true;
        }
        #endregion


        /// <summary>
        /// Runs the same three death steps as MortarVampireMiniBoss: the dead animation, Alive
        /// cleared and the Dead action state.
        /// </summary>
        public override void TargetHit()
        {
            this.AnimatedSprite.CurrentFrameSequenceName = "dead";
            Alive = false;
            ActionState = State.Dead;
        }



        /// <summary>
        /// Static sprite path, so it is shared by every SoldierDog instance.
        /// </summary>
        public static string DEFAULT_FILE = "Sprites/swampguy";
    }
}
