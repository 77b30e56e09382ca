/*
 * Scatters, elongates and expands wall noise, fills leftover Abyss with Path inside a wall frame,
 * then prunes small path regions, links isolated ones and turns unreachable walls into Abyss
 * before placing entrance and exit.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Dungen
{
	public class Generator_StickDungeon : MapGenerator
	{
		public int frame_Size = 1;
		public int repeat_0 = 50;

		public override void OnGenerate ()
		{
			PrepareMap ();
			MethodLibrary.AddNoise_III(data, CellType.Wall, repeat_0, 0);
			MethodLibrary.Elongate(data, CellType.Wall, 3, 4, true);

			List <CellType> cellTypes = new List<CellType>();
			cellTypes.Add(CellType.Wall);
			MethodLibrary.ExpandCell(cellTypes, data);

			MethodLibrary.SetCellsOfTypeAToB(data, CellType.Abyss, CellType.Path);
			MethodLibrary.FrameMap(data, CellType.Wall, frame_Size);
			// Removal runs before connecting, so only regions that survive it get linked.
			MethodLibrary.RemoveSmallRooms(data, CellType.Path, CellType.Wall, 6);
			MethodLibrary.ConnectIsolatedAreas (data, CellType.Path);
			MethodLibrary.ConvertUnreachableCells(data, CellType.Wall, CellType.Abyss);
			//mark entrance and exit
			MethodLibrary.PlaceEntranceAndExit(data, CellType.Path);
		}
	}
}
