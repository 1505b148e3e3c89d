/*
 * Stores the world grid as a list of rows, each a list of cells, and fills every cell with dirt
 * and a dirt wall on construction. The read indexer wraps both coordinates, so lookups past an
 * edge land on the opposite edge. draw walks the screen tiles and paints wall, tile and liquid in
 * that order. Each is tinted with LightEngine's colour for the same screen tile.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine.tiles.material;
using TileEngine.tiles;

namespace TileEngine
{
    class Map
    {

        public int MapWidth = 400;
        public int MapHeight = 300;
        public List<MapRow> Rows = new List<MapRow>();

        public MapCell this[int x, int y]
        {
            get
            {
                // Adding twice the size keeps negative indices in range down to -2 * size: x = -1
                // on a 400-wide map reads column (-1 + 800) % 400 = 399.
                return this.Rows[(y + 2 * MapHeight) % MapHeight].Columns[(x + 2 * MapWidth) % MapWidth];
            }
            set
            {
                // The setter indexes directly, so x and y must already be within 0 to size - 1.
                this.Rows[y].Columns[x] = value;
            }
        }
        public Map(int MapWidth, int MapHeight)
        {
            this.MapHeight = MapHeight;
            this.MapWidth = MapWidth;
            for (int y = 0; y < MapHeight; y++)
            {
                MapRow newRow = new MapRow();
                for (int x = 0; x < MapWidth; x++)
                {
                    newRow.Columns.Add(new MapCell(new Dirt(x, y), new DirtWall(x, y)));
                }
                Rows.Add(newRow);
            }
           
        }

        public void draw(SpriteBatch spriteBatch, int firstX, int firstY, int offsetX, int offsetY)
        {

            // The extra row and column cover tiles that offsetX and offsetY scroll partly into
            // view.
            for (int y = 0; y < Camera.tilesOnScreen.Y + 1; y++)
            {
                for (int x = 0; x < Camera.tilesOnScreen.X + 1; x++)
                {
                    // A wall is drawn only behind an Empty tile or behind a tile whose
                    // isWallvisible returns true.
                    if (this[x + firstX, y + firstY].wall != null && (this[x + firstX, y + firstY].tile.GetType() == typeof(Empty) || this[x + firstX, y + firstY].tile.isWallvisible()))
                        this[x + firstX, y + firstY].wall.draw(spriteBatch, new Point(x * Global.tileSize.X - offsetX, y * Global.tileSize.Y - offsetY), LightEngine.getColor(x, y));
                    if (this[x + firstX, y + firstY].tile != null)
                        this[x + firstX, y + firstY].tile.draw(spriteBatch, new Point(x * Global.tileSize.X - offsetX, y * Global.tileSize.Y - offsetY), LightEngine.getColor(x, y));
                    if (this[x + firstX, y + firstY].liquid != null)
                        this[x + firstX, y + firstY].liquid.draw(spriteBatch, new Rectangle(x * Global.tileSize.X - offsetX, y * Global.tileSize.Y - offsetY, Global.tileSize.X, Global.tileSize.Y), LightEngine.getColor(x, y));
                }
            }
            
        }
    }
}
