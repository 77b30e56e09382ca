/*
 * Scatters spaced seed cells, grows each over several passes into a rounded room, then links the
 * seeds in shuffled order into a closed loop before walling the paths and placing entrance and
 * exit.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Dungen
{
	public class Generator_RoundRooms : MapGenerator
	{
		public int room_Diameter = 7;
		public int room_Spacing = 6;

		public override void OnGenerate ()
		{
			PrepareMap ();

			MethodLibrary.AddNoise_III(data, CellType.Path, 20, room_Diameter/2 + 1);
			MethodLibrary.ApplyMinDistance(CellType.Path, CellType.Abyss, data, room_Spacing);

			List <Cell>cells = MethodLibrary.GetListOfCellType(CellType.Path, data);
			MethodLibrary.Shuffle(cells);

			List <CellType> operateOn = new List<CellType>();
			operateOn.Add(CellType.Path);

			// Runs room_Diameter/2 passes, alternating plus-shaped growth on even passes with
			// expansion on odd ones; the default 7 gives three passes: grow, expand, grow.
			for (int i = 0; i < room_Diameter/2; i++)
			{
				if (i % 2 == 0)
					MethodLibrary.GrowCellsInPlusShape(CellType.Path, 1, data);
				else
					MethodLibrary.ExpandCell(operateOn, data);
			}

			Cell firstCell = cells[0];
			Cell lastCell = null;
			foreach (Cell cell in cells)
			{
				if(lastCell != null)
					MethodLibrary.ConnectTwoCells(cell, lastCell, data, CellType.Path);

				lastCell = cell;
			}

			MethodLibrary.ConnectTwoCells(firstCell, lastCell, data, CellType.Path);

			MethodLibrary.EnwallCells(data, CellType.Path, CellType.Wall);
			MethodLibrary.PlaceEntranceAndExit(data, CellType.Path);
		}
	}
}
