/*
 * Runs a thrown glob that flies straight from its owner and then bursts over an area. Each
 * RunAttackObjectSequence call is one step. In the "default" animation it checks the cell, both
 * range limits and neutral objects, switches to "explode" with state Explosion when any applies,
 * and moves. The next call, now in "explode", damages hostile targets inside the burst circle and
 * marks the glob Destroyed. It always returns 0.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace TileEngine
{
    class Glob : AttackObject
    {
        public static float SPEED = 3.5f;
        /// <summary>
        /// Hard range cap; whichever of this and DistanceToTravel is smaller ends the flight first.
        /// </summary>
        public static float MAXDISTANCETRAVELLED = 700;
        public static int BULLETWIDTH = 8;
        public static int BULLETHEIGHT = 12;
        public static float ATTACKCIRCLERADIUS = 25f;

        private float currentDistanceTravelled;
        private Vector2 direction;
        public Vector2 AttackPosition = Vector2.Zero;
        private Vector2 center = new Vector2(2, 2);


        public Glob()
        {
            DEFAULT_FILE = "Sprites/glob";
        }
        public Glob(Texture2D tex)
        {
            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 8, 12, 0, 0));
            FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10;
            AddFrameSequence("explode", new FrameAnimationSequence(1, 0, 0, 0, 0));
        }
        public Glob(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            // Direction is (sin r, -cos r) of the owner's rotation, so rotation 0 moves up the
            // screen (negative Y) and pi/2 moves right.
            Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center;

            direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
            direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation) * -1;
            DistanceToTravel = o.CurrentAttack.attackObject.DistanceToTravel;
            Damage = dam;
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            if (CurrentFrameSequenceName == "default")
            {
                bool explode = false;
                // Range is counted as SPEED per call: with DistanceToTravel 500 the count reaches
                // 500.5 after 143 moves, so the burst starts on the 144th call.
                if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Position)) == -1)
                    explode = true;
                else if (currentDistanceTravelled > MAXDISTANCETRAVELLED)
                    explode = true;
                else if (currentDistanceTravelled > DistanceToTravel)
                    explode = true;

                foreach (GameObject go in neutList)
                {
                    // A non-transparent neutral object stops the glob when its centre lies within
                    // half its width plus 25 of Position shifted by (25,25); one is enough, so the
                    // loop breaks.
                    var goDifference = go.AnimatedSprite.Position + go.AnimatedSprite.Center - (Position + new Vector2(ATTACKCIRCLERADIUS));
                    var goCollide = go.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS;

                    if (goDifference.Length() > goCollide || go.Transparent)
                        continue;
                    explode = true;
                    break;
                }
                if (explode)
                {
                    CurrentFrameSequenceName = "explode";
                    currentState = State.Explosion;
                }
                // The glob still moves on the call that switches to explode, so the burst lands
                // one step past the point that triggered it.
                Position = Position + (direction * SPEED);
                currentDistanceTravelled += SPEED;
            }
            else
            {
                foreach (GameObject go in goList)
                {
                    //CIRCLE CHECK
                    if (go == owner)
                        continue;
                    // Only the "zombies" and "humans" pairs are skipped as friendly; other
                    // matching allegiance values still take damage here.
                    if (owner.allegiance == "zombies" && go.allegiance == "zombies" ||
                         owner.allegiance == "humans" && go.allegiance == "humans") continue;
                    var distance1 = Vector2.Distance(go.AnimatedSprite.Position + go.AnimatedSprite.Center,
                                                     Position + center);
                    // A target exactly 25 units away is hit here, while players below need
                    // strictly less than 25.
                    if (distance1 > ATTACKCIRCLERADIUS)
                        continue;
                    go.HitPoints -= Damage;
                }
                foreach (var player in players)
                {
                    if (owner.allegiance != player.allegiance)
                    {
                        var distance1 = Vector2.Distance(player.AnimatedSprite.Position + player.AnimatedSprite.Center,
                                                 Position + center);

                        if (distance1 < ATTACKCIRCLERADIUS)
                        {
                            player.HitPoints -= Damage;
                        }
                    }
                }
                currentState = State.Destroyed;
            }
            return 0;
        }
    }

}
