/*
 * Sets up a zombie-side enemy that attacks with a Mortar and whose sprite speed is 0. The
 * parameterless constructor fills in name, allegiance, spawn type, hit points, experience, its one
 * attack and a blocked value. The texture constructor chains to it, builds a 96x96 sprite and only
 * then loads the frame sequences, which need AnimatedSprite to exist.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using TileEngine;


namespace TileEngine
{
    public class EvilQueen : GameObject
    {
        public static string DEFAULT_FILE = "Sprites/evilqueen";
        bool releaseAttackObject = false;
        float distanceTravelled = 0;
        bool movingDirectly = false;

        public EvilQueen()
        {
            Name = "EvilQueen";
            allegiance = "zombies";
            spawnInto = "CommonZombie";
            Direction = Vector2.Zero;
            Attacks.Add(new Attack(new Mortar(), 500, 0.8f, this, false, "attack", 0f, 0f, 2));
            HitPoints = 7;
            Experience = 100;
            BlockedInts.Add(-2);
        }

        public EvilQueen(Texture2D texture)
            : this()
        {
            AnimatedSprite = new AnimatedSprite(texture, 96, 96, 4);
            LoadFrameSequences();
        }

        private void LoadFrameSequences()
        {
            // The "default" sequence is indexed directly, so it must already exist on the sprite
            // when this runs.
            AnimatedSprite.FrameSequences["default"].FramesPerSecond = 10f;

            // Sequences share the 96x96 frame size and step their last argument by 96: the walks
            // at 0, 96, 192 and 288 have four frames at 10 fps.
            AnimatedSprite.AddFrameSequence("WALKUP", new FrameAnimationSequence(4, 96, 96, 0, 0));
            AnimatedSprite.FrameSequences["WALKUP"].FramesPerSecond = 10f;

            AnimatedSprite.AddFrameSequence("WALKRIGHT", new FrameAnimationSequence(4, 96, 96, 0, 96));
            AnimatedSprite.FrameSequences["WALKRIGHT"].FramesPerSecond = 10f;

            AnimatedSprite.AddFrameSequence("WALKDOWN", new FrameAnimationSequence(4, 96, 96, 0, 192));
            AnimatedSprite.FrameSequences["WALKDOWN"].FramesPerSecond = 10f;

            AnimatedSprite.AddFrameSequence("WALKLEFT", new FrameAnimationSequence(4, 96, 96, 0, 288));
            AnimatedSprite.FrameSequences["WALKLEFT"].FramesPerSecond = 10f;

            // Attack sequences continue at 384 to 672 with two frames at 3 fps, so one pass takes
            // about two-thirds of a second.
            AnimatedSprite.AddFrameSequence("ATTACKUP", new FrameAnimationSequence(2, 96, 96, 0, 384));
            AnimatedSprite.FrameSequences["ATTACKUP"].FramesPerSecond = 3f;

            AnimatedSprite.AddFrameSequence("ATTACKRIGHT", new FrameAnimationSequence(2, 96, 96, 0, 480));
            AnimatedSprite.FrameSequences["ATTACKRIGHT"].FramesPerSecond = 3f;

            AnimatedSprite.AddFrameSequence("ATTACKDOWN", new FrameAnimationSequence(2, 96, 96, 0, 576));
            AnimatedSprite.FrameSequences["ATTACKDOWN"].FramesPerSecond = 3f;

            AnimatedSprite.AddFrameSequence("ATTACKLEFT", new FrameAnimationSequence(2, 96, 96, 0, 672));
            AnimatedSprite.FrameSequences["ATTACKLEFT"].FramesPerSecond = 3f;

            AnimatedSprite.Speed = 0f;
            NoRotate = true;
        }

        /// <summary>
        /// TargetHit ignores HitPoints and kills at once: dead sequence, Alive false and the Dead
        /// state.
        /// </summary>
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
