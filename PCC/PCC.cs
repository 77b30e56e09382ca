using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A composed character: the walk sheets of its data's parts, each tinted by its colour, layered
/// into one sheet that its variation cuts into sprites.
/// </summary>
public class PCC
{
	public class BodySet
	{
		public string id;

		public Dictionary<string, PCC.PartsSet> map = new Dictionary<string, PCC.PartsSet>();
	}

	public class PartsSet
	{
		public string id;

		public PCC.BodySet bodySet;

		public Dictionary<string, PCC.Part> map = new Dictionary<string, PCC.Part>();

		/// <summary>
		/// With fallback, an unknown id gives the first part.
		/// </summary>
		public PCC.Part GetPart(string id, bool fallback)
		{
			PCC.Part part = this.map.TryGetValue(id, null);
			if (part == null && fallback)
			{
				part = this.map.FirstItem<string, PCC.Part>();
			}
			return part;
		}
	}

	public class Part
	{
		public enum Colors
		{
			None,
			Skin,
			Hair,
			Eye,
			Cloth
		}

		public class Setting
		{
			public int weight = 100;

			public string tag;

			public string[] tags = new string[0];

			public PCC.Part.Colors colors1;

			public PCC.Part.Colors colors2;
		}

		// The palettes, as RRGGBBAA, in the order of Colors.
		public static string[][] palettes = new string[][]
		{
			new string[] { "FFFFFFFF" },
			new string[] { "FFE0C8FF", "E8B896FF", "B07850FF", "70452CFF" },
			new string[] { "2A1A10FF", "6B3A1EFF", "D8B060FF", "C03020FF", "E8E8F0FF" },
			new string[] { "3060C0FF", "40A050FF", "805030FF", "A02030FF" },
			new string[] { "C04040FF", "4060C0FF", "40A060FF", "E0C040FF", "604080FF" }
		};

		public string id;

		public PCC.PartsSet partsSet;

		public PCC.BodySet bodySet;

		public Dictionary<string, ModItem<Texture2D>> modTextures = new Dictionary<string, ModItem<Texture2D>>();

		public PCC.Part.Setting setting = new PCC.Part.Setting();

		public string GetRandomColor()
		{
			return PCC.Part.palettes[(int)this.setting.colors1].RandomItem<string>();
		}
	}

	// The parts sets in the order they are layered, bottom first.
	public static string[] layers = new string[]
	{
		"body", "face", "eye", "pants", "boots", "cloth", "belt", "glove", "chest", "mantle", "subhair", "hair", "head"
	};

	public static PCC.BodySet commonSet;

	public PCCData data;

	public SpriteVariation variation;

	public PCCManager pccm
	{
		get
		{
			return PCCManager.current;
		}
	}

	public static PCC Get(PCCData data)
	{
		return new PCC
		{
			data = data
		};
	}

	public PCC.BodySet GetBodySet()
	{
		string[] raw = this.data.GetRaw("body");
		return (raw != null) ? this.pccm.GetBodySet(raw[0]) : this.pccm.GetDefaultBodySet();
	}

	/// <summary>
	/// Runs when the data is dirty or when forced.
	/// </summary>
	public void Build(bool force)
	{
		if (!force && !this.data.isDirty && this.variation != null)
		{
			return;
		}
		if (this.variation == null)
		{
			ModItem<Texture2D> item = this.GetBodySet().map["body"].map.FirstItem<string, PCC.Part>().modTextures["walk"];
			this.variation = new SpriteVariation(item, "pcc", "walk", "pcc");
			this.variation.Build(false);
		}
		// Later builds render into the first texture, so the sprites already handed out show them.
		Texture2D body = this.variation.item.GetObject(null);
		Texture2D tex = this.variation.tex ?? new Texture2D(body.width, body.height);
		Color32[] pixels = new Color32[tex.width * tex.height];
		foreach (string id in PCC.layers)
		{
			ModItem<Texture2D> item = this.data.GetPart(id)?.modTextures.TryGetValue("walk", null);
			if (item == null)
			{
				continue;
			}
			Texture2D layer = item.GetObject(null);
			Color tint = this.data.GetColor(id);
			Color32[] src = layer.GetPixels32();
			for (int i = 0; i < pixels.Length; i++)
			{
				Color s = src[i];
				Color d = pixels[i];
				float a = s.a * tint.a;
				float outA = a + d.a * (1f - a);
				if (outA > 0f)
				{
					pixels[i] = new Color((s.r * tint.r * a + d.r * d.a * (1f - a)) / outA, (s.g * tint.g * a + d.g * d.a * (1f - a)) / outA, (s.b * tint.b * a + d.b * d.a * (1f - a)) / outA, outA);
				}
			}
		}
		tex.SetPixels32(pixels);
		tex.FixTransparency();
		if (this.variation.tex == null)
		{
			this.variation.tex = tex;
			this.variation.BuildSprites(tex);
		}
		this.data.isDirty = false;
	}

	/// <summary>
	/// None by nullChance percent; otherwise a part weighted by setting.weight among those that
	/// hold tag.
	/// </summary>
	public static PCC.Part GetRandomPart(PCC.BodySet bodySet, string idPartsSet, int nullChance = 0, string tag = null)
	{
		if (Rand.rnd(100) < nullChance)
		{
			return null;
		}
		List<PCC.Part> parts = PCC.GetAvailableParts(bodySet, idPartsSet, tag);
		int total = 0;
		foreach (PCC.Part part in parts)
		{
			total += part.setting.weight;
		}
		int roll = Rand.rnd(total);
		foreach (PCC.Part part in parts)
		{
			roll -= part.setting.weight;
			if (roll < 0)
			{
				return part;
			}
		}
		return null;
	}

	public static List<PCC.Part> GetAvailableParts(PCC.BodySet bodySet, string idPartsSet, string tag = null)
	{
		List<PCC.Part> list = new List<PCC.Part>();
		PCC.PartsSet partsSet = bodySet.map.TryGetValue(idPartsSet, null);
		if (partsSet == null)
		{
			return list;
		}
		foreach (PCC.Part part in partsSet.map.Values)
		{
			if (tag.IsEmpty() || System.Array.IndexOf(part.setting.tags, tag) != -1)
			{
				list.Add(part);
			}
		}
		return list;
	}
}
