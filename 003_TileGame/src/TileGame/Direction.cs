using Microsoft.Xna.Framework.Input;

namespace TileGame
{
    /// <summary>
    /// The directions among the pad's buttons: the D-pad and the two thumbsticks.
    /// </summary>
    public static class Direction
    {
        public const Buttons Any =
            Buttons.DPadUp | Buttons.DPadDown | Buttons.DPadLeft | Buttons.DPadRight |
            Buttons.LeftThumbstickUp | Buttons.LeftThumbstickDown | Buttons.LeftThumbstickLeft | Buttons.LeftThumbstickRight |
            Buttons.RightThumbstickUp | Buttons.RightThumbstickDown | Buttons.RightThumbstickLeft | Buttons.RightThumbstickRight;

        /// <summary>
        /// The direction buttons among the given buttons.
        /// </summary>
        public static Buttons FromButtons(Buttons buttons)
        {
            return buttons & Any;
        }
    }
}
