/*
 * Holds a duration in seconds and a file name for an effect at the start of a level; Update counts
 * the remaining length down by each frame's elapsed time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TileEngine
{
    /// <summary>
    /// What to do at beginning of level
    /// </summary>
    public class PreLevelEffects
    {
        private float length = 0;
        public float Length
        {
            get { return length;  }
            set { length = value; }
        }

        private string filename = "";
        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        public PreLevelEffects()
        {
        }

        public PreLevelEffects(float length, string filename)
        {
            this.length = length;
            this.filename = filename;
        }

        public void Update(GameTime gameTime)
        {
            // The value is not clamped. A 3 s effect after 3.5 s of updates holds -0.5, so only a
            // test for <= 0 reliably notices the end.
            length -= (float)(gameTime.ElapsedGameTime.TotalSeconds);
        }
    }
}
