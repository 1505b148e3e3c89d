/*
 * A neutral map object with 10 hit points and an AnimatedSprite built from the given texture. The
 * texture constructor chains to the parameterless one, so name, allegiance, zero direction and hit
 * points are set first. TargetHit then marks it dead in three ways at once: the "dead" sequence
 * name, Alive false and the Dead action state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace TileEngine
{
   public class Door : GameObject
    {
        public static string DEFAULT_FILE = "Sprites/door";
        float AITimer = 0;
        float attackTimer = 0;
        bool releaseAttackObject = false;
        float distanceTravelled = 0;

        bool movingDirectly = false;
        public Door()
            : base()
        {
            Name = "Door";
            allegiance = "neutrals";
            Direction = Vector2.Zero;
            HitPoints = 10;
        }

        public Door(Texture2D texture)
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
