/*
 * Defines an enemy on the "zombies" side that derives from Humans and spawns into "CommonZombie".
 * The parameterless constructor sets 20 hit points and a single FlameThrower attack. The texture
 * constructor builds a 64x64 sprite using the same sheet layout as CommonVampireMiniBoss:
 * four-frame walk rows at 0 to 192 and two-frame attack rows at 256 to 448. TargetHit puts it
 * straight into the dead state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
namespace TileEngine
{
    public class SoldierFlameThrower : Humans
    {
        public static string DEFAULT_FILE = "Sprites/devil";

        private float AITimer = 0;
        private float attackTimer = 0;

        private bool releaseAttackObject = false;

        private float distanceTravelled = 0;
        private bool movingDirectly = false;

        public SoldierFlameThrower()
        {
            Name = "SoldierFlameThrower";
            allegiance = "zombies";
            spawnInto = "CommonZombie";
            Direction = Vector2.Zero;
            HitPoints = 20;
            Attacks.Add(new Attack(new FlameThrower(), 100, 1f, this, false, "attack",0,0,4));
            BlockedInts.Add(-2);
        }

        /// <summary>
        /// Chains to the parameterless constructor so the stats exist before the sprite is made;
        /// LoadFrameSequences needs AnimatedSprite to be non-null.
        /// </summary>
        public SoldierFlameThrower(Texture2D texture)
            : this()
        {
            AnimatedSprite = new AnimatedSprite(texture, 64, 64, 4);
            LoadFrameSequences();
        }

        private void LoadFrameSequences()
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
            AnimatedSprite.FrameSequences["ATTACKUP"].FramesPerSecond = 3;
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
        /// Sets the dead sequence, Alive and the Dead state together, without looking at HitPoints.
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
