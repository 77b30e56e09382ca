using System;

namespace Core
{
	public static class CorePath
	{
		public static class CorePackage
		{
			public static string Playlist => CorePath.packageCore + "Playlist/";
		}

		// Package/ is copied beside the game's assembly.
		public static string packageCore => AppContext.BaseDirectory + "Package/";
	}
}
