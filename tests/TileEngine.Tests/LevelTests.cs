/*
 * Builds a 40x40 tile map for each level kind and checks that its start and end cells are open and
 * connected. It checks this twice: once with its own breadth-first search over the collision
 * layer, and once with AStar.PathIsClear.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using TileEngine;
using Xunit;

namespace TileEngine.Tests
{
    public class LevelTests
    {
        // a quick play level's properties, as ZombieGame.Initialize makes them, of each level kind
        // (0 normal, 1 halls, 2 long)
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void GeneratedLevelHasAClearPathFromItsStartToItsEnd(int normalHallLong)
        {
            TileMapProperties properties = new TileMapProperties(40, 40, new Tileset(), normalHallLong,
                new MapTypeSettings(0, 0, 2, 0, 4, 0, 0, 0), "", 1, "Normal", "Small", 10, false, 3, false, null, null);

            TileMap map = new TileMap(properties);

            Assert.Equal(40, map.GetWidth());
            // The starting point is shifted by half a 64-pixel cell so that it lands in the middle
            // of the start cell before conversion to cell coordinates.
            Point start = Engine.ConvertPositionToCell(map.startingPoint + new Vector2(32, 32));
            Point end = Engine.ConvertPositionToCell(map.endingPoint);
            Assert.NotEqual(-1, map.CollisionLayer.GetCellIndex(start));
            Assert.NotEqual(-1, map.CollisionLayer.GetCellIndex(end));
            Assert.True(Reachable(map.CollisionLayer, start, end));
            // A cell index of -1 marks a blocked cell, both for the search below and for the A*
            // check.
            Assert.True(AStar.PathIsClear(map.startingPoint + new Vector2(32, 32), map.endingPoint, map.CollisionLayer, 64, 64, new List<int> { -1 }));
        }

        // breadth first over the open cells: the judge of the A* answer
        static bool Reachable(CollisionLayer layer, Point from, Point to)
        {
            // Moves go only to the four side neighbours, never diagonally; HashSet.Add returns
            // false for a cell already seen, so each open cell is queued at most once and the
            // search ends.
            HashSet<Point> seen = new HashSet<Point> { from };
            Queue<Point> open = new Queue<Point>();
            open.Enqueue(from);
            while (open.Count > 0)
            {
                Point p = open.Dequeue();
                if (p == to)
                    return true;
                foreach (Point n in new[] { new Point(p.X + 1, p.Y), new Point(p.X - 1, p.Y), new Point(p.X, p.Y + 1), new Point(p.X, p.Y - 1) })
                    if (layer.GetCellIndex(n) != -1 && seen.Add(n))
                        open.Enqueue(n);
            }
            // The queue ran dry without meeting the end cell, so no four-way path links the two
            // cells.
            return false;
        }
    }
}
