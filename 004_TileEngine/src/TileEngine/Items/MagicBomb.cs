/*
 * Runs an area blast with one call to RunAttackObjectSequence. Game objects on the other side
 * within a size-dependent circle lose Damage hit points and are pushed away from the thrower.
 * Opposing players within a fixed radius lose Damage unless invulnerable, and get a timed push.
 * The bomb then switches to the Explosion state. The three-argument constructor chains only to the
 * texture constructor, so Name, Speed and DEFAULT_FILE are set by the parameterless constructor
 * alone.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TileEngine
{
    public class MagicBomb : AttackObject
    {
        public static float SPEED = 3.5f;
        public static float MAXDISTANCETRAVELLED = 700.0f;
        public Vector2 AttackPosition = Vector2.Zero;
        public static int BULLETWIDTH = 8;
        public static int BULLETHEIGHT = 12;
        public static float ATTACKCIRCLERADIUS = 45f;
        private float currentDistanceTravelled;
        private Vector2 direction;
        /// <summary>
        /// (4,6) is half of the 8x12 bullet size, so Position + center is the middle of the bomb
        /// sprite.
        /// </summary>
        private Vector2 center = new Vector2(4,6);
        
        public MagicBomb()
            : base()
        {
            DEFAULT_FILE = "Sprites/grenade";
            Name = "Magic Bomb";
            Speed = SPEED;
        }

        /// <summary>
        /// Sets up a single 8x12 default frame and a 3-frame "explode" sequence taken from offset
        /// 12 of the same texture.
        /// </summary>
        public MagicBomb(Texture2D tex)
        {

            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 8, 12, 0, 0));
            AddFrameSequence("explode", new FrameAnimationSequence(3, 0, 0, 0, 12));
        }

        public MagicBomb(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            Damage = dam;
            // Position starts at zero, so the caller must place the bomb before the blast runs.
            // Otherwise the range tests are measured from (4,6).
            Position = Vector2.Zero;
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        { 

            int killCount = 0;

            foreach (GameObject o in goList)
            {
                // Same-side targets are skipped only when both sides are "zombies" or both are
                // "humans". Any other pairing of allegiance strings is still hit.
                if (o == owner) { continue; }
                else if (owner.allegiance == "zombies" && o.allegiance == "zombies" || owner.allegiance == "humans" && o.allegiance == "humans")
                    continue;

                float length = Vector2.Distance((o.AnimatedSprite.Position + o.AnimatedSprite.Center), (Position) + center);
                // The hit range grows with the target's width. For example, a 64-wide sprite is
                // hit when its center is within 32 + 45 = 77 pixels of the bomb's center.
                float radii = o.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS;

                if (length > radii)
                    continue;
                // HitPoints have no floor here and can drop below zero. The return value is set to
                // 1, not incremented, so it only signals that something was hit.
                o.HitPoints -= Damage;

                killCount = 1;
                HitObjects.Add(o);

                // The current state is saved before PushBack replaces it.
                o.PreviousActionState = o.ActionState;
                o.ActionState = GameObject.State.PushBack;
                if (o.PushBackDirection == Vector2.Zero)
                {
                    // The push direction runs from the thrower's center to the target's, not from
                    // the blast point. Each hit adds 60 to the push distance.
                    Vector2 tmp = (o.AnimatedSprite.Position + o.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                    tmp.Normalize();
                    o.PushBackDirection = tmp;
                    o.PushbackDistance += 60f;
                }
                else
                {
                    // A target that is already being pushed gets the new direction added to its
                    // existing one, so repeated blasts bend its path instead of replacing it.
                    Vector2 tmp = (o.AnimatedSprite.Position + o.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                    tmp.Normalize();
                    o.PushBackDirection += tmp;
                    o.PushBackDirection.Normalize();
                    o.PushbackDistance += 60f;
                }
            }

            foreach (MainCharacter mainChar in players)
            {
                if (owner.allegiance != mainChar.allegiance)
                {
                    // Players are tested against the length of (45,45), about 63.6 pixels from the
                    // bomb's center, whatever their sprite width.
                    Vector2 pointInA = new Vector2(ATTACKCIRCLERADIUS, ATTACKCIRCLERADIUS);
                    Vector2 pointInB = (mainChar.AnimatedSprite.Position + mainChar.AnimatedSprite.Center) - (Position + center);
                    float radii = mainChar.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS;
                    if (pointInB.Length() < pointInA.Length())
                    {
                        if (mainChar.PositiveEffect.Invulnerable == false)
                        {
                            mainChar.HitPoints -= Damage;

                            killCount = 1;
                            HitObjects.Add(mainChar);

                            // Players get a flag and a 0.7 push time instead of a state change.
                            // Their direction is measured from Position, without the center
                            // offset.
                            mainChar.PushBack = true;
                            mainChar.PushBackTime = 0.7f;

                            Vector2 tmp = mainChar.AnimatedSprite.Position + mainChar.AnimatedSprite.Center - Position;
                            tmp.Normalize();
                            mainChar.PushBackDirection = tmp;
                        }
                    }
                }
            }

            // The bomb enters Explosion after every call, even when nothing was hit.
            currentState = State.Explosion;
            return killCount;
        }
    }
}
