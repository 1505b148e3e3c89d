using TileEngine;

namespace TileGame
{
    /// <summary>
    /// The goal of a race: reaching it stops the clock and ends the race.
    /// </summary>
    public class FindEnd : Event
    {
    }
}
