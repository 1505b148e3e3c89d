/*
 * Keeps the latest MouseState passed to UpdateMouseState, replacing the previous one on each call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace TileEngine
{
    public class MouseButtonStates
    {
        MouseState mouseState = new MouseState();

        public void UpdateMouseState(MouseState mouseSt)
        {
            mouseState = mouseSt;
          
        }
                 
        
    }
}
