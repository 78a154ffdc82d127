using System;
using System.Collections.Generic;
using UnityEngine;

namespace SettlersEngine
{
    /// <summary>
    /// A* over a grid indexed [x, y]. A step goes to one of the four side neighbours only, since
    /// the walkers move along one axis at a time. Cells that are not walkable are never entered;
    /// the start cell is exempt, because the walker already stands there.
    /// </summary>
    public class SpatialAStar<TPathNode, TUserContext> where TPathNode : IPathNode<TUserContext>
    {
        /// <summary>
        /// One entry of the open list: the cell (X, Y) reached at cost G through Parent, with
        /// F = G + heuristic. A cheaper way to a queued cell queues a new entry instead of
        /// changing the old one, and the dearer entry is skipped when it is popped.
        /// </summary>
        public class PathNode : IIndexedObject, IComparable<PathNode>
        {
            public int X { get; private set; }
            public int Y { get; private set; }
            public int Index { get; set; }
            internal Double G;
            internal Double F;
            internal PathNode Parent;

            public PathNode(int inX, int inY)
            {
                X = inX;
                Y = inY;
            }

            public int CompareTo(PathNode other)
            {
                int result = F.CompareTo(other.F);
                // On equal totals the entry nearer the goal goes first, which keeps paths straight.
                if (result == 0)
                    result = (F - G).CompareTo(other.F - other.G);
                return result;
            }
        }

        private static readonly int[] StepX = { -1, 1, 0, 0 };
        private static readonly int[] StepY = { 0, 0, -1, 1 };

        private TPathNode[,] mGrid;

        public SpatialAStar(TPathNode[,] inGrid)
        {
            mGrid = inGrid;
        }

        protected virtual Double Heuristic(PathNode inStart, PathNode inEnd)
        {
            int dx = inStart.X - inEnd.X;
            int dy = inStart.Y - inEnd.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        protected virtual Double NeighborDistance(PathNode inStart, PathNode inEnd)
        {
            // Neighbours share a side, so this is 1 unless a subclass prices steps differently.
            return Math.Abs(inStart.X - inEnd.X) + Math.Abs(inStart.Y - inEnd.Y);
        }

        /// <summary>
        /// Returns the grid nodes from the start cell to the end cell, both included (a single
        /// node when they are the same cell), or null when the end is off the grid, not walkable
        /// or cannot be reached.
        /// </summary>
        public LinkedList<TPathNode> Search(Vector2 inStartNode, Vector2 inEndNode, TUserContext inUserContext)
        {
            int width = mGrid.GetLength(0);
            int height = mGrid.GetLength(1);
            PathNode start = new PathNode((int)inStartNode.x, (int)inStartNode.y);
            PathNode end = new PathNode((int)inEndNode.x, (int)inEndNode.y);

            if (start.X < 0 || start.Y < 0 || start.X >= width || start.Y >= height ||
                end.X < 0 || end.Y < 0 || end.X >= width || end.Y >= height ||
                !mGrid[end.X, end.Y].IsWalkable(inUserContext))
                return null;

            // best holds the cheapest entry queued so far for each cell.
            PathNode[,] best = new PathNode[width, height];
            bool[,] closed = new bool[width, height];
            PriorityQueue<PathNode> open = new PriorityQueue<PathNode>();

            start.F = Heuristic(start, end);
            best[start.X, start.Y] = start;
            open.Push(start);

            while (open.Count > 0)
            {
                PathNode current = open.Pop();
                if (closed[current.X, current.Y])
                    continue;
                closed[current.X, current.Y] = true;

                if (current.X == end.X && current.Y == end.Y)
                {
                    LinkedList<TPathNode> path = new LinkedList<TPathNode>();
                    for (PathNode node = current; node != null; node = node.Parent)
                        path.AddFirst(mGrid[node.X, node.Y]);
                    return path;
                }

                for (int i = 0; i < StepX.Length; i++)
                {
                    int x = current.X + StepX[i];
                    int y = current.Y + StepY[i];
                    if (x < 0 || y < 0 || x >= width || y >= height || closed[x, y] ||
                        !mGrid[x, y].IsWalkable(inUserContext))
                        continue;

                    PathNode next = new PathNode(x, y);
                    next.Parent = current;
                    next.G = current.G + NeighborDistance(current, next);
                    if (best[x, y] != null && best[x, y].G <= next.G)
                        continue;

                    next.F = next.G + Heuristic(next, end);
                    best[x, y] = next;
                    open.Push(next);
                }
            }

            return null;
        }
    }
}
