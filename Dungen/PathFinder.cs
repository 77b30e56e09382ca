/*
 * Measures shortest open-path lengths on a map with A*, using a binary heap ordered by F, the
 * steps taken plus the estimate to the goal.
 */
using System;
using System.Collections.Generic;

namespace Dungen
{
	// A* over the open cells of a map, stepping to the four neighbours of a cell.
	public class PathFinder
	{
		public HeuristicFormula formula = HeuristicFormula.Manhattan;

		// The number of steps of the shortest open path, 0 when there is none.
		public int FindPath (Cell from, Cell to)
		{
			MapData map = from.map;
			// best holds the lowest step count found for each cell, with 0 meaning none yet;
			// closed marks cells already expanded.
			int[,] best = new int[map.size_X, map.size_Y];
			bool[,] closed = new bool[map.size_X, map.size_Y];
			PriorityQueueB<PathFinderNode> open = new PriorityQueueB<PathFinderNode> (Comparer<PathFinderNode>.Create ((a, b) => a.F.CompareTo (b.F)));
			open.Push (new PathFinderNode { X = from.x, Y = from.y, PX = from.x, PY = from.y, H = Heuristic (from, to) });
			while (open.Count > 0)
			{
				PathFinderNode node = open.Pop ();
				// The goal is checked when popped, not when pushed; when from is to, this returns
				// 0 at once, the same value as no path.
				if (node.X == to.x && node.Y == to.y)
					return node.G;
				// A cell can sit in the heap several times with different G; only its first pop is
				// expanded.
				if (closed [node.X, node.Y])
					continue;
				closed [node.X, node.Y] = true;
				// Neighbours are tried up, right, down, left; Near gives null off the map.
				foreach (Cell next in new Cell[] { Near (map, node.X, node.Y + 1), Near (map, node.X + 1, node.Y), Near (map, node.X, node.Y - 1), Near (map, node.X - 1, node.Y) })
				{
					if (next == null || next.IsBlock || closed [next.x, next.y])
						continue;
					int g = node.G + 1;
					// A neighbour is pushed only if this route beats the G already recorded for
					// it.
					if (best [next.x, next.y] != 0 && best [next.x, next.y] <= g)
						continue;
					best [next.x, next.y] = g;
					int h = Heuristic (next, to);
					open.Push (new PathFinderNode { X = next.x, Y = next.y, PX = node.X, PY = node.Y, G = g, H = h, F = g + h });
				}
			}
			return 0;
		}

		private static Cell Near (MapData map, int x, int y)
		{
			Cell cell;
			map.GetCell (x, y, out cell);
			return cell;
		}

		private int Heuristic (Cell a, Cell b)
		{
			int dx = Math.Abs (a.x - b.x);
			int dy = Math.Abs (a.y - b.y);
			switch (formula)
			{
			case HeuristicFormula.MaxDXDY:
				return Math.Max (dx, dy);
			case HeuristicFormula.Euclidean:
				// The cast truncates, so dx 1 and dy 1 give 1.
				return (int)Math.Sqrt (dx * dx + dy * dy);
			default:
				return dx + dy;
			}
		}
	}

	// A binary heap: the smallest item by the comparer is on top.
	public class PriorityQueueB<T> : IPriorityQueue<T>
	{
		protected List<T> InnerList = new List<T> ();
		protected IComparer<T> mComparer;

		public PriorityQueueB (IComparer<T> comparer)
		{
			mComparer = comparer;
		}

		public int Count
		{
			get { return InnerList.Count; }
		}

		public int Push (T item)
		{
			InnerList.Add (item);
			return SiftUp (InnerList.Count - 1);
		}

		public T Pop ()
		{
			// The queue must not be empty; the last item moves to the top and sinks into place.
			T result = InnerList [0];
			InnerList [0] = InnerList [InnerList.Count - 1];
			InnerList.RemoveAt (InnerList.Count - 1);
			if (InnerList.Count > 0)
				SiftDown (0);
			return result;
		}

		public T Peek ()
		{
			return InnerList.Count > 0 ? InnerList [0] : default (T);
		}

		public void Update (int i)
		{
			// Re-places item i after its key changed, moving it up or down.
			SiftDown (SiftUp (i));
		}

		private int SiftUp (int p)
		{
			// Index p's parent is (p - 1) / 2, so index 5 compares with index 2.
			while (p > 0 && mComparer.Compare (InnerList [p], InnerList [(p - 1) / 2]) < 0)
			{
				Swap (p, (p - 1) / 2);
				p = (p - 1) / 2;
			}
			return p;
		}

		private void SiftDown (int p)
		{
			while (true)
			{
				int pn = p;
				int l = 2 * p + 1;
				int r = 2 * p + 2;
				if (l < InnerList.Count && mComparer.Compare (InnerList [l], InnerList [pn]) < 0)
					pn = l;
				if (r < InnerList.Count && mComparer.Compare (InnerList [r], InnerList [pn]) < 0)
					pn = r;
				if (pn == p)
					return;
				Swap (p, pn);
				p = pn;
			}
		}

		private void Swap (int a, int b)
		{
			T t = InnerList [a];
			InnerList [a] = InnerList [b];
			InnerList [b] = t;
		}
	}
}
