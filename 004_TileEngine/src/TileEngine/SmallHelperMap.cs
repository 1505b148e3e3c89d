/*
 * Keeps a minimap grid in which each cell is -1 until seen, then 0 for open or 1 for a cell that
 * has a collision tile. Update fills in the cells under the camera from the tile map's collision
 * layer. Draw scales the grid to fit a safe area, centres it and paints each cell by its value,
 * marking the player's cell. The parameterless constructor leaves the grid null.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TileEngine
{
    public class SmallHelperMap
    {
        /// <summary>
        /// Stored as [row, column], that is [y, x], so Width is dimension 1 and Height is dimension
        /// 0.
        /// </summary>
        private int[,] map;
        public int Width
        {
            get { return this.map.GetLength(1); }
        }
        public int Height
        {
            get { return this.map.GetLength(0); }
        }
        public SmallHelperMap()
        {
        }
        public SmallHelperMap(int width, int height)
        {
            this.map = new int[height, width];
            for (int i = 0; i < width; i++)
            {
                for (int q = 0; q < height; q++)
                    this.map[q, i] = -1;
            }
        }
        public int GetCellIndex(int x, int y)
        {
            // Out-of-range coordinates return -1, the same value as an unseen cell. The setters
            // have no such check and throw IndexOutOfRangeException instead.
            if (x > this.Width - 1 || x < 0 || y > this.Height - 1 || y < 0) return -1;
            return this.map[y, x];
        }
        public int GetCellIndex(Point point)
        {
            if (point.X > Width - 1 || point.X < 0 || point.Y > Height - 1 || point.Y < 0) return -1;
            return this.map[point.Y, point.X];
        }
        public void SetCellIndex(int x, int y, int cellIndex)
        {
            this.map[y, x] = cellIndex;
        }
        public void SetCellIndex(Point point, int cellIndex)
        {
            this.map[point.Y, point.X] = cellIndex;
        }
        public void Update(TileMap tileMap, Viewport viewPort, Camera camera)
        {
            // Covers the camera's area extended 64 pixels past the right and bottom edges, clamped
            // to the grid. The upper bounds are exclusive, matching the loops below.
            Point topLeft = Engine.ConvertPositionToCell(camera.Position);
            Point botRight = Engine.ConvertPositionToCell(camera.Position + new Vector2((float)viewPort.Width + 64, (float)viewPort.Height + 64));
            topLeft.X = (int)System.Math.Max(topLeft.X, 0);
            topLeft.Y = (int)System.Math.Max(topLeft.Y, 0);
            botRight.X = (int)System.Math.Min(botRight.X, this.Width);
            botRight.Y = (int)System.Math.Min(botRight.Y, this.Height);
            for (int i = topLeft.X; i < botRight.X; i++)
            {
                for (int q = topLeft.Y; q < botRight.Y; q++)
                {
                    int tempIndex = this.map[q, i];
                    // Only unseen cells are written, so a cell keeps its first value. A collision
                    // index of -1 becomes 0; anything else becomes 1.
                    if (tempIndex == -1)
                    {
                        int collisionIndex = tileMap.CollisionLayer.GetCellIndex(i, q);
                        if (collisionIndex == -1)
                        {
                            this.SetCellIndex(i, q, 0);
                        }
                        else
                        {
                            this.SetCellIndex(i, q, 1);
                        }
                    }
                }
            }
        }
        public void Draw(SpriteBatch batch, Texture2D texture, Rectangle safeArea,int mapWidth,int mapHeight, Texture2D xmark,Point playerPos)
        {
            // Begins and ends its own batch, so it must not be called while the same SpriteBatch
            // is already between Begin and End.
            batch.Begin();
            int squareWidth = 0;
            // The square side is the smaller of the two integer fits. Example: an 800x600 area and
            // a 40x20 map give 20 and 30, so squares are 20 pixels, with 0 horizontal and 100
            // vertical offset after halving the spare space.
            int bestWidth = safeArea.Width / mapWidth;
            int bestHeight = safeArea.Height / mapHeight;
            if (bestWidth < bestHeight)
                squareWidth = bestWidth;
            else
                squareWidth = bestHeight;
            int centerWidthOffset = 0;
            int centerHeightOffset = 0;
            centerWidthOffset = safeArea.Width - (mapWidth * squareWidth);
            centerHeightOffset = safeArea.Height - (mapHeight * squareWidth);
            centerWidthOffset /=2;
            centerHeightOffset /= 2;

            for (int i = 0; i < Width; i++)
            {
                for (int q = 0; q < Height; q++)
                {

                    if (playerPos == new Point(i, q))
                    {
                        batch.Draw(xmark, new Rectangle(centerWidthOffset + i * squareWidth, centerHeightOffset + q * squareWidth, squareWidth, squareWidth), Color.Red);
                    }
                    else
                    {
                        int tempIndex = map[q, i];
                        if (tempIndex == -1)
                        {
                            batch.Draw(texture, new Rectangle(centerWidthOffset + (i * squareWidth), centerHeightOffset + q * squareWidth, squareWidth, squareWidth), new Color(Color.DimGray.R / 255f, Color.DimGray.G / 255f, Color.DimGray.B / 255f, 0.5f));
                        }
                        else if (tempIndex == 0)
                        {
                            // Black's components are all zero, so passing them unscaled gives the
                            // same colour as the divided-by-255 form used on the other lines.
                            batch.Draw(texture, new Rectangle(centerWidthOffset + (i * squareWidth), centerHeightOffset + q * squareWidth, squareWidth, squareWidth), new Color(Color.Black.R, Color.Black.G, (float)Color.Black.B, 0.9f));
                        }
                        else
                        {
                            batch.Draw(texture, new Rectangle(centerWidthOffset + (i * squareWidth), centerHeightOffset + q * squareWidth, squareWidth, squareWidth), new Color(Color.Green.R / 255f, Color.Green.G / 255f, Color.Green.B / 255f, 0.9f));
                        }
                    }
                }
            }
            batch.End();
        }
    }
}
