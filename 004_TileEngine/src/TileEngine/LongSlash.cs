/*
 * A melee slash that travels out from its owner and tests a circle of radius 16 for hits on each
 * update until it has covered its travel distance. The owner constructor fixes the aim, start
 * point, range and knock-back from the owner, its target and Level. Each update strips a fixed
 * 16-unit side offset from Position, tests objects and opposing players, then steps forward and
 * restores the offset. HitObjects lets each target be hit at most once per slash, and the update
 * returns 1 on any call that hit something.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace TileEngine
{
    public class LongSlash : AttackObject
    {
        public static float SPEED = 5;
        public static int BULLETWIDTH = 8;
        public static int BULLETHEIGHT = 12;

        public Vector2 AttackPosition = Vector2.Zero;
        private float currentDistanceTravelled;
        Vector2 direction, startLocation, center = new Vector2(2, 2);
        Vector2 DirectionVector = Vector2.Zero;
        /// <summary>
        /// This is the slash's own hit radius: a target counts as hit when its centre is closer
        /// than this plus half its sprite width.
        /// </summary>
        public static float FLAMERADIUS = 16;
        public float knockBackDistance = 0;
        public LongSlash()
            : base()
        {
            DEFAULT_FILE = "Sprites/slash";
            Name = "Long Slash";
            Damage = 5;
            Speed = SPEED;
            Description = "Slashes at enemies near and far.";
        }
        public LongSlash(Texture2D tex) : this()
        {
            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 32, 32, 0, 0));
        }
        public LongSlash(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            // Without a target, and for any owner that is not a MainCharacter even when it has
            // one, the slash follows the owner's current rotation. With rotation 0, direction is
            // (0, 1), DirectionVector is (0, -1) and the offset is (-16, 0), so Position starts 16
            // units left of the owner's centre while startLocation is the centre itself.
            if (owner.AttackedTarget == null)
            {
                direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
                direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation);
                DirectionVector.X = (float)Math.Sin(owner.AnimatedSprite.Rotation);
                DirectionVector.Y = (float)Math.Cos(owner.AnimatedSprite.Rotation) * -1;
                Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center + new Vector2(16 * -direction.Y, 16 * -direction.X);
                startLocation = Position - new Vector2(16 * -direction.Y, 16 * -direction.X);
                Rotation = owner.AnimatedSprite.Rotation;
                
            }
            else
                if (owner.GetType() != typeof(MainCharacter))
                {
                    direction.X = (float)Math.Sin(o.AnimatedSprite.Rotation);
                    direction.Y = (float)Math.Cos(o.AnimatedSprite.Rotation);
                    DirectionVector.X = (float)Math.Sin(owner.AnimatedSprite.Rotation);
                    DirectionVector.Y = (float)Math.Cos(owner.AnimatedSprite.Rotation) * -1;
                    Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center + new Vector2(16 * -direction.Y, 16 * -direction.X);
                    startLocation = Position - new Vector2(16 * -direction.Y, 16 * -direction.X);
                    Rotation = owner.AnimatedSprite.Rotation;
                }
            else
            {
                // A MainCharacter with a target is aimed straight at it, and the owner's sprite is
                // turned to match. For a target directly to the right the unit vector is (1, 0),
                // atan2 gives 0, Rotation becomes pi/2 and DirectionVector comes out as (1, 0).
                Vector2 newDirection = (owner.AttackedTarget.AnimatedSprite.Position + owner.AttackedTarget.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                newDirection.Normalize();
                float angle = MathHelper.ToRadians(90) + (float)Math.Atan2(newDirection.Y, newDirection.X);
                Rotation = angle;
                owner.AnimatedSprite.Rotation = Rotation;
                direction.X = (float)Math.Sin(Rotation);
                direction.Y = (float)Math.Cos(Rotation);
                DirectionVector.X = (float)Math.Sin(Rotation);
                DirectionVector.Y = (float)Math.Cos(Rotation) * -1;
                Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center + new Vector2(16 * -direction.Y, 16 * -direction.X);
                
                startLocation = Position - new Vector2(16 * -direction.Y, 16 * -direction.X);
            }
            // Level is read as it already stands on the object, and these values repeat those in
            // LevelUp, so a change must be made in both places. Any level other than 2 or 3 takes
            // the level-1 values.
            if (Level == 3)
            {
                DistanceToTravel = 300;
                knockBackDistance = 1600;
            }
            else if (Level == 2)
            {
                DistanceToTravel = 200;
                knockBackDistance = 120;
            }
            else
            {
                DistanceToTravel = 100;
                knockBackDistance = 80;
            }
            // A boss owner's slash reaches as far as its current attack's range; this overrides
            // the level distance but keeps the level knock-back.
            if (owner.Boss)
                DistanceToTravel = owner.currentAttack.Range;
            currentDistanceTravelled = 0;
            Damage = dam;
        }
        public override void LevelUp(int level)
        {
            Level = level;
            if (Level == 3)
            {
                DistanceToTravel = 300;
                knockBackDistance = 1600;
            }
            else if (Level == 2)
            {
                DistanceToTravel = 200;
                knockBackDistance = 120;
            }
            else
            {
                DistanceToTravel = 100;
                knockBackDistance = 80;
            }
        }
        /// <summary>
        /// Levels 1 and 2 return the same message, and any other level returns an empty string.
        /// </summary>
        public override string LevelUpQuote(int level)
        {
            if (level == 2)
                return Name + " distance and knock back has increased.";
            else
                if (level == 1)
                    return Name + " distance and knock back has increased.";
            return "";
        }
        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            int soundCheck = 0;
            // The slash ends once it has passed DistanceToTravel. With 100 and Speed 5, hits are
            // tested at travelled distances 0, 5, ..., 100 (21 calls), and the 22nd call removes
            // the offset and destroys it. A cell index of -1 under Position also ends it, but with
            // the offset left in place.
            if (currentDistanceTravelled > DistanceToTravel)
            {
                Position -= new Vector2(16 * -direction.Y, 16 * -direction.X);
                currentState = State.Destroyed;
                return soundCheck;
            }
            else
                if (collisionLayer.GetCellIndex(Engine.ConvertPositionToCell(Position)) == -1)
                {
                    currentState = State.Destroyed;
                    return soundCheck;
                }
            // Between calls Position carries the side offset. Removing it here makes the hit tests
            // measure from the slash's point on its travel line, and the final assignment adds it
            // back.
            Position -= new Vector2(16 * -direction.Y, 16 * -direction.X);
            foreach (GameObject go in goList)
            {
                if (go == owner)
                    continue;
                // Only zombie-on-zombie and human-on-human pairs are skipped as allies. Any other
                // pairing, including neutral on neutral, can be hit.
                if ((owner.allegiance == "zombies" && go.allegiance == "zombies") || (owner.allegiance == "humans" && go.allegiance == "humans"))
                {
                    continue;
                }
                //going through hit objects and checking if the current collision target is hit already.
                if (HitObjects.Contains(go))
                {
                    continue;
                }
                if (go.Invulnerable)
                {
                    continue;
                }
                float distance = Vector2.Distance(Position, (go.AnimatedSprite.Position + go.AnimatedSprite.Center));
                if (distance < FLAMERADIUS + (go.AnimatedSprite.Width / 2))
                {
                    go.HitPoints -= Damage;
                    // Killer is recorded only for objects in goList; players hit below are not
                    // given one.
                    if(go.HitPoints <= 0)
                        go.Killer = owner;
                    soundCheck = 1;
                    HitObjects.Add(go);
                    // Bosses take damage but are never pushed back. For others, a first knock-back
                    // uses the unit vector from the owner's centre to the target's. A later one
                    // blends the new vector into the existing direction while the distances add,
                    // so two level-1 hits queue 160.
                    if (!go.Boss)
                    {
                        go.PreviousActionState = go.ActionState;
                        go.ActionState = GameObject.State.PushBack;
                        if (go.PushBackDirection == Vector2.Zero)
                        {
                            Vector2 newPushBackDirection = (go.AnimatedSprite.Position + go.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                            newPushBackDirection.Normalize();
                            go.PushBackDirection = newPushBackDirection;
                            go.PushbackDistance += knockBackDistance;
                        }
                        else
                        {
                            Vector2 newPushBackDirection = (go.AnimatedSprite.Position + go.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                            newPushBackDirection.Normalize();
                            go.PushBackDirection += newPushBackDirection;
                            go.PushBackDirection.Normalize();
                            go.PushbackDistance += knockBackDistance;
                        }
                        if (go.ActionState == GameObject.State.Held)
                            go.ActionState = GameObject.State.Moving;
                    }
                }
            }
            foreach (MainCharacter go in players)
            {
                if (owner.allegiance != go.allegiance)
                {
                    //going through hit objects and checking if the current collision target is hit already.
                    if (HitObjects.Contains(go))
                    {
                        continue;
                    }
                    if (go.Invulnerable)
                    {
                        continue;
                    }
                    if (go.Invisibility)
                    {
                        continue;
                    }
                    float attackDistance = Vector2.Distance(Position, (go.AnimatedSprite.Position + go.AnimatedSprite.Center));
                    // Players must also be closer than the distance travelled so far. On the first
                    // call 0 has been travelled, so no player can be hit then.
                    if (attackDistance < currentDistanceTravelled)
                    {
                        float distance = Vector2.Distance(Position, (go.AnimatedSprite.Position + go.AnimatedSprite.Center));
                        if (distance < FLAMERADIUS + (go.AnimatedSprite.Width / 2))
                        {
                            go.HitPoints -= Damage;
                            soundCheck = 1;
                            HitObjects.Add(go);
                            // Players get a half-second push flag, and its direction replaces any
                            // earlier one instead of using the distance-based knock-back.
                            go.PushBack = true;
                            go.PushBackTime = .5f;
                            Vector2 newPushBackDirection = (go.AnimatedSprite.Position + go.AnimatedSprite.Center) - (owner.AnimatedSprite.Position + owner.AnimatedSprite.Center);
                            newPushBackDirection.Normalize();
                            go.PushBackDirection = newPushBackDirection;
                        }
                    }
                }
            }
            currentDistanceTravelled += Speed;
            // Because the step comes after the tests, the first test happens at the owner's
            // centre. Each later step moves Speed units along DirectionVector before the offset is
            // added back.
            Position = Position + (Speed * DirectionVector) + new Vector2(16 * -direction.Y, 16 * -direction.X);
            currentState = State.Normal;
            return soundCheck;
        }
    } 
}
