/*
 * Frames the map, places one room near its centre, fills leftover Abyss with Wall, then places
 * entrance and exit.
 */
using UnityEngine;

namespace Dungen
{
	public class Generator_SimpleRoom : MapGenerator
	{
		private int frame = 1;
		public int roomX = 3;
		public int roomY = 3;
		public int doorsPerRoom = 1;

		public override void OnGenerate ()
		{
			PrepareMap ();

			MethodLibrary.FrameMap(data, CellType.Frame, frame);
			// Default 29x29 map, roomX 3: origin x is 14 - 3 = 11.
			MethodLibrary.CreateRoomAt(data, CellType.Wall, CellType.Path, (mapX/2 - roomX), (mapY/2 - roomY), roomX, roomY, doorsPerRoom);
			MethodLibrary.SetCellsOfTypeAToB(data, CellType.Abyss, CellType.Wall);
			MethodLibrary.PlaceEntranceAndExit(data, CellType.Path);
		}
	}
}
