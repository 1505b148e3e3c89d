/*
 * Tracks one timer shared by three power-up flags. Each Implement call sets its own flag and
 * restarts the timer at EFFECT_SECONDS, and Update counts the timer down and clears every flag
 * together when it runs out.
 */
using Microsoft.Xna.Framework;

namespace TileEngine
{
    /// <summary>
    /// The positive effect a player's power-up gives for a number of seconds:
    /// invulnerability, more speed or fast attacks.
    /// </summary>
    public class Effect
    {
        public static float EFFECT_SECONDS = 10f;
        public static float SPEED_INCREASE = 1f;

        private bool invulnerable = false;
        private bool fastAttack = false;
        private float speedChange = 0f;
        private float secondsLeft = 0f;

        public bool Invulnerable
        {
            get { return invulnerable; }
            set { invulnerable = value; }
        }

        public bool FastAttack
        {
            get { return fastAttack; }
            set { fastAttack = value; }
        }

        public float SpeedChange
        {
            get { return speedChange; }
            set { speedChange = value; }
        }

        public float SecondsLeft
        {
            get { return secondsLeft; }
            set { secondsLeft = value; }
        }

        public void ImplementInvulnerability()
        {
            invulnerable = true;
            // An effect started while another is active leaves the earlier flag set and only
            // restarts the shared timer, so both end together.
            secondsLeft = EFFECT_SECONDS;
        }

        public void ImplementSpeedIncrease()
        {
            speedChange = SPEED_INCREASE;
            secondsLeft = EFFECT_SECONDS;
        }

        public void ImplementFastAttack()
        {
            fastAttack = true;
            secondsLeft = EFFECT_SECONDS;
        }

        public void ImplementRandomEffect()
        {
            int effect = RandomFunctions.RandomInt(0, 3);
            if (effect == 0)
                ImplementInvulnerability();
            else if (effect == 1)
                ImplementSpeedIncrease();
            else
                ImplementFastAttack();
        }

        /// <summary>
        /// Counts the effect down; returns true when it has worn off.
        /// </summary>
        public bool Update(GameTime gameTime)
        {
            secondsLeft -= (float)gameTime.ElapsedGameTime.TotalSeconds;
            // With 0.01 seconds left, a 0.016 second tick leaves -0.006, so the effect ends on
            // this call.
            if (secondsLeft > 0)
                return false;

            // The timer is reset to 0, so each later call drops below zero again and also returns
            // true until a new effect starts.
            secondsLeft = 0;
            invulnerable = false;
            fastAttack = false;
            speedChange = 0;
            return true;
        }
    }
}
