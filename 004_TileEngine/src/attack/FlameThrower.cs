/*
 * Applies a flame that reaches up to 140 units from a fixed origin along the owner's current
 * facing and damages enemies near that line on each call. The constructor fixes the origin at the
 * owner's center. When the owner has a target, the constructor also turns the owner's sprite
 * toward it. RunAttackObjectSequence rereads the owner's rotation on every call, so turning the
 * owner sweeps the flame while its origin stays put. Hit objects other than bosses are pushed away
 * from the owner, and players can block, ignore or reflect the damage.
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
    class FlameThrower : AttackObject
    {
        float currentDistanceTravelled;
        Vector2 direction;
        public Vector2 AttackPosition = Vector2.Zero;
        Vector2 center = new Vector2(2, 2);
        public static float SPEED = 3.5f;
        public static float MAXDISTANCETRAVELLED = 140.0f;

        public static int BULLETWIDTH = 8, BULLETHEIGHT = 12;
        public static float FLAMERADIUS = 16;
        public static float ATTACKCIRCLERADIUS = 25;



        public FlameThrower()
        {
            DEFAULT_FILE = @"Sprites/explosion";
            DEFAULT_SOUND = "Sounds/smack";
            Name = "Fire Fists";
            Description = "Line of fire damages enemies.";
         
        }

        public FlameThrower(Texture2D tex)
        {
            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 0, 0, 0, 0));
        }

        public FlameThrower(Texture2D tex, GameObject o, int dam) :
            this(tex)
        {
            owner = o;

            // With a target, the owner's sprite is rotated to face it, and this aims the flame
            // because the run step takes its direction from the owner's rotation.
            if (owner.AttackedTarget == null)
            {
                direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
                direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation);
            }
            else
            {
                Vector2 direct = owner.AttackedTarget.AnimatedSprite.Position + owner.AttackedTarget.AnimatedSprite.Center - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                direct.Normalize();
                direction = direct;
                float rot = (float)MathHelper.ToRadians(90) + (float)Math.Atan2(direct.Y, direct.X);

                owner.AnimatedSprite.Rotation = rot;
            }

            // The origin is the owner's center, and the run step never moves it.
            Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center;
            DistanceToTravel = o.CurrentAttack.attackObject.DistanceToTravel;
            Damage = dam;
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            int hit = 0;

            Vector2 dir = Vector2.Zero;
            // Rotation 0 gives (0,-1), up the screen, which matches the 90-degree offset used when
            // the owner is turned toward a target.
            dir.X = (float)Math.Sin(owner.AnimatedSprite.Rotation);
            dir.Y = (float)Math.Cos(owner.AnimatedSprite.Rotation) * -1;

            foreach (GameObject go in goList)
            {
                if (go.Invulnerable)
                    continue;

                if (go == owner)
                    continue;

                // Only the zombies and humans pairs count as friendly; an object with any other
                // allegiance is hit even when that allegiance matches the owner's.
                if ((owner.allegiance == "zombies" && go.allegiance == "zombies") || (owner.allegiance == "humans" && go.allegiance == "humans"))
                {
                    continue;
                }

                float distanceFromFlamer = Vector2.Distance(Position, go.AnimatedSprite.Position + go.AnimatedSprite.Center);

                // If not within distance of flame range continue;
                if (distanceFromFlamer > MAXDISTANCETRAVELLED)
                    continue;

                // Projects a point at the enemy's own distance along the flame. The enemy is hit
                // when that point lies within 16 plus half its width of the enemy's center.
                // Example: a 32-wide enemy 100 away is hit while its bearing is within about 18
                // degrees of the facing, since 2 * 100 * sin(9.2°) is about 32, and the allowed
                // angle shrinks as range grows.
                Vector2 flameLine = new Vector2(Position.X + (distanceFromFlamer * dir.X), Position.Y + (distanceFromFlamer * dir.Y));


                float distanceFlameLineFromEnemy = Vector2.Distance(flameLine, go.AnimatedSprite.Position + go.AnimatedSprite.Center);

                if (distanceFlameLineFromEnemy < FLAMERADIUS + go.AnimatedSprite.Width / 2)
                {

                    go.HitPoints -= Damage;
                    hit = 1;
                    HitObjects.Add(go);

                    // Every hit call adds 20 to the push distance. An existing push direction is
                    // blended with the away-from-owner direction and renormalized rather than
                    // replaced.
                    if (!go.Boss)
                    {
                        go.ActionState = GameObject.State.PushBack;
                        if (go.PushBackDirection == Vector2.Zero)
                        {
                            Vector2 newDirection = (go.AnimatedSprite.Position + go.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);

                            newDirection.Normalize();
                            go.PushBackDirection = newDirection;
                            go.PushbackDistance += 20;
                        }
                        else
                        {

                            Vector2 newDirection = (go.AnimatedSprite.Position + go.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);

                            newDirection.Normalize();
                            go.PushBackDirection += newDirection;
                            go.PushBackDirection.Normalize();
                            go.PushbackDistance += 20;
                        }
                    }
                }
            }
            foreach (MainCharacter mc in players)
            {
                if (mc.Invisibility)
                    continue;

                if (owner.allegiance != mc.allegiance)
                {
                    float distanceFromHarmful = Vector2.Distance(Position, mc.AnimatedSprite.Position + mc.AnimatedSprite.Center);
                    if (distanceFromHarmful < MAXDISTANCETRAVELLED)
                    {
                        Vector2 harmfulLine = new Vector2(Position.X + (distanceFromHarmful * dir.X), Position.Y + (distanceFromHarmful * dir.Y));


                        float distanceFlameLineFromEnemy = Vector2.Distance(harmfulLine, mc.AnimatedSprite.Position + mc.AnimatedSprite.Center);

                        if (distanceFlameLineFromEnemy < FLAMERADIUS + mc.AnimatedSprite.Width / 2)
                        {
                            // Players protected by either invulnerability flag, or by
                            // BlockedObject at the flame origin, take nothing. A reflecting player
                            // instead sends the full unmodified Damage to the owner. Everyone else
                            // takes Damage scaled by the class modifier, truncated to int.
                            if (!mc.PositiveEffect.Invulnerable && !mc.BlockedObject(Position) && !mc.ReflectingDamage && !mc.Invulnerable)
                            {
                                mc.HitPoints -= (int)(Damage * mc.CharClass.DamageModifier);
                                hit = 1;
                                HitObjects.Add(mc);

                            }
                            else if (mc.ReflectingDamage)
                            {
                                owner.HitPoints -= Damage;
                            }
                        }
                    }
                }
            }
            // FlameLine is set on every call, whether or not anything was hit; this method never
            // sets Destroyed.
            currentState = State.FlameLine;

            return hit;
        }
    }
}
