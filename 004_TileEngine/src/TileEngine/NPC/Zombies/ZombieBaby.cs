/*
 * Sets up a small zombie-allegiance enemy with 5 hit points, flocking settings and a bite attack.
 * The parameterless constructor sets these. The texture constructor chains to it, then builds a
 * 32x32 AnimatedSprite and registers the walk, attack, "attack" and "dead" sequences. TargetHit
 * kills the character on any hit.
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
    public class ZombieBaby : Zombies
    {
        public static string DEFAULT_FILE = "Sprites/zombiebaby";
        public Vector2 AttackPosition = Vector2.Zero;
        float AttackCircleRadius = 10f;
        private float AITimer = 0;
        private float attackAITimer = 0;
        private float distanceTravelled = 0;

        private bool movingDirectly = false;
        public ZombieBaby()
            : base()
        {
            Name = "ZombieBaby";
            allegiance = "zombies";
            Direction = Vector2.Zero;
            // Each baby gets its own Flock instance rather than sharing one.
            flock = new Flock(0, 100, 75, 0.25f);
            HitPoints = 5;
            Attacks.Add(new Attack(new BiteMark(), 100, 1f, this, false, "attack"));
    
        }

        public ZombieBaby(Texture2D texture)
            : this()
        {
            // This must run before LoadFrameSequences, which works only through this sprite.
            AnimatedSprite = new AnimatedSprite(texture, 32, 32, 4);

            LoadFrameSequences();
        }

        private void LoadFrameSequences()
        {
            // The walk rows are 2 frames of 32x32 at offsets 0, 32, 64 and 96, in the order up,
            // down, right, left. SoldierGrenadier's sheet uses up, right, down, left, so sheets
            // cannot be swapped between them.
            AnimatedSprite.AddFrameSequence("WALKUP", new FrameAnimationSequence(2, 32, 32, 0, 0));
            AnimatedSprite.FrameSequences["WALKUP"].FramesPerSecond = 10.0f;
            AnimatedSprite.AddFrameSequence("WALKDOWN", new FrameAnimationSequence(2, 32, 32, 0, 32));
            AnimatedSprite.FrameSequences["WALKDOWN"].FramesPerSecond = 10.0f;
            AnimatedSprite.AddFrameSequence("WALKRIGHT", new FrameAnimationSequence(2, 32, 32, 0, 64));
            AnimatedSprite.FrameSequences["WALKRIGHT"].FramesPerSecond = 10.0f;
            AnimatedSprite.AddFrameSequence("WALKLEFT", new FrameAnimationSequence(2, 32, 32, 0, 96));
            AnimatedSprite.FrameSequences["WALKLEFT"].FramesPerSecond = 10.0f;

            // The attack frames are single, larger cells: 46x50 for up/down and 56x42 for
            // right/left. Their offsets step by each cell height: 128 + 50 = 178, 178 + 50 = 228,
            // 228 + 42 = 270.
            AnimatedSprite.AddFrameSequence("ATTACKUP", new FrameAnimationSequence(1, 46, 50, 0, 128));
            AnimatedSprite.FrameSequences["ATTACKUP"].FramesPerSecond = 3.0f;
            AnimatedSprite.AddFrameSequence("ATTACKDOWN", new FrameAnimationSequence(1, 46, 50, 0, 178));
            AnimatedSprite.FrameSequences["ATTACKDOWN"].FramesPerSecond = 3.0f;
            AnimatedSprite.AddFrameSequence("ATTACKRIGHT", new FrameAnimationSequence(1, 56, 42, 0, 228));
            AnimatedSprite.FrameSequences["ATTACKRIGHT"].FramesPerSecond = 3.0f;
            AnimatedSprite.AddFrameSequence("ATTACKLEFT", new FrameAnimationSequence(1, 56, 42, 0, 270));
            AnimatedSprite.FrameSequences["ATTACKLEFT"].FramesPerSecond = 3.0f;

            // "attack" and "dead" reuse the rows at offsets 32 and 64, the same rows as WALKDOWN
            // and WALKRIGHT. "attack" reads 4 frames from that row where WALKDOWN reads 2.
            AnimatedSprite.AddFrameSequence("attack", new FrameAnimationSequence(4, 32, 32, 0, 32));
            AnimatedSprite.FrameSequences["attack"].FramesPerSecond = 10.0f;
            AnimatedSprite.AddFrameSequence("dead", new FrameAnimationSequence(2, 32, 32, 0, 64));
            // At 0.5 frames per second, each of the 2 death frames stays on screen for 2 seconds.
            AnimatedSprite.FrameSequences["dead"].FramesPerSecond = 0.5f;

            AnimatedSprite.Speed = 1.0f;
        }

        /// <summary>
        /// HitPoints are not consulted, so any hit switches to "dead", clears Alive and sets the
        /// Dead state.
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
