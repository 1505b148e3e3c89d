/*
 * Keeps a time value as separate minute, second and millisecond fields that can be moved forward
 * or back each frame from XNA GameTime, or rebuilt from the total game time, and turns times into
 * text. DecreaseTimer and IncreaseTimer borrow from or carry into the next field after each
 * change. TimeBelowZero reports expiry once minutes turns negative. TimeLeft converts between the
 * fields and one millisecond count, while Started and StartingTime are only stored next to them.
 */
using System;

namespace TileEngine
{
    /// <summary>
    /// A countdown timer.
    /// </summary>
    public class Timer
    {
        private int minutes = 0;
        private int seconds = 0;
        private int milliSeconds = 0;
        private int totalMinutes = 0;

        /// <summary>
        /// Creates a new Timer set to zero.
        /// </summary>
        public Timer()
        {
            totalMinutes = 0;
            minutes = totalMinutes;
            seconds = 0;
            milliSeconds = 0;
        }

        public void ResetTimer()
        {
            // Sets a fixed five minutes, whatever totalMinutes or StartingTime hold.
            minutes = 5;
            seconds = 0;
            milliSeconds = 0;
        }

        /// <summary>
        /// Convert this timer to text form
        /// </summary>
        public string PrintTime()
        {
            string returnStr;

            string s_min = minutes.ToString();

            string s_sec = seconds.ToString();

            string s_mil = milliSeconds.ToString();

            // Seconds are padded to two digits and milliseconds to three, so 5 s and 42 ms with
            // zero minutes print as "05:042". The minutes part is left out unless it is positive.
            if (seconds < 10)
                s_sec = "0" + s_sec;
            if (milliSeconds < 100)
                s_mil = "0" + s_mil;
            if (milliSeconds < 10)
                s_mil = "0" + s_mil;
            if (minutes > 0)
                returnStr = s_min + ":" + s_sec + ":" + s_mil;
            else
                returnStr = s_sec + ":" + s_mil;
           
            return returnStr;
        }

        /// <summary>
        /// Convert the given timer value to text form
        /// </summary>
        public static string PrintTimeFromMilliSeconds(int milliseconds)
        {
            string returnStr;

            
            int minutes = 0;
            int seconds = 0;
            int milliSeconds = 0;

            // Splits the total with whole-number division: 75042 gives 75 seconds and 42 ms, then
            // 1 minute and 15 seconds, printed as "1:15:042".
            seconds = milliseconds / 1000;
            milliSeconds = milliseconds - seconds * 1000;
            minutes = seconds / 60;
            seconds = seconds - (minutes * 60);


            string s_min = minutes.ToString();

            string s_sec = seconds.ToString();

            string s_mil = milliSeconds.ToString();

            if (seconds < 10)
                s_sec = "0" + s_sec;
            if (milliSeconds < 100)
                s_mil = "0" + s_mil;
            if (milliSeconds < 10)
                s_mil = "0" + s_mil;
            if (minutes > 0)
                returnStr = s_min + ":" + s_sec + ":" + s_mil;
            else
                returnStr = s_sec + ":" + s_mil;

            return returnStr;
        }

        public void UpdateTimer(Microsoft.Xna.Framework.GameTime gameTime)
        {
            // Seconds count down from 60 against the total game time's seconds part. When that
            // part is 0, seconds become 0 and the elapsed minutes are added to totalMinutes.
            // Otherwise the elapsed minutes plus one are taken away, and milliseconds are 1000
            // minus the milliseconds part.
            minutes = totalMinutes+gameTime.TotalGameTime.Minutes;
            seconds = 60 - gameTime.TotalGameTime.Seconds;
            if (seconds == 60)
            {
                seconds = 0;
            }
            else
                minutes = totalMinutes - gameTime.TotalGameTime.Minutes-1;
            milliSeconds = 1000-gameTime.TotalGameTime.Milliseconds;

        }

        public void IncreaseTimer(Microsoft.Xna.Framework.GameTime gameTime)
        {
            minutes += gameTime.ElapsedGameTime.Minutes;
            seconds += gameTime.ElapsedGameTime.Seconds;
            // The seconds carry is checked before milliseconds are added, so a millisecond carry
            // can leave seconds at 60 until a later call.
            if (seconds >= 60)
            {
                seconds -= 60;
                minutes += 1;
            }
            milliSeconds += gameTime.ElapsedGameTime.Milliseconds;
            if (milliSeconds >= 1000)
            {
                milliSeconds -= 1000;
                seconds += 1;
            }
        }
        public void DecreaseTimer(Microsoft.Xna.Framework.GameTime gameTime)
        {
            // Only the elapsed milliseconds are taken away, with a borrow down the fields:
            // 0:00:010 minus 16 ms gives 994 ms, seconds -1 becomes 59, and minutes become -1.
            milliSeconds -= gameTime.ElapsedGameTime.Milliseconds;
            if (milliSeconds < 0)
            {
                milliSeconds += 1000;
                seconds -= 1;             
            }
            if (seconds < 0)
            {
                seconds += 60;
                minutes -= 1;              
            }
        }

        public bool TimeBelowZero()
        {
            // True only for negative minutes, so all fields at zero still count as not expired.
            if (minutes < 0)
                return true;
                return false;
        }
        public void SetTimerToZero()
        {
            minutes = 0;
            seconds = 0;
            milliSeconds = 0;
        }

        /// <summary>
        /// Convert this timer into milliseconds
        /// </summary>
        public int ConvertToMilliSeconds()
        {
            int seconds = 0;
            // For example, 1 min 15 s 42 ms gives 75 seconds, then 75042 ms.
            seconds = (this.minutes * 60)+this.seconds;
            int milliseconds = 0;
            milliseconds = seconds * 1000 + this.milliSeconds;
            return milliseconds;
        }

        // the race to the end starts its countdown from StartingTime (milliseconds)
        private bool started = false;
        private int startingTime = 30000;

        public bool Started
        {
            get { return started; }
            set { started = value; }
        }

        public int StartingTime
        {
            get { return startingTime; }
            set { startingTime = value; }
        }

        public int TimeLeft
        {
            get { return ConvertToMilliSeconds(); }
            set
            {
                // Splits the value back into fields: 75042 gives 1 minute, 75 % 60 = 15 seconds
                // and 42 ms, which matches what the getter returns for non-negative values.
                minutes = value / 60000;
                seconds = value / 1000 % 60;
                milliSeconds = value % 1000;
            }
        }

        public void SetTimer(int sec)
        {
            // Only seconds are replaced, with no range check. Minutes and milliseconds keep their
            // values.
            seconds = sec;
        }
    }


}
