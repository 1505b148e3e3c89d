/*
 * Computes red, green and blue light levels for a rectangle of the world and hands them out as
 * draw tints. calculateLights stores the rectangle's top-left in startTile, reallocates the three
 * grids, then seeds light from torches and from cells with no wall or liquid. spreadColor floods
 * each seed outward, dimming it at every cell it enters. getColor reads the grids with a margin
 * offset, so it needs calculateLights to have run first.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using TileEngine.tiles;
using TileEngine.tiles.placable;

namespace TileEngine
{
    class LightEngine
    {
        /// <summary>
        /// The grids are 2 * margin + 1 cells larger than the screen on each axis, and getColor
        /// shifts screen coordinates by margin into them.
        /// </summary>
        public static int margin = 10;

        /// <summary>
        /// Indexed [x, y] relative to startTile; startLighting replaces all three grids, so every
        /// channel starts at zero.
        /// </summary>
        public static byte[,] lightr;
        public static byte[,] lightg;
        public static byte[,] lightb;

        /// <summary>
        /// A channel value below this is not stored or spread further.
        /// </summary>
        public static int threshouldValue = 7;
        /// <summary>
        /// The world tile that grid index [0, 0] stands for; spreadColor adds it to reach the world
        /// map.
        /// </summary>
        static Point startTile;

        public static void startLighting()
        {
            lightr = new byte[(int)Camera.tilesOnScreen.X + 2 * margin + 1, (int)Camera.tilesOnScreen.Y + 2 * margin + 1];
            lightg = new byte[(int)Camera.tilesOnScreen.X + 2 * margin + 1, (int)Camera.tilesOnScreen.Y + 2 * margin + 1];
            lightb = new byte[(int)Camera.tilesOnScreen.X + 2 * margin + 1, (int)Camera.tilesOnScreen.Y + 2 * margin + 1];
        }


        /// <summary>
        /// Screen tile (0, 0) reads grid cell [margin, margin], which is world tile startTile +
        /// (10, 10) with the default margin; alpha is always 255.
        /// </summary>
        public static Color getColor(int i, int j)
        {
            return new Color(lightr[i + margin, j + margin], lightg[i + margin, j + margin], lightb[i + margin, j + margin], (byte)255);
        }

        /// <summary>
        /// Recursive flood fill: a cell takes value only if it is brighter than what the cell
        /// holds, then passes value times the cell's absorption to its four neighbours. The strict
        /// brightness test and the threshold together end the recursion.
        /// </summary>
        private static void spreadColor(byte[,] light, int i, int j, byte value)
        {
            if (i < 0 || j < 0 || i > Camera.tilesOnScreen.X + margin || j > Camera.tilesOnScreen.Y + margin)
                return;

            if (value < threshouldValue)
                return;

            if (light[i, j] >= value)
                return;

            light[i, j] = value;

            // Absorptions multiply: a cell holding water (0.9) and a Gold tile (0.7) turns 200
            // into 200 * 0.63 = 126. An Empty tile adds no factor.
            double multiple = 1;

            if (Global.currentWorld.tiles[i + startTile.X, j + startTile.Y].wall != null)
                multiple *= Global.currentWorld.tiles[i + startTile.X, j + startTile.Y].wall.getLightAbsorption();   // Wall

            if (Global.currentWorld.tiles[i + startTile.X, j + startTile.Y].liquid != null)
                multiple *= Global.currentWorld.tiles[i + startTile.X, j + startTile.Y].liquid.getLightAbsorption();  // Liquid

            if (Global.currentWorld.tiles[i + startTile.X, j + startTile.Y].tile.GetType() != typeof(Empty))
                multiple *= Global.currentWorld.tiles[i + startTile.X, j + startTile.Y].tile.getLightAbsorption();  // Tile

            // Convert.ToByte rounds to the nearest integer and throws OverflowException above 255.
            byte newValue = Convert.ToByte(value * multiple);

            spreadColor(light, i + 1, j, newValue);
            spreadColor(light, i - 1, j, newValue);
            spreadColor(light, i, j + 1, newValue);
            spreadColor(light, i, j - 1, newValue);

        }


        /// <summary>
        /// Grid writes use i - startTile.X and j - startTile.Y, so endTile may lie at most
        /// tilesOnScreen + 2 * margin past startTile on each axis.
        /// </summary>
        public static void calculateLights(Point startTile, Point endTile)
        {
            LightEngine.startTile = startTile;

            startLighting();

            for (int i = startTile.X; i <= endTile.X; i++)
            {
                for (int j = startTile.Y; j <= endTile.Y; j++)
                {
                    if (Global.currentWorld.tiles[i, j].tile.GetType() == typeof(Torch))
                    {
                        spreadColor(lightr, i - startTile.X, j - startTile.Y, Global.currentWorld.tiles[i, j].tile.getLight().R);
                        spreadColor(lightg, i - startTile.X, j - startTile.Y, Global.currentWorld.tiles[i, j].tile.getLight().G);
                        spreadColor(lightb, i - startTile.X, j - startTile.Y, Global.currentWorld.tiles[i, j].tile.getLight().B);
                    }

                    // A cell with no wall and no liquid is open to the sky and gets a flat 200,
                    // written directly rather than spread.
                    if (Global.currentWorld.tiles[i, j].liquid == null && Global.currentWorld.tiles[i, j].wall == null)
                    {
                        lightr[i - startTile.X, j - startTile.Y] = 200;
                        lightg[i - startTile.X, j - startTile.Y] = 200;
                        lightb[i - startTile.X, j - startTile.Y] = 200;
                        // Only sky cells that touch something (a wall above or below, or a
                        // non-Empty tile on any side) spread further, using the tile's getLight.
                        // An Empty tile gives White, so 255 replaces the 200 and floods outward.
                        // These neighbour lookups go through Map's wrapping indexer.
                        if (!(
                            Global.currentWorld.tiles[i, j + 1].wall == null
                            && Global.currentWorld.tiles[i, j - 1].wall == null
                            && Global.currentWorld.tiles[i, j - 1].tile.GetType() == typeof(Empty)
                            && Global.currentWorld.tiles[i - 1, j].tile.GetType() == typeof(Empty)
                            && Global.currentWorld.tiles[i + 1, j].tile.GetType() == typeof(Empty)
                            && Global.currentWorld.tiles[i, j + 1].tile.GetType() == typeof(Empty)
                            ))
                        {
                            spreadColor(lightr, i - startTile.X, j - startTile.Y, Global.currentWorld.tiles[i, j].tile.getLight().R);
                            spreadColor(lightg, i - startTile.X, j - startTile.Y, Global.currentWorld.tiles[i, j].tile.getLight().G);
                            spreadColor(lightb, i - startTile.X, j - startTile.Y, Global.currentWorld.tiles[i, j].tile.getLight().B);
                        }
                    }
                }
            }
        }
    }
}
