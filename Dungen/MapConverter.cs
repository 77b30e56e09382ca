using UnityEngine;

namespace Dungen
{
	// Turns a generated map into what the game shows.
	public class MapConverter : ScriptableObject
	{
		public virtual void Convert (MapData data)
		{
		}
	}
}
