/*
 * A neutral game object with 10 hit points and a single-frame 32x32 sprite, marked transparent.
 * When hit, it switches its sprite to the "dead" sequence and sets itself to not alive and
 * State.Dead.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace TileEngine
{
    public class HealthPack : GameObject
    {
        private float AITimer = 0.0f;
        private float attackTimer = 0.0f;
        private bool releaseAttackObject = false;
        private float distanceTravelled = 0f;
        private bool movingDirectly = false;
        public static string DEFAULT_FILE = "Sprites/healthpack";

        public HealthPack()
        {
            this.Name = "Ammo";
            this.allegiance = "neutrals";
            this.Direction = Vector2.Zero;
            this.HitPoints = 10;
            this.Transparent = true; //< - For Detection
        }

        /// <summary>
        /// Chains to the parameterless constructor, so name, allegiance, zero direction, hit points
        /// and transparency are all set before the sprite is built from the given texture.
        /// </summary>
        public HealthPack(Texture2D texture)
            : this()
        {
            // 32x32 sprite width, has 1 frame
            this.AnimatedSprite = new AnimatedSprite(texture, 32, 32, 1);

            LoadFrameSequences();
        }

        private void LoadFrameSequences()
        {
        }

        /// <summary>
        /// Sets the sprite's sequence name before flipping Alive and ActionState, so the sprite
        /// already shows "dead" by the time other code sees the object as dead.
        /// </summary>
        public override void TargetHit()
        {
            AnimatedSprite.CurrentFrameSequenceName = "dead";

            this.Alive = false;
            this.ActionState = State.Dead;
        }


    }//End class
}
