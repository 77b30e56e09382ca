using System.Collections.Generic;

namespace Dungen
{
	public class Cell
	{
		public MapData map;
		public int x;
		public int y;
		public CellType type;
		// The sides of an open cell that touch a block, recorded by FinalizeMap.
		public List<Dir> walls = new List<Dir> ();
		public bool isOccupied;

		public bool IsBlock
		{
			get { return type.isBlock; }
		}

		public bool CanOccupy
		{
			get { return !IsBlock && !isOccupied; }
		}
	}
}
