/*
 * Tracks keyboard and mouse state across frames so callers can tell a fresh press from a held
 * button. Update must run once per frame before any query: it moves the current snapshot into the
 * old one and polls a new one. Every "IsNew" method compares the two snapshots, while the "Down"
 * methods look only at the current one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace TileEngine
{
    public static class InputHelper
    {

        private static KeyboardState newKeyboardState;
        private static KeyboardState oldKeyboardState;
        private static MouseState oldMouseState;


        private static MouseState newMouseState;
       
        public static void Update()
        {
            // The old state must be saved before polling. Calling Update twice in one frame
            // overwrites the old snapshot with this frame's, so presses seen by the first call are
            // no longer reported as new.
            oldKeyboardState = newKeyboardState;
            newKeyboardState = Keyboard.GetState();
            oldMouseState = newMouseState;
            newMouseState = Mouse.GetState();
        }


        /// <summary>
        /// Example: a key held for three frames returns true only on the first of them.
        /// </summary>
        public static bool IsNewKeyPress(Keys key)
        {
            return (newKeyboardState.IsKeyDown(key) &&
                oldKeyboardState.IsKeyUp(key));
        }
        public static bool IsKeyDown(Keys key)
        {
            return newKeyboardState.IsKeyDown(key);
        }
        public static bool IsNewLeftMousePress()
        {
            return (newMouseState.LeftButton == ButtonState.Pressed &&
                oldMouseState.LeftButton == ButtonState.Released);
        }

        public static bool IsNewMiddleMousePress()
        {
            return (newMouseState.MiddleButton == ButtonState.Pressed &&
                oldMouseState.MiddleButton == ButtonState.Released);
        }
        public static bool IsNewXMousePress()
        {
            return (newMouseState.XButton1 == ButtonState.Pressed &&
                oldMouseState.XButton1 == ButtonState.Released);
        }

        public static bool IsMiddleMouseDown()
        {
            return (newMouseState.MiddleButton == ButtonState.Pressed);
        }

        public static bool IsLeftMouseDown()
        {
            return (newMouseState.LeftButton == ButtonState.Pressed);
        }

        public static bool IsNewRightMousePress()
        {
            return (newMouseState.RightButton == ButtonState.Pressed &&
                oldMouseState.RightButton == ButtonState.Released);
        }
        public static bool IsRightMouseDown()
        {
            return (newMouseState.RightButton == ButtonState.Pressed);
        }
    }
}
