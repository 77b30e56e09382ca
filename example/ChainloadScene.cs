using System;
using BepInEx;
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		// chainload: the core starts the mod manager; the host loads the chainloader plugin, which
		// loads the plugins of the mod packages in Package/.
		public static void Chainload()
		{
			CoreEmu core = CoreEmu.Instance;
			new GameObject("PackageChainloader").AddComponent<PackageChainloader>();
			Engine.RunFrames(3);
			foreach (string path in ModManager.ListChainLoad)
			{
				Console.WriteLine("package: " + path);
			}
			foreach (object plugin in ModManager.ListPluginObject)
			{
				Console.WriteLine("plugin: " + plugin);
			}
			Console.WriteLine(ModManager.ListPluginObject.Count + " plugin(s) loaded");
		}
	}
}
