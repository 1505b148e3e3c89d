using TileEngine;

namespace TileGame
{
    /// <summary>
    /// An event at a door: a hero reaching the door opens it; it is to close again
    /// TimeToClose seconds after that, the time CurrentTimeToReset is set to.
    /// </summary>
    public class Doorways : Event
    {
        /// <summary>
        /// The object this event acts on; this class holds only its timing.
        /// </summary>
        public GameObject Door;
        public float TimeToClose;
        public float CurrentTimeToReset;
    }
}
