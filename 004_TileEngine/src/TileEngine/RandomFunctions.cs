/*
 * Random helpers over one static System.Random shared by all callers. RandomBetween returns a
 * float in [min, max), and RandomInt an int in [min, max) through Next(max - min).
 */
using System;

namespace TileEngine
{
    public class RandomFunctions
    {
        public static Random Random
        {
            get { return RandomFunctions.random; }
        }

        private static Random random = new Random();

        public static float RandomBetween(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        /// <summary>
        /// Equal bounds return min, because Next(0) returns 0. A max below min makes Next throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static int RandomInt(int min, int max)
        {
            return min + (random.Next(max - min));
        }
    }
}
