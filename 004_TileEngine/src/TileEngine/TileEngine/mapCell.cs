/*
 * One world grid cell with a tile layer, a wall layer and a liquid layer; liquid starts null.
 */
using TileEngine.tiles;
using TileEngine.liquids;

namespace TileEngine
{
    class MapCell
    {
        public Itile tile;
        public Iliquid liquid;
        public Iwall wall;
        public MapCell(Itile tile, Iwall wall)
        {
            this.wall = wall;
            this.tile = tile;
        }
    }
}
