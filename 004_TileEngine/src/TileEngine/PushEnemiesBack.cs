/*
 * A one-second effect around its owner that shoves nearby opponents away once, on its first
 * update, and then spirals outward from where it started. Non-player objects get a PushBack action
 * state plus an accumulated push direction and distance, while opposing players get a timed push
 * flag. The update deals no hit-point damage, and it returns 1 only when a player was pushed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace TileEngine
{
    public class PushEnemiesBack : AttackObject
    {
        public static float SPEED = 5;
        public static float TIMETOEXPLOSION = 0.3f;
        public static int BULLETWIDTH = 8;
        public static int BULLETHEIGHT = 12;
        public static int DAMAGE = 10;
        public float nextExplosion = 0.1f;

        public Vector2 AttackPosition = Vector2.Zero;
        private float currentDistanceTravelled = 0f;
        Vector2 direction;
        public float ATTACKCIRCLERADIUS = 300f;
        public float attackTimer = 0f;
        public bool firstRun = true;
        public int count = 0;
        public Vector2 startPosition = Vector2.Zero;

        public float timer = 0f;
        public float distance = 0f;

        public float pushBackDistance = 100f;

        public PushEnemiesBack()
            : base()
        {
            DEFAULT_FILE = "Sprites/leaves";
            Damage = 10;
            Name = "Leaf Shield";
            Description = "Moves enemies away.";
        }

        public PushEnemiesBack(Texture2D tex)
            : this()
        {
            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(4, 96, 96, 0, 0));
            FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10f;
        }

        public PushEnemiesBack(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            // The start point is the owner's sprite position without its centre offset, and the
            // spiral in the update is measured from here.
            Position = Position = o.AnimatedSprite.Position;
            direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
            direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation) * -1;
            startPosition = Position;
            Damage = dam;
            firstRun = true;
            IsAnimating = true;
            // Level is read here and again in LevelUp. Only level 2 raises the push distance, from
            // 100 to 300.
            if (Level == 2)
            {
                pushBackDistance = 300f;
            }
        }

        public override string GetFileName()
        {
            return DEFAULT_FILE;
        }

        public override void LevelUp(int level)
        {
            Level = level;
            if (Level == 2)
            {
                pushBackDistance = 300f;
            }
            else
                pushBackDistance = 100f;
        }

        /// <summary>
        /// Only a request for level 1 produces a message; any other level returns an empty string.
        /// </summary>
        public override string LevelUpQuote(int level)
        {
            if (level == 1)
                return Name + "'s push back distance has increased.";
            return "";
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            int soundCheck = 0;
            // firstRun is cleared at the end of the first call, so the push is applied once per
            // attack and later calls only move the sprite.
            if (firstRun)
            {
                foreach (GameObject go in goList)
                {
                    if (go == owner)
                        continue;
                    if ((owner.allegiance == "zombies" && go.allegiance == "zombies") || (owner.allegiance == "humans" && go.allegiance == "humans"))
                    {
                        continue;
                    }
                    //going through hit objects and checking if the current collision target is hit already.
                    if (HitObjects.Contains(go))
                    {
                        continue;
                    }
                    // Targets farther than ATTACKCIRCLERADIUS (300) by this measure are skipped.
                    // Objects in goList are not added to HitObjects by this method.
                    float distance = CollisionFunctions.CalculateDistanceBtwRotating(go.AnimatedSprite, this);
                    if (distance > ATTACKCIRCLERADIUS)
                    {
                        continue;
                    }
                    go.PreviousActionState = go.ActionState;
                    go.ActionState = GameObject.State.PushBack;
                    // A first push takes the unit vector from the owner's centre to the target's.
                    // An existing push has the new vector added and normalised, so shoves from
                    // different sides blend their directions while the distances add: two level-1
                    // shoves give 200.
                    if (go.PushBackDirection == Vector2.Zero)
                    {
                        Vector2 newPushBackDirection = (go.AnimatedSprite.Position + go.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                        newPushBackDirection.Normalize();
                        go.PushBackDirection = newPushBackDirection;
                        go.PushbackDistance += pushBackDistance;
                    }
                    else
                    {
                        Vector2 newPushBackDirection = (go.AnimatedSprite.Position + go.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                        newPushBackDirection.Normalize();
                        go.PushBackDirection += newPushBackDirection;
                        go.PushBackDirection.Normalize();
                        go.PushbackDistance += pushBackDistance;
                    }
                }
                foreach (MainCharacter go in players)
                {
                    if (owner.allegiance != go.allegiance)
                    {
                        float distance = CollisionFunctions.CalculateDistanceBtwRotating(go.AnimatedSprite, this);
                        if (go.Invisibility)
                        {
                            continue;
                        }
                        if (go.Invulnerable)
                        {
                            continue;
                        }
                        if (distance < ATTACKCIRCLERADIUS)
                        {
                            // A player is skipped when Invulnerable and also when its
                            // PositiveEffect is invulnerable. Pushed players get 0.7 s of push
                            // time, and their direction is replaced, not blended.
                            if (!go.PositiveEffect.Invulnerable)
                            {
                                soundCheck = 1;
                                HitObjects.Add(go);
                                go.PushBack = true;
                                go.PushBackTime = .7f;
                                Vector2 newPushBackDirection = (go.AnimatedSprite.Position + go.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                                newPushBackDirection.Normalize();
                                go.PushBackDirection = newPushBackDirection;
                            }
                        }
                    }
                }

            }
            // Here distance is the field, not the loop locals, and it grows by Speed on each call.
            // Sin and cos of 7 times the timer sweep a full turn every 2π/7 ≈ 0.9 s, so during its
            // one second the sprite spirals out a little more than once around startPosition.
            if (timer > 1)
            {
                currentState = State.Destroyed;
            }
            else
            {
                Position = new Vector2(startPosition.X + (float)Math.Sin(timer * 7) * distance, startPosition.Y + (float)Math.Cos(timer * 7) * distance);
            }
            timer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            distance += Speed;
            firstRun = false;
            Update(gameTime);
            return soundCheck;
        }
    }

}
