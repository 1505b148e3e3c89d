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
    /// A class that holds a tileset
    /// </summary>
    public class Tileset
    {
        private string filename;
        // the actual texture
        private Texture2D texture = null;

        public Tileset(Texture2D texture)
        {
            this.texture = texture;
        }

        public Tileset()
        {
        }

        public Texture2D Texture
        {
            get { return texture; }
            set { texture = value;  }
        }

        public string Filename
        {
            get { return filename ; }
            set { filename = value; }
        }

        // get the width in tiles
        public int Width
        {
            get { return texture.Width / 64; }
        }

        // get the height in tiles
        public int Height
        {
            get { return texture.Height / 64; }
        }

        // returns the width of the texture in pixels
        public int GetWidthInPixels()
        {
            return texture.Width;
        }

        // returns the height of the texture in pixels
        public int GetHeightInPixels()
        {
            return texture.Height;
        }

    }
}
