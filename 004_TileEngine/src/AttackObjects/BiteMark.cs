/*
 * Makes a single short-range circular hit in front of the owner. The constructor places an
 * 8-pixel-radius circle 15 pixels ahead of the owner's facing. One run of the sequence then checks
 * hostile game objects, then opposing players, then neutral objects. Only the first overlap is
 * damaged, and the mark is set to Destroyed whether or not anything was hit.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace TileEngine
{
    /// <summary>
    /// Position holds the top-left corner of the circle's box, so the circle's centre is always
    /// Position plus the radius.
    /// </summary>
    public class BiteMark : AttackObject
    {
        /// <summary>
        /// The radius also sets the width and height of the single animation frame.
        /// </summary>
        public static float ATTACKCIRCLERADIUS = 8f;
        public static int DAMAGE = 10;
        public BiteMark()
        {
            DEFAULT_FILE = "Sprites/circle";

        }
        public BiteMark(Texture2D tex) : this()
        {
            Texture = tex;

            // One frame, radius by radius in size, taken from the texture's top-left corner.
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, (int)ATTACKCIRCLERADIUS, (int)ATTACKCIRCLERADIUS, 0, 0));
            this.FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10.0f;

        }
        public BiteMark(Texture2D tex, GameObject o, int dam) : this(tex)
        {

            this.owner = o;
            Vector2 direction;
            //get direction


            direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
            // Sine and negated cosine turn the owner's rotation into a facing vector in which
            // rotation 0 points up the screen. Rotation 0 gives (0,-1), and rotation π/2 gives
            // (1,0).
            direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation);
            direction.Y *= -1;
            // The circle's centre is the owner's centre moved 15 pixels along the facing.
            // Subtracting the radius then turns that centre into the top-left corner.
            this.Position = new Vector2(o.AnimatedSprite.Position.X + o.AnimatedSprite.Center.X + (direction.X * 15), o.AnimatedSprite.Position.Y + o.AnimatedSprite.Center.Y + (direction.Y * 15));
            this.Position -= new Vector2(ATTACKCIRCLERADIUS, ATTACKCIRCLERADIUS);
            this.Damage = dam;
        }
        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            foreach(GameObject o in goList)
            {
                // Objects on the same side as the owner are skipped.
                if ((owner.allegiance == "zombies" && o.allegiance == "zombies") || (owner.allegiance == "humans" && o.allegiance == "humans"))
                    continue;

                if (!o.Alive)
                    continue;

                // This is a circle overlap test: the distance between the two centres against half
                // the target's width plus the bite radius.
                Vector2 circ = (o.AnimatedSprite.Position + o.AnimatedSprite.Center) - (Position + new Vector2(ATTACKCIRCLERADIUS));
                float SumOfRadii = (o.AnimatedSprite.Width / 2) + ATTACKCIRCLERADIUS;

                // Exact touching counts as a hit here, because only a greater distance is skipped.
                if (circ.Length() > SumOfRadii)
                    continue;


                o.HitPoints -= Damage;
                // A hit game object is flagged to become a zombie, and a Held object is released
                // into Moving.
                o.ChangeToZombie = true;
                if (o.ActionState == GameObject.State.Held)
                    o.ActionState = GameObject.State.Moving;

                this.currentState = State.Destroyed;
                return 0;
            }

            foreach(MainCharacter player in players)
            {
                if (player.allegiance != owner.allegiance)
                {
                    Vector2 circ = (player.AnimatedSprite.Position + player.AnimatedSprite.Center) - (Position + new Vector2(ATTACKCIRCLERADIUS));
                    float SumOfRadii = (player.AnimatedSprite.Width / 2) + ATTACKCIRCLERADIUS;
                    // For players the test is strict, so exact touching is not a hit. No alive
                    // check is made for players.
                    if (circ.Length() < SumOfRadii)
                    {
                        player.HitPoints -= Damage;
                        this.currentState = State.Destroyed;
                        return 0;
                    }
                }
            }
           
            // Neutral objects are checked with no allegiance or alive test. Transparent ones are
            // ignored.
            foreach(GameObject o in neutList)
            {

                Vector2 circ = (o.AnimatedSprite.Position + o.AnimatedSprite.Center) - (Position + new Vector2(ATTACKCIRCLERADIUS));
                float SumOfRadii = (o.AnimatedSprite.Width / 2) + ATTACKCIRCLERADIUS;

                if (circ.Length() > SumOfRadii || o.Transparent)
                    continue;

                o.HitPoints -= Damage;
                o.ActionState = GameObject.State.Moving;

                this.currentState = State.Destroyed;
                return 0;
            }
            // A bite that missed everything is destroyed too, so it acts for only one run.
            this.currentState = State.Destroyed;
            return 0;
        }
    }
}
