/*
 * Holds a grid node's costs, coordinates and parent coordinates, plus power-of-two node-state
 * values.
 */
using UnityEngine;


namespace Dungen {
	public struct PathFinderNode {
		public int F;
		public int G;
		public int H;
		public int X;
		public int Y;
		public int PX;
		public int PY;
	}

	public enum PathFinderNodeType {
		Start = 1,
		End = 2,
		Open = 4,
		Close = 8,
		Current = 16,
		Path = 32
	}
}
