/*
 * Moves a bomb in a straight line from the owner's center, then deals one burst of area damage
 * with knockback. RunAttackObjectSequence works in two phases keyed on currentState. While Normal,
 * it advances the bomb and switches to the explode animation and the Explosion state. The switch
 * happens when the collision layer reports -1 for the current cell or the travelled distance
 * passes DistanceToTravel. On the next call it damages and pushes back enemies in range and marks
 * itself Destroyed.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace TileEngine
{
    public class Grenade : AttackObject
    {
        float currentDistanceTravelled;
        Vector2 direction;
        public Vector2 AttackPosition = Vector2.Zero;
        /// <summary>
        /// Offset added to Position to give the blast center used by the range checks.
        /// </summary>
        Vector2 center = new Vector2(4, 6);
        public static float SPEED = 3.5f;
        public static float MAXDISTANCETRAVELLED = 700.0f;

        public static int BULLETWIDTH = 8, BULLETHEIGHT = 12;
        public static float ATTACKCIRCLERADIUS = 30;



        public Grenade()
        {
            DEFAULT_FILE = @"Sprites/boulder";
            Name = "Magic Bomb";
            Speed = SPEED;
        }

        public Grenade(Texture2D tex)
        {
            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 64, 64, 0, 0));
            // Three 64x64 frames starting one frame to the right of the flight frame.
            AddFrameSequence("explode", new FrameAnimationSequence(3, 64, 64, 64, 0));
        }

        public Grenade(Texture2D tex, GameObject o, int dam) :
            this(tex)
        {
            owner = o;
            Damage = dam;

            direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
            direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation) * -1;
            Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center;
            // The travel limit is read from the owner's current attack object, so that object must
            // exist before this constructor runs.
            DistanceToTravel = o.CurrentAttack.attackObject.DistanceToTravel;
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            int hit = 0;

            if (currentState == State.Normal)
            {
                if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Position)) == -1)
                    ChangeToExplode = true;
                else if (currentDistanceTravelled > DistanceToTravel)
                    ChangeToExplode = true;

                // The bomb still moves during this call after switching; the damage comes on the
                // following call.
                if (ChangeToExplode)
                {
                    CurrentFrameSequenceName = "explode";
                    currentState = State.Explosion;
                }

                Position += direction * SPEED;
                currentDistanceTravelled += SPEED;
            }
            else
            {
                // Objects get no Invulnerable or Alive check. Reach is half their width plus 30,
                // so a 64-wide object is hit within 62 of the blast center.
                foreach (GameObject go in goList)
                {
                    if (go == owner)
                        continue;

                    if ((owner.allegiance == "zombies" && go.allegiance == "zombies") || (owner.allegiance == "humans" && go.allegiance == "humans"))
                    {
                        continue;
                    }

                    float distance = Vector2.Distance(go.AnimatedSprite.Position + go.AnimatedSprite.Center, Position + center);
                    float radius = go.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS;
                    if (distance > radius)
                        continue;

                    go.HitPoints -= Damage;
                    hit = 1;
                    HitObjects.Add(go);

                    // Each hit saves the current action state before forcing PushBack and adds 60
                    // to the push distance, blending with any existing push direction.
                    go.PreviousActionState = go.ActionState;
                    go.ActionState = GameObject.State.PushBack;

                    if (go.PushBackDirection == Vector2.Zero)
                    {
                        Vector2 newDirection = (go.AnimatedSprite.Position + go.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);

                        newDirection.Normalize();
                        go.PushBackDirection = newDirection;
                        go.PushbackDistance += 60;
                    }
                    else
                    {

                        Vector2 newDirection = (go.AnimatedSprite.Position + go.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);

                        newDirection.Normalize();
                        go.PushBackDirection += newDirection;
                        go.PushBackDirection.Normalize();
                        go.PushbackDistance += 60;
                    }
                }

                foreach (MainCharacter mc in players)
                {
                    if (owner.allegiance != mc.allegiance)
                    {
                        if (mc.Invisibility)
                            continue;

                        // Players use a fixed reach: the length of (30,30) is about 42.4. A player
                        // whose center is 40 from the blast center is hit, and one at 45 is not,
                        // whatever its width.
                        Vector2 radiusVector = new Vector2(ATTACKCIRCLERADIUS, ATTACKCIRCLERADIUS);
                        Vector2 distanceVector = mc.AnimatedSprite.Position + mc.AnimatedSprite.Center - (Position + center);
                        float radius = mc.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS;
                        if (distanceVector.Length() < radiusVector.Length())
                        {
                            // Unprotected players lose class-scaled damage and get a 0.7 push
                            // timer aimed from Position, not from the blast center. A reflecting
                            // player instead sends the full Damage back to the owner.
                            if (!mc.PositiveEffect.Invulnerable && !mc.BlockedObject(Position) && !mc.ReflectingDamage && !mc.Invulnerable)
                            {
                                mc.HitPoints -= (int)(Damage * mc.CharClass.DamageModifier);
                                hit = 1;
                                HitObjects.Add(mc);
                                mc.PushBack = true;
                                mc.PushBackTime = 0.7f;
                                Vector2 newDirection = (mc.AnimatedSprite.Position + mc.AnimatedSprite.Center) - (Position);

                                newDirection.Normalize();
                                mc.PushBackDirection = newDirection;
                            }
                            else if (mc.ReflectingDamage)
                            {
                                owner.HitPoints -= Damage;
                            }
                        }
                    }
                }
                // Set after the single damage pass, whether or not anything was hit.
                currentState = State.Destroyed;
            }

            return hit;
        }




    }
}
