/*
 * Defines an attack that carries its owner in a straight line toward where its AttackedTarget
 * stood when the attack was created. The owner stays invulnerable on the way. Each
 * RunAttackObjectSequence call moves the attack by direction times Speed and puts the owner there.
 * The move ends, and invulnerability is cleared, once the owner leaves the Attacking state or is
 * within 15 pixels of the destination.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace TileEngine
{
    public class TeleportVampire : AttackObject
    {
        public static string DEFAULT_FILE = "Sprites/zombiehero1";

        public static int BULLETWIDTH = 2;
        public static int BULLETHEIGHT = 4;

        private Vector2 direction;
       public Vector2 Destination = Vector2.Zero;
        private float AttackCircleRadius = 10;
        private List<GameObject> hitGO = new List<GameObject>();


        public TeleportVampire()
        {
            Damage = 3;
            Name = "TeleportVampire";
            Description = "Run towards the enemy and avoid most damage.";
        }

        /// <summary>
        /// Does not chain to the parameterless constructor, so Damage, Name and Description are set
        /// only when that constructor is used directly.
        /// </summary>
        public TeleportVampire(Texture2D tex)
        {
            Texture = tex;

            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(4, 8, 8, 0, 0));
            FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10;
        }

        public TeleportVampire(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            Position = new Vector2(o.AnimatedSprite.Position.X, o.AnimatedSprite.Position.Y);
            // With no target, the attack is destroyed at once and invulnerability is never turned
            // on.
            if (owner.AttackedTarget == null)
                currentState = AttackObject.State.Destroyed;
            else
            {
                Vector2 directionInside = owner.AttackedTarget.AnimatedSprite.Position - owner.AnimatedSprite.Position;
                directionInside.Normalize();
                direction = directionInside;
                // Adding 90 degrees matches the convention where rotation 0 faces up. Example: a
                // target straight to the right gives atan2 = 0, so rotation is 90 degrees, and
                // (sin, -cos) of that is (1, 0).
                float rot = MathHelper.ToRadians(90f) + (float)Math.Atan2(directionInside.Y, directionInside.X);
                Rotation = rot;
                owner.AnimatedSprite.Rotation = rot;
                Destination = owner.AttackedTarget.AnimatedSprite.Position;
                // Every path in RunAttackObjectSequence that destroys the attack clears this flag
                // again, and any new exit path must do the same.
                owner.Invulnerable = true;
                AttackCircleRadius = o.AnimatedSprite.Width / 2;
                DistanceToTravel =700;
                
                Speed = owner.CurrentAttack.Speed;
                Damage = dam;
            }
        }

        public override string GetFileName()
        {
            return DEFAULT_FILE;
        }


        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            int ret = 0;
            if (owner.ActionState  != GameObject.State.Attacking)
            {
                owner.Invulnerable = false;
                currentState = AttackObject.State.Destroyed;
                return ret;
            }
            // Snaps the owner exactly onto Destination, so it never stops up to 15 pixels short.
            if (Vector2.Distance(Destination, Position) < 15)
            {
                owner.AnimatedSprite.Position = Destination;
                currentState = AttackObject.State.Destroyed;
                owner.distanceTravelled = 10000;
                owner.Invulnerable = false;
                return ret;
            }
            if (owner.ActionState == GameObject.State.PushBack)
            {
                owner.AnimatedSprite.Position = Destination;
                currentState = AttackObject.State.Destroyed;
                owner.distanceTravelled = 10000;
                owner.Invulnerable = false;
                return ret;
            }
            Vector2 temp = Position;
            Position+=(direction*Speed);
            owner.AnimatedSprite.Position = Position;
            return ret;
        }
    }
}
