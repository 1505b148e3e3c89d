/*
 * Defines a short-range electric hit that is placed again on every run, DistanceToTravel ahead of
 * its owner along the owner's current facing. Each run damages each non-owner object of opposing
 * allegiance whose centre is within half its width plus 16 of the shock's centre. It also damages
 * non-invulnerable players of another allegiance within about 22.6 units, then sets SmallEffect.
 * Damage applies on every call, and the result is 1 if anything was hit.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class SmallShock : AttackObject
    {
        public Vector2 AttackPosition = Vector2.Zero;
        public static float SPEED = 3.5f;
        public static float MAXDISTANCETRAVELLED = 700.0f;
        public static int BULLETWIDTH = 8;
        public static int BULLETHEIGHT = 12;
        public static float ATTACKCIRCLERADIUS = 16f;


        float currentDistanceTravelled;
        Vector2 direction;

        

        public SmallShock()
        {
            DEFAULT_FILE = "Sprites/electricity";
            Name = "Small Shock";
            Speed = SPEED;
        }

        public SmallShock(Texture2D tex)
            : this()
        {
            Texture = tex;
            // This centre offset is added to Position in every distance test.
            Center = new Vector2(16, 16);

        }

        public SmallShock(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            
                Damage = dam;
                // Position is recomputed from the owner at the start of each run.
                Position = Vector2.Zero;
        }

        

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            int amount = 0;
            // Facing is read from the owner's rotation on every call, so the shock follows the
            // owner as it turns; rotation 0 gives (0, -1).
            direction.X = (float)Math.Sin((double)owner.AnimatedSprite.Rotation);

            direction.Y = -1 * (float)Math.Cos((double)owner.AnimatedSprite.Rotation);

            



            direction.Normalize();
            Position = direction * DistanceToTravel + (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);

            float distance;
            float length;
            foreach (GameObject g in goList)
            {
                if (g == owner)
                    continue;
                if ((owner.allegiance == "zombies" && g.allegiance == "zombies") || (owner.allegiance == "humans" && g.allegiance == "humans"))
                {

                    continue;
                }
                // Example: a target 64 wide is hit when its centre is within 32 + 16 = 48 of the
                // shock's centre.
                distance = Vector2.Distance(g.AnimatedSprite.Position + g.AnimatedSprite.Center, Position + Center);
                length = g.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS;
                    

                if (distance > length)
                    continue;

                g.HitPoints -= Damage;
                amount = 1;
                HitObjects.Add(g);
            }
            Vector2 range;
            Vector2 distance2;
            foreach (MainCharacter m in players)
            {
                if (owner.allegiance != m.allegiance)
                {
                    // Players use the length of (16, 16) as their reach, √512 ≈ 22.6, whatever the
                    // player's width.
                    range = new Vector2(ATTACKCIRCLERADIUS, ATTACKCIRCLERADIUS);
                    distance2 = (m.AnimatedSprite.Position + m.AnimatedSprite.Center) - (Position + Center);
                    length = m.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS;
                    if ((distance2).Length() < (range).Length())
                    {
                        if (!m.PositiveEffect.Invulnerable)
                        {
                            m.HitPoints -= Damage;
                            amount = 1;
                            HitObjects.Add(m);
                        }
                    }
                }
            }
            currentState = State.SmallEffect;
            return amount;
        }
    }
}
