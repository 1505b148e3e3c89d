using System;
using Microsoft.Xna.Framework;

namespace TileEngine
{
    /// <summary>
    /// The size of the world's tiles and the conversion from world positions to tile cells.
    /// </summary>
    public static class Engine
    {
        public const int TileWidth = 64;
        public const int TileHeight = 64;

        public static Point ConvertPositionToCell(Vector2 position)
        {
            return new Point((int)Math.Floor(position.X / TileWidth), (int)Math.Floor(position.Y / TileHeight));
        }

        public static int RandomNumber(int min, int max)
        {
            return RandomFunctions.RandomInt(min, max);
        }
    }
}
