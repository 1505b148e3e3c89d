/*
 * Declares an input-state type that holds no data and has only an empty constructor.
 */
using Microsoft.Xna.Framework;


namespace TileEngine.Input
{
    class InputState
    {
        public InputState()
        {
        }
    }
}
