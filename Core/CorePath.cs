using System;

public static class CorePath
{
	// Package/ is copied beside the game's assembly.
	public static string packageCore => AppContext.BaseDirectory + "Package/";
}
