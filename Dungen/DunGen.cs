/*
 * Makes a map from a profile and seed and converts it when the profile has a converter; Init makes
 * the shared PathFinder.
 */
namespace Dungen
{
	public static class DunGen
	{
		public static PathFinder pathfinder;

		public static void Init ()
		{
			pathfinder = new PathFinder ();
		}

		public static MapData Generate (MapGenerator profile, int seed)
		{
			MapData data = profile.Generate (seed);
			if (profile.converter != null)
				profile.converter.Convert (data);
			return data;
		}
	}
}
