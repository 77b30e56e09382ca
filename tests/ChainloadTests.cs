/*
 * Checks that the package chainloader loads a plugin DLL from a package folder only after
 * ModManager.Init has run, and that folders without a DLL are skipped. Each run gets its own
 * temporary root, which Dispose deletes.
 */
using System;
using System.IO;
using System.Linq;
using BepInEx;
using UnityEngine;
using Xunit;

public class ChainloadTests : IDisposable
{
	readonly string root = Path.Combine(Path.GetTempPath(), "packages-" + Guid.NewGuid().ToString("N"));

	public ChainloadTests()
	{
		// ModManager and Engine keep static state, so it is reset here before each test builds its
		// own package root: one folder with a copy of TestPlugin.dll and one holding only a text
		// file.
		Engine.Clear();
		ModManager.IsInitialized = false;
		ModManager.ListPluginObject.Clear();
		Directory.CreateDirectory(Path.Combine(root, "Mod"));
		File.Copy(Path.Combine(AppContext.BaseDirectory, "TestPlugin.dll"), Path.Combine(root, "Mod", "TestPlugin.dll"));
		Directory.CreateDirectory(Path.Combine(root, "Art"));
		File.WriteAllText(Path.Combine(root, "Art", "readme.txt"), "no plugin here");
	}

	public void Dispose() => Directory.Delete(root, true);

	[Fact]
	public void APackagesPluginIsLoadedOnceTheModManagerIsReady()
	{
		new GameObject("PackageChainloader").AddComponent<PackageChainloader>();
		// Three frames pass with ModManager not yet initialised, and no plugin object may appear.
		// Two frames after Init, exactly one appears, and its Awake has already run.
		Engine.RunFrames(3);
		Assert.Empty(ModManager.ListPluginObject);

		ModManager.Init(root);
		Engine.RunFrames(2);
		BaseUnityPlugin plugin = Assert.IsAssignableFrom<BaseUnityPlugin>(Assert.Single(ModManager.ListPluginObject));
		Assert.Equal("TestPlugin", plugin.GetType().Name);
		Assert.True((bool)plugin.GetType().GetField("awoken").GetValue(plugin));
	}

	[Fact]
	public void APackageWithoutAPluginIsNotChainLoaded()
	{
		ModManager.Init(root);
		// Only the folder holding a DLL is queued in ListChainLoad. Art, which holds only
		// readme.txt, is left out.
		Assert.Equal(new[] { Path.Combine(root, "Mod") }, ModManager.ListChainLoad.ToArray());
	}
}
