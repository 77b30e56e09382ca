using System.Collections.Generic;
using System.IO;

// The game's mod manager: finds the mod packages under Package/ that hold plugin .dll files,
// for the chainloader to load.
public class ModManager
{
	public static bool IsInitialized;

	public static List<string> ListChainLoad = new List<string>();

	public static List<object> ListPluginObject = new List<object>();

	public static void Init(string rootPackage)
	{
		ModManager.ListChainLoad.Clear();
		foreach (string dir in Directory.GetDirectories(rootPackage))
		{
			if (Directory.GetFiles(dir, "*.dll", SearchOption.AllDirectories).Length > 0)
			{
				ModManager.ListChainLoad.Add(dir);
			}
		}
		ModManager.IsInitialized = true;
	}
}
