/*
 * Holds the parameters for one battle. These are player-mode flags, total and concurrent unit
 * counts for each side, a battle type, a lane count, an extra border size and a list of leaders.
 * The two-argument constructor starts from the defaults through this(). The eight-argument
 * constructor builds on the six-argument one and adds the border values.
 */
using System.Collections.Generic;

namespace TileEngine
{
    public class BattleSettings
    {
        public bool onePlayer = false;
        public bool twoPlayer = false;
        public bool coopMode = false;
        public bool pvpMode = false;

        /// <summary>
        /// Total units per side. The two fields below cap how many of each side may be present at
        /// the same time.
        /// </summary>
        public int numberAllies = 100;
        public int numberEnemies = 100;
        public int allowedAtOnceAllies = 25;
        public int allowedAtOnceEnemies = 25;

        public string type = "Normal";

        public int numberOfLanes = 1;
        
        public int ExtraBorderX;
        public int ExtraBorderY;

        /// <summary>
        /// Starts empty and is not filled by any constructor here.
        /// </summary>
        public List<GameObject> Leaders = new List<GameObject>();

        /// <summary>
        /// Repeats the field initializers, so a default instance is one-player-off, "Normal", one
        /// lane, 100 units per side and 25 at once.
        /// </summary>
        public BattleSettings()
        {
            onePlayer = false;
            twoPlayer = false;
            coopMode = false;
            pvpMode = false;

            numberAllies = 100;
            numberEnemies = 100;
            allowedAtOnceAllies = 25;
            allowedAtOnceEnemies = 25;

            type = "Normal";
            numberOfLanes = 1;

        }

        public BattleSettings(string typeOf, int numLanes)
            : this()
        {
            type = typeOf;
            numberOfLanes = numLanes;
        }

        /// <summary>
        /// Does not chain to this(). The mode flags therefore keep their initializer values, and
        /// the border fields stay at zero.
        /// </summary>
        public BattleSettings(string typeOf, int numLanes, int numAllies, int numEnemies,
            int allowedAllies, int allowedEnemies)
        {
            type = typeOf;
            numberOfLanes = numLanes;

            numberAllies = numAllies;
            numberEnemies = numEnemies;

            allowedAtOnceAllies = allowedAllies;
            allowedAtOnceEnemies = allowedEnemies;
        }

        /// <summary>
        /// The only constructor that sets the extra border. All other constructors leave both
        /// values at zero.
        /// </summary>
        public BattleSettings(string typeOf, int numLanes, int numAllies, int numEnemies,
            int allowedAllies, int allowedEnemies, int tileX, int tileY)
            : this(typeOf, numLanes, numAllies, numEnemies, allowedAllies, allowedEnemies)
        {
            ExtraBorderX = tileX;
            ExtraBorderY = tileY;
        }
    }
}
