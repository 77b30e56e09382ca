/*
 * Scatters and elongates wall noise, turns all remaining Abyss into walkable Path, frames the edge
 * with Wall and places entrance and exit.
 */
using UnityEngine;

namespace Dungen
{
	public class Generator_StickBiome : MapGenerator
	{
		public int frame_Size = 1;
		public int repeat_0 = 50;

		public override void OnGenerate ()
		{
			PrepareMap ();
			MethodLibrary.AddNoise_III(data, CellType.Wall, repeat_0, 0);
			MethodLibrary.Elongate(data, CellType.Wall, 3, 4, true);
			MethodLibrary.SetCellsOfTypeAToB(data, CellType.Abyss, CellType.Path);
			MethodLibrary.FrameMap(data, CellType.Wall, frame_Size);

			MethodLibrary.PlaceEntranceAndExit(data, CellType.Path);
		}
	}
}
