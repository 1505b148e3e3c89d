/*
 * A neutral, transparent map object with 10 hit points and an AnimatedSprite built from the given
 * texture. The texture constructor chains to the parameterless one, so name, allegiance, zero
 * direction, hit points and transparency are set first. TargetHit marks it dead in three ways at
 * once: the "dead" sequence name, Alive false and the Dead action state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace TileEngine
{
   public class SpeedBonus : GameObject
    {
        public static string DEFAULT_FILE = "Sprites/speedbonus";
        float AITimer = 0;
        float attackTimer = 0;
        bool releaseAttackObject = false;
        float distanceTravelled = 0;

        bool movingDirectly = false;
        public SpeedBonus()
            : base()
        {
            Name = "SpeedBonus";
            allegiance = "neutrals";
            Direction = Vector2.Zero;
            HitPoints = 10;
            Transparent = true;
        }

        public SpeedBonus(Texture2D texture)
            : this()
        {
            AnimatedSprite = new AnimatedSprite(texture, 32, 32, 1);
            LoadFrameSequences();
        }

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
