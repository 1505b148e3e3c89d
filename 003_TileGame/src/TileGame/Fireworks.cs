namespace TileGame
{
    /// <summary>
    /// Celebrates the hero's kills: each time the kills reach another milestone,
    /// a burst of fireworks goes up once.
    /// </summary>
    public class Fireworks
    {
        private const int KillsPerMilestone = 25;
        private const int FireworksPerMilestone = 10;

        private int lastMilestone = 0;

        /// <summary>
        /// The number of fireworks to launch now for this many kills: a burst when a new
        /// milestone is reached, none otherwise.
        /// </summary>
        public int GetNumberOfFireworks(int kills)
        {
            int milestone = kills / KillsPerMilestone;
            if (milestone > lastMilestone)
            {
                lastMilestone = milestone;
                return FireworksPerMilestone;
            }
            return 0;
        }
    }
}
