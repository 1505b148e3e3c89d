/*
 * Implements a short-range sonic line attack. When run, it hits each game object and player of a
 * different allegiance that lies near the line from its start point along the owner's facing and
 * within 110 units, damages them, and pushes them away from the owner. The three-argument
 * constructor captures the owner, start position and damage, and RunAttackObjectSequence does all
 * hit tests in one call.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class SonicShot : AttackObject
    {
        /// <summary>
        /// These tuning values are public static fields, so changing one affects every SonicShot;
        /// MAXDISTANCETRAVELLED and FLAMERADIUS drive the hit test below.
        /// </summary>
        public static float SPEED = 3.5f;
        public static float MAXDISTANCETRAVELLED = 110;
        public static int BULLETWIDTH = 8;
        public static int BULLETHEIGHT = 12;
        public static float FLAMERADIUS = 32;
        public static float ATTACKCIRCLERADIUS = 32;

        float currentDistanceTravelled;


        /// <summary>
        /// How far the animated sprite will extend past the object
        /// </summary>
        public Vector2 AttackPosition = Vector2.Zero;

        Vector2 center = new Vector2(2, 2);

        Vector2 direction;



        public SonicShot()
        {
            DEFAULT_FILE = @"Sprites/soundwave";
            Name = "Sonic Shot";
            Damage = 5;
        }

        public SonicShot(Texture2D tex)
            : this()
        {
            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 64, 16, 0, 0));
        }

        public SonicShot(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
            direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation);
            Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center;
            Damage = dam;
        }

        /// <summary>
        /// Takes each target's distance d from Position and the point d along the aim; the target
        /// is hit when that point lies within FLAMERADIUS plus half the target's sprite width of
        /// its centre. With width 32, a target 100 units straight ahead gives a gap of 0 and is
        /// hit, while one 100 units to the side gives about 141, more than 48, and is missed.
        /// Returns 1 if anything was hit, otherwise 0.
        /// </summary>
        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {

            int hit = 0;
            DistanceToTravel = MAXDISTANCETRAVELLED;

            Vector2 dir = Vector2.Zero;
            dir.X = (float)Math.Sin(owner.AnimatedSprite.Rotation);
            // The aim is taken from the owner's rotation at run time, with Y negated, so a
            // rotation of 0 points toward smaller Y.
            dir.Y = (float)Math.Cos(owner.AnimatedSprite.Rotation) * -1;

            foreach (GameObject go in goList)
            {

                if (go == owner)
                {
                    continue;
                }
                if (owner.allegiance == go.allegiance)
                {
                    continue;
                }

                float dif = Vector2.Distance(Position, go.AnimatedSprite.Position + go.AnimatedSprite.Center);
                if (dif > MAXDISTANCETRAVELLED)
                {
                    continue;
                }


                Vector2 pos = new Vector2(Position.X + dif * dir.X, Position.Y + dif * dir.Y);

                float rad = Vector2.Distance(pos, go.AnimatedSprite.Position + go.AnimatedSprite.Center);

                if (rad < FLAMERADIUS + go.AnimatedSprite.Width / 2)
                {
                    go.HitPoints -= Damage;
                    hit = 1;
                    HitObjects.Add(go);
                    go.PreviousActionState = go.ActionState;
                    go.ActionState = GameObject.State.PushBack;
                    // Repeated hits stack: the first sets the push direction, later hits add to it
                    // and renormalise, and each hit adds 60 to the push distance, so two hits from
                    // zero give 120.
                    if (go.PushBackDirection == Vector2.Zero)
                    {
                        Vector2 dir2 = ((go.AnimatedSprite.Position + go.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center));
                        dir2.Normalize();
                        go.PushBackDirection = dir2;
                        go.PushbackDistance += 60;
                    }
                    else
                    {
                        Vector2 dir2 = ((go.AnimatedSprite.Position + go.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center));
                        dir2.Normalize();
                        go.PushBackDirection += dir2;
                        go.PushBackDirection.Normalize();
                        go.PushbackDistance += 60;
                    }
                    if (go.ActionState == GameObject.State.Held)
                        go.ActionState = GameObject.State.Moving;

                }
            }

            // Players are tested with a strict distance check, so one exactly 110 units away is
            // skipped, and they get a timed push flag instead of an ActionState change.
            foreach (MainCharacter c in players)
            {
                if (owner.allegiance != c.allegiance)
                {
                    float dif = Vector2.Distance(Position, c.AnimatedSprite.Position + c.AnimatedSprite.Center);

                    if (dif < MAXDISTANCETRAVELLED)
                    {
                        Vector2 pos = new Vector2(Position.X + dif * dir.X, Position.Y + dif * dir.Y);

                        float rad = Vector2.Distance(pos, c.AnimatedSprite.Position + c.AnimatedSprite.Center);

                        if (rad < FLAMERADIUS + c.AnimatedSprite.Width / 2)
                        {
                            c.HitPoints -= Damage;
                            hit = 1;
                            HitObjects.Add(c);
                            // A player's push direction is replaced rather than combined, and the
                            // timer is reset to 0.5 on every hit.
                            c.PushBack = true;
                            c.PushBackTime = 0.5f;

                            Vector2 dir2 = ((c.AnimatedSprite.Position + c.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center));
                            dir2.Normalize();
                            c.PushBackDirection = dir2;
                        }

                    }
                }
            }

            // The state is set after both loops, whether or not anything was hit.
            currentState = State.SoundWaveLine;
            return hit;
        }
    }
}
