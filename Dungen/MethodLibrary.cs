using System.Collections.Generic;
using UnityEngine;

namespace Dungen
{
	// The steps that the generator profiles build their maps from. Random choices draw from the
	// engine's Random, so a seed repeats a map.
	public static class MethodLibrary
	{
		static readonly int[] dirX = { 0, 1, 0, -1 };
		static readonly int[] dirY = { 1, 0, -1, 0 };

		// count random cells, margin or more from the edge, become type.
		public static void AddNoise_III (MapData data, CellType type, int count, int margin)
		{
			for (int i = 0; i < count; i++)
				data.cellsOnMap [Random.Range (margin, data.size_X - margin), Random.Range (margin, data.size_Y - margin)].type = type;
		}

		// A cell of type nearer than distance to one kept before it becomes replaceWith.
		public static void ApplyMinDistance (CellType type, CellType replaceWith, MapData data, int distance)
		{
			List<Cell> kept = new List<Cell> ();
			foreach (Cell cell in GetListOfCellType (type, data))
			{
				bool near = kept.Exists (k => (k.x - cell.x) * (k.x - cell.x) + (k.y - cell.y) * (k.y - cell.y) < distance * distance);
				if (near)
					cell.type = replaceWith;
				else
					kept.Add (cell);
			}
		}

		public static List<Cell> GetListOfCellType (CellType type, MapData data)
		{
			List<Cell> list = new List<Cell> ();
			foreach (Cell cell in data.cellsOnMap)
				if (cell.type == type)
					list.Add (cell);
			return list;
		}

		public static void Shuffle<T> (List<T> list)
		{
			list.Shuffle ();
		}

		public static void SetCellsOfTypeAToB (MapData data, CellType a, CellType b)
		{
			foreach (Cell cell in GetListOfCellType (a, data))
				cell.type = b;
		}

		// Each cell of type spreads to its four neighbours, size cells far.
		public static void GrowCellsInPlusShape (CellType type, int size, MapData data)
		{
			foreach (Cell cell in GetListOfCellType (type, data))
				for (int d = 0; d < 4; d++)
					for (int s = 1; s <= size; s++)
						SetType (data, cell.x + dirX [d] * s, cell.y + dirY [d] * s, type);
		}

		// Each cell of those types spreads to all eight neighbours.
		public static void ExpandCell (List<CellType> types, MapData data)
		{
			List<Cell> cells = new List<Cell> ();
			foreach (Cell cell in data.cellsOnMap)
				if (types.Contains (cell.type))
					cells.Add (cell);
			foreach (Cell cell in cells)
				foreach (Cell neighbor in data.GetNeighbors (cell))
					neighbor.type = cell.type;
		}

		// A corridor of type: along x from a, then along y to b.
		public static void ConnectTwoCells (Cell a, Cell b, MapData data, CellType type)
		{
			int x = a.x;
			int y = a.y;
			while (x != b.x)
			{
				SetType (data, x, y, type);
				x += x < b.x ? 1 : -1;
			}
			while (y != b.y)
			{
				SetType (data, x, y, type);
				y += y < b.y ? 1 : -1;
			}
			SetType (data, x, y, type);
		}

		// Every cell next to inner that is not inner becomes wall.
		public static void EnwallCells (MapData data, CellType inner, CellType wall)
		{
			foreach (Cell cell in GetListOfCellType (inner, data))
				foreach (Cell neighbor in data.GetNeighbors (cell))
					if (neighbor.type != inner)
						neighbor.type = wall;
		}

		// Two different cells of type on become the entrance and the exit.
		public static void PlaceEntranceAndExit (MapData data, CellType on)
		{
			List<Cell> cells = GetListOfCellType (on, data);
			if (cells.Count < 2)
				return;
			Shuffle (cells);
			data.entrance = cells [0];
			data.entrance.type = CellType.Entrance;
			data.exit = cells [1];
			data.exit.type = CellType.Exit;
		}

