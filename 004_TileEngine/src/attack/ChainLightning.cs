/*
 * Drives a bolt that flies straight from its owner until an enemy comes within reach, then homes
 * in on that enemy, damages it on contact and searches again. Each call of RunAttackObjectSequence
 * does one step: it ends the attack, picks a target, moves, or lands a hit. The current target,
 * the last victim and the hit count carry over between calls. The hit limit is recomputed from
 * Level both in the owner constructor and in LevelUp.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class ChainLightning : AttackObject
    {
        /// <summary>
        /// Counts only straight-flight steps; homing steps add nothing, so the 700 limit bounds
        /// only time spent without a target.
        /// </summary>
        float currentDistanceTravelled;
        Vector2 direction;
        public int MAXHITS = 0;
        public Vector2 AttackPosition = Vector2.Zero;

        /// <summary>
        /// Only the previous victim is excluded from the next search, so the bolt can go A, B, then
        /// A again.
        /// </summary>
        GameObject lastGOHit = null;

        int numberOfHits = 0;
        /// <summary>
        /// Non-null while homing; it is cleared after each hit so the next call searches again.
        /// </summary>
        GameObject targetedGO = null;

        public static float SPEED = 3.5f;
        public static float MAXDISTANCETRAVELLED = 700.0f;

        public static float ATTACKCIRCLERADIUS = 200.0f;

        public ChainLightning()
        {
            DEFAULT_FILE = @"Sprites/fireball";
            Name = "Chain Fireball";
            Speed = SPEED;
            Description = "Fireball bounces between nearby enemies.";
            
        }

        public ChainLightning(Texture2D tex)
        {
            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(2, 64, 64, 0, 0));
            Center = new Vector2(32, 32);
            FrameSequences["default"].FramesPerSecond = 10.0f;


        }

        public ChainLightning(Texture2D tex, GameObject o, int dam) :
            this(tex)
        {
            owner = o;

            // Without a target the bolt follows the owner's facing: rotation 0 gives (0,-1),
            // straight up the screen, and a quarter turn gives (1,0).
            if (owner.AttackedTarget == null)
            {
                direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
                direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation) * -1;
                Rotation = owner.AnimatedSprite.Rotation;
            }
            else
            {
                Vector2 direct = owner.AttackedTarget.AnimatedSprite.Position + owner.AttackedTarget.AnimatedSprite.Center - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                direct.Normalize();
                direction = direct;
                // Adding 90 degrees to atan2 matches that convention: direction (0,-1) gives -90 +
                // 90 = 0, the same rotation as an owner facing up.
                float rot = (float)MathHelper.ToRadians(90) + (float)Math.Atan2(direct.Y, direct.X);

                Rotation = rot;
            }

            Position = o.AnimatedSprite.Position;
            Damage = dam;
            Speed = SPEED;
            IsAnimating = true;

            // Uses whatever Level the object holds at construction; LevelUp recomputes the limit
            // later.
            if (Level == 2)
                MAXHITS = 7;
            else
                MAXHITS = 4;
        }

        public override void LevelUp(int level)
        {
            Level = level;
            if (Level == 2)
                MAXHITS = 7;
            else
                MAXHITS = 4;
        } 
        
        /// <summary>
        /// Returns text only for level 1, and that text describes the limit of 7 that LevelUp sets
        /// at level 2; other levels give an empty string.
        /// </summary>
        public override string LevelUpQuote(int level)
        {
            if (level == 1)
                return Name + " now bounces up to 7 times.";
            else
                return "";
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            // Reset on every call, so Shock lasts only for the call that lands a hit.
            currentState = State.Normal;
            int hit = 0;

            if (currentDistanceTravelled > MAXDISTANCETRAVELLED)
                currentState = State.Destroyed;
            else if (numberOfHits > MAXHITS)
                currentState = State.Destroyed;
            else
            {
                if (targetedGO == null)
                {
                    // The first qualifying object in list order wins, not the nearest. Reach is
                    // half its width plus 200, so a 64-wide enemy counts within 232 of the bolt's
                    // center.
                    foreach (GameObject go in goList)
                    {
                        if (go.allegiance == owner.allegiance)
                            continue;

                        if (!go.Alive)
                            continue;

                        if (go == lastGOHit)
                            continue;

                        if (go.Invulnerable)
                            continue;

                        float distance = Vector2.Distance(go.AnimatedSprite.Position + go.AnimatedSprite.Center, Position + Center);
                        float radius = go.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS;
                        if (distance > radius)
                            continue;

                        targetedGO = go;
                        // Aims from Position rather than Position + Center; the chase step
                        // corrects this on the next call. Returning here skips movement and Update
                        // for this call.
                        direction = targetedGO.AnimatedSprite.Position + targetedGO.AnimatedSprite.Center - Position;
                        direction.Normalize();
                        float rot = (float)MathHelper.ToRadians(90) + (float)Math.Atan2(direction.Y, direction.X);

                        Rotation = rot;

                        return hit;
                    }
                    // Players are searched only when no object in goList qualified, and invisible
                    // players are skipped too.
                    foreach (MainCharacter mc in players)
                    {
                        if (mc.allegiance == owner.allegiance)
                            continue;

                        if (!mc.Alive)
                            continue;

                        if (mc == lastGOHit)
                            continue;

                        if (mc.Invulnerable)
                            continue;

                        if (mc.Invisibility)
                            continue;

                        float distance = Vector2.Distance(mc.AnimatedSprite.Position + mc.AnimatedSprite.Center, Position + Center);
                        float radius = mc.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS;
                        if (distance > radius)
                            continue;

                        targetedGO = mc;
                        direction = targetedGO.AnimatedSprite.Position + targetedGO.AnimatedSprite.Center - Position;
                        direction.Normalize();
                        float rot = (float)MathHelper.ToRadians(90) + (float)Math.Atan2(direction.Y, direction.X);

                        Rotation = rot;
                        return hit;
                    }
                    if (targetedGO == null)
                    {
                        Position += direction * Speed;
                        currentDistanceTravelled += Speed;
                    }
                }
                else if (targetedGO != null)
                {
                    float distance = Vector2.Distance(targetedGO.AnimatedSprite.Position + targetedGO.AnimatedSprite.Center, Position + Center);
                    // Contact is made once the bolt's center is within half the target's width.
                    // Alive is not rechecked while chasing.
                    float radius = targetedGO.AnimatedSprite.Width / 2;
                    if (distance > radius)
                    {
                        direction = targetedGO.AnimatedSprite.Position + targetedGO.AnimatedSprite.Center - (Position + Center);
                        direction.Normalize();
                        Position += direction * Speed;
                        float rot = (float)MathHelper.ToRadians(90) + (float)Math.Atan2(direction.Y, direction.X);

                        Rotation = rot;
                    }
                    else
                    {
                        // Sets Killer when hit points fall to zero or below. The method returns
                        // before Update, so the animation does not advance on a hit call.
                        currentState = State.Shock;
                        targetedGO.HitPoints -= Damage;
                        if (targetedGO.HitPoints <= 0)
                            targetedGO.Killer = owner;
                        lastGOHit = targetedGO;
                        hit = 1;
                        HitObjects.Add(targetedGO);
                        targetedGO = null;
                        numberOfHits++;
                        return hit;
                    }
                }
            }
            // Reached only after straight flight, a chase step or destruction.
            Update(gameTime);
            return hit;
        }




    }
}
