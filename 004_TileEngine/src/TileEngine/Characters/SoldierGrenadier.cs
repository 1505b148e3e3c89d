/*
 * Sets up a zombie-allegiance enemy: a 64x64 animated sprite, 15 hit points and a grenade attack.
 * The parameterless constructor sets stats, allegiance and the attack list. The texture
 * constructor chains to it, then creates the AnimatedSprite and registers its per-direction walk
 * and attack sequences. The sprite has to exist before LoadFrameSequences runs, because every step
 * there goes through AnimatedSprite. TargetHit puts the character straight into its dead state.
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
    public class SoldierGrenadier : Humans
    {
        public static string DEFAULT_FILE = "Sprites/troll";
        private float AITimer = 0;
        private float attackTimer = 0;
        private bool releaseAttackObject = false;
        private float distanceTravelled = 0;

        private bool movingDirectly = false;
        public SoldierGrenadier()
            : base()
        {
            // spawnInto holds the same string as the Name that ZombieGrenadier gives itself.
            Name = "SoldierGrenadier";
            allegiance = "zombies";

            spawnInto = "ZombieGrenadier";

            Direction = Vector2.Zero;
            HitPoints = 15;
            // The soldier passes itself into the Attack along with a fresh Grenade, so each
            // soldier gets its own grenade instance.
            Attacks.Add(new Attack(new Grenade(), 300, 1f, this, false, "attack", 1.0f, 0f, 5));
            BlockedInts.Add(-2);
        }

        public SoldierGrenadier(Texture2D texture)
            : this()
        {
            // This must run before LoadFrameSequences, which only reads and writes sequences on
            // this sprite.
            AnimatedSprite = new AnimatedSprite(texture, 64, 64, 4);

            LoadFrameSequences();
        }

        private void LoadFrameSequences()
        {

            // "default" is indexed without being added first, so this relies on the new
            // AnimatedSprite already holding that key.
            AnimatedSprite.FrameSequences["default"].FramesPerSecond = 10.0f;
            // The fifth argument steps by the 64-pixel frame height for each direction. The walk
            // rows sit at 0, 64, 128 and 192 (up, right, down, left), and the attack rows at 256
            // to 448 in the same order.
            AnimatedSprite.AddFrameSequence("WALKUP", new FrameAnimationSequence(4, 64, 64, 0, 0));
            AnimatedSprite.FrameSequences["WALKUP"].FramesPerSecond = 10.0f;
            AnimatedSprite.AddFrameSequence("WALKRIGHT", new FrameAnimationSequence(4, 64, 64, 0, 64));
            AnimatedSprite.FrameSequences["WALKRIGHT"].FramesPerSecond = 10.0f;
            AnimatedSprite.AddFrameSequence("WALKDOWN", new FrameAnimationSequence(4, 64, 64, 0, 128));
            AnimatedSprite.FrameSequences["WALKDOWN"].FramesPerSecond = 10.0f;
            AnimatedSprite.AddFrameSequence("WALKLEFT", new FrameAnimationSequence(4, 64, 64, 0, 192));
            AnimatedSprite.FrameSequences["WALKLEFT"].FramesPerSecond = 10.0f;

            // Attack sequences have 2 frames played at 1 frame per second, so one attack cycle
            // lasts about 2 seconds. Walking plays at 10 frames per second.
            AnimatedSprite.AddFrameSequence("ATTACKUP", new FrameAnimationSequence(2, 64, 64, 0, 256));
            AnimatedSprite.FrameSequences["ATTACKUP"].FramesPerSecond = 1.0f;
            AnimatedSprite.AddFrameSequence("ATTACKRIGHT", new FrameAnimationSequence(2, 64, 64, 0, 320));
            AnimatedSprite.FrameSequences["ATTACKRIGHT"].FramesPerSecond = 1.0f;
            AnimatedSprite.AddFrameSequence("ATTACKDOWN", new FrameAnimationSequence(2, 64, 64, 0, 384));
            AnimatedSprite.FrameSequences["ATTACKDOWN"].FramesPerSecond = 1.0f;
            AnimatedSprite.AddFrameSequence("ATTACKLEFT", new FrameAnimationSequence(2, 64, 64, 0, 448));
            AnimatedSprite.FrameSequences["ATTACKLEFT"].FramesPerSecond = 1.0f;

            AnimatedSprite.Speed = 2.5f;


            NoRotate = true;
        }

        /// <summary>
        /// HitPoints are never checked here, so any call ends the character at once. It switches to
        /// the "dead" sequence, clears Alive and sets the Dead state.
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
