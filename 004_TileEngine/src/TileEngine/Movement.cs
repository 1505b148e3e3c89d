/*
 * Holds a static Move helper that always returns the zero vector, producing no displacement.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;



namespace TileEngine
{
    public class Movement
    {
        public static Vector2 Move()
        {
            return Vector2.Zero;
        }


        
    }
}
