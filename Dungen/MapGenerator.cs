/*
 * Base for map generators: Generate seeds the random state and, up to 1000 times, builds a freshly
 * sized MapData, lets the subclass's OnGenerate fill it and stops at the first map IsValid
 * accepts; FinalizeMap then records block-facing sides of open cells and marks neighbours of
 * special cells occupied.
 */
using UnityEngine;

namespace Dungen
{
	public class MapGenerator : ScriptableObject
	{
		public Vector2Int size;
		public Vector2Int randomSize;
		public bool reversePassage;
		public bool isBigRoom;
		public MapConverter converter;

		[System.NonSerialized]
		public int seed = 0;
		[System.NonSerialized]
		public int mapX = 29;
		[System.NonSerialized]
		public int mapY = 29;
		[Space(10)]
		protected MapData data;

		public void PrepareMap ()
		{
		}

		public void FinalizeMap ()
		{
			for (int col = 0; col < data.size_X; col++)
			{
				for (int row = 0; row < data.size_Y; row++)
				{
					Cell cell = data.cellsOnMap [col, row];
					if (!cell.IsBlock) // not wall
					{
						Cell otherCell;
						// N is y+1, E is x+1, S is y-1, W is x-1; where GetCell returns false no
						// wall is added.
						if (data.GetCell (cell.x, cell.y + 1, out otherCell))
							if (otherCell.IsBlock)
								cell.walls.Add (Dir.N);

						if (data.GetCell (cell.x + 1, cell.y, out otherCell))
							if (otherCell.IsBlock)
								cell.walls.Add (Dir.E);

						if (data.GetCell (cell.x, cell.y - 1, out otherCell))
							if (otherCell.IsBlock)
								cell.walls.Add (Dir.S);

						if (data.GetCell (cell.x - 1, cell.y, out otherCell))
							if (otherCell.IsBlock)
								cell.walls.Add (Dir.W);

						switch (cell.type.name)
						{
						case "Stairs":
						case "Entrance":
						case "Exit":
						case "Door":
							{
								foreach (Cell neighbor in data.GetNeighbors (cell))
									neighbor.isOccupied = true;
							}
							break;
						}
					}
				}
			}

			for (int col = 0; col < data.size_X; col++)
			{
				for (int row = 0; row < data.size_Y; row++)
				{
					Cell cell = data.cellsOnMap [col, row];

					if (cell.isOccupied)
						continue;
				}
			}
		}

		public MapData Generate (int _seed = 0)
		{
			// A nonzero argument wins over the seed field; if both are zero the random state is
			// left as is.
			if (_seed != 0 || seed != 0)
				Random.InitState (_seed != 0 ? _seed : seed);

			int tries;
			for (tries = 0; tries < 1000; tries++)
			{
				// Int Random.Range excludes the maximum, so randomSize 4 adds 0 to 3 to the base
				// size.
				int xDif = Random.Range (0, randomSize.x);
				int yDif = Random.Range (0, randomSize.y);
				mapX = size.x + xDif;
				mapY = size.y + yDif;

				data = new MapData ();
				data.Prepare (this, mapX, mapY);
				data.syncGameBounds = true;
				OnGenerate ();

				if (IsValid ())
					break;
			}

			Debug.Log ("DunGen tries:" + tries);

			// If no try passes, the last attempt is still finalized and returned.
			FinalizeMap ();
			return data;
		}

		public virtual void OnGenerate ()
		{
		}

		public virtual bool IsValid ()
		{
			if (data.entrance == null || data.exit == null)
				return false;

			if (DunGen.pathfinder.FindPath (data.entrance, data.exit) == 0)
				return false;

			return true;
		}

	}
}