		// The border of the map, size cells deep.
		public static void FrameMap (MapData data, CellType type, int size)
		{
			foreach (Cell cell in data.cellsOnMap)
				if (cell.x < size || cell.y < size || cell.x >= data.size_X - size || cell.y >= data.size_Y - size)
					cell.type = type;
		}

		// A walled room from (x, y), 2 * halfX + 1 by 2 * halfY + 1 cells, floor inside and doors
		// in its walls away from the corners.
		public static void CreateRoomAt (MapData data, CellType wall, CellType floor, int x, int y, int halfX, int halfY, int doors)
		{
			int maxX = x + halfX * 2;
			int maxY = y + halfY * 2;
			List<Cell> sides = new List<Cell> ();
			for (int col = x; col <= maxX; col++)
			{
				for (int row = y; row <= maxY; row++)
				{
					bool edgeX = col == x || col == maxX;
					bool edgeY = row == y || row == maxY;
					SetType (data, col, row, edgeX || edgeY ? wall : floor);
					Cell cell;
					if (edgeX != edgeY && data.GetCell (col, row, out cell))
						sides.Add (cell);
				}
			}
			Shuffle (sides);
			for (int i = 0; i < doors && i < sides.Count; i++)
				sides [i].type = CellType.Door;
			Room room = Room.CreateRoom ();
			room.Init (x, y, maxX, maxY);
			data.rooms.Add (room);
		}

		// Each cell of type grows into a stick of min to max cells in a random direction; a
		// straight stick keeps its direction, another turns at random at each step.
		public static void Elongate (MapData data, CellType type, int min, int max, bool straight)
		{
			foreach (Cell cell in GetListOfCellType (type, data))
			{
				int length = Random.Range (min, max + 1);
				int d = Random.Range (0, 4);
				int x = cell.x;
				int y = cell.y;
				for (int i = 1; i < length; i++)
				{
					if (!straight)
						d = Random.Range (0, 4);
					x += dirX [d];
					y += dirY [d];
					SetType (data, x, y, type);
				}
			}
		}

		// Connected areas of path smaller than minSize become wall.
		public static void RemoveSmallRooms (MapData data, CellType path, CellType wall, int minSize)
		{
			foreach (List<Cell> area in GetAreas (data, path))
				if (area.Count < minSize)
					foreach (Cell cell in area)
						cell.type = wall;
		}

		// Joins every area of path to the first one with a corridor.
		public static void ConnectIsolatedAreas (MapData data, CellType path)
		{
			List<List<Cell>> areas = GetAreas (data, path);
			for (int i = 1; i < areas.Count; i++)
				ConnectTwoCells (areas [i].RandomItem (), areas [0].RandomItem (), data, path);
		}

		// A wall with no open cell beside it becomes abyss.
		public static void ConvertUnreachableCells (MapData data, CellType wall, CellType abyss)
		{
			foreach (Cell cell in GetListOfCellType (wall, data))
				if (!data.GetNeighbors (cell).Exists (n => !n.IsBlock))
					cell.type = abyss;
		}

		// The areas of type that connect through their four neighbours.
		static List<List<Cell>> GetAreas (MapData data, CellType type)
		{
			List<List<Cell>> areas = new List<List<Cell>> ();
			bool[,] seen = new bool[data.size_X, data.size_Y];
			foreach (Cell start in GetListOfCellType (type, data))
			{
				if (seen [start.x, start.y])
					continue;
				List<Cell> area = new List<Cell> ();
				Stack<Cell> stack = new Stack<Cell> ();
				stack.Push (start);
				seen [start.x, start.y] = true;
				while (stack.Count > 0)
				{
					Cell cell = stack.Pop ();
					area.Add (cell);
					for (int d = 0; d < 4; d++)
					{
						Cell next;
						if (data.GetCell (cell.x + dirX [d], cell.y + dirY [d], out next) && next.type == type && !seen [next.x, next.y])
						{
							seen [next.x, next.y] = true;
							stack.Push (next);
						}
					}
				}
				areas.Add (area);
			}
			return areas;
		}

		static void SetType (MapData data, int x, int y, CellType type)
		{
			Cell cell;
			if (data.GetCell (x, y, out cell))
				cell.type = type;
		}
	}
}
