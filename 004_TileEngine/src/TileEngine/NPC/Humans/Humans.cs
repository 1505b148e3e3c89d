/*
 * A GameObject subclass that adds nothing but a constructor calling the base one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class Humans : GameObject
    {
        public Humans()
            : base()
        {
        }
    }
}
