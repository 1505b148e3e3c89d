/*
 * Stores four tile coordinate pairs (background, border, random and begin) as public mutable
 * fields, each set once by the constructor.
 */
namespace TileEngine
{
    public class MapTypeSettings
    {
        public int backgroundTileX;
        public int backgroundTileY;

        public int borderTileX;
        public int borderTileY;

        public int randomTileX;
        public int randomTileY;

        public int beginTileX;
        public int beginTileY;

        /// <summary>
        /// Arguments arrive as X then Y for each pair, in the same order as the fields; swapping a
        /// pair silently selects a different tile.
        /// </summary>
        public MapTypeSettings(int backgroundTileX, int backgroundTileY, int borderTileX, int borderTileY,
                            int randomTileX, int randomTileY, int beginTileX, int beginTileY)
        {
            this.backgroundTileX = backgroundTileX;
            this.backgroundTileY = backgroundTileY;
            this.borderTileX = borderTileX;
            this.borderTileY = borderTileY;
            this.randomTileX = randomTileX;
            this.randomTileY = randomTileY;
            this.beginTileX = beginTileX;
            this.beginTileY = beginTileY;
        }


    }
}
