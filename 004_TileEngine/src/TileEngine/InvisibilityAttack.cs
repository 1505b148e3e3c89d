/*
 * Implements a timed invisibility spell as an AttackObject. Building it with an owner turns that
 * owner's Invisibility flag on, and each RunAttackObjectSequence call moves the object to the
 * owner's sprite and counts elapsed seconds. Once the count passes TotalTime, it turns
 * Invisibility off and marks itself Destroyed. The level picks the duration: 4 s at level 2 and 2
 * s otherwise.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    class InvisibilityAttack : AttackObject
    {
        public static float ATTACKCIRCLERADIUS = 50.0f;
        /// <summary>
        /// This field is static, so the duration set by any instance's constructor or LevelUp
        /// applies to every InvisibilityAttack. The initial 4 s holds only until one of them sets
        /// it.
        /// </summary>
        public static float TotalTime = 4.0f;
        public static int DAMAGE = 10;
        private Vector2 center = new Vector2(32.0f, 32.0f);
        private List<GameObject> hitGO = new List<GameObject>();
        private bool initiatedExplode = false;
        private float currentTime = 0.0f;

        public InvisibilityAttack()
            : base()
        {
            DEFAULT_FILE = "Sprites/blank";
            Name = "Translucence";
            Description = "Makes caster as thin as air.";
        }
        public InvisibilityAttack(Texture2D tex)
            : base()
        {
            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(1, 0, 0, 0, 0));
            FrameSequences[AnimatedSprite.DEFAULT_KEY].FramesPerSecond = 10;
        }
        public InvisibilityAttack(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            owner = o;
            owner.Invisibility = true;
            Position = new Vector2(o.AnimatedSprite.Position.X - o.AnimatedSprite.Center.X, o.AnimatedSprite.Position.Y - o.AnimatedSprite.Center.Y);
            Damage = dam;
            currentTime = 0.0f;
            if (Level == 2) TotalTime = 4.0f;
            else TotalTime = 2.0f;
        }

        public override string GetFileName()
        {
            return DEFAULT_FILE;
        }

        public override void LevelUp(int level)
        {
            Level = level;
            if (Level == 2) TotalTime = 4.0f;
            else TotalTime = 2.0f;
        }

        /// <summary>
        /// Only level 1 yields a message; every other level returns an empty string.
        /// </summary>
        public override string LevelUpQuote(int level)
        {
            if (level == 1)
                return Name + " now lasts longer.";
            else
                return "";
        }

        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        {
            int numEnemiesDestroyed = 0;
            // Follows the owner on every call, placed at the owner's sprite position minus its
            // center.
            Position = new Vector2(owner.AnimatedSprite.Position.X - owner.AnimatedSprite.Center.X, owner.AnimatedSprite.Position.Y - owner.AnimatedSprite.Center.Y);

            // The check runs before time is added. With a 2 s duration and 0.5 s frames, the calls
            // see 0, 0.5, 1.0, 1.5, 2.0 and 2.5, and the one that sees 2.5 ends the spell.
            if (currentTime > TotalTime)
            {
                owner.Invisibility = false;
                currentState = State.Destroyed;
            }
            else
                currentState = State.Normal;

            currentTime += (float)(gameTime.ElapsedGameTime.TotalSeconds);
            
            // Nothing is counted here, so the result is always 0.
            return numEnemiesDestroyed;

        }
    }
}
