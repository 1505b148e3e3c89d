/*
 * Defines a zombie-allied mini-boss with 200 hit points and a FlameThrower attack, which spawns
 * into a CommonZombie. The parameterless constructor sets stats, copying HitPoints into
 * StartHitPoints, and flags MiniBoss. The texture constructor chains to it, then builds a 64x64
 * sprite and loads its frame sequences, which need AnimatedSprite to exist first. TargetHit
 * switches it to its dead animation and state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace TileEngine
{
    class SoldierFlameThrowerMiniBoss : GameObject
    {
        public static string DEFAULT_FILE = "Sprites/minibossdevil";

        float AITimer = 0f;
        float attackTimer = 0f;

        bool releaseAttackObject = false;

        float distanceTravelled = 0f;

        bool movingDirectly = false;

        

        public SoldierFlameThrowerMiniBoss()
        {
            Name = "Bad Side";

            allegiance = "zombies";

            spawnInto = "CommonZombie";


            Direction = Vector2.Zero;
            HitPoints = 200;
            // StartHitPoints copies the 200, so full health and the Slash life-leech healing cap
            // start equal.
            StartHitPoints = HitPoints;
            Attacks.Add(new Attack(new FlameThrower(), 100, 1f, this, false, "attack", 0f, 0f,4));
            BlockedInts.Add(-2);
            // MiniBoss is separate from Boss, and Slash checks only Boss before pushing, so this
            // enemy can still be pushed back.
            MiniBoss = true;
        }

        public SoldierFlameThrowerMiniBoss(Texture2D texture)
            : this()
        {
            AnimatedSprite = new AnimatedSprite(texture, 64, 64,4);
            LoadFrameSequences();
            
        }

        /// <summary>
        /// Walk rows at y 0, 64, 128 and 192 hold four frames (up, right, down, left). Attack rows
        /// at 256 to 448 hold two frames in the same order at 3 fps, about 0.67 s per cycle. The
        /// "default" sequence is indexed directly, so AnimatedSprite has to provide it.
        /// </summary>
        void LoadFrameSequences()
        {
            AnimatedSprite.FrameSequences["default"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("WALKUP", new FrameAnimationSequence(4, 64, 64, 0, 0));
            AnimatedSprite.FrameSequences["WALKUP"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("WALKRIGHT", new FrameAnimationSequence(4, 64, 64, 0, 64));
            AnimatedSprite.FrameSequences["WALKRIGHT"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("WALKDOWN", new FrameAnimationSequence(4, 64, 64, 0, 128));
            AnimatedSprite.FrameSequences["WALKDOWN"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("WALKLEFT", new FrameAnimationSequence(4, 64, 64, 0, 192));
            AnimatedSprite.FrameSequences["WALKLEFT"].FramesPerSecond = 10;
            AnimatedSprite.AddFrameSequence("ATTACKUP", new FrameAnimationSequence(2, 64, 64, 0, 256));
            AnimatedSprite.FrameSequences["ATTACKUP"].FramesPerSecond =3;
            AnimatedSprite.AddFrameSequence("ATTACKRIGHT", new FrameAnimationSequence(2, 64, 64, 0, 320));
            AnimatedSprite.FrameSequences["ATTACKRIGHT"].FramesPerSecond = 3;
            AnimatedSprite.AddFrameSequence("ATTACKDOWN", new FrameAnimationSequence(2, 64, 64, 0, 384));
            AnimatedSprite.FrameSequences["ATTACKDOWN"].FramesPerSecond = 3;
            AnimatedSprite.AddFrameSequence("ATTACKLEFT", new FrameAnimationSequence(2, 64, 64, 0, 448));
            AnimatedSprite.FrameSequences["ATTACKLEFT"].FramesPerSecond = 3;
            AnimatedSprite.Speed = 2.5f;
            NoRotate = true;
        }

        /// <summary>
        /// Sets the dead animation name, Alive and ActionState together, so all three agree.
        /// </summary>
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
