using System.Collections.Generic;

namespace TileGame
{
    /// <summary>
    /// The campaign's battle levels and how the monsters killed on the levels before a battle
    /// take enemies off it. Losing a battle offers to replay the level before the preceding
    /// (boss) level to kill more; the kills are spent when the battle loads.
    /// </summary>
    public class BattleNumbers
    {
        // battle level -> the most enemies that kills can take off it
        private Dictionary<int, int> numberToSubtract = new Dictionary<int, int>()
        {
            { 2, 100 },
            { 5, 150 },
            { 6, 100 },
            { 9, 150 },
            { 12, 100 }
        };

        public bool AllowReplay(int level)
        {
            return numberToSubtract.ContainsKey(level);
        }

        public int GetNumberToSubtract(int level)
        {
            if (numberToSubtract.ContainsKey(level))
                return numberToSubtract[level];
            return 0;
        }

        /// <summary>
        /// The level to replay for more kills: the one before the level that leads to the battle,
        /// so that finishing it brings the hero two levels on, back to the battle.
        /// </summary>
        public int LoadReplayLevel(int level)
        {
            if (level < 2)
                return 0;
            return level - 2;
        }

        /// <summary>
        /// The kills are counted again from zero once a battle has used them.
        /// </summary>
        public bool ResetLevelKills(int level)
        {
            return numberToSubtract.ContainsKey(level);
        }
    }
}
