/*
 * Finds routes across a grid of 64-pixel tiles with AStarNode objects, starting from pixel
 * positions. Each of the three static methods repeats the same setup. It converts the start and
 * goal to tile coordinates and measures how far the object's top, bottom, left and right edges
 * reach into neighbouring tiles. It then gives those offsets, the goal and the blocked tile values
 * to the start node. The search loop takes the node at the end of the open list, expands it
 * through GetSuccessors against the collision layer, and keeps only successors that improve on a
 * matching node. It then moves the expanded node to the closed list. The methods differ only in
 * their iteration cap and in returning either the tile path or a yes/no answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
namespace TileEngine
{
    /// <summary>
    /// Every search uses local lists inside one static call, so separate searches share no state.
    /// </summary>
    class AStar
    {
        private AStarNode FStartNode;
        private AStarNode FGoalNode;
        
        // keep track of nodes that are left to be processed
        private Dictionary<Point, float> FOpenList;
       
        // keep track of nodes already processed
        private Dictionary<Point, float> FClosedList;

        public AStar()
        {
            FOpenList = new Dictionary<Point,float>();
            FClosedList = new Dictionary<Point,float>();
        }
        /* <summary>
         * Returns a path (ordered list) from the start node to the goal node
         * </summary>*/
        public static List<Point> FindPath(Vector2 AStartNode, Vector2 AGoalNode, CollisionLayer collisionLayer, float width, float height, List<int> blockedInts)
        {
            AStarNode startNode, goalNode;
            List<AStarNode> OpenList = new List<AStarNode>();
            List<AStarNode> ClosedList = new List<AStarNode>();
            List<AStarNode> SuccessorsList = new List<AStarNode>();
            List<Point> FPath = new List<Point>();

            Point StartCenter,TempCenter,TopCenter, BottomCenter, LeftCenter, RightCenter, TopVector, BottomVector, LeftVector, RightVector;
            // The cast happens before the division, so the pixel value is truncated first and then
            // integer-divided by 64; for example X = 130.7 gives 130 / 64 = tile 2.
            StartCenter = new Point((int)AStartNode.X / 64, (int)AStartNode.Y / 64);

            // The bottom and top probes keep the start column and move half the object's height
            // down or up. With Y = 100 and height = 64, the bottom probe is (100 + 32) / 64 = row
            // 2 and the top probe is (100 - 32) / 64 = row 1.
            BottomCenter = new Point((int)(AStartNode.X / 64), (int)(AStartNode.Y + (height / 2)) / 64);
            TopCenter = new Point((int)(AStartNode.X / 64), (int)(AStartNode.Y - (height / 2)) / 64);
            // The left and right probes keep the start row and move half the width sideways, so a
            // wide object can reach into the next column.
            LeftCenter = new Point((int)((AStartNode.X - (width / 2)) / 64), (int)AStartNode.Y / 64);
            RightCenter = new Point((int)((AStartNode.X + (width / 2)) / 64), (int)AStartNode.Y / 64);

            // Each vector is a probe tile minus the start tile. In the example above, the start
            // row is 100 / 64 = 1, which gives TopVector (0,0) and BottomVector (0,1).
            TopVector = new Point(TopCenter.X - StartCenter.X, TopCenter.Y - StartCenter.Y);
            BottomVector = new Point(BottomCenter.X - StartCenter.X, BottomCenter.Y - StartCenter.Y);
            LeftVector = new Point(LeftCenter.X - StartCenter.X, LeftCenter.Y - StartCenter.Y);
            RightVector = new Point(RightCenter.X - StartCenter.X, RightCenter.Y - StartCenter.Y);

            // The goal node only marks the target tile; it has no parent, no goal of its own and
            // zero cost.
            goalNode = new AStarNode(null, null, 0, (int)AGoalNode.X / 64, (int)AGoalNode.Y / 64);

            // The four offsets are added in the order top, bottom, left, right.
            List<Point> pointList = new List<Point>();
            pointList.Add(TopVector);
            pointList.Add(BottomVector);
            pointList.Add(LeftVector);
            pointList.Add(RightVector);

                // The start node gets the goal, a zero starting cost, the edge offsets and the
                // blocked values, and every later node is produced from it by GetSuccessors.
                startNode = new AStarNode(null, goalNode, 0, (int)AStartNode.X / 64, (int)AStartNode.Y / 64,pointList, blockedInts);

            // i counts expanded nodes. With maxI = 250, the check at the top of the loop fires
            // once i is 251, which is after 251 expansions.
            int i = 0;
            int maxI = 250;
            OpenList.Add(startNode);
            while (OpenList.Count > 0)
            {
                // The node at the end of the open list is always taken next, in whatever order
                // Push leaves the list.
                AStarNode HCurrentNode = OpenList[OpenList.Count - 1];

                if (HCurrentNode.IsGoal() || i > maxI)
                {
                    if (i > maxI)
                    {
                        // A path holding only (-1,-1) means the search gave up. An empty list
                        // means the open list ran out.
                        FPath.Insert(0, new Point(-1,-1));
                        return FPath;
                    }
                    // This walks parent links back from the goal node. Inserting each tile at the
                    // front makes the path run from the start tile to the goal tile, with both
                    // included.
                    while (HCurrentNode != null)
                    {
                        FPath.Insert(0, new Point(HCurrentNode.X,HCurrentNode.Y)); // Insert at front to reverse order moves
                        HCurrentNode = HCurrentNode.Parent; // move to parent, until we get back to origin
                    }
                    return FPath; // return path
                }

                // The same SuccessorsList object is passed to GetSuccessors on every iteration.
                HCurrentNode.GetSuccessors(SuccessorsList,collisionLayer);

                foreach (AStarNode HSuccessor in SuccessorsList)
                {
                    AStarNode lOpenNodeOld, lClosedNodeOld;

                    lOpenNodeOld = null;   // check to see if open list contains node (position + direction)
                    // Contains returns the matching node already in the list, or null when there
                    // is none.
                    lOpenNodeOld = HSuccessor.Contains(OpenList);

                    // An equal cost counts as no better, so ties never replace a node.
                    if ((lOpenNodeOld != null) && (HSuccessor.TotalCost >= lOpenNodeOld.TotalCost)) // if already in open list and
                        continue;              // worse than current cost

                    lClosedNodeOld = null;
                    lClosedNodeOld = HSuccessor.Contains(ClosedList);
                    if ((lClosedNodeOld != null) && (HSuccessor.TotalCost >= lClosedNodeOld.TotalCost))
                        continue;              // if already in closed list and 
                                               // worse than current cost

                    OpenList.Remove(lOpenNodeOld);
                    // When no match was found, these Remove calls get null. List.Remove then finds
                    // nothing and returns false without throwing.
                    ClosedList.Remove(lClosedNodeOld);

                    // Push returns the list to use from now on, so the result must be assigned
                    // back.
                    OpenList = HSuccessor.Push(OpenList);      // new/better, so push onto open list
                }

                // remove current node from openlist, then push onto closed list
                OpenList.Remove(HCurrentNode);
                // The expanded node is closed here. A later, cheaper path to the same tile can
                // still pull it out at the Remove above.
                ClosedList = HCurrentNode.Push(ClosedList);
                i += 1;
            }

            // This is reached only when every reachable node has been expanded without hitting the
            // goal, so the returned list is empty.
            return FPath; // empty if no path found
        }
        /// <summary>
        /// Runs the same search as FindPath with a cap of 10000. It returns true only when the goal
        /// is reached, and false when the cap is passed or the open list empties; no path is built.
        /// </summary>
        public static bool PathIsClear(Vector2 AStartNode, Vector2 AGoalNode, CollisionLayer collisionLayer, float width, float height, List<int> blockedInts)
        {
            AStarNode startNode, goalNode;
            List<AStarNode> OpenList = new List<AStarNode>();
            List<AStarNode> ClosedList = new List<AStarNode>();
            List<AStarNode> SuccessorsList = new List<AStarNode>();
            List<Point> FPath = new List<Point>();

            Point StartCenter, TempCenter, TopCenter, BottomCenter, LeftCenter, RightCenter, TopVector, BottomVector, LeftVector, RightVector;
            StartCenter = new Point((int)AStartNode.X / 64, (int)AStartNode.Y / 64);

            BottomCenter = new Point((int)(AStartNode.X / 64), (int)(AStartNode.Y + (height / 2)) / 64);
            TopCenter = new Point((int)(AStartNode.X / 64), (int)(AStartNode.Y - (height / 2)) / 64);
            LeftCenter = new Point((int)((AStartNode.X - (width / 2)) / 64), (int)AStartNode.Y / 64);
            RightCenter = new Point((int)((AStartNode.X + (width / 2)) / 64), (int)AStartNode.Y / 64);

            TopVector = new Point(TopCenter.X - StartCenter.X, TopCenter.Y - StartCenter.Y);
            BottomVector = new Point(BottomCenter.X - StartCenter.X, BottomCenter.Y - StartCenter.Y);
            LeftVector = new Point(LeftCenter.X - StartCenter.X, LeftCenter.Y - StartCenter.Y);
            RightVector = new Point(RightCenter.X - StartCenter.X, RightCenter.Y - StartCenter.Y);

            goalNode = new AStarNode(null, null, 0, (int)AGoalNode.X / 64, (int)AGoalNode.Y / 64);

            List<Point> pointList = new List<Point>();
            pointList.Add(TopVector);
            pointList.Add(BottomVector);
            pointList.Add(LeftVector);
            pointList.Add(RightVector);

            startNode = new AStarNode(null, goalNode, 0, (int)AStartNode.X / 64, (int)AStartNode.Y / 64, pointList, blockedInts);

            int i = 0;
            // The larger cap allows up to 10001 expansions before giving up, so this check can
            // cover much longer routes than FindPath.
            int maxI = 10000;
            OpenList.Add(startNode);
            while (OpenList.Count > 0)
            {
                AStarNode HCurrentNode = OpenList[OpenList.Count - 1];

                if (HCurrentNode.IsGoal() || i > maxI)
                {
                    if (i > maxI)
                    {
                        FPath.Insert(0, new Point(-1, -1));
                        return false;
                    }
                    else
                        return true;
                }

                // Successor handling below is the same as in FindPath, including the tie rule and
                // the null Remove calls.
                HCurrentNode.GetSuccessors(SuccessorsList, collisionLayer);

                foreach (AStarNode HSuccessor in SuccessorsList)
                {
                    AStarNode lOpenNodeOld, lClosedNodeOld;

                    lOpenNodeOld = null;   // check to see if open list contains node (position + direction)
                    lOpenNodeOld = HSuccessor.Contains(OpenList);

                    if ((lOpenNodeOld != null) && (HSuccessor.TotalCost >= lOpenNodeOld.TotalCost)) // if already in open list and
                        continue;              // worse than current cost

                    lClosedNodeOld = null;
                    lClosedNodeOld = HSuccessor.Contains(ClosedList);
                    if ((lClosedNodeOld != null) && (HSuccessor.TotalCost >= lClosedNodeOld.TotalCost))
                        continue;              // if already in closed list and 
                    // worse than current cost

                    OpenList.Remove(lOpenNodeOld);
                    ClosedList.Remove(lClosedNodeOld);

                    OpenList = HSuccessor.Push(OpenList);      // new/better, so push onto open list
                }

                // remove current node from openlist, then push onto closed list
                OpenList.Remove(HCurrentNode);
                ClosedList = HCurrentNode.Push(ClosedList);
                i += 1;
            }

            // The open list emptied, so no route exists under the blocked values and edge offsets.
            return false;
        }
        /// <summary>
        /// Runs the same yes/no search with a cap of 100. It answers false once 101 nodes have been
        /// expanded, so only goals fairly close to the start can return true.
        /// </summary>
        public static bool PathIsClearForGameObjectToSpawn(Vector2 AStartNode, Vector2 AGoalNode, CollisionLayer collisionLayer, float width, float height, List<int> blockedInts)
        {
            AStarNode startNode, goalNode;
            List<AStarNode> OpenList = new List<AStarNode>();
            List<AStarNode> ClosedList = new List<AStarNode>();
            List<AStarNode> SuccessorsList = new List<AStarNode>();
            List<Point> FPath = new List<Point>();

            Point StartCenter, TempCenter, TopCenter, BottomCenter, LeftCenter, RightCenter, TopVector, BottomVector, LeftVector, RightVector;
            StartCenter = new Point((int)AStartNode.X / 64, (int)AStartNode.Y / 64);

            BottomCenter = new Point((int)(AStartNode.X / 64), (int)(AStartNode.Y + (height / 2)) / 64);
            TopCenter = new Point((int)(AStartNode.X / 64), (int)(AStartNode.Y - (height / 2)) / 64);
            LeftCenter = new Point((int)((AStartNode.X - (width / 2)) / 64), (int)AStartNode.Y / 64);
            RightCenter = new Point((int)((AStartNode.X + (width / 2)) / 64), (int)AStartNode.Y / 64);

            TopVector = new Point(TopCenter.X - StartCenter.X, TopCenter.Y - StartCenter.Y);
            BottomVector = new Point(BottomCenter.X - StartCenter.X, BottomCenter.Y - StartCenter.Y);
            LeftVector = new Point(LeftCenter.X - StartCenter.X, LeftCenter.Y - StartCenter.Y);
            RightVector = new Point(RightCenter.X - StartCenter.X, RightCenter.Y - StartCenter.Y);

            goalNode = new AStarNode(null, null, 0, (int)AGoalNode.X / 64, (int)AGoalNode.Y / 64);

            List<Point> pointList = new List<Point>();
            pointList.Add(TopVector);
            pointList.Add(BottomVector);
            pointList.Add(LeftVector);
            pointList.Add(RightVector);

            startNode = new AStarNode(null, goalNode, 0, (int)AStartNode.X / 64, (int)AStartNode.Y / 64, pointList, blockedInts);

            int i = 0;
            // This small cap keeps the check short. A reachable but distant goal still returns
            // false.
            int maxI = 100;
            OpenList.Add(startNode);
            while (OpenList.Count > 0)
            {
                AStarNode HCurrentNode = OpenList[OpenList.Count - 1];

                if (HCurrentNode.IsGoal()|| i > maxI)
                {
                    if (i > maxI)
                    {
                        FPath.Insert(0, new Point(-1, -1));
                        return false;
                    }
                    else
                        return true;
                }

                HCurrentNode.GetSuccessors(SuccessorsList, collisionLayer);

                foreach (AStarNode HSuccessor in SuccessorsList)
                {
                    AStarNode lOpenNodeOld, lClosedNodeOld;

                    lOpenNodeOld = null;   // check to see if open list contains node (position + direction)
                    lOpenNodeOld = HSuccessor.Contains(OpenList);

                    if ((lOpenNodeOld != null) && (HSuccessor.TotalCost >= lOpenNodeOld.TotalCost)) // if already in open list and
                        continue;              // worse than current cost

                    lClosedNodeOld = null;
                    lClosedNodeOld = HSuccessor.Contains(ClosedList);
                    if ((lClosedNodeOld != null) && (HSuccessor.TotalCost >= lClosedNodeOld.TotalCost))
                        continue;              // if already in closed list and 
                    // worse than current cost

                    OpenList.Remove(lOpenNodeOld);
                    ClosedList.Remove(lClosedNodeOld);

                    OpenList = HSuccessor.Push(OpenList);      // new/better, so push onto open list
                }

                // remove current node from openlist, then push onto closed list
                OpenList.Remove(HCurrentNode);
                ClosedList = HCurrentNode.Push(ClosedList);
                i += 1;
            }

            return false;
        }
    }
}
