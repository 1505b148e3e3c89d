/*
 * Builds a fast zombie-side melee enemy with a BiteMark attack, 10 hit points, flocking settings
 * and a 32x32 sprite moving at speed 1. The texture constructor runs the parameterless one first,
 * so Attacks[0] exists when the attack animation rate is derived from it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using TileEngine;


namespace TileEngine
{
    public class FastZombie : Zombies
    {
        public static string DEFAULT_FILE = "Sprites/zombiegrenadier";

        public Vector2 AttackPosition = Vector2.Zero;
        float AttackCircleRadius = 10;

        float AITimer = 0f;
        float attackAITimer = 0f;
        float distanceTravelled = 0;
        bool movingDirectly = false;

        public FastZombie()
        {
            Name = "FastZombie";
            allegiance = "zombies";
            Direction = Vector2.Zero;
            flock = new Flock(0, 100f, 75f, 0.25f);
            HitPoints = 10;
            Attacks.Add(new Attack(new BiteMark(), 20, 0f, this,false, "attack" ,0f,0.5f));
        }

        public FastZombie(Texture2D texture)
            : this()
        {
            AnimatedSprite = new AnimatedSprite(texture, 32, 32, 4);
            LoadFrameSequences();
        }

        private void LoadFrameSequences()
        {
            AnimatedSprite.AddFrameSequence("attack", new FrameAnimationSequence(4,32, 32, 0, 32));
            // The rate is frames divided by Attacks[0].TimeBeforeAttack so the four frames span
            // that time; for example, a 0.5 second wait gives 4 / 0.5 = 8 frames per second.
            AnimatedSprite.FrameSequences["attack"].FramesPerSecond = AnimatedSprite.FrameSequences["attack"].NumberFrames / Attacks[0].TimeBeforeAttack;

            // Death frames are 64 wide, twice the walking frame, and are shown at half a frame per
            // second.
            AnimatedSprite.AddFrameSequence("dead", new FrameAnimationSequence(2, 64, 32, 0, 64));
            AnimatedSprite.FrameSequences["dead"].FramesPerSecond = .5f;

            AnimatedSprite.Speed = 1f;
        }

        public override void TargetHit()
        {
            AnimatedSprite.CurrentFrameSequenceName = "dead";
            Alive = false;
            ActionState = State.Dead;
        }


        #region UnusedYet Code
        private void GetPath()
        {
        }
        #endregion
    }
}
