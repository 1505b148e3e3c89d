/*
 * Defines the Villager, a Humans subclass on the human side with spawnInto set to CommonZombie, a
 * Slash attack and 5 hit points. Its texture constructor chains to the stat setup, then builds a
 * 32×32-frame sprite with attack, dead and held sequences.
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
    public class Villager : Humans
    {
        public static string DEFAULT_FILE = "Sprites/villager";


        private float AITimer = 0;
        private float attackTimer = 0;


        private bool releaseAttackObject = false;
        private float distanceTravelled = 0;

        private bool movingDirectly = false;

        public Villager()
        {
            Name = "Villager";
            allegiance = "humans";
            spawnInto = "CommonZombie";
            Direction = Vector2.Zero;
            HitPoints = 5;
            Attacks.Add(new Attack(new Slash(), 48, 2.0f, this, false, "attack", 0.0f, 0.0f, 2));
            BlockedInts.Add(-2);
        }

        public Villager(Texture2D texture) : this()
        {
            // Chaining to this() first means stats and attacks exist before the sprite is built.
            AnimatedSprite = new AnimatedSprite(texture, 32, 32, 4);
            LoadFrameSequences();
        }

        private void LoadFrameSequences()
        {
            

            AnimatedSprite.AddFrameSequence("attack", new FrameAnimationSequence(4, 32, 32, 0, 64));
            AnimatedSprite.FrameSequences["attack"].FramesPerSecond =15;
            // The dead row uses 64-pixel-wide frames, twice the normal width, at 0.5 frames per
            // second, so each frame shows for 2 s.
            AnimatedSprite.AddFrameSequence("dead", new FrameAnimationSequence(2, 64, 32, 0, 96));
            AnimatedSprite.FrameSequences["dead"].FramesPerSecond = 0.5f;

            AnimatedSprite.AddFrameSequence("held", new FrameAnimationSequence(2, 32, 32, 0, 32));
            AnimatedSprite.FrameSequences["held"].FramesPerSecond = 5;
            AnimatedSprite.Speed = 2.0f;
           
        }

        /// <summary>
        /// Switches to the "dead" sequence added above, clears Alive and sets the Dead state.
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
