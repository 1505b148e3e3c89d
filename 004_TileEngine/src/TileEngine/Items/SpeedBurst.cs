/*
 * Runs a timed speed buff. The owner constructor adds 1 to the owner's sprite speed. Each later
 * call to RunAttackObjectSequence keeps the effect on the owner, sets Normal and updates it, until
 * existTimer passes TIMETOEXIST. That call marks it Destroyed and takes the 1 back off. Duration
 * is 10 seconds at level 2 and 5 seconds at any other level, set both at construction and in
 * LevelUp. It never deals damage, so it returns 0 on every path.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace TileEngine
{
    public class SpeedBurst : AttackObject
    {
        /// <summary>
        /// Returns the "Sprites/bluemagic" path that the parameterless constructor stores.
        /// </summary>
        public override string GetFileName()
        {
            return DEFAULT_FILE;
        }

        /// <summary>
        /// How fast the AttackObject will move
        /// </summary>
        public static float SPEED = 2.0f;

        /// <summary>
        /// Position of where the attack was initiated
        /// </summary>
        public Vector2 AttackPosition = Vector2.Zero;
        private static float ATTACKCIRCLERADIUS = 100f;

        /// <summary>
        /// Distance travelled since attack was initiated
        /// </summary>
        private float currentDistanceTravelled;
        public float TIMETOEXIST = 5.0f;
        private float attackTimer = 0;
        private float existTimer = 0;

        public SpeedBurst()
            : base()
        {
            DEFAULT_FILE = "Sprites/bluemagic";

            Name = "Speed Burst";
            Description = "Gives a burst of speed for 10 seconds.";
        }

        public SpeedBurst(Texture2D tex)
            : this()
        {
            Texture = tex;
            AddFrameSequence(AnimatedSprite.DEFAULT_KEY, new FrameAnimationSequence(3, 64, 64, 0, 0));
            Center = new Vector2(16, 16);
            FrameSequences["default"].FramesPerSecond = 10.0f;
        }

        /// <summary>
        /// Constructor for CharacterAttack, owner is who is throwing the attack, center is where the attack will center from owners position.
        /// </summary>
        public SpeedBurst(Texture2D tex, GameObject o, int dam)
            : this(tex)
        {
            // The speed bonus is applied at construction. It is removed only in the expiring call
            // of RunAttackObjectSequence, so the two must stay paired.
            o.AnimatedSprite.Speed += 1f;
            owner = o;
            Position = o.AnimatedSprite.Position;
            Damage = dam;
            IsAnimating = true;
            // Level is read as it stands at construction; LevelUp recomputes the duration when the
            // level changes later.
            if (Level == 2)
                TIMETOEXIST = 10.0f;
            else
                TIMETOEXIST = 5.0f;
        }

        public override void LevelUp(int level)
        {
            
            Level = level;
            if (Level == 2)
                TIMETOEXIST = 10.0f;
            else
                TIMETOEXIST = 5.0f;
        }
        /// <summary>
        /// Only level 1 yields a message; any other level gives an empty string.
        /// </summary>
        public override string LevelUpQuote(int level)
        {
            if (level == 1)
                return Name + "'s duration has increased.";
            else
                return "";
        }
        public override int RunAttackObjectSequence(List<GameObject> goList, List<GameObject> neutList, CollisionLayer collisionLayer, List<MainCharacter> players, GameTime gameTime)
        { 
           int killCount = 0;

           // The check runs before time is added, so the buff ends on the first call after the
           // timer exceeds the limit. With 1/60-second frames and a 5-second limit, that is
           // roughly 300 frames in.
           if (existTimer > TIMETOEXIST)
           {
               currentState = State.Destroyed;
               owner.AnimatedSprite.Speed -= 1f;
               return killCount;
           }

           existTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
           attackTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
           // The effect follows the owner's sprite position on every frame before the base Update
           // runs with this frame's time.
           Position = owner.AnimatedSprite.Position;
           currentState = State.Normal;
           Update(gameTime);
           return killCount;
        }
    }
}
