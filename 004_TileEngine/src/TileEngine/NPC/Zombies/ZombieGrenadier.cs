/*
 * Set up like ZombieBaby: zombie allegiance, 5 hit points and its own Flock. It uses a Glob attack
 * instead of a bite, and registers only "attack" and "dead" sequences on a 32x32 sprite. Its Name
 * matches the spawnInto string that SoldierGrenadier sets.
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
    public class ZombieGrenadier : Zombies
    {
        public static string DEFAULT_FILE = "Sprites/zombiegrenadier";
        public Vector2 AttackPosition = Vector2.Zero;
        float AttackCircleRadius = 10f;
        private float AITimer = 0;
        private float attackAITimer = 0;
        private float distanceTravelled = 0;

        private bool movingDirectly = false;
        public ZombieGrenadier()
            : base()
        {
            Name = "ZombieGrenadier";
            allegiance = "zombies";
            Direction = Vector2.Zero;
            flock = new Flock(0, 100, 75, 0.25f);
            HitPoints = 5;
            // Compared with ZombieBaby's bite, the Glob attack is built with 300 and 2f in place
            // of 100 and 1f.
            Attacks.Add(new Attack(new Glob(), 300, 2f, this, false, "attack"));
    
        }

        public ZombieGrenadier(Texture2D texture)
            : this()
        {
            AnimatedSprite = new AnimatedSprite(texture, 32, 32, 4);

            LoadFrameSequences();
        }

        private void LoadFrameSequences()
        {
            AnimatedSprite.AddFrameSequence("attack", new FrameAnimationSequence(3, 32, 32, 0, 32));
            AnimatedSprite.FrameSequences["attack"].FramesPerSecond = 10.0f;
            // The "dead" frames are 64 wide, twice the 32-pixel width the sprite is created with.
            AnimatedSprite.AddFrameSequence("dead", new FrameAnimationSequence(2, 64, 32, 0, 64));
            AnimatedSprite.FrameSequences["dead"].FramesPerSecond = 0.5f;

            AnimatedSprite.Speed = 1.0f;
        }

        /// <summary>
        /// Any hit kills at once: HitPoints are not checked before the dead sequence and state are
        /// set.
        /// </summary>
        public override void TargetHit()
        {
            AnimatedSprite.CurrentFrameSequenceName = "dead";
            Alive = false;
            ActionState = State.Dead;
        }

        private void GetPath()
        {
        }
    }
}
