using Microsoft.Xna.Framework.Input;

namespace TileEngine
{
    /// <summary>
    /// A named move and the button sequence that performs it.
    /// </summary>
    public class Move
    {
        public string Name;
        public Buttons[] Sequence;
        public bool IsSubMove;

        /// <summary>
        /// With params, a single button becomes a one-element Sequence, and Sequence[0] is the
        /// button that starts the move.
        /// </summary>
        public Move(string name, params Buttons[] sequence)
        {
            Name = name;
            Sequence = sequence;
        }
    }
}
