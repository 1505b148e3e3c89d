/*
 * One horizontal row of cells; Map indexes Rows by y, then Columns by x.
 */
using System.Collections.Generic;

namespace TileEngine
{
    class MapRow
    {
        public List<MapCell> Columns = new List<MapCell>();
    }
}
