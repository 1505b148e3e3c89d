/*
 * Applies an instant strike in a single call rather than moving a projectile. If the owner has no
 * AttackedTarget, it damages the first opposing object in goList, or else the first opposing
 * player who is visible and not invulnerable. It stores that victim as the owner's AttackedTarget,
 * sets the Explosion state and returns 0. If a target is already stored, it damages that target
 * again wherever it appears in either list and marks the strike Destroyed. The owner's
 * AttackedTarget is the state shared between strikes.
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
    class Lightning: AttackObject
    {
        public static float SPEED = 2.0f;
        public static float TIMETOEXPLOSION = 0.5f;
        public static float MAXDISTANCETRAVELLED = 700.0f;
        public Vector2 AttackPosition = Vector2.Zero;
        public static int BULLETWIDTH = 8;
        public static int BULLETHEIGHT = 12;
        public float attackTimer = 0f;
        public bool firstRun = true;
        public static float ATTACKCIRCLERADIUS = 125f;
        private float currentDistanceTravelled;
        private Vector2 direction;

        /// <summary>
        /// Returns the sprite path that the parameterless constructor assigns.
        /// </summary>
        public override string GetFileName()
        {
            return DEFAULT_FILE;
        }
        public Lightning(): base()
        {
            DEFAULT_FILE = "Sprites/electricity";
            Name = "Random Lightning";
        }

        public Lightning(Texture2D tex)
        {
            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 0, 0, 0, 0));
            FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10.0f;
        }

        public Lightning(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            // Same rotation-to-vector mapping as a projectile: rotation 0 gives (0, -1), screen
            // up.
            direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
            direction.Y = (float)(Math.Cos(o.AnimatedSprite.Rotation) * -1);
            Damage = dam;
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players , GameTime gameTime)
        {
            int killCount = 0;
            // Cleared on the first call, so any later read of firstRun sees false.
            firstRun = false;

            // With no stored target a new victim is chosen, and it becomes the owner's
            // AttackedTarget so that later strikes hit the same one.
            if (owner.AttackedTarget == null)
            {
                foreach (GameObject o in goList)
                {
                    
                    GameObject g = o;

                    // Any object with a different allegiance qualifies, with no distance or
                    // aliveness check, so the first such entry in list order is struck.
                    if (g.allegiance == owner.allegiance)
                        continue;

                    g.HitPoints -= Damage;
                    owner.AttackedTarget = g;

                    killCount = 1;
                    HitObjects.Add(g);

                    currentState = State.Explosion;
                    // The hit is reported through HitObjects and the Explosion state; this branch
                    // returns 0.
                    return 0;
                }
                foreach (MainCharacter mainChar in players)
                {

                    if (mainChar.allegiance != owner.allegiance)
                    {
                        // Invisible players cannot be picked, and invulnerable ones are passed
                        // over as the loop moves to the next player.
                        if (mainChar.Invisibility == true)
                        {
                            continue;
                        }

                        if (mainChar.PositiveEffect.Invulnerable == false)
                        {
                            mainChar.HitPoints -= Damage;

                            killCount = 1;
                            HitObjects.Add(mainChar);

                            owner.AttackedTarget = mainChar;


                            currentState = State.Explosion;
                            return 0;
                        }
                    }
                    

                }
            }
            else
            {
                //if it does exist.
                foreach (GameObject o in goList)
                {

                    GameObject g = o;
                    if (g == owner)
                        continue;

                    // Only the literal allegiances zombies and humans count as friendly here, and
                    // other matching allegiance strings are not skipped; the target check below
                    // still limits damage to the stored target.
                    if (owner.allegiance == "zombies" && g.allegiance == "zombies" || owner.allegiance == "humans" && g.allegiance == "humans")
                        continue;

                    if (owner.AttackedTarget == g)
                    {
                        g.HitPoints -= Damage;
                        killCount = 1;
                        HitObjects.Add(g);
                    }
                }

                foreach (MainCharacter mainChar in players)
                {
                    if (mainChar.Invisibility == true)
                    {
                        continue;
                    }
                    // The stored target is damaged on every strike while it remains in a list,
                    // unless it is invisible or invulnerable at that moment.
                    if (owner.AttackedTarget == mainChar)
                    {
                        if (mainChar.PositiveEffect.Invulnerable == false)
                        {
                            mainChar.HitPoints -= Damage;

                            killCount = 1;
                            HitObjects.Add(mainChar);
                        }
                    }
                    
                }
            }

            // Reached in the stored-target case and when no new victim was found; killCount is 1
            // only if the stored target was hit.
            currentState = State.Destroyed;
            return killCount;
        }
    }
}
