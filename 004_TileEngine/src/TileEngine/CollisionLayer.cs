/*
 * Holds a grid of integer collision values stored as map[row, column], so Width is the column
 * count and Height the row count. A layer is either built empty from a size or read from a text
 * file whose rows of space-separated numbers sit between Layout tags.
 * SetNonBackgroundCellsToBlocked rebuilds every cell from a tile layer as 0 (open) or -1
 * (blocked). SetBeginAndEndToNonBlocked then reopens squares around two pixel positions, so it
 * must run after the blocking pass or it would be overwritten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using System.IO;
namespace TileEngine
{
    public class CollisionLayer
    {
        #region Field
        /// <summary>
        /// Indexed [y, x]. It stays null after the parameterless constructor, so Width, Height and
        /// every accessor need one of the other constructors or FromFile to run first.
        /// </summary>
        private int[,] map;
        #endregion

        #region Properties
        public int Width { get { return map.GetLength(1); } }
        public int Height { get { return map.GetLength(0); } }
        #endregion

        #region Constructors
        public CollisionLayer()
        {
            
        }

        public CollisionLayer(int width, int height)
        {
            map = new int[height, width];

            for (int i = 0; i < width; i++)
                for (int j = 0; j < height; j++)
                    map[j, i] = 0;
        }
        #endregion

        #region Methods
        public static CollisionLayer FromFile(string filename)
        {
            CollisionLayer collisionLayer;
            List<List<int>> indexList = new List<List<int>>();
            bool layoutSection;
            using (StreamReader sr = new StreamReader(filename))
            {
                layoutSection = false;
                while (!sr.EndOfStream)
                {
                    string rowString = sr.ReadLine().Trim();
                    if (string.IsNullOrEmpty(rowString))
                    {
                        continue; // Back to top of while loop
                    }
                    else if (rowString.Contains("<Layout"))
                    {
                        layoutSection = true; // Back to top of while loop
                    }
                    else if (rowString.Contains("</Layout>"))
                    {
                        layoutSection = false; // Back to top of while loop
                    }
                    else if (layoutSection)
                    {
                        // Still here? Then parse the data
                        List<int> row = new List<int>();
                        // Splitting on single spaces leaves empty strings wherever numbers are
                        // separated by several spaces; these are dropped, so "0  -1 0" gives three
                        // cells. A non-numeric token makes int.Parse throw.
                        string[] cellOfRow = rowString.Split(' ');
                        foreach (string cell in cellOfRow)
                        {
                            if (!string.IsNullOrEmpty(cell))
                                row.Add(int.Parse(cell));
                        }
                        indexList.Add(row);
                    }
                }
            }
            // Width comes from the first layout row. The file therefore needs at least one row,
            // and every row needs at least as many numbers as the first; extra numbers on later
            // rows are ignored.
            int width = indexList[0].Count;
            int height = indexList.Count;
            collisionLayer = new CollisionLayer(width, height);

            for (int j = 0; j < height; j++)
                for (int i = 0; i < width; i++)
                    collisionLayer.SetCellIndex(i, j, indexList[j][i]);
            return collisionLayer;
        }

        public int GetCellIndex(int x, int y)
        {
            // Out-of-range coordinates return -1 instead of throwing, which is the same value
            // SetNonBackgroundCellsToBlocked uses, so the area beyond the map reads as blocked.
            if (x > Width - 1 || x < 0)
                return -1;
            if (y > Height - 1 || y < 0)
                return -1;
            
                return map[y, x];
        }

        public int GetCellIndex(Point point)
        {
            if (point.X > Width - 1 || point.X < 0)
                return -1;
            if (point.Y > Height - 1 || point.Y < 0)
                return -1;

            return map[point.Y, point.X];
        }

        public void SetCellIndex(int x, int y, int cellIndex)
        {

            map[y, x] = cellIndex;
        }

        public void SetCellIndex(Point point, int cellIndex)
        { 
            map[point.Y, point.X] = cellIndex;
        }

        public void AdjustSize(int newWidth, int newHeight)
        { 
            // Cells present in both sizes keep their value, new cells start open at 0, and cells
            // beyond a smaller size are dropped. Width and Height still report the old size until
            // map is replaced below. Growing 2x2 to 3x2 keeps the four old cells and adds a column
            // of zeros.
            int[,] newMap = new int[newHeight, newWidth];

            for (int j = 0; j < newMap.GetLength(0); j++)
            { 
                for (int i = 0; i < newMap.GetLength(1); i++)
                {
                    if (i < Width && j < Height)
                        newMap[j, i] = map[j, i];
                    else
                        newMap[j, i] = 0;
                }
            }
            map = newMap;
        }

        /// <summary>
        /// Overwrites every cell: where the tile layer holds indexToNotSet at the same x, y the
        /// cell becomes 0, and any other tile makes it -1. With indexToNotSet 5, tiles 5, 5, 7 give
        /// 0, 0, -1.
        /// </summary>
        public void SetNonBackgroundCellsToBlocked(TileLayer currentLayer, int indexToNotSet)
        {
            for (int i = 0; i < Width; i++)
            {
                for (int j = 0; j < Height; j++)
                {
                    int index = currentLayer.GetCellIndex(i, j);

                    if (index != indexToNotSet)
                    {
                        SetCellIndex(i, j, -1);
                    }
                    else
                        SetCellIndex(i, j, 0);
                }
            }
        }
        /// <summary>
        /// The same pass with two open tile indices; a cell is blocked only when its tile matches
        /// neither.
        /// </summary>
        public void SetNonBackgroundCellsToBlocked(TileLayer currentLayer, int indexToNotSet1, int indexToNotSet2)
        {
            for (int i = 0; i < Width; i++)
            {
                for (int j = 0; j < Height; j++)
                {
                    int index = currentLayer.GetCellIndex(i, j);

                    if (index != indexToNotSet1 && index != indexToNotSet2)
                    {
                        SetCellIndex(i, j, -1);
                    }
                    else
                        SetCellIndex(i, j, 0);
                }
            }
        }

        /// <summary>
        /// Pixel positions become cells by integer division by 64, so (200, 130) is cell (3, 2).
        /// </summary>
        public void SetBeginAndEndToNonBlocked(Vector2 startPosition, Vector2 endPosition)
        {
            // Get cell points of start and end
            Point start = new Point((int)startPosition.X / 64, (int)startPosition.Y / 64);
            Point end = new Point((int)endPosition.X / 64, (int)endPosition.Y / 64);

            // Clear the area around both points
            FillInThree(start, 0);
            FillInThree(end, 0);
        }

        private void FillInFive(Point startPoint, int index)
        {
            int x = 0;
            int y = 0;

            x = -5;
            y = -5;

            while (startPoint.X + x < 0) x++;
            while (startPoint.Y + y < 0) y++;

            while (x < 5 && x + startPoint.X < Width)
            {
                while (y < 5 && y + startPoint.Y < Height)
                {
                    SetCellIndex(startPoint.X + x, startPoint.Y + y, index);
                    y++;
                }
                y = -5;
                while (startPoint.Y + y < 0) y++;
                x++;
            }
        }
        /// <summary>
        /// Sets the cells from offset -3 to +2 on each axis, a 6x6 block that is not centred on the
        /// point, clipped to the grid. For (1, 0) the starting offsets are raised to -1 and 0, so
        /// columns 0 to 3 and rows 0 to 2 are set.
        /// </summary>
        private void FillInThree(Point startPoint, int index)
        {
            int x = 0;
            int y = 0;

            x = -3;
            y = -3;

            while (startPoint.X + x < 0) x++;
            while (startPoint.Y + y < 0) y++;

            while (x < 3 && x + startPoint.X < Width)
            {
                while (y < 3 && y + startPoint.Y < Height)
                {
                    SetCellIndex(startPoint.X + x, startPoint.Y + y, index);
                    y++;
                }
                y = -3;
                while (startPoint.Y + y < 0) y++;
                x++;
            }
        }
        #endregion

   }
}
