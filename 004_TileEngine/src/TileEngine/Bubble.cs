/*
 * A shield attack object. When created with an owner it makes that owner invulnerable. Each run it
 * keeps itself centred on the owner until its time runs out, then lifts the invulnerability and
 * reports itself destroyed. It lasts 2 seconds, or 4 once LevelUp sets level 2.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    /// <summary>
    /// A bubble of shield around the caster: nothing hurts it while the bubble lasts.
    /// </summary>
    public class Bubble : AttackObject
    {
        public float TIMETOEXIST = 2.0f;
        private float existTimer = 0;

        public Bubble()
        {
            DEFAULT_FILE = "Sprites/shield";
            Name = "Bubble";
            Description = "Shields the caster from all damage for a while.";
        }

        public Bubble(Texture2D tex)
            : this()
        {
            Texture = tex;
            // A single 64 by 64 frame; the Center set below is its midpoint, which lets the bubble
            // be centred on its owner.
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 64, 64, 0, 0));
            Center = new Vector2(32, 32);
        }

        public Bubble(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            owner.Invulnerable = true;
            // Puts the bubble's centre on the owner's centre: the owner's position plus its centre
            // offset, minus the bubble's own offset.
            Position = o.AnimatedSprite.Position + o.AnimatedSprite.Center - Center;
            Damage = dam;
            if (Level == 2)
                TIMETOEXIST = 4.0f;
        }

        public override void LevelUp(int level)
        {
            Level = level;
            if (Level == 2)
                TIMETOEXIST = 4.0f;
            else
                TIMETOEXIST = 2.0f;
        }

        public override string LevelUpQuote(int level)
        {
            if (level == 1)
                return Name + " now lasts longer.";
            else
                return "";
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            Position = owner.AnimatedSprite.Position + owner.AnimatedSprite.Center - Center;

            // The timer is tested before it grows, so the bubble ends on the first run after the
            // accumulated time has passed TIMETOEXIST, not on the run that crosses it.
            if (existTimer > TIMETOEXIST)
            {
                owner.Invulnerable = false;
                currentState = State.Destroyed;
            }
            else
                currentState = State.Normal;

            existTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            return 0;
        }
    }
}
