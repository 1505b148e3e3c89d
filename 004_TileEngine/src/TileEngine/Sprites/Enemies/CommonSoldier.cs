/*
 * Sets up a zombies-side archer with seven hit points, one Bullet attack, and a 64 pixel sheet
 * with a row per direction for walking and attacking. It marks itself dead on TargetHit. Attack
 * objects compare its allegiance with their owner's, so those owned by zombies pass over it. The
 * texture constructor runs the parameterless one before loading frames.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// A skeleton archer: the common soldier that shoots arrows from afar; the arrow-shooting mini boss is its big brother.
    /// </summary>
    public class CommonSoldier : Humans
    {
        public static string DEFAULT_FILE = "Sprites/skeletonarch";

        public CommonSoldier()
        {
            Name = "CommonSoldier";
            allegiance = "zombies";
            spawnInto = "CommonZombie";
            Direction = Vector2.Zero;
            HitPoints = 7;
            StartHitPoints = HitPoints;
            Attacks.Add(new Attack(new Bullet(), 500, 1.5f, this, false, "attack", 0f, 0f, 2));
            BlockedInts.Add(-2);
        }

        public CommonSoldier(Texture2D texture)
            : this()
        {
            AnimatedSprite = new AnimatedSprite(texture, 64, 64, 4);
            LoadFrameSequences();
        }

        private void LoadFrameSequences()
        {
            // The sprite constructor's default sequence repeats the top row, the same frames as
            // WALKUP, and stays current until a name is set.
            AnimatedSprite.FrameSequences["default"].FramesPerSecond = 10f;
            // Rows sit 64 pixels apart: the four walking rows at y 0 to 192, then the two-frame
            // attack rows at 256 to 448.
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

            // This is half again the speed of 1 that HumanBaby, ZombieFatGuy and BossRobot set.
            AnimatedSprite.Speed = 1.5f;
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
