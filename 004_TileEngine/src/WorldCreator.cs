/*
 * Generates terrain on a dirt-filled Map in a fixed order of passes that all draw from
 * Global.myRandom. The passes build a random-walk surface with sky above it, then small and large
 * cave fills, then ore veins, then trees. Every pass after the surface uses createRandomShaped, a
 * recursive fill whose reach shrinks randomly at each step. The ores are placed after the caves,
 * so veins only replace solid ground. The tree pass reads and writes Global.currentWorld.tiles,
 * not the Map argument.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine.tiles;
using TileEngine.tiles.material;
namespace TileEngine
{
    class WorldCreator
    {

        public static void Create(Map tiles)
        {
            // level is the surface row of the current column, and rows with smaller y become sky;
            // target is the height the right-hand columns drift toward.
            int level = 100;
            int target = 100;
            for (int x = 0; x < tiles.MapWidth; x++)
            {
                // Beyond MapWidth - 100 the step leans toward target. Math.Sign(...) * Next() % 2
                // is 0 or -1 when level exceeds target and 0 or 1 when it is below, then a -1 to 1
                // jitter is added. With level 103 and target 100 the step falls in -2 to 1.
                // Elsewhere the surface moves by -1, 0 or 1 per column.
                if (x > tiles.MapWidth - 100)
                    level += Math.Sign(target - level) * Global.myRandom.Next() % 2 + Global.myRandom.Next() % 3 - 1;
                else
                    level += Global.myRandom.Next() % 3 - 1;
                // Sky cells get an Empty tile and no wall, which calculateLights treats as open
                // air.
                for (int y = 0; y < level; y++)
                {
                    tiles[x, y].tile = new Empty(x, y);
                    tiles[x, y].wall = null;
                }
                // The surface cell; the dirt below it is left over from the Map constructor.
                tiles[x, level].tile = new Grass(x, level);

            }

            // The loop variable x is passed as the row argument, so each row gets MapWidth / 200
            // small fills (2 on a 400-wide map). Each fill has reach 2 to 22 and starts at a
            // random column.
            for (int x = 0; x < tiles.MapHeight; x++)
            {
                for (int y = 0; y < tiles.MapWidth / 200; y++)
                {
                    createRandomShaped<Empty>(tiles, (Global.myRandom.Next() % 21 + 2), x, Global.myRandom.Next() % tiles.MapWidth);
                }
            }

            //Cave Generate
            for (int f = 0; f < 50; f++)
            {
                // 50 larger caves with reach 1 to 150 at random positions.
                createRandomShaped<Empty>(tiles, Global.myRandom.Next() % 150 + 1, Global.myRandom.Next() % tiles.MapHeight, Global.myRandom.Next() % tiles.MapWidth);
            }


            //Copper Ore Generate 
            for (int f = 0; f < 1050; f++)
            {
                // Copper places 1050 veins and each later ore 1000, all with reach 1 to 15.
                // createRandomShaped never writes over Empty, so caves stay open. Where veins
                // meet, a later ore overwrites an earlier one, so the order of the passes sets
                // which ore wins.
                createRandomShaped<Copper>(tiles, Global.myRandom.Next() % 15 + 1, Global.myRandom.Next() % tiles.MapHeight, Global.myRandom.Next() % tiles.MapWidth);
            }

            //Iron Ore Generate
            for (int f = 0; f < 1000; f++)
            {
                createRandomShaped<Iron>(tiles, Global.myRandom.Next() % 15 + 1, Global.myRandom.Next() % tiles.MapHeight, Global.myRandom.Next() % tiles.MapWidth);
            }

            //Silver Ore Generate
            for (int f = 0; f < 1000; f++)
            {
                createRandomShaped<Silver>(tiles, Global.myRandom.Next() % 15 + 1, Global.myRandom.Next() % tiles.MapHeight, Global.myRandom.Next() % tiles.MapWidth);
            }

            //Gold Ore Generate
            for (int f = 0; f < 1000; f++)
            {
                createRandomShaped<Gold>(tiles, Global.myRandom.Next() % 15 + 1, Global.myRandom.Next() % tiles.MapHeight, Global.myRandom.Next() % tiles.MapWidth);
            }

            //Coal Ore Generate
            for (int f = 0; f < 1000; f++)
            {
                createRandomShaped<Coal>(tiles, Global.myRandom.Next() % 15 + 1, Global.myRandom.Next() % tiles.MapHeight, Global.myRandom.Next() % tiles.MapWidth);
            }

            //Phosphor Ore Generate
            for (int f = 0; f < 1000; f++)
            {
                createRandomShaped<Phosphor>(tiles, Global.myRandom.Next() % 15 + 1, Global.myRandom.Next() % tiles.MapHeight, Global.myRandom.Next() % tiles.MapWidth);
            }

            //Boron Ore Generate
            for (int f = 0; f < 1000; f++)
            {
                createRandomShaped<Boron>(tiles, Global.myRandom.Next() % 15 + 1, Global.myRandom.Next() % tiles.MapHeight, Global.myRandom.Next() % tiles.MapWidth);
            }

            //Crome Ore Generate
            for (int f = 0; f < 1000; f++)
            {
                createRandomShaped<Crome>(tiles, Global.myRandom.Next() % 15 + 1, Global.myRandom.Next() % tiles.MapHeight, Global.myRandom.Next() % tiles.MapWidth);
            }

            //Nikel Ore Generate
            for (int f = 0; f < 1000; f++)
            {
                createRandomShaped<Nikel>(tiles, Global.myRandom.Next() % 15 + 1, Global.myRandom.Next() % tiles.MapHeight, Global.myRandom.Next() % tiles.MapWidth);
            }

            //Cobalt Ore Generate
            for (int f = 0; f < 1000; f++)
            {
                createRandomShaped<Cobalt>(tiles, Global.myRandom.Next() % 15 + 1, Global.myRandom.Next() % tiles.MapHeight, Global.myRandom.Next() % tiles.MapWidth);
            }

            //Platinum Ore Generate
            for (int f = 0; f < 1000; f++)
            {
                createRandomShaped<Platinum>(tiles, Global.myRandom.Next() % 15 + 1, Global.myRandom.Next() % tiles.MapHeight, Global.myRandom.Next() % tiles.MapWidth);
            }

            //Titanium Ore Generate
            for (int f = 0; f < 1000; f++)
            {
                createRandomShaped<Titanium>(tiles, Global.myRandom.Next() % 15 + 1, Global.myRandom.Next() % tiles.MapHeight, Global.myRandom.Next() % tiles.MapWidth);
            }

            //Mithril Ore Genrate
            for (int f = 0; f < 1000; f++)
            {
                createRandomShaped<Mithril>(tiles, Global.myRandom.Next() % 15 + 1, Global.myRandom.Next() % tiles.MapHeight, Global.myRandom.Next() % tiles.MapWidth);
            }

            //Adamentine Ore Generate
            for (int f = 0; f < 1000; f++)
            {
                createRandomShaped<Adamentine>(tiles, Global.myRandom.Next() % 15 + 1, Global.myRandom.Next() % tiles.MapHeight, Global.myRandom.Next() % tiles.MapWidth);
            }



            //Tree generate
             for (int _x = 0; _x < Global.currentWorld.tiles.MapWidth;)
             {
                 // First non-Empty row from the top, measured after caves are carved.
                 int _y = getTopof(_x);
                 // A trunk of 5 to 24 Tree tiles stacked directly above that row.
                 for (int y = _y - 5 - Global.myRandom.Next() % 20; y < _y; y++)
                 {
                     Global.currentWorld.tiles[_x, y].tile = new TileEngine.tiles.material.Tree(_x, y);
                 }
                 // The next tree stands 5 to 24 columns further right.
                 _x += 5 + Global.myRandom.Next() % 20;
            }



        }

        /// <summary>
        /// Scans from row 0 downward and returns 0 if the whole column is Empty.
        /// </summary>
        private static int getTopof(int x)
        {
            for (int i = 0; i < Global.currentWorld.tiles.MapHeight; i++)
                if (Global.currentWorld.tiles[x, i].tile.GetType() != typeof(Empty))
                    return i;
            return 0;
        }

        /// <summary>
        /// Recursive blob fill of type T from (x, y), taking the arguments in the order depth, y,
        /// x. Each neighbour call gets depth minus 2 to 5, so depth 10 gives children 5 to 8, and a
        /// call with depth below 1 stops.
        /// </summary>
        private static void createRandomShaped<T>(Map tiles, int depth, int y, int x) where T : TileEngine.tiles.Itile, new()
        {
            if (depth < 1)
                return;
            // Only solid tiles of another type change. With T = Empty this carves caves, and with
            // an ore the vein stays inside solid ground.
            if (tiles[x, y].tile.GetType() != typeof(T) && tiles[x, y].tile.GetType() != typeof(Empty))
            {
                tiles[x, y].tile = new T();
                tiles[x, y].tile.setCoord(x, y);
            }

            // The fill moves only into neighbours that are neither T nor Empty, so it never
            // re-enters its own cells. The lookups at y ± 1 and x ± 1 use Map's wrapping getter,
            // so a fill near an edge continues on the opposite side.
            if (tiles[x, y + 1].tile.GetType() != typeof(T) && tiles[x, y + 1].tile.GetType() != typeof(Empty))
                createRandomShaped<T>(tiles, Global.myRandom.Next() % 4 - 5 + depth, y + 1, x);
            if (tiles[x, y - 1].tile.GetType() != typeof(T) && tiles[x, y - 1].tile.GetType() != typeof(Empty))
                createRandomShaped<T>(tiles, Global.myRandom.Next() % 4 - 5 + depth, y - 1, x);
            if (tiles[x + 1, y].tile.GetType() != typeof(T) && tiles[x + 1, y].tile.GetType() != typeof(Empty))
                createRandomShaped<T>(tiles, Global.myRandom.Next() % 4 - 5 + depth, y, x + 1);
            if (tiles[x - 1, y].tile.GetType() != typeof(T) && tiles[x - 1, y].tile.GetType() != typeof(Empty))
                createRandomShaped<T>(tiles, Global.myRandom.Next() % 4 - 5 + depth, y, x - 1);
        }
    }


}
