/*
 * Moves a leap attack from its owner's centre along the owner's facing and strikes what it passes
 * through. Each RunAttackObjectSequence call first decides whether the leap ends (cell index -1,
 * range passed, owner pushed back or not alive), then tests hits and moves anyway. hitGO remembers
 * every target struck, and the call returns 1 only when it damaged a target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace TileEngine
{
    class Leap : AttackObject
    {
        public static int BULLETWIDTH = 2;
        public static int BULLETHEIGHT = 4;

        private Vector2 direction;
        public float speed = 5;
        public Vector2 AttackPosition = Vector2.Zero;
        private float AttackCircleRadius = 10;
        private float currentDistanceTravelled = 0;
        private List<GameObject> hitGO = new List<GameObject>();

        public Leap()
        {
            DEFAULT_FILE = "Sprites/bullet";
            Damage = 5;
        }
        public Leap(Texture2D tex)
        {
            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(4, 8, 8, 0, 0));
            FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10;
        }
        public Leap(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            Position = new Vector2(o.AnimatedSprite.Position.X + o.AnimatedSprite.Center.X,
                                   o.AnimatedSprite.Position.Y + o.AnimatedSprite.Center.Y);

            direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
            direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation) * -1;
            DistanceToTravel = o.CurrentAttack.attackObject.DistanceToTravel;
            // Hit radius is half the owner's sprite width, e.g. 16 for a 32-wide sprite, and it
            // offsets the wall check point.
            AttackCircleRadius = o.AnimatedSprite.Width / 2;
            speed = o.CurrentAttack.Speed;
            Damage = dam;
        }


        public override string GetFileName() { return DEFAULT_FILE; }
        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer,
                                                                   List<MainCharacter> players, GameTime gameTime)
        {
            int returnVal = 0;

            // The wall test uses Position shifted by (radius, radius), not Position itself.
            // Setting Destroyed does not return: the hit tests and the move below still run on
            // this call.
            if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Position + new Vector2(AttackCircleRadius, AttackCircleRadius))) == -1)
                currentState = AttackObject.State.Destroyed;
            else if (currentDistanceTravelled > DistanceToTravel)
                currentState = AttackObject.State.Destroyed;
            else if (owner.ActionState == GameObject.State.PushBack)
                currentState = AttackObject.State.Destroyed;
            else if (!owner.Alive)
                currentState = AttackObject.State.Destroyed;

            foreach (GameObject GO in goList)
            {
                if (GO.allegiance == owner.allegiance) continue;
                if (GO.Transparent) continue;
                if (GO.Alive == false)
                    continue;
                // The hit test is a strict point-in-rectangle check of Position against the sprite
                // bounds, so a point exactly on an edge misses.
                if ((Position.X > GO.AnimatedSprite.Position.X && Position.X < GO.AnimatedSprite.Position.X + GO.AnimatedSprite.Width &&
                    Position.Y > GO.AnimatedSprite.Position.Y && Position.Y < GO.AnimatedSprite.Position.Y + GO.AnimatedSprite.Height))
                {
                    // Each target is struck once per leap even if the leap stays inside it for
                    // several calls.
                    if (!hitGO.Contains(GO))
                    {
                        hitGO.Add(GO);
                        GO.HitPoints -= Damage;
                        returnVal = 1;
                        HitObjects.Add(GO);
                        GO.PreviousActionState = GO.ActionState;
                        GO.ActionState = GameObject.State.PushBack;
                        Vector2 diff;
                        // With no push under way, the push points from the leap to the target
                        // centre; otherwise the new direction is added to the stored one. Each hit
                        // adds 20 to the push distance.
                        if (GO.PushBackDirection == Vector2.Zero)
                        {
                            diff = GO.AnimatedSprite.Position + GO.AnimatedSprite.Center - Position;
                            diff.Normalize();
                            GO.PushBackDirection = diff;
                            GO.PushbackDistance += 20;
                        }
                        else
                        {
                            diff = GO.AnimatedSprite.Position + GO.AnimatedSprite.Center - Position;
                            diff.Normalize();
                            GO.PushBackDirection += diff;
                            GO.PushBackDirection.Normalize();
                            GO.PushbackDistance += 20;
                        }
                    }
                }
            }
            foreach (var player in players)
            {
                if (owner.allegiance != player.allegiance)
                {
                    if (player.Invisibility) continue;
                    if ((Position.X > player.AnimatedSprite.Position.X && Position.X < player.AnimatedSprite.Position.X + player.AnimatedSprite.Width &&
                        Position.Y > player.AnimatedSprite.Position.Y && Position.Y < player.AnimatedSprite.Position.Y + player.AnimatedSprite.Height))
                    {
                        // Players are never pushed. An Invulnerable, non-reflecting player is not
                        // recorded, so a later call can still hit them once that flag clears; one
                        // protected only by PositiveEffect.Invulnerable is recorded but takes no
                        // damage.
                        if (!hitGO.Contains(player) && !player.ReflectingDamage && !player.Invulnerable)
                        {
                            hitGO.Add(player);
                            if (!player.PositiveEffect.Invulnerable)
                            {
                                player.HitPoints -= Damage;
                                returnVal = 1;
                                HitObjects.Add(player);
                            }
                        }
                        else if (player.ReflectingDamage && !hitGO.Contains(player))
                        {
                            owner.HitPoints -= Damage;
                            hitGO.Add(player);
                        }
                    }
                }
            }
            Vector2 originalPosition = Position;
            Position = Position + (direction * speed);
            // Range grows by the distance actually moved: speed 5 with DistanceToTravel 100 passes
            // 100 after 21 moves, so the leap ends on roughly the 22nd call.
            currentDistanceTravelled += Vector2.Distance(originalPosition, Position);
            return returnVal;
        }

    }
}
