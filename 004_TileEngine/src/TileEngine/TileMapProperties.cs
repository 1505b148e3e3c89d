/*
 * Carries the settings a level is generated from as public, mutable fields, filled once by a
 * constructor that copies its arguments.
 */
namespace TileEngine
{
    /// <summary>
    /// What a generated level is built from: its size, tileset and tiles, the kind of level
    /// (normalHallLong: 0 normal, 1 halls, 2 long, 3 battle map), its boss, stops and walls.
    /// </summary>
    public class TileMapProperties
    {
        public int widthInCells;
        public int heightInCells;
        public Tileset tileSet;
        /// <summary>
        /// Only the values 0 to 3 are described, and nothing here checks the range.
        /// </summary>
        public int normalHallLong;
        public int backgroundTileX;
        public int backgroundTileY;
        public int borderTileX;
        public int borderTileY;
        public int randomTileX;
        public int randomTileY;
        public int beginTileX;
        public int beginTileY;
        /// <summary>
        /// bossname, specialMapAttributes and mapName are stored exactly as given, null included.
        /// </summary>
        public string bossname;
        public int numberOfStops;
        public string specialMapAttributes;
        public string mapName;
        public int density;
        public bool finalLevel;
        public int numberOfHalls;
        public bool QuoteAtEnd;
        public BattleSettings BattleSetting;
        public PreLevelEffects PreLevelEffect;

        /// <summary>
        /// mapTypeSettings is read but not kept: its eight tile coordinates are copied into the
        /// background, border, random and begin fields. Later changes to that object therefore do
        /// not reach this one, and it must not be null. tileSet, battleSetting and preLevelEffect
        /// are stored as passed. quoteAtEnd, battleSetting and preLevelEffect fill the capitalized
        /// fields.
        /// </summary>
        public TileMapProperties(int widthInCells, int heightInCells, Tileset tileSet, int normalHallLong,
            MapTypeSettings mapTypeSettings, string bossname, int numberOfStops, string specialMapAttributes,
            string mapName, int density, bool finalLevel, int numberOfHalls, bool quoteAtEnd,
            BattleSettings battleSetting, PreLevelEffects preLevelEffect)
        {
            this.widthInCells = widthInCells;
            this.heightInCells = heightInCells;
            this.tileSet = tileSet;
            this.normalHallLong = normalHallLong;
            this.backgroundTileX = mapTypeSettings.backgroundTileX;
            this.backgroundTileY = mapTypeSettings.backgroundTileY;
            this.borderTileX = mapTypeSettings.borderTileX;
            this.borderTileY = mapTypeSettings.borderTileY;
            this.randomTileX = mapTypeSettings.randomTileX;
            this.randomTileY = mapTypeSettings.randomTileY;
            this.beginTileX = mapTypeSettings.beginTileX;
            this.beginTileY = mapTypeSettings.beginTileY;
            this.bossname = bossname;
            this.numberOfStops = numberOfStops;
            this.specialMapAttributes = specialMapAttributes;
            this.mapName = mapName;
            this.density = density;
            this.finalLevel = finalLevel;
            this.numberOfHalls = numberOfHalls;
            this.QuoteAtEnd = quoteAtEnd;
            this.BattleSetting = battleSetting;
            this.PreLevelEffect = preLevelEffect;
        }
    }
}
