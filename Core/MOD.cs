/*
 * Gives the actor source table, read from its xlsx when Initialize runs, and the actor walk
 * textures found on disk.
 */
using System.Collections.Generic;
using System.IO;
using Core;
using UnityEngine;

// The game's sources and files that packages provide.
public static class MOD
{
	public class SourceTable
	{
		public string path;

		public List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();

		public void Initialize()
		{
			this.list = new ExcelData(CorePath.packageCore + this.path).BuildList();
		}
	}

	public static SourceTable actorSources = new SourceTable
	{
		path = "Actor/ActorSources.xlsx"
	};

	// The walk textures of custom bodies: Package/Actor/<category>/<body>/<name>_<anime>.png.
	public static List<ModItem<Texture2D>> actorTextures
	{
		get
		{
			List<ModItem<Texture2D>> list = new List<ModItem<Texture2D>>();
			// Each get scans the disk again and makes new ModItems, so textures loaded through an
			// earlier list are not shared; files directly in Actor are not matched.
			foreach (string dir in Directory.GetDirectories(CorePath.packageCore + "Actor"))
			{
				foreach (string file in Directory.GetFiles(dir, "*_*.png", SearchOption.AllDirectories))
				{
					list.Add(new ModItem<Texture2D>(new FileInfo(file)));
				}
			}
			return list;
		}
	}
}
