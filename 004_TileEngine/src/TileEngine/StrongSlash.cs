/*
 * Defines a melee slash. The full constructor places a hit circle one owner-sprite width ahead of
 * the owner's centre, and RunAttackObjectSequence tests that circle against game objects, then
 * players. The first living game object of another side inside the circle takes damage, is pushed
 * away unless it is a boss, and ends the call, so players are not checked that call. Otherwise
 * every enemy player inside who is not invulnerable or blocking takes damage and a half-second
 * push back. Both paths leave the state at Slash.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;

namespace TileEngine
{
    public class StrongSlash : AttackObject
    {
        public static float DISTANCEFROMGO = 16;
        public float ATTACKCIRCLERADIUS = 16;

        public StrongSlash()
        {
            DEFAULT_FILE = "Sprites/circle";
            DEFAULT_SOUND = "Sounds/smack";
            Damage = 4;
            Name = "Strong Slash";
        }

        public StrongSlash(Texture2D tex)
            : this()
        {
            Texture = tex;

            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(0, 0, 0, 0, 0));
            FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10;
        }

        public StrongSlash(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;

            float cosRot = (float)Math.Sin(o.AnimatedSprite.Rotation);
            float sinRot = ((float)Math.Cos(o.AnimatedSprite.Rotation)) * -1;
            // The radius becomes the owner's sprite width, and that same value is the offset from
            // the owner's centre. Example: width 64 and rotation 0 put the circle 64 pixels above
            // the centre.
            ATTACKCIRCLERADIUS = o.AnimatedSprite.Width;
            Position = new Vector2(o.AnimatedSprite.Position.X + o.AnimatedSprite.Center.X + (cosRot * ATTACKCIRCLERADIUS), o.AnimatedSprite.Position.Y + o.AnimatedSprite.Center.Y + (sinRot * ATTACKCIRCLERADIUS));

            Damage = dam;
        }

        public override string GetFileName()
        {
            return DEFAULT_FILE;
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            foreach (GameObject go in goList)
            {
                // Only zombie-zombie and human-human pairs are skipped, so objects of any other
                // allegiance, such as "neutrals", can be hit.
                if ((owner.allegiance == "zombies" && go.allegiance == "zombies") || (owner.allegiance == "humans" && go.allegiance == "humans"))
                    continue;
                if (!go.Alive)
                    continue;
                Vector2 distance = (go.AnimatedSprite.Position + go.AnimatedSprite.Center) - Position;
                // An object counts as hit when the centres are no farther apart than its half
                // width plus the radius; a 32-wide target against radius 64 is hit within 80
                // pixels. The player check below uses a strict less-than, so a player exactly
                // touching is not hit.
                float width = go.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS;
                //Circle Intersection
                if (distance.Length() > width)
                    continue;
                go.HitPoints -= Damage;
                //Dont cancel objects that cause harm to the player, you could lose it forever
                if (!go.Boss)
                {
                    go.PreviousActionState = go.ActionState;
                    go.ActionState = GameObject.State.PushBack;
                    // A fresh push points straight away from the owner. A push already under way
                    // has the new away direction added and Normalize called on the sum, so (1,0)
                    // plus (0,1) gives (1,1) first. Every hit adds 60 to the distance.
                    if (go.PushBackDirection == Vector2.Zero)
                    {
                        Vector2 tempPositionPreferred = go.AnimatedSprite.Position + go.AnimatedSprite.Center - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                        tempPositionPreferred.Normalize();
                        go.PushBackDirection = tempPositionPreferred;
                        go.PushbackDistance += 60;
                    }
                    else
                    {
                        Vector2 tempPositionPreferred = go.AnimatedSprite.Position + go.AnimatedSprite.Center - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                        tempPositionPreferred.Normalize();
                        go.PushBackDirection += tempPositionPreferred;
                        go.PushBackDirection.Normalize();
                        go.PushbackDistance += 60;
                    }
                    if (go.ActionState == GameObject.State.Held)
                        go.ActionState = GameObject.State.Moving;
                }
                currentState = AttackObject.State.Slash;
                return 0;
            }
            foreach (MainCharacter go in players)
            {
                if (owner.allegiance != go.allegiance)
                {
                    float distance = Vector2.Distance(go.AnimatedSprite.Position + go.AnimatedSprite.Center, Position);
                    float width = go.AnimatedSprite.Width / 2 + ATTACKCIRCLERADIUS;
                    if (distance < width)
                    {
                        if (!go.PositiveEffect.Invulnerable && !go.BlockedObject(owner.AnimatedSprite.Position + owner.AnimatedSprite.Center))
                        {
                            go.HitPoints -= Damage;
                            go.PushBack = true;
                            go.PushBackTime = 0.5f;
                            Vector2 tempPositionPreferred = go.AnimatedSprite.Position + go.AnimatedSprite.Center - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                            tempPositionPreferred.Normalize();
                            go.PushBackDirection = tempPositionPreferred;
                        }
                    }
                }
            }
            currentState = AttackObject.State.Slash;
            return 0;
        }

    }
}
