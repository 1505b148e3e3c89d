/*
 * Defines a neutral, transparent object with 10 hit points and a single-frame 32x32 sprite. It
 * adds no animation sequences of its own, and TargetHit switches it to the dead state without
 * looking at HitPoints.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
namespace TileEngine
{
    public class SpinningBites : GameObject
    {
        public static string DEFAULT_FILE = "Sprites/spinningbites";

        private float AITimer = 0;
        private float attackTimer = 0;

        private bool releaseAttackObject = false;

        private float distanceTravelled = 0;
        private bool movingDirectly = false;

        public SpinningBites()
        {
            Name = "SpinningBites";
            allegiance = "neutrals";
            Direction = Vector2.Zero;
            HitPoints = 10;
            Transparent = true;
        }

        public SpinningBites(Texture2D texture)
            : this()
        {
            AnimatedSprite = new AnimatedSprite(texture, 32, 32, 1);
            LoadFrameSequences();
        }
        /// <summary>
        /// Registers nothing, so the sprite has only the sequences AnimatedSprite creates itself.
        /// </summary>
        private void LoadFrameSequences()
        {
        }

        public override void TargetHit()
        {
            AnimatedSprite.CurrentFrameSequenceName = "dead";
            Alive = false;
            ActionState = State.Dead;
        }
    }
}
