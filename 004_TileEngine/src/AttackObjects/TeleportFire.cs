/*
 * Makes a teleport attack object with zero default damage that does no hit testing of its own.
 * Running its sequence only switches its state to Teleport and returns 0.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace TileEngine
{
    public class TeleportFire : AttackObject
    {
        public static float SPEED = 5;
        public static float MAXDISTANCETRAVELLED = 700;
        private float currentDistanceTravelled = 0;
        private Vector2 direction;
        public Vector2 AttackPosition = Vector2.Zero;
        private float AttackCircleRadius = 10.0f;

        public TeleportFire()
        {
            // This texture path is only a default; the three-argument constructor replaces Damage
            // with the given value.
            DEFAULT_FILE = "Sprites/bullet";
            Damage = 0;
            Name = "Fire Teleport";

        }
        public TeleportFire(Texture2D tex) : this()
        {
        }
        /// <summary>
        /// Only the owner and the damage are stored. No position or direction is set here.
        /// </summary>
        public TeleportFire(Texture2D tex, GameObject o, int dam) : this(tex)
        {

            this.owner = o;
            
            this.Damage = dam;
         }
        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            // Every run gives the same result: state Teleport and return value 0.
            this.currentState = State.Teleport;

            return 0;
        }

    }
}
