namespace TileEngine
{
    /// <summary>
    /// The moves a player can perform.
    /// </summary>
    public class MoveList
    {
        private Move[] moves;

        public MoveList(Move[] moves)
        {
            // The caller's array is kept, not copied, so changes to its elements show up here.
            this.moves = moves;
        }

        public Move[] Moves
        {
            get { return moves; }
        }
    }
}
