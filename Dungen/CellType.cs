/*
 * Names the kinds of map cell and whether each blocks movement; the map steps compare these shared
 * instances by reference, while colours go by name.
 */
namespace Dungen
{
	public class CellType
	{
		public string name;
		// A blocking cell cannot be walked through.
		public bool isBlock;

		public CellType (string name, bool isBlock)
		{
			this.name = name;
			this.isBlock = isBlock;
		}

		public static readonly CellType Abyss = new CellType ("Abyss", true);
		public static readonly CellType Path = new CellType ("Path", false);
		public static readonly CellType Wall = new CellType ("Wall", true);
		public static readonly CellType Frame = new CellType ("Frame", true);
		/// <summary>
		/// Entrance, Exit and Door stay open, so paths can reach and cross them.
		/// </summary>
		public static readonly CellType Entrance = new CellType ("Entrance", false);
		public static readonly CellType Exit = new CellType ("Exit", false);
		public static readonly CellType Door = new CellType ("Door", false);
	}
}
