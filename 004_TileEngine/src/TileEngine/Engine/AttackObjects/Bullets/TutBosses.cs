/*
 * Defines a boss enemy on the "zombies" side. It has 500 hit points, flocking parameters, a
 * close-range sound-wave attack and a long-range leap attack. It follows the same two-step
 * construction as the mini boss: the parameterless constructor sets stats, and the texture
 * constructor builds a 96×96 sprite and loads eight directional sequences. Because Boss is true,
 * Bullet hits damage it but never push it back.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    class BatBoss : Zombies
    {
        public static String DEFAULT_FILE = "Sprites/greendragon";

        public BatBoss()
        {
            Name = "Green Dragon";
            allegiance = "zombies";
            spawnInto = "CommonZombie";
            Boss = true;

                     // Attributes
            StartHitPoints = 500;
            // HitPoints is copied from StartHitPoints, so changing the starting value above also
            // changes the initial health.
            HitPoints = StartHitPoints;

            Direction = Vector2.Zero;

            flock = new Flock(0, 100, 75, 0.25f);

            // The first attack reaches 110 and the second 400, giving the boss one close option
            // and one far option.
            Attacks.Add(new Attack(new SoundWave(), 110, 0.5f, this, false, "closeattack", 0, 0.5f, 7));
            Attacks.Add(new Attack(new Leap(), 400, 1, this, true, "attack", 7, 1f, 6));
            BlockedInts.Add(-2);
        }

        public BatBoss(Texture2D texture)
            : this()
        {
            // Frames are 96×96, so every row offset below is a multiple of 96.
            AnimatedSprite = new AnimatedSprite(texture, 96, 96, 4);
            LoadFrameSequences();
        }

        private void LoadFrameSequences()
        {
            AnimatedSprite.FrameSequences["default"].FramesPerSecond = 10;
            // Walking rows sit at 0, 96, 192 and 288. Attack rows continue at 384, 480, 576 and
            // 672, each with two frames at 3 fps.
            AnimatedSprite.AddFrameSequence("WALKUP", new FrameAnimationSequence(4, 96, 96, 0, 0));
            AnimatedSprite.FrameSequences["WALKUP"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("WALKRIGHT", new FrameAnimationSequence(4, 96, 96, 0, 96));
            AnimatedSprite.FrameSequences["WALKRIGHT"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("WALKDOWN", new FrameAnimationSequence(4, 96, 96, 0, 192));
            AnimatedSprite.FrameSequences["WALKDOWN"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("WALKLEFT", new FrameAnimationSequence(4, 96, 96, 0, 288));
            AnimatedSprite.FrameSequences["WALKLEFT"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("ATTACKUP", new FrameAnimationSequence(2, 96, 96, 0, 384));
            AnimatedSprite.FrameSequences["ATTACKUP"].FramesPerSecond = 3;
            AnimatedSprite.AddFrameSequence("ATTACKRIGHT", new FrameAnimationSequence(2, 96, 96, 0, 480));
            AnimatedSprite.FrameSequences["ATTACKRIGHT"].FramesPerSecond = 3;
            AnimatedSprite.AddFrameSequence("ATTACKDOWN", new FrameAnimationSequence(2, 96, 96, 0, 576));
            AnimatedSprite.FrameSequences["ATTACKDOWN"].FramesPerSecond = 3;
            AnimatedSprite.AddFrameSequence("ATTACKLEFT", new FrameAnimationSequence(2, 96, 96, 0, 672));
            AnimatedSprite.FrameSequences["ATTACKLEFT"].FramesPerSecond = 3;
            
            // Moves at twice the mini boss's sprite speed of 1.5.
            AnimatedSprite.Speed = 3f;
            NoRotate = true;
        }

        /// <summary>
        /// Any hit notification switches straight to the dead state, whatever hit points remain.
        /// </summary>
        public override void TargetHit()
        {
            AnimatedSprite.CurrentFrameSequenceName = "dead";
            Alive = false;
            ActionState = State.Dead;
        }
    }
}
