/*
 * This class provides the basic functionality of
 * an AStarNode like getting successors and determining
 * whether two nodes are equal.
 */

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace TileEngine
{
	/// <summary>
	/// The AStarNode class
	/// </summary>
	public class AStarNode : IComparable
	{
		private AStarNode FParent;
		private double FCost;
		private double FGoalEstimate;
		private int FX, FY;
		private AStarNode FGoalNode;
		private List<Point> offsets = new List<Point>();
		private List<int> blockedInts = new List<int>();

		/// <summary>
		/// Gets or sets the parent node
		/// </summary>
		public AStarNode Parent
		{
			get
			{
				return FParent;
			}
			set
			{
				FParent = value;
			}
		}
		/// <summary>
		/// Gets the x
		/// </summary>
		public int X
		{
			get { return FX; }
		}
		/// <summary>
		/// Gets the y
		/// </summary>
		public int Y
		{
			get { return FY; }
		}
		/// <summary>
		/// Gets the cost
		/// </summary>
		public double Cost
		{
			get
			{
				return FCost;
			}
			set
			{
				FCost = value;
			}
		}
		/// <summary>
		/// Gets the goal estimate
		/// </summary>
		public double GoalEstimate
		{
			get
			{
				// The estimate is recomputed on every read, so any value set through the setter is
				// overwritten.
				Calculate();
				return FGoalEstimate;
			}
			set
			{
				FGoalEstimate = value;
			}
		}
		/// <summary>
		/// Gets the cost + goalestimate
		/// </summary>
		public double TotalCost
		{
			get
			{
				return Cost + GoalEstimate;
			}
		}
		/// <summary>
		/// Gets/sets the goal node
		/// </summary>
		public AStarNode GoalNode
		{
			get
			{
				return FGoalNode;
			}
			set
			{
				FGoalNode = value;
				Calculate();
			}
		}

		/// <summary>
		/// Constructor with parent, goal, and cost
		/// </summary>
		/// <param name="AParent">The parent node</param>
		/// <param name="AGoalNode">The target node</param>
		/// <param name="ACost">The cost so far</param>
		public AStarNode(AStarNode AParent, AStarNode AGoalNode, double ACost)
			: base()
		{
			FParent = AParent;
			FCost = ACost;
			// The setter runs Calculate before FX and FY are assigned by the chained constructors.
			// This is harmless only because GoalEstimate recalculates on each read.
			GoalNode = AGoalNode;
		}
		/// <summary>
		/// Constructor with everything except offsets
		/// </summary>
		/// <param name="AParent">The parent node</param>
		/// <param name="AGoalNode">The target node</param>
		/// <param name="ACost">The cost so far</param>
		/// <param name="AX">The x position</param>
		/// <param name="AY">The y position</param>
		public AStarNode(AStarNode AParent, AStarNode AGoalNode, double ACost, int AX, int AY)
			: this(AParent, AGoalNode, ACost)
		{
			FX = AX;
			FY = AY;
		}
		/// <summary>
		/// Constructor for full thing
		/// </summary>
		/// <param name="AParent">The parent node</param>
		/// <param name="AGoalNode">The target node</param>
		/// <param name="ACost">The cost so far</param>
		/// <param name="AX">The x position</param>
		/// <param name="AY">The y position</param>
		public AStarNode(AStarNode AParent, AStarNode AGoalNode, double ACost, int AX, int AY, List<Point> offsets, List<int> blockedInts)
			: this(AParent, AGoalNode, ACost, AX, AY)
		{
			this.offsets = offsets;
			this.blockedInts = blockedInts;
		}
		
		/// <summary>
		/// Determines whether this node is the goal node
		/// </summary>
		/// <returns>True if this node is the target node</returns>
		public bool IsGoal()
		{
			// Returns false when no goal node is set.
			return IsSameState(FGoalNode);
		}
		
		/// <summary>
		/// Adds a possible successor to the successor list
		/// </summary>
		/// <param name="ASuccessors">The successor list</param>
		/// <param name="AX">The x position of the successor</param>
		/// <param name="AY">The y position of the successor</param>
		/// <param name="collisionLayer">The collision layer the node is in</param>
		private void AddSuccessor(List<AStarNode> ASuccessors, int AX, int AY, CollisionLayer collisionLayer)
		{
			int retInt = collisionLayer.GetCellIndex(AX, AY);

			foreach (int num in blockedInts)
			{
				if (retInt == num) { return; }
			}

			foreach (Point p in offsets)
			{
				// A neighbour is rejected if any offset cell around it has index -1 or -2, unless
				// that offset cell is within one cell of the goal on both axes.
				if((collisionLayer.GetCellIndex(AX + p.X, AY + p.Y) == -1 ||
					collisionLayer.GetCellIndex(AX + p.X, AY + p.Y) == -2) &&
				   (Math.Abs(AX + p.X - GoalNode.X) >= 2 ||
					Math.Abs(AY + p.Y - GoalNode.Y) >= 2))
				{
					return;
				}
			}
			// The step cost is the cell index plus one. For example, index 0 adds 1 to Cost and
			// index 2 adds 3.
			retInt++;
			// Every successor shares the same offsets and blockedInts list instances.
			AStarNode NewNode = new AStarNode(this, GoalNode, Cost + retInt, AX, AY, offsets, blockedInts);
			// A step straight back onto the parent's cell is dropped.
			if (NewNode.IsSameState(Parent))
			{
				// Do nothing, it is the same state
			}
			else
			{
				ASuccessors.Add(NewNode);
			}
		}
		
		/// <summary>
		/// Method that determines whether this node is exactly the same as another node that is passed in
		/// </summary>
		/// <param name="ANode">The node you are checking</param>
		/// <returns>True if node is the same, false otherwise</returns>
		public bool IsSameState(AStarNode ANode)
		{
			if (ANode == null)
			{
				return false;
			}
			else
			{
				return ((ANode.X == FX) && (ANode.Y == FY));
			}
		}

		/// <summary>
		/// Calculates the cost of this node
		/// </summary>
		public void Calculate()
		{
			if (GoalNode != null)
			{
				double dx = FX - GoalNode.X;
				double dy = FY - GoalNode.Y;
				// Manhattan distance. For example, (2,3) to a goal at (5,1) gives 3 + 2 = 5.
				GoalEstimate = Math.Abs(dx) + Math.Abs(dy);
			}
			else
			{
				GoalEstimate = 0;
			}
		}
		
		/// <summary>
		/// Gets all successors of this node into a list
		/// </summary>
		/// <param name="ASuccessors">The successor list</param>
		/// <param name="collisionLayer">The collision layer the node is in</param>
		public void GetSuccessors(List<AStarNode> ASuccessors, CollisionLayer collisionLayer)
		{
			// The list is cleared first. Only the four orthogonal neighbours are tried, never
			// diagonals.
			ASuccessors.Clear();
			// Add all successors
			AddSuccessor(ASuccessors, FX - 1, FY, collisionLayer);// Add Left
			AddSuccessor(ASuccessors, FX, FY - 1, collisionLayer);// Add Up
			AddSuccessor(ASuccessors, FX + 1, FY, collisionLayer);// Add Right
			AddSuccessor(ASuccessors, FX, FY + 1, collisionLayer);// Add Down
		}

		/// <summary>
		/// Prints the info of this node (overriden by its children)
		/// </summary>
		public virtual void PrintNodeInfo()
		{
		}

		public override int GetHashCode()
		{
			// The hash is reference-based. Matching by coordinates happens only through
			// IsSameState and Contains.
			return base.GetHashCode();
		}

		/// <summary>
		/// Compares this node to another node
		/// </summary>
		/// <param name="obj">The other node</param>
		/// <returns>The comparison</returns>
		public int CompareTo(object obj)
		{
			// Negated so that sorting puts higher TotalCost first. The cast throws if obj is not
			// an AStarNode.
			return -1 * TotalCost.CompareTo(((AStarNode)obj).TotalCost);
		}

		public List<AStarNode> Push(List<AStarNode> FOpenList)
		{
			// A binary search to find an index to add the node
			int high = 0, mid, low = 2;
			if (FOpenList.Count > 0)
			{
				mid = FOpenList.Count / low;
				while (mid != high)
				{
					low *= 2;
					if (FOpenList[mid].TotalCost > TotalCost)
					{
						high = mid;
						mid = mid + FOpenList.Count / low;
					}
					else if (FOpenList[mid].TotalCost < TotalCost)
					{
						high = mid;
						mid = mid - FOpenList.Count / low;
					}
					else
					{
						high = mid;
					}
				}
				// These clamps override the search at both ends. A cost above the first entry goes
				// to index 0, and a cost below the last entry is appended.
				if (FOpenList[0].TotalCost < TotalCost) mid = 0;
				if (FOpenList[FOpenList.Count - 1].TotalCost > TotalCost) mid = FOpenList.Count;
				FOpenList.Insert(mid, this);
			}
			else
			{
				FOpenList.Add(this);
			}
			return FOpenList;
		}

		public AStarNode Contains(List<AStarNode> list)
		{
			// Matches by coordinates only. It returns the stored node, not this one, or null if
			// there is no match.
			foreach (AStarNode node in list)
			{
				if (node.X == X && node.Y == Y)
					return node;
			}
			return null;
		}
	}
}
