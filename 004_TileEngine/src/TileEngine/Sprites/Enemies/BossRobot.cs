/*
 * Sets up a 500 hit point boss on the zombies side, with a SpinningBullets attack listed first and
 * a Shotgun attack second. Its 96 pixel sheet has a row per direction for walking and for
 * attacking. Because its allegiance is "zombies", attack objects owned by zombies skip it and
 * those owned by others can hit it. The texture constructor chains to the parameterless one, so
 * the stats exist before the frames are loaded.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// The robot boss: sprays bullets all around up close and fires a volley from afar.
    /// </summary>
    public class BossRobot : Humans
    {
        public static string DEFAULT_FILE = "Sprites/bossrobot";

        public BossRobot()
        {
            Name = "Robot";
            allegiance = "zombies";
            spawnInto = "CommonZombie";
            Boss = true;
            // Here the start value is set first and then copied into HitPoints, so both begin at
            // 500.
            StartHitPoints = 500;
            HitPoints = StartHitPoints;

            Direction = Vector2.Zero;
            flock = new Flock(0, 100f, 75f, 0.25f);
            Attacks.Add(new Attack(new SpinningBullets(), 150, 0.5f, this, false, "closeattack", 0f, 0.3f, 4));
            Attacks.Add(new Attack(new Shotgun(), 400, 0.6f, this, false, "attack", 0f, 0.4f, 5));
            BlockedInts.Add(-2);
        }

        public BossRobot(Texture2D texture)
            : this()
        {
            AnimatedSprite = new AnimatedSprite(texture, 96, 96, 4);
            LoadFrameSequences();
        }

        private void LoadFrameSequences()
        {
            // The default sequence, four frames of the top row, stays current and shares its
            // rectangles with WALKUP. The other rows are chosen by name.
            AnimatedSprite.FrameSequences["default"].FramesPerSecond = 10f;
            AnimatedSprite.AddFrameSequence("WALKUP", new FrameAnimationSequence(4, 96, 96, 0, 0));
            AnimatedSprite.FrameSequences["WALKUP"].FramesPerSecond = 10f;
            AnimatedSprite.AddFrameSequence("WALKRIGHT", new FrameAnimationSequence(4, 96, 96, 0, 96));
            AnimatedSprite.FrameSequences["WALKRIGHT"].FramesPerSecond = 10f;
            AnimatedSprite.AddFrameSequence("WALKDOWN", new FrameAnimationSequence(4, 96, 96, 0, 192));
            AnimatedSprite.FrameSequences["WALKDOWN"].FramesPerSecond = 10f;
            AnimatedSprite.AddFrameSequence("WALKLEFT", new FrameAnimationSequence(4, 96, 96, 0, 288));
            AnimatedSprite.FrameSequences["WALKLEFT"].FramesPerSecond = 10f;
            // Attack rows hold two frames at 3 per second, a full loop every two thirds of a
            // second. The four walking frames at 10 per second loop every 0.4 seconds.
            AnimatedSprite.AddFrameSequence("ATTACKUP", new FrameAnimationSequence(2, 96, 96, 0, 384));
            AnimatedSprite.FrameSequences["ATTACKUP"].FramesPerSecond = 3f;
            AnimatedSprite.AddFrameSequence("ATTACKRIGHT", new FrameAnimationSequence(2, 96, 96, 0, 480));
            AnimatedSprite.FrameSequences["ATTACKRIGHT"].FramesPerSecond = 3f;
            AnimatedSprite.AddFrameSequence("ATTACKDOWN", new FrameAnimationSequence(2, 96, 96, 0, 576));
            AnimatedSprite.FrameSequences["ATTACKDOWN"].FramesPerSecond = 3f;
            AnimatedSprite.AddFrameSequence("ATTACKLEFT", new FrameAnimationSequence(2, 96, 96, 0, 672));
            AnimatedSprite.FrameSequences["ATTACKLEFT"].FramesPerSecond = 3f;

            AnimatedSprite.Speed = 1f;
            NoRotate = true;
        }

        public override void TargetHit()
        {
            AnimatedSprite.CurrentFrameSequenceName = "dead";
            Alive = false;
            ActionState = State.Dead;
        }
    }
}
