/*
 * A projectile fired by a game object that flies in a straight line, damages and pushes back
 * whatever it touches, and then marks itself destroyed. The constructors pick a spawn point at the
 * front edge of the owner's sprite and a travel direction. That direction is the owner's facing,
 * or, for a boss aiming at a moving MainCharacter, a computed intercept point.
 * RunAttackObjectSequence is then called once per update to test range, map bounds and circle
 * overlaps before advancing the shell.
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
    public class Shell : AttackObject
    {
        /// <summary>
        /// Grows by SPEED on every step and is compared against MAXDISTANCETRAVELLED at the start
        /// of the next call.
        /// </summary>
        float currentDistanceTravelled;
        /// <summary>
        /// Unit vector fixed at construction; each step adds it times SPEED to Position.
        /// </summary>
        Vector2 direction;
        public Vector2 AttackPosition = Vector2.Zero;
        /// <summary>
        /// Added to a target's half width to form the hit radius.
        /// </summary>
        float ATTACKCIRCLERADIUS = 10;

        /// <summary>
        /// Static and shared by every shell; the movement step uses this value, not the instance
        /// Speed.
        /// </summary>
        public static float SPEED = 8.0f;
        public static float MAXDISTANCETRAVELLED = 700.0f;

        public static int BULLETWIDTH = 20, BULLETHEIGHT = 20;

        public Shell()
        {
            DEFAULT_FILE = @"Sprites/shell";
            Damage = 10;
            // Integer halves of the frame size, so Center is (10, 10).
            Center = new Vector2(BULLETWIDTH / 2, BULLETHEIGHT / 2);
            Speed = SPEED;
        }

        public Shell(Texture2D tex) : this()
        {
            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 20, 20, 0, 0));
            FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10.0f;
        }


        public Shell(Texture2D tex, GameObject o, int dam) : this(tex)
        {
            owner = o;
            Damage = dam;

            float sinRotation;
            float cosRotation;

            // Non-boss owners always fire straight along their current facing.
            if (!owner.Boss)
            {
                // These two lines appear a lot, it's the sin and cos of a game objects rotation.
                sinRotation = (float)Math.Sin(o.AnimatedSprite.Rotation);
                // The cosine is negated so rotation 0 points up the screen: sin 0 = 0 and -cos 0 =
                // -1 give direction (0, -1).
                cosRotation = (float)Math.Cos(o.AnimatedSprite.Rotation) * -1;

                // Places the shell's center half the owner's width out from the owner's center
                // along its facing. For example, an owner at (100, 100) with center (16, 16),
                // width 32 and rotation 0 gives (100 + 16 + 0 - 10, 100 + 16 - 16 - 10) = (106,
                // 90).
                Position = new Vector2(o.AnimatedSprite.Position.X + o.AnimatedSprite.Center.X + sinRotation * o.AnimatedSprite.Width / 2 - Center.X, o.AnimatedSprite.Position.Y + o.AnimatedSprite.Center.Y + cosRotation * o.AnimatedSprite.Width / 2 - Center.Y);
                direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
                direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation) * -1;
                Rotation = o.AnimatedSprite.Rotation;
            }
            else
            {

                // Bosses aim by facing unless the target is a MainCharacter that is moving. This
                // branch reads AttackedTarget, so a boss owner needs one set.
                if (owner.AttackedTarget.GetType() != typeof(MainCharacter) || owner.AttackedTarget.Motion == Vector2.Zero)
                {
                    // These two lines appear a lot, it's the sin and cos of a game objects rotation.
                    sinRotation = (float)Math.Sin(o.AnimatedSprite.Rotation);
                    cosRotation = (float)Math.Cos(o.AnimatedSprite.Rotation) * -1;

                    Position = new Vector2(o.AnimatedSprite.Position.X + o.AnimatedSprite.Center.X + sinRotation * o.AnimatedSprite.Width / 2 - Center.X, o.AnimatedSprite.Position.Y + o.AnimatedSprite.Center.Y + cosRotation * o.AnimatedSprite.Width / 2 - Center.Y);
                    direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
                    direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation) * -1;

                    Rotation = o.AnimatedSprite.Rotation;
                }
                else
                {

                    sinRotation = (float)Math.Sin(o.AnimatedSprite.Rotation);
                    cosRotation = (float)Math.Cos(o.AnimatedSprite.Rotation) * -1;

                    Position = new Vector2(o.AnimatedSprite.Position.X + o.AnimatedSprite.Center.X + sinRotation * o.AnimatedSprite.Width / 2 - Center.X, o.AnimatedSprite.Position.Y + o.AnimatedSprite.Center.Y + cosRotation * o.AnimatedSprite.Width / 2 - Center.Y);

                    // Position is assigned before this call, which receives the shell itself along
                    // with the target.
                    Vector2 positionTarget = GameObject.CalculateTargetToIntercept(o.AttackedTarget, this);

                    Rotation = o.AnimatedSprite.Rotation;

                    Vector2 direct = positionTarget - Position;

                    direct.Normalize();
                    direction = direct;
                }
            }


        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            int hit = 0;

            // A cell index of -1 ends the shell, as does exceeding the range. The rest of this
            // call still runs, so the shell can hit and move once more.
            if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Position)) == -1)
                currentState = State.Destroyed;
            else if (currentDistanceTravelled > MAXDISTANCETRAVELLED)
                currentState = State.Destroyed;

            // goList entries get no allegiance check. A hit means center distance is at most half
            // width plus 10, so a 40-wide object is hit within 30 units.
            foreach (GameObject go in goList)
            {

                Vector2 distance = go.AnimatedSprite.Position + go.AnimatedSprite.Center - (Position + Center);
                float radius = go.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS;
                if (distance.Length() > radius)
                    continue;

                currentState = State.Destroyed;

                go.HitPoints -= Damage;

                hit = 1;
                HitObjects.Add(go);

                go.PreviousActionState = go.ActionState;
                go.ActionState = GameObject.State.PushBack;

                // The first push sets a direction away from the owner. A later push, below, blends
                // the new direction with the old one and renormalizes. Each hit adds 60 to the
                // remaining pushback distance.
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


            // Players that are invisible or share the owner's allegiance are ignored.
            foreach (MainCharacter mc in players)
            {
                if (mc.Invisibility)
                    continue;

                if (owner.allegiance != mc.allegiance)
                {
                    Vector2 distance = mc.AnimatedSprite.Position + mc.AnimatedSprite.Center - (Position + Center);
                    float radius = mc.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS;
                    if (distance.Length() <= radius)
                    {
                        // Damage lands only when no protection applies. A reflecting player sends
                        // Damage back to the owner instead. In every overlapping case the shell is
                        // destroyed.
                        if (!mc.PositiveEffect.Invulnerable && !mc.BlockedObject(Position) && !mc.Invisibility && !mc.ReflectingDamage && !mc.Invulnerable)
                        {
                            mc.HitPoints -= Damage;
                            hit = 1;
                            HitObjects.Add(mc);
                            mc.PushBack = true;
                            mc.PushBackTime = 0.7f;
                            Vector2 newDirection = (mc.AnimatedSprite.Position + mc.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);

                            newDirection.Normalize();
                            mc.PushBackDirection = newDirection;
                        }
                        else if (mc.ReflectingDamage)
                        {
                            owner.HitPoints -= Damage;
                        }
                        currentState = State.Destroyed;
                    }
                }
            }

            // Movement happens after the hit tests, so hits use the position from before this
            // step. With SPEED 8, the total after 88 steps is 704, so the following call marks the
            // shell destroyed.
            Position += direction * SPEED;
            currentDistanceTravelled += SPEED;

            return hit;



        }




    }
}
