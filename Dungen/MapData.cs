/*
 * Holds a generated map: cells indexed [x, y], the entrance, exit and rooms; Prepare builds the
 * grid and must run before any lookup.
 */
using System.Collections.Generic;

namespace Dungen
{
	public class MapData
	{
		public MapGenerator generator;
		public int size_X;
		public int size_Y;
		public Cell[,] cellsOnMap;
		public bool syncGameBounds;
		public Cell entrance;
		public Cell exit;
		public List<Room> rooms = new List<Room> ();

		// Fills the map with Abyss cells.
		public void Prepare (MapGenerator generator, int x, int y)
		{
			this.generator = generator;
			size_X = x;
			size_Y = y;
			cellsOnMap = new Cell[x, y];
			for (int col = 0; col < x; col++)
				for (int row = 0; row < y; row++)
					cellsOnMap [col, row] = new Cell { map = this, x = col, y = row, type = CellType.Abyss };
		}

		/// <summary>
		/// Off-map coordinates give false with cell null, so callers can probe past the edges.
		/// </summary>
		public bool GetCell (int x, int y, out Cell cell)
		{
			cell = null;
			if (x < 0 || y < 0 || x >= size_X || y >= size_Y)
				return false;
			cell = cellsOnMap [x, y];
			return true;
		}

		// The eight cells around a cell that lie on the map.
		public List<Cell> GetNeighbors (Cell cell)
		{
			// A corner cell yields 3 neighbours, an edge cell 5 and an inner cell 8.
			List<Cell> list = new List<Cell> ();
			for (int dx = -1; dx <= 1; dx++)
			{
				for (int dy = -1; dy <= 1; dy++)
				{
					Cell other;
					if ((dx != 0 || dy != 0) && GetCell (cell.x + dx, cell.y + dy, out other))
						list.Add (other);
				}
			}
			return list;
		}
	}
}
