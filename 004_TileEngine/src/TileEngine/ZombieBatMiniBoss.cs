/*
 * Defines the bat mini boss: 150 hit points, a SoundWave attack, MiniBoss set, and a sprite sheet
 * laid out like the soldiers'. Unlike them, it derives from GameObject directly. Stats and the
 * attack come from the parameterless constructor. The texture constructor adds the 64×64
 * AnimatedSprite and its sequences, and TargetHit marks it dead.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// The mini boss of the bats: a big bat whose sound waves hit harder and more often.
    /// </summary>
    public class ZombieBatMiniBoss : GameObject
    {
        public static string DEFAULT_FILE = "Sprites/minibossbat";

        public ZombieBatMiniBoss()
        {
            Name = "Screech";
            allegiance = "zombies";
            spawnInto = "CommonZombie";
            Direction = Vector2.Zero;
            HitPoints = 150;
            // StartHitPoints takes the starting 150 here; damage to HitPoints afterwards leaves it
            // unchanged.
            StartHitPoints = HitPoints;
            Attacks.Add(new Attack(new SoundWave(), 110, 0.5f, this, false, "attack", 5.0f, 0f, 5));
            BlockedInts.Add(-2);

            // SpinningSlash spares only targets with Boss set from its pushback. With MiniBoss set
            // alone, this bat can still be knocked back.
            MiniBoss = true;
        }

        public ZombieBatMiniBoss(Texture2D texture)
            : this()
        {
            AnimatedSprite = new AnimatedSprite(texture, 64, 64, 4);
            LoadFrameSequences();
        }

        /// <summary>
        /// Requires AnimatedSprite to exist with a "default" sequence, so only the texture
        /// constructor calls it. The eight rows lie 64 pixels apart. The four walk rows (up, right,
        /// down, left) have four frames at 10 fps. The four attack rows in the same order have two
        /// frames at 3 fps. ATTACKLEFT, the last row, starts at y = 7 × 64 = 448.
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

            // At 2.5, it is the fastest of these enemies; SoldierShotgun uses 1.5 and
            // SoldierFatGuy 1.
            AnimatedSprite.Speed = 2.5f;
            NoRotate = true;
        }

        /// <summary>
        /// With Alive false, SpinningSlash and Taunt no longer pick it out of goList.
        /// </summary>
        public override void TargetHit()
        {
            AnimatedSprite.CurrentFrameSequenceName = "dead";
            Alive = false;
            ActionState = State.Dead;
        }
    }
}
