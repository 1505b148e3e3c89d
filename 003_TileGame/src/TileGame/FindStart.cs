using TileEngine;

namespace TileGame
{
    /// <summary>
    /// The start of a race to a goal: reaching it starts the clock and puts the goal at the event's place.
    /// </summary>
    public class FindStart : Event
    {
    }
}
