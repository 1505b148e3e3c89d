using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// A power-up: picked up and used, it gives one of the power-up effects at random.
    /// </summary>
    public class RandomPowerUp : GameObject
    {
        public static string DEFAULT_FILE = "Sprites/randompowerup";

        public RandomPowerUp()
            : base()
        {
            Name = "RandomPowerUp";
            allegiance = "neutrals";
            Direction = Vector2.Zero;
            HitPoints = 10;
            Transparent = true;
        }

        public RandomPowerUp(Texture2D texture)
            : this()
        {
            AnimatedSprite = new AnimatedSprite(texture, 32, 32, 1);
        }

        /// <summary>
        /// Any hit ends the power-up at once, whatever the damage; the HitPoints of 10 set above
        /// are not checked here.
        /// </summary>
        public override void TargetHit()
        {
            AnimatedSprite.CurrentFrameSequenceName = "dead";
            Alive = false;
            ActionState = State.Dead;
        }
    }
}
