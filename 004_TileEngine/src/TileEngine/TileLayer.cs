using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace TileEngine
{
    /// <summary>
    /// A layer of tiles loaded from a file that makes up the world.
    /// </summary>
    public class TileLayer
    {
        /// <summary>
        /// Cells hold indices into this list, so removing or reordering entries remaps every cell
        /// that points past the change.
        /// </summary>
        public List<Rectangle> tileTextures = new List<Rectangle>();
        // the map data: the indicies into the tileTextures list, which
        // include the texture information needed to render this tile
        private int[,] map;
        private float alpha = 1f; // the alpha of the layer, from 0 to 1
        /// <summary>
        /// The alpha blend of the tile layer.
        /// </summary>
        [TileLayerSavedProperty]
        public float Alpha
        {
            get { return alpha; }
            // The value is clamped: 1.5 is stored as 1, and -0.2 as 0.
            set { alpha = MathHelper.Clamp(value, 0f, 1f); }
        }
        /// <summary>
        /// Returns the width of the layer in pixels, rather than tiles.
        /// </summary>
        public int WidthInPixels
        {
            // Tiles are a fixed 64 pixels square throughout this class, so 20 tiles give 1280
            // pixels.
            get { return Width * 64; }
        }
        /// <summary>
        /// Returns the height of the layer in pixels, rather than tiles.
        /// </summary>
        public int HeightInPixels
        {
            get { return Height * 64; }
        }
        /// <summary>
        /// Returns the width of the layer in tiles.
        /// </summary>
        public int Width { get { return map.GetLength(1); } }
        /// <summary>
        /// Returns the height of the layer in tiles.
        /// </summary>
        public int Height { get { return map.GetLength(0); } }
        /// <summary>
        /// Checks to see if the textureRect is already being used in this TileLayer.
        /// </summary>
        /// <param name="textureRect"></param> The new rectangle of the texture.
        /// <returns></returns> Return -1 if not using that rectangle, else return the index of the rectangle.
        public int IsUsingTexture(Rectangle textureRect)
        {
            // Rectangle compares by value, so any equal rectangle matches. The index of the first
            // match is returned.
            if (tileTextures.Contains(textureRect))
                return tileTextures.IndexOf(textureRect);
            return -1;
        }
        /// <summary>
        /// Constructs a TileLayer of the given width and height to become
        /// populated later.
        /// </summary>
        /// <param name="width">The width of this TileLayer.</param>
        /// <param name="height">The height of this TileLayer.</param>
        public TileLayer(int width, int height)
        {
            // Cells are stored as [y, x]; every accessor takes (x, y) and swaps the order back.
            map = new int[height, width];
            // be default, fills the TileLayer with all -1s, which represents nothing
            for (int x = 0; x < width; x++)
                for (int y = 0; y < height; y++)
                    map[y, x] = -1;
        }
        public TileLayer(int[,] existingMap)
        {
            // Clone copies the values, so later edits to existingMap don't reach this layer.
            map = (int[,])existingMap.Clone();
        }

        /// <summary>
        /// Create a TileLayer from a txt file on the hard drive
        /// </summary>
        /// <param name="filename">Name of the file</param>
        /// <param name="textureNameArray">The array of rectangles that will be created to be used for rendering.</param>
        /// <returns>The newly created TileLayer</returns>
        /// <remarks>
        /// This method needs to be passed in a array of Rectangles 
        /// that shows where in the tilemap you have the textures
        /// that you should use.  These textures are how your 
        /// TileLayer determines what image to use to draw this 
        /// TileLayer.
        /// </remarks>
        public static TileLayer FromFile(string filename, out Rectangle[] textureNameArray)
        {
            TileLayer returnLayer;
            List<Rectangle> textureRects = new List<Rectangle>();
            // This also fills the new layer's tileTextures; the out array holds the same
            // rectangles in a separate array.
            returnLayer = ProcessFile(filename, textureRects);
            textureNameArray = textureRects.ToArray();
            return returnLayer;
        }
        public static TileLayer FromFile(ContentManager content, string filename)
        {
            TileLayer returnLayer;
            List<Rectangle> textureRects = new List<Rectangle>();

            // The rectangles go into the layer itself; this list is not handed back.
            returnLayer = ProcessFile(filename, textureRects);
            return returnLayer;
        }

        private static TileLayer ProcessFile(string filename, List<Rectangle> textureRects)
        {
            TileLayer returnLayer;

            List<List<int>> map = new List<List<int>>();
            Dictionary<string, string> layerProperties = new Dictionary<string, string>();

            using (StreamReader reader = new StreamReader(filename))
            {
                bool isTextures = false, isLayout = false, isProperties = false;
                while (!reader.EndOfStream)
                {
                    // Lines are trimmed first, so indentation in the file doesn't matter.
                    string line = reader.ReadLine().Trim();

                    // do nothing if the line was completely empty
                    if (String.IsNullOrEmpty(line))
                        continue;

                    // check some simple cases for what section
                    // we are in, and what section we are about to exit
                    if (line.Contains("<Textures>"))
                    {
                        isTextures = true;
                        isLayout = false;
                        isProperties = false;
                        continue;
                    }
                    else if (line.Contains("</Textures>"))
                    {
                        isTextures = false;
                        isLayout = false;
                        isProperties = false;
                        continue;
                    }
                    else if (line.Contains("</Layout>"))
                    {
                        isLayout = false;
                        isTextures = false;
                        isProperties = false;
                        continue;
                    }
                    else if (line.Contains("Layout"))
                    {
                        // Reached only when the line isn't "</Layout>". Any other line containing
                        // "Layout", such as the opening tag, starts the section. The "</Layout>"
                        // test must stay above this one, or the closing tag would reopen the
                        // section.
                        isLayout = true;
                        isTextures = false;
                        isProperties = false;
                        continue;
                    }
                    else if (line.Contains("<Properties>"))
                    {
                        isProperties = true;
                        isLayout = false;
                        isTextures = false;
                        continue;
                    }
                    else if (line.Contains("</Properties>"))
                    {
                        isProperties = false;
                        isLayout = false;
                        isTextures = false;
                        continue;
                    }

                    // otherwise, it contained some data we need, so check out
                    // what section of the file we are looking at, and deal with
                    // it accordingly to make a rectangle or row in the map.
                    if (isTextures)
                    {
                        // Splitting on double quotes puts the quoted values at the odd positions.
                        // The first four are read as top, bottom, left and right, so values 0, 64,
                        // 128, 192 give Rectangle(128, 0, 64, 64). Fewer quotes throw
                        // IndexOutOfRangeException; non-numbers throw FormatException.
                        string[] splitLine = line.Split('\"');
                        int top = Int32.Parse(splitLine[1]);
                        int bottom = Int32.Parse(splitLine[3]);
                        int left = Int32.Parse(splitLine[5]);
                        int right = Int32.Parse(splitLine[7]);

                        Rectangle textureRect =
                            new Rectangle(left, top, right - left, bottom - top);

                        textureRects.Add(textureRect);
                    }
                    else if (isLayout)
                    {
                        List<int> mapRow = new List<int>();
                        // Runs of spaces produce empty strings, which are skipped.
                        string[] splitLine = line.Split(' ');
                        foreach (string s in splitLine)
                            if (String.IsNullOrEmpty(s) == false)
                                mapRow.Add(Int32.Parse(s));

                        map.Add(mapRow);
                    }
                    else if(isProperties)
                    {
                        // For "<Alpha>0.5</Alpha>" the key is "Alpha" and the value "0.5". A
                        // repeated key makes Dictionary.Add throw.
                        string[] splitLine = line.Split('>');
                        string value = splitLine[1].Split('<')[0];
                        string key = splitLine[0].Split('<')[1].Trim();
                        value = value.Trim();
                        layerProperties.Add(key, value);
                    }
                }
            }

            // given the information, now we need to construct the tilemap
            int mapWidth = map[0].Count;
            // The width comes from the first row. An empty layout makes map[0] throw. A shorter
            // later row throws in the copy below, and extra numbers in a longer row are dropped.
            int mapHeight = map.Count;
            returnLayer = new TileLayer(mapWidth, mapHeight);

            // first apply all metadata to the TileLayer
            foreach (KeyValuePair<string, string> p in layerProperties)
            {
                // Unknown keys are ignored.
                switch (p.Key)
                {
                    case "Alpha":
                        // Single.Parse uses the current culture, and the setter clamps the result
                        // to the range 0-1.
                        returnLayer.Alpha = Single.Parse(p.Value);
                        break;
                }
            }

            // next update all the TileTextures in the TileLayer
            foreach (Rectangle rect in textureRects)
            {
                Rectangle textureRect = rect;
                // Layout numbers index this list, so the order of the Textures section decides
                // which rectangle each cell draws.
                returnLayer.tileTextures.Add(textureRect);
            }

            // finally, go through and create the tileLayout, giving indicies
            // into the textureRect array that we just created
            for (int y = 0; y < mapHeight; y++)
                for (int x = 0; x < mapWidth; x++)
                    returnLayer.SetCellIndex(x, y, map[y][x]);

            return returnLayer;
        }

        /// <summary>
        /// Adds a given Rectangle to the TileLayer list of available textures.
        /// </summary>
        /// <param name="textureRect">The texture to add.</param>
        public void AddTexture(Rectangle textureRect)
        {
            // The texture is appended, so existing cell indices stay valid.
            tileTextures.Add(textureRect);
        }
        /// <summary>
        /// Removes a given Rectangle from the TileLayer list of available textures.
        /// </summary>
        /// <param name="textureRect">The texture to remove</param>
        /// /// <remarks>
        /// Also removes the texture from the tilemap.  Can result in losing information
        /// because every index for a texture that appeared AFTER the current texture
        /// is now pointing to a different texture that it was supposed to be pointing to
        /// before the array was shifted back.  Use ReplaceIndices sometimes to fix this.
        /// </remarks>
        public void RemoveTexture(Rectangle textureRect)
        {
            // This must run before Remove, while IndexOf can still find the rectangle.
            RemoveIndex(tileTextures.IndexOf(textureRect)); // remove the map tiles pointing to this texture
            tileTextures.Remove(textureRect); // then remove the texture
        }
        /// <summary>
        /// Gets the texture index being used by the cell at (x, y) in tileTextures.
        /// </summary>
        /// <param name="x">The tile x-coordinate (not pixel)</param>
        /// <param name="y">The tile y-coordinate (not pixel)</param>
        /// <returns>The index into tileTextures for the texture used by this cell.</returns>
        /// <remarks>This method is zero-based.</remarks>
        public int GetCellIndex(int x, int y)
        {
            // -1 marks an empty cell. Coordinates outside the map throw IndexOutOfRangeException.
            return map[y, x];
        }
        /// <summary>
        /// Gets the texture index being used by the cell at (x, y) in tileTextures.
        /// </summary>
        /// <param name="point">The x and y tile coordinates (not pixel) within a Point.</param>
        /// <returns>The index into tileTextures for the texture used by this cell.</returns>
        /// <remarks>This method is zero-based.</remarks>
        public int GetCellIndex(Point point)
        {
            return map[point.Y, point.X];
        }
        /// <summary>
        /// Sets the texture index being used by the cell at (x, y) in tileTextures.
        /// </summary>
        /// <param name="x">The tile x-coordinate (not pixel)</param>
        /// <param name="y">The tile y-coordinate (not pixel)</param>
        /// <param name="cellIndex">The index into the tileTextures array.</param>
        /// <remarks>This method is zero-based.</remarks>
        public void SetCellIndex(int x, int y, int cellIndex)
        {
            // Nothing compares cellIndex with tileTextures.Count here; an index past the list end
            // fails only when Draw reaches the cell.
            map[y, x] = cellIndex;
        }
        /// <summary>
        /// Sets the texture index being used by the cell at (x, y) in tileTextures.
        /// </summary>
        /// <param name="point">The x and y tile coordinates (not pixel) within a point.</param>
        /// <param name="cellIndex">The index into the tileTextures array.</param>
        /// <remarks>This method is zero-based.</remarks>
        public void SetCellIndex(Point point, int cellIndex)
        {
            map[point.Y, point.X] = cellIndex;
        }
        /// <summary>
        /// This method will remove ALL instances of using the tileTextures list
        /// as passed in (existingIndex).  If there are tiles that point to the
        /// index that appears AFTER the tileTexture you have chosen to delete,
        /// those will have to point to another texture because the indicies in
        /// the list will have changed.
        /// </summary>
        /// <param name="existingIndex"></param>
        public void RemoveIndex(int existingIndex)
        {
            // With existingIndex 2, cells at 2 become -1, 3 becomes 2 and 5 becomes 4, while 0, 1
            // and -1 stay. This matches tileTextures after entry 2 is taken out.
            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++)
                {
                    if (map[y, x] == existingIndex)
                    {
                        map[y, x] = -1;
                        continue;
                    }
                    if (map[y, x] > existingIndex)
                        map[y, x]--;
                }
            }
        }
        /// <summary>
        /// Unlike RemoveIndex, no other cell is shifted.
        /// </summary>
        public void ReplaceIndex(int existingIndex, int newIndex)
        {
            for (int x = 0; x < Width; x++)
                for (int y = 0; y < Height; y++)
                    if (map[y, x] == existingIndex)
                        map[y, x] = newIndex;
        }
        /// <summary>
        /// Draws this layer to the screen, given the layer number and Camera information.
        /// </summary>
        /// <param name="batch">The SpriteBatch to use for drawing.</param>
        /// <param name="camera">The Camera filter to use when rendering this layer.</param>
        /// <param name="tileset">The Tileset that contains this TileLayer.</param>
        public void Draw(SpriteBatch batch, Camera camera, Tileset tileset)
        {
            // Positions are in world pixels; the camera matrix maps them to the screen.
            batch.Begin(SpriteSortMode.Texture, null, null, null, null, null, camera.TransformMatrix);

            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++)
                {
                    int cellIndex = map[y, x];
                    if (cellIndex == -1)
                        continue; // don't need to draw anything for this cell if it is a "-1" cell

                    // Any cell other than -1 must index an existing entry in tileTextures.
                    batch.Draw(tileset.Texture, new Vector2(x * 64,
    y * 64), tileTextures[cellIndex],
    Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                }
            }

            batch.End();
        }
        /// <summary>
        /// Draws this layer to the screen, given the layer number and Camera information.
        /// </summary>
        /// <param name="batch">The SpriteBatch to use for drawing.</param>
        /// <param name="camera">The Camera filter to use when rendering this layer.</param>
        /// <param name="tileset">The Tileset that contains this TileLayer.</param>
        public void Draw(SpriteBatch batch, Camera camera, Tileset tileset, int zoomMultiplier, int zoomDivider)
        {
            // we now need to draw the tiles appropriate to what the camera is seeing
            batch.Begin();

            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++)
                {
                    int cellIndex = map[y, x];
                    if (cellIndex == -1)
                        continue; // don't need to draw anything for this cell if it is a "-1" cell

                    // Tile size uses integer math before scaling. Multiplier 1 and divider 3 give
                    // 21-pixel tiles at scale 21/64, about 0.33. The camera offset is subtracted
                    // by hand, truncated to whole pixels, since Begin here takes no matrix.
                    batch.Draw(tileset.Texture, new Vector2(x * (64 * zoomMultiplier / zoomDivider) - (int)camera.Position.X,
    y * (64 * zoomMultiplier / zoomDivider) - (int)camera.Position.Y), tileTextures[cellIndex],
    Color.White, 0, Vector2.Zero, (64 * zoomMultiplier / zoomDivider) / 64f, SpriteEffects.None, 0);

                }
            }

            batch.End();
        }
        /// <summary>
        /// Draws this layer to the screen, given the layer number and Camera information.
        /// </summary>
        /// <param name="batch">The SpriteBatch to use for drawing.</param>
        /// <param name="camera">The Camera filter to use when rendering this layer.</param>
        /// <param name="tileset">The Tileset that contains this TileLayer.</param>
        /// <param name="min">The minimum point at which to begin drawing.</param>
        /// <param name="max">The maximum x and y coordinate that should be drawn.</param>
        public void Draw(SpriteBatch batch, Camera camera, Tileset tileset,
            Point min, Point max, Color transparency)
        {
            // we now need to draw the tiles appropriate to what the camera is seeing
            batch.Begin(SpriteSortMode.Texture, null, null, null, null, null, camera.TransformMatrix);

            // clip the point you are starting at to the minimum bound of 0
            min.X = Math.Max(min.X, 0);
            min.Y = Math.Max(min.Y, 0);
            // min and max are copies, so clamping leaves the caller's points alone. max is
            // exclusive: max (10, 8) draws columns up to 9 and rows up to 7.
            max.X = Math.Min(max.X, Width);
            max.Y = Math.Min(max.Y, Height);

            for (int x = min.X; x < max.X; x++)
            {
                for (int y = min.Y; y < max.Y; y++)
                {
                    int cellIndex = map[y, x];
                    if (cellIndex == -1)
                        continue; // don't need to draw anything for this cell if it is a "-1" cell

                    batch.Draw(tileset.Texture, new Vector2(x * 64,
    y * 64), tileTextures[cellIndex],
    transparency, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
                }
            }

            batch.End();
        }
        /// <summary>
        /// Helper method to initially populate the background of the world.
        /// </summary>
        /// <param name="index">The index in the tilemap of the background tile layer.</param>
        public void FillBackgroundWithTexture(int index)
        {
            // fill all tiles with a "level mode tile"
            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++)
                {
                    SetCellIndex(x, y, index);
                }
            }
        }
        /// <summary>
        /// Paints a frame two tiles thick. With Width 10 that is columns 0, 1, 8 and 9, plus rows
        /// 0, 1, Height - 2 and Height - 1.
        /// </summary>
        public void FillInBordersWithTextures(int index)
        {
            for (int x = 0; x < Width; x++)
            {
                if (x < 2 || x > Width - 3)
                {
                    for (int y = 0; y < Height; y++)
                    {
                        SetCellIndex(x, y, index);
                    }
                    continue;
                }
                for (int y = 0; y < Height; y++)
                {
                    if (y < 2 || y > Height - 3)
                    {
                        SetCellIndex(x, y, index);
                    }
                }
            }
        }
        // Assumes the alt index is placed at the top third of the field
        public void FillInBordersWithTextures(int index, int altIndex)
        {
            // Here the left border is columns 0 and 1, the right border only column Width - 1, and
            // top and bottom one row each.
            for (int x = 0; x < Width; x++)
            {
                if (x < 2 || x > Width - 2)
                {
                    for (int y = 0; y < Height; y++)
                    {
                        // Rows above Height / 3 take altIndex; with Height 30 that is rows 0-9.
                        if (Height / 3 > y)
                            SetCellIndex(x, y, altIndex);
                        else
                            SetCellIndex(x, y, index);
                    }
                    continue;
                }
                for (int y = 0; y < Height; y++)
                {
                    if (y < 1 || y > Height - 2)
                    {
                        if (Height / 3 > y)
                            SetCellIndex(x, y, altIndex);
                        else
                            SetCellIndex(x, y, index);
                    }
                }
            }
        }
        /// <summary>
        /// Helper method to fill in most of the scenery.
        /// </summary>
        /// <param name="index">The index in the tilemap of the scenery tile layer.</param>
        /// <param name="indexToSetRandom">The index to randomly populate.</param>
        public void PopulateWithRandomTexture(int index, int indexToSetRandom, int density)
        {
            // The first pass scatters squares of index, 1 to 4 tiles on a side, over cells still
            // holding indexToSetRandom. A larger density lowers the upper bound 55 - 4 * density
            // of the draw; density 5 gives 35.
            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++)
                {
                    if (GetCellIndex(x, y) == indexToSetRandom)
                    {
                        int rand = RandomFunctions.RandomInt(0, 55 - 4 * density);
                        if (rand == 9)
                        {
                            int rand1 = RandomFunctions.RandomInt(0, 4);
                            if (rand1 == 0)
                            {
                                SetIndicesAroundCell(x, y, 1, 1, index, indexToSetRandom);
                            }
                            else if (rand1 == 1)
                            {
                                SetIndicesAroundCell(x, y, 2, 2, index, indexToSetRandom);
                            }
                            else if (rand1 == 2)
                            {
                                SetIndicesAroundCell(x, y, 3, 3, index, indexToSetRandom);
                            }
                            else if (rand1 == 3)
                            {
                                SetIndicesAroundCell(x, y, 4, 4, index, indexToSetRandom);
                            }
                        }
                    }
                }
            }

            // The second pass skips the outer ring so every neighbour read stays inside the map.
            for (int x = 1; x < Width - 1; x++)
            {
                for (int y = 1; y < Height - 1; y++)
                {
                    if (GetCellIndex(x, y) == indexToSetRandom)
                    {
                        // A one-tile-wide vertical strip of indexToSetRandom gets its left
                        // neighbour filled, widening it to two. The next test does the same upward
                        // for a horizontal strip.
                        if (GetCellIndex(x, y - 1) == indexToSetRandom &&
                            GetCellIndex(x, y + 1) == indexToSetRandom &&
                            GetCellIndex(x - 1, y) != indexToSetRandom &&
                            GetCellIndex(x + 1, y) != indexToSetRandom)
                        {
                            SetCellIndex(x - 1, y, indexToSetRandom);
                        }
                        if (GetCellIndex(x - 1, y) == indexToSetRandom &&
                            GetCellIndex(x + 1, y) == indexToSetRandom &&
                            GetCellIndex(x, y - 1) != indexToSetRandom &&
                            GetCellIndex(x, y + 1) != indexToSetRandom)
                        {
                            SetCellIndex(x, y - 1, indexToSetRandom);
                        }

                        CheckCorners(x, y, indexToSetRandom, index);
                        CheckCorners(x, y, indexToSetRandom, index);
                    }
                }
            }
        }

        /// <summary>
        /// Note the argument order: index here is the caller's indexToSetRandom, and blockedIndex
        /// is its index. For each diagonal not equal to index that sits next to an edge neighbour
        /// equal to index, the cell becomes blockedIndex, unless the three cells on the opposite
        /// side all equal index.
        /// </summary>
        private void CheckCorners(int x, int y, int index, int blockedIndex)
        {
            if (GetCellIndex(x - 1, y - 1) != index)
                if (GetCellIndex(x, y - 1) == index || GetCellIndex(x - 1, y) == index)
                    if ((GetCellIndex(x + 1, y + 1) == index &&
                        GetCellIndex(x + 1, y) == index && GetCellIndex(x, y + 1) == index) == false)
                        SetCellIndex(x, y, blockedIndex);
            if (GetCellIndex(x + 1, y - 1) != index)
                if (GetCellIndex(x, y - 1) == index || GetCellIndex(x + 1, y) == index)
                    if ((GetCellIndex(x - 1, y + 1) == index &&
                        GetCellIndex(x - 1, y) == index && GetCellIndex(x, y + 1) == index) == false)
                        SetCellIndex(x, y, blockedIndex);
            if (GetCellIndex(x - 1, y + 1) != index)
                if (GetCellIndex(x, y + 1) == index || GetCellIndex(x - 1, y) == index)
                    if ((GetCellIndex(x + 1, y - 1) == index &&
                        GetCellIndex(x + 1, y) == index && GetCellIndex(x, y - 1) == index) == false)
                        SetCellIndex(x, y, blockedIndex);
            if (GetCellIndex(x + 1, y + 1) != index)
                if (GetCellIndex(x, y + 1) == index || GetCellIndex(x + 1, y) == index)
                    if ((GetCellIndex(x - 1, y - 1) == index &&
                        GetCellIndex(x - 1, y) == index && GetCellIndex(x, y - 1) == index) == false)
                        SetCellIndex(x, y, blockedIndex);
        }
        private void SetIndicesAroundCell(int currentX, int currentY, int widthOfAreaToSet,
            int heightOfAreaToSet, int index, int indexToSetRandom)
        {
            // The square grows right and down from the given cell and is clipped at the right and
            // bottom edges. Only cells still holding indexToSetRandom are painted, or every cell
            // when indexToSetRandom is -1.
            for (int x = 0; x < widthOfAreaToSet; x++)
            {
                for (int y = 0; y < heightOfAreaToSet; y++)
                {
                    if (currentX + x < Width && currentY + y < Height)
                        if (GetCellIndex(currentX + x, currentY + y) == indexToSetRandom || indexToSetRandom == -1)
                            SetCellIndex(currentX + x, currentY + y, index);
                }
            }
        }
        public void FillInBeginAndEndWithTextures(int index, Vector2 startPosition, Vector2 endPosition)
        {
            // Pixels are converted to tiles. The int cast truncates toward zero, so -30 pixels
            // maps to tile 0, the same as 30.
            Point start = new Point(((int)startPosition.X / 64), ((int)startPosition.Y / 64));
            Point end = new Point(((int)endPosition.X / 64), ((int)endPosition.Y / 64));
            FillInThree(start, index);
            FillInThree(end, index);
        }
        public void FillInBeginAndEndWithTextures(int index, int secondIndex, Vector2 startPosition, Vector2 endPosition)
        {
            Point start = new Point(((int)startPosition.X / 64), ((int)startPosition.Y / 64));
            Point end = new Point(((int)endPosition.X / 64), ((int)endPosition.Y / 64));
            FillInFive(start, index);
            FillInFive(end, secondIndex);
        }
        private void FillInFive(Point startPoint, int index)
        {
            // Fills offsets -5 through 4 on each axis, a 10 x 10 block clipped to the map. Start
            // (2, 2) covers tiles 0-6 in both directions.
            int newX = 0;
            int newY = 0;
            newX = -5;
            newY = -5;
            // move down newX and newY until they are >= 0
            // we don't want to draw stuff at 0, 0
            while (startPoint.X + newX < 0)
                newX++;
            while (startPoint.Y + newY < 0)
                newY++;
            while (newX < 5 && newX + startPoint.X < Width)
            {
                while (newY < 5 && newY + startPoint.Y < Height)
                {
                    SetCellIndex(startPoint.X + newX, startPoint.Y + newY, index);
                    newY++;
                }
                // Resetting to the clipped start is what lets the inner loop run for every column,
                // not just the first.
                newY = -5;
                while (startPoint.Y + newY < 0)
                    newY++;
                newX++;
            }
        }
        private void FillInThree(Point startPoint, int index)
        {
            // Same as FillInFive with offsets -3 through 2: a 6 x 6 block, so start (10, 10)
            // covers 7-12 in both directions.
            int newX = 0;
            int newY = 0;
            newX = -3;
            newY = -3;
            // move down newX and newY until they are >= 0
            // we don't want to draw stuff at 0, 0
            while (startPoint.X + newX < 0)
                newX++;
            while (startPoint.Y + newY < 0)
                newY++;
            while (newX < 3 && newX + startPoint.X < Width)
            {
                while (newY < 3 && newY + startPoint.Y < Height)
                {
                    SetCellIndex(startPoint.X + newX, startPoint.Y + newY, index);
                    newY++;
                }
                newY = -3;
                while (startPoint.Y + newY < 0)
                    newY++;
                newX++;
            }
        }
        public void FillInPaths(int index, Vector2 startingPosition, Vector2 endingPosition, int numberOfHalls)
        {
            Point start = new Point(((int)startingPosition.X / 64), ((int)startingPosition.Y / 64));
            Point end = new Point(((int)endingPosition.X / 64), ((int)endingPosition.Y / 64));
            // Every hall and the start join at the map center, and the center joins the end.
            Point midPoint = new Point(Width / 2, Height / 2);
            int number = numberOfHalls;
            List<Point> branchingPoints = new List<Point>();
            while (number > 0)
            {
                branchingPoints.Add(FindRandomPointAlongEdge(start));
                number--;
            }
            foreach (Point p in branchingPoints)
                MakePathToSpot(index, p, midPoint);
            MakePathToSpot(index, start, midPoint);
            MakePathToSpot(index, midPoint, end);
        }
        private Point FindRandomPointAlongEdge(Point startingPoint)
        {
            // Picks one of eight spots a few tiles inside the right, bottom, left or top edge.
            // Each range spans about half of that edge.
            Point point = new Point(0, 0);
            int rand = RandomFunctions.RandomInt(0, 8);
            int xAlongEdge = -1;
            if (rand == 0)
            {
                xAlongEdge = RandomFunctions.RandomInt(Height / 2, Height - 5);
                point = new Point(Width - 3, xAlongEdge);
            }
            else if (rand == 1)
            {
                xAlongEdge = RandomFunctions.RandomInt(Width / 2, Width - 5);
                point = new Point(xAlongEdge, Height - 5);
            }
            else if (rand == 2)
            {
                xAlongEdge = RandomFunctions.RandomInt(5, Height / 2);
                point = new Point(Width - 3, xAlongEdge);
            }
            else if (rand == 3)
            {
                xAlongEdge = RandomFunctions.RandomInt(Width / 2, Width - 5);
                point = new Point(xAlongEdge, Height - 5);
            }
            else if (rand == 4)
            {
                xAlongEdge = RandomFunctions.RandomInt(Height / 2, Height - 5);
                point = new Point(5, xAlongEdge);
            }
            else if (rand == 5)
            {
                xAlongEdge = RandomFunctions.RandomInt(5, Width / 2);
                point = new Point(xAlongEdge, Height - 5);
            }
            else if (rand == 6)
            {
                xAlongEdge = RandomFunctions.RandomInt(3, Height / 2);
                point = new Point(5, xAlongEdge);
            }
            else
            {
                xAlongEdge = RandomFunctions.RandomInt(5, Width / 2);
                point = new Point(xAlongEdge, 3);
            }
            return point;
        }
        private void MakePathToSpot(int index, Point startPoint, Point endPoint)
        {
            Point nextPoint = startPoint;
            // Manhattan distance in tiles.
            float distanceLeft = Math.Abs(endPoint.X - nextPoint.X) + Math.Abs(endPoint.Y - nextPoint.Y);
            // The loop stops within 8 tiles, so the last stamp falls short of endPoint. From (0,
            // 0) to (20, 0) it stamps at x 0, 3, 6 and 9, covering up to x 11.
            while (distanceLeft > 8)
            {
                FillInThree(nextPoint, index);
                Vector2 slopeVector = new Vector2(endPoint.X - nextPoint.X, endPoint.Y - nextPoint.Y);
                slopeVector.Normalize();
                // The larger normalized component times 3 is at least 2.1, so each step moves 2 or
                // 3 tiles on the main axis and never overshoots. distanceLeft always shrinks, so
                // the loop ends.
                nextPoint = new Point(nextPoint.X + (int)(slopeVector.X * 3), nextPoint.Y + (int)(slopeVector.Y * 3));
                distanceLeft = Math.Abs(endPoint.X - nextPoint.X) + Math.Abs(endPoint.Y - nextPoint.Y);
            }
        }
        public void FillInMiddle(int index)
        {
            // A 22 x 12 block, offsets -11 to 10 and -6 to 5, around the map center.
            Point startPoint = new Point(Width / 2, Height / 2);
            int newX = 0;
            int newY = 0;
            newX = -11;
            newY = -6;
            // move down newX and newY until they are >= 0
            // we don't want to draw stuff at 0, 0
            while (startPoint.X + newX < 0)
                newX++;
            while (startPoint.Y + newY < 0)
                newY++;
            while (newX < 11 && newX + startPoint.X < Width)
            {
                while (newY < 6 && newY + startPoint.Y < Height)
                {
                    SetCellIndex(startPoint.X + newX, startPoint.Y + newY, index);
                    newY++;
                }
                newY = -6;
                while (startPoint.Y + newY < 0)
                    newY++;
                newX++;
            }
        }
        public void FillInEndArea(int index, Vector2 endingPosition)
        {
            Point midPoint, startingPoint = new Point((int)endingPosition.X / 64, (int)endingPosition.Y / 64);
            // Quadrants are tested in order, so a point on a center line takes the first match.
            // The block center moves inward so the 22 x 12 area lies inside the map: end tile (2,
            // 2) gives center (16, 8), filling x 5-26 and y 2-13.
            if (startingPoint.X <= Width / 2 && startingPoint.Y <= Height / 2)
            {
                if (startingPoint.X < 6)
                {
                    midPoint = startingPoint;
                    midPoint.X = midPoint.X + 3;
                    midPoint.X = midPoint.X + 11;
                    midPoint.Y = midPoint.Y + 6;
                }
                else
                {
                    midPoint = startingPoint;
                    midPoint.Y = midPoint.Y + 3;
                    midPoint.X = midPoint.X + 11;
                    midPoint.Y = midPoint.Y + 6;
                }
            }
            else if (startingPoint.X <= Width / 2 && startingPoint.Y >= Height / 2)
            {
                if (startingPoint.X < 6)
                {
                    midPoint = startingPoint;
                    midPoint.X = midPoint.X + 3;
                    midPoint.X = midPoint.X + 11;
                    midPoint.Y = midPoint.Y - 6;
                }
                else
                {
                    midPoint = startingPoint;
                    midPoint.Y = midPoint.Y - 3;
                    midPoint.X = midPoint.X + 11;
                    midPoint.Y = midPoint.Y - 6;
                }
            }
            else if (startingPoint.X >= Width / 2 && startingPoint.Y <= Height / 2)
            {
                if (startingPoint.X > Width - 7)
                {
                    midPoint = startingPoint;
                    midPoint.X = midPoint.X - 3;
                    midPoint.X = midPoint.X - 11;
                    midPoint.Y = midPoint.Y + 6;
                }
                else
                {
                    midPoint = startingPoint;
                    midPoint.Y = midPoint.Y + 3;
                    midPoint.X = midPoint.X - 11;
                    midPoint.Y = midPoint.Y + 6;
                }
            }
            else
            {
                if (startingPoint.X > Width - 7)
                {
                    midPoint = startingPoint;
                    midPoint.X = midPoint.X - 3;
                    midPoint.X = midPoint.X - 11;
                    midPoint.Y = midPoint.Y - 6;
                }
                else
                {
                    midPoint = startingPoint;
                    midPoint.Y = midPoint.Y - 3;
                    midPoint.X = midPoint.X - 11;
                    midPoint.Y = midPoint.Y - 6;
                }
            }
            int newX = 0;
            int newY = 0;
            newX = -11;
            newY = -6;
            // move down newX and newY until they are >= 0
            // we don't want to draw stuff at 0, 0
            while (midPoint.X + newX < 0)
                newX++;
            while (midPoint.Y + newY < 0)
                newY++;
            while (newX < 11 && newX + midPoint.X < Width)
            {
                while (newY < 6 && newY + midPoint.Y < Height)
                {
                    SetCellIndex(midPoint.X + newX, midPoint.Y + newY, index);
                    newY++;
                }
                newY = -6;
                while (midPoint.Y + newY < 0)
                    newY++;
                newX++;
            }
        }
        public void PopulateWithLongLevel(int index)
        {
            // Columns start 10 tiles in, one every 5 tiles, stopping 10 before the right edge.
            int currentWidth = 10;
            // last is 1 while building from the top, 0 from the bottom and -1 during a gap.
            // lastSide keeps the side used before the gap.
            int last = -1;
            bool afterLastExtended = false;
            int lastSide = 0;
            while (currentWidth < Width - 10)
            {
                if (last == -1)
                {
                    if (afterLastExtended)
                    {
                        // While afterLastExtended holds, the gap lasts another 5-tile step; rand 0
                        // ends it.
                        int rand = RandomFunctions.RandomInt(0, 4);
                        if (rand == 0)
                            afterLastExtended = false;
                    }
                    // After a gap the side flips: bottom columns follow top ones and vice versa.
                    // The first run is from the top.
                    if (lastSide == 0 && !afterLastExtended)
                    {
                        MakeAColumnFromTheTop(currentWidth, index);
                        last = 1;
                    }
                    else if ((lastSide == 1 && !afterLastExtended))
                    {
                        MakeAColumnFromTheBottom(currentWidth, index);
                        last = 0;
                    }
                }
                else if (last == 0)
                {
                    // rand 0 ends the run, and this step is left as a gap.
                    int rand = RandomFunctions.RandomInt(0, 5);
                    if (rand == 0)
                    {
                        lastSide = last;
                        last = -1;
                        afterLastExtended = true;
                    }
                    else
                    {
                        MakeAColumnFromTheBottom(currentWidth, index);
                    }
                }
                else if (last == 1)
                {
                    int rand = RandomFunctions.RandomInt(0, 5);
                    if (rand == 0)
                    {
                        lastSide = last;
                        last = -1;
                        afterLastExtended = true;
                    }
                    else
                    {
                        MakeAColumnFromTheTop(currentWidth, index);
                    }
                }
                currentWidth += 5;
            }
        }
        private void MakeAColumnFromTheTop(int currentWidth, int index)
        {
            int newX = 0;
            int newY = 0;
            // Fixed rows, not scaled with Height: 5 columns wide, rows 3 to 16.
            Point startPoint = new Point(currentWidth, 3);
            newX = 0;
            newY = 0;
            // move down newX and newY until they are >= 0
            // we don't want to draw stuff at 0, 0
            while (startPoint.X + newX < 0)
                newX++;
            while (startPoint.Y + newY < 0)
                newY++;
            while (newX < 5 && newX + startPoint.X < Width)
            {
                while (newY < 14 && newY + startPoint.Y < Height)
                {
                    SetCellIndex(startPoint.X + newX, startPoint.Y + newY, index);
                    newY++;
                }
                newY = 0;
                while (startPoint.Y + newY < 0)
                    newY++;
                newX++;
            }
        }
        private void MakeAColumnFromTheBottom(int currentWidth, int index)
        {
            int newX = 0;
            int newY = 0;
            // Grows upward from row 19 to row 6. On a map 19 rows tall or less the first row
            // tested is already out of range, so nothing is drawn.
            Point startPoint = new Point(currentWidth, 19);
            newX = 0;
            newY = 0;
            // move down newX and newY until they are >= 0
            // we don't want to draw stuff at 0, 0
            while (startPoint.X + newX < 0)
                newX++;
            while (startPoint.Y + newY < 0)
                newY++;
            while (newX < 5 && newX + startPoint.X < Width)
            {
                while (newY < 14 && startPoint.Y - newY < Height)
                {
                    SetCellIndex(startPoint.X + newX, startPoint.Y - newY, index);
                    newY++;
                }
                newY = 0;
                while (startPoint.Y + newY < 0)
                    newY++;
                newX++;
            }
        }
        internal void FillInGaps(int background, int random, int border)
        {
            // Interior only, so neighbour reads stay on the map. Because cells are changed in
            // place, a cell filled here counts as a neighbour for later cells.
            for (int i = 1; i < Width - 1; i++)
            {
                for (int j = 1; j < Height - 1; j++)
                {
                    if (GetCellIndex(i, j) == background)
                    {
                        // A background cell flanked on both sides by random or border, left-right
                        // or up-down, is a one-tile gap and becomes random.
                        if ((GetCellIndex(i - 1, j) == random || GetCellIndex(i - 1, j) == border) && (GetCellIndex(i + 1, j) == random || GetCellIndex(i + 1, j) == border))
                            SetCellIndex(i, j, random);
                        else if ((GetCellIndex(i, j - 1) == random || GetCellIndex(i, j - 1) == border) && (GetCellIndex(i, j + 1) == random || GetCellIndex(i, j + 1) == border))
                            SetCellIndex(i, j, random);
                    }
                }
            }
        }
        internal void EliminateCornerProblem(int background, int random)
        {
            for (int i = 1; i < Width - 1; i++)
            {
                for (int j = 1; j < Height - 1; j++)
                {
                    if (GetCellIndex(i, j) == background)
                    {
                        // A background cell with random on both ends of a diagonal becomes random,
                        // so random tiles never meet only at a corner.
                        if (GetCellIndex(i - 1, j - 1) == random && GetCellIndex(i + 1, j + 1) == random)
                            SetCellIndex(i, j, random);
                        else if (GetCellIndex(i - 1, j + 1) == random && GetCellIndex(i + 1, j - 1) == random)
                            SetCellIndex(i, j, random);
                    }
                }
            }
        }
        internal void EliminateSinglePathProblem(int background, int random)
        {
            for (int i = 1; i < Width - 1; i++)
            {
                for (int j = 1; j < Height - 1; j++)
                {
                    if (GetCellIndex(i, j) == background)
                    {
                        // This is narrower than EliminateCornerProblem. It fills only when the
                        // other diagonal is background and at least two of the four edge
                        // neighbours are background.
                        if (GetCellIndex(i - 1, j - 1) == random && GetCellIndex(i + 1, j + 1) == random)
                        {
                            int numberToSetRandom = 0;
                            if (GetCellIndex(i - 1, j + 1) == background && GetCellIndex(i + 1, j - 1) == background)
                            {
                                if (GetCellIndex(i - 1, j) == background)
                                    numberToSetRandom++;
                                if (GetCellIndex(i, j + 1) == background)
                                    numberToSetRandom++;
                                if (GetCellIndex(i, j - 1) == background)
                                    numberToSetRandom++;
                                if (GetCellIndex(i + 1, j) == background)
                                    numberToSetRandom++;
                                if (numberToSetRandom > 1)
                                    SetCellIndex(i, j, random);
                            }
                        }
                        else if (GetCellIndex(i - 1, j + 1) == random && GetCellIndex(i + 1, j - 1) == random)
                        {
                            int numberToSetRandom = 0;
                            if (GetCellIndex(i - 1, j - 1) == background && GetCellIndex(i + 1, j + 1) == background)
                            {
                                if (GetCellIndex(i - 1, j) == background)
                                    numberToSetRandom++;
                                if (GetCellIndex(i, j + 1) == background)
                                    numberToSetRandom++;
                                if (GetCellIndex(i, j - 1) == background)
                                    numberToSetRandom++;
                                if (GetCellIndex(i + 1, j) == background)
                                    numberToSetRandom++;
                                if (numberToSetRandom > 1)
                                    SetCellIndex(i, j, random);
                            }
                        }
                    }
                }
            }
        }
        public void FillInCastleWalls(int wall, int numberLanes, int backGround)
        {
            int castleCenter = 0;
            // The wall runs along row Height / 3 from column 1 to Width - 2.
            int row = Height / 3;
            int lane = 1;
            for (int i = 1; i < Width - 1; i++)
            {
                SetCellIndex(i, row, wall);
            }
            while (lane <= numberLanes)
            {
                // The product is taken before dividing. Width 40 with 3 lanes gives gate centers
                // 10, 20 and 30, each opened 3 tiles wide. A numberLanes of 0 leaves the wall
                // unbroken.
                castleCenter = lane * Width / (numberLanes + 1);
                SetCellIndex(castleCenter - 1, row, backGround);
                SetCellIndex(castleCenter, row, backGround);
                SetCellIndex(castleCenter + 1, row, backGround);
                lane++;
            }
            // Everything between row 1 and the wall, columns 1 to Width - 2, becomes background.
            for (int i = 1; i < Width - 1; i++)
            {
                for (int j = 1; j < Height / 3; j++)
                {
                    SetCellIndex(i, j, backGround);
                }
            }
        }
    }
}
