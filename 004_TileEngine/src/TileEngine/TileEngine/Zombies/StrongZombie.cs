using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class StrongZombie : Zombies
    {
        /// <summary>
        /// How far the animated sprite will extend past the object
        /// </summary>
        public Vector2 AttackPosition = Vector2.Zero;

        /// <summary>
        /// A narrower variant of AttackMarginSize to get a area to be closeish to the object but not too close
        /// </summary>
        float AttackCircleRadius = 10;

        /// <summary>
        /// Timers for making deciscions
        /// </summary>
        float AITimer = 0.0f;
        float attackAITimer = 0.0f;

        float distanceTravelled = 0.0f;

        bool movingDirectly = false;

        public static string DEFAULT_FILE = @"Sprites/zombiefatguy";


        public StrongZombie()
        {
            Name = "StrongZombie";
            allegiance = "zombies";
            Direction = Vector2.Zero;
            flock = new Flock(0, 100f, 75f, 0.25f);
            HitPoints = 10;
            Attacks.Add(new Attack(new BiteMark(), 20, 0f, this, false, "attack", 0f, 0.5f));
        }

        public StrongZombie(Texture2D texture)
            : this()
        {


            AnimatedSprite = new AnimatedSprite(texture, 32, 32, 4);

            LoadFrameSequences();
        }

        private void LoadFrameSequences()
        {
            AnimatedSprite.AddFrameSequence("attack", new FrameAnimationSequence(4, 32, 32, 0, 32));
            AnimatedSprite.FrameSequences["attack"].FramesPerSecond = AnimatedSprite.FrameSequences["attack"].NumberFrames / Attacks[0].TimeBeforeAttack;

            AnimatedSprite.AddFrameSequence("dead", new FrameAnimationSequence(2, 64, 32, 0, 64));
            AnimatedSprite.FrameSequences["dead"].FramesPerSecond = 0.5f;

            AnimatedSprite.Speed = 1;
        }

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
