/*
 * Sets up the two character managers the way their scene would and renders one character preview.
 * Gen builds a generator profile from name and chance pairs, and PccManagers creates both managers
 * with their formats and four such profiles. InitPccManagers must run after that, because it
 * reaches the managers through their current fields. Preview then either randomizes female data
 * with genFull or loads a named custom body, turns to the next direction between frame runs,
 * prints the angle and direction, and writes the sprite.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		static PCCGenProfile Gen(params (string name, int nullChance)[] parts)
		{
			PCCGenProfile gen = ScriptableObject.CreateInstance<PCCGenProfile>();
			foreach ((string name, int nullChance) in parts)
			{
				// Each part is given only a name and its chance of none; its tag stays unset.
				gen.parts.Add(new PCCGenProfile.Part { name = name, nullChance = nullChance });
			}
			return gen;
		}

		// The two managers with the formats, sizes and profiles their scene would hold.
		public static void PccManagers()
		{
			SpriteVariationManager svm = new GameObject("SpriteVariationManager").AddComponent<SpriteVariationManager>();
			svm.formats = new SpriteVariationManager.Formats
			{
				D4 = new SpriteVariationManager.Format { dirs = new[] { 0, 0, 1, 1, 2, 2, 3, 3 }, w = 1, h = 4, idleIndex = 1 },
				DPCC = new SpriteVariationManager.Format { dirs = new[] { 0, 1, 2, 3, 3, 2, 1, 0 }, w = 2, h = 2, idleIndex = 1, flip = true }
			};
			svm.baseSize = 100;
			svm.filter = FilterMode.Point;
			PCCManager pccm = new GameObject("PCCManager").AddComponent<PCCManager>();
			// Here only subhair may be left empty, with a chance of 50.
			pccm.genBody = Scenes.Gen(("body", 0), ("face", 0), ("eye", 0), ("hair", 0), ("subhair", 50));
			pccm.genExtra = Scenes.Gen(("cloth", 0), ("pants", 20), ("boots", 40));
			// genFull is genBody's parts followed by genExtra's parts, with the same chances.
			pccm.genFull = Scenes.Gen(("body", 0), ("face", 0), ("eye", 0), ("hair", 0), ("subhair", 50), ("cloth", 0), ("pants", 20), ("boots", 40));
			// Every uniform part has a chance of none of 0.
			pccm.genUniform = Scenes.Gen(("cloth", 0), ("pants", 0), ("boots", 0));
		}

		// What PCCTool.Start runs before the editor opens.
		public static void InitPccManagers()
		{
			CoreEmu core = CoreEmu.Instance;
			MOD.actorSources.Initialize();
			PCCManager.current.Init();
			SpriteVariationManager.current.Init();
		}

		public static void Preview(string body)
		{
			Scenes.PccManagers();
			Scenes.InitPccManagers();
			GameObject go = new GameObject("SpriteVariationImage");
			SpriteVariationImage preview = go.AddComponent<SpriteVariationImage>();
			preview.image = go.AddComponent<Image>();
			if (body == null)
			{
				PCCData data = PCCData.Create("female");
				// Randomizes against genFull, so the data gets body and clothing parts together.
				data.Randomize(null, PCCManager.current.genFull);
				preview.SetPCC(PCC.Get(data));
				// Prints one line for each parts set, with its values joined by spaces.
				foreach (KeyValuePair<string, string[]> part in data.map)
				{
					Console.WriteLine(part.Key + ": " + string.Join(" ", part.Value));
				}
			}
			else
			{
				preview.SetCustomBody(body);
			}
			Engine.RunFrames(2);
			// NextDir runs between two frame runs, so the printed angle and the saved sprite show
			// the new direction.
			preview.NextDir();
			Engine.RunFrames(2);
			Console.WriteLine("angle: " + preview.angle + ", direction: " + preview.provider.currentDir + (preview.provider.IsFlip() ? " (flipped)" : ""));
			// A negative x scale is how the object shows as flipped, so the sprite is saved
			// mirrored in that case.
			Scenes.SaveSprite(preview.image.sprite, go.transform.localScale.x < 0, new Color(0.25f, 0.25f, 0.3f), "preview.png");
		}

		// Writes the sprite as the screen would show it on its background, mirrored when flipped,
		// four times as large.
		public static void SaveSprite(Sprite sprite, bool flip, Color background, string path)
		{
			Color32[] source = sprite.texture.GetPixels32();
			Texture2D tex = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height);
			Color32[] pixels = new Color32[tex.width * tex.height];
			for (int y = 0; y < tex.height; y++)
			{
				for (int x = 0; x < tex.width; x++)
				{
					// When flipped, output column x reads the mirror column: with a width of 64, x
					// = 0 reads column 63, counted from the sprite's left edge in its texture.
					int sx = (int)sprite.rect.x + (flip ? tex.width - 1 - x : x);
					Color c = source[((int)sprite.rect.y + y) * sprite.texture.width + sx];
					// Blends over the background by alpha. A fully clear pixel gives the
					// background, and a red of 1 at alpha 0.5 over a background red of 0.25 gives
					// 0.625. The three-value Color has alpha 1, so the output is opaque.
					pixels[y * tex.width + x] = new Color(c.r * c.a + background.r * (1 - c.a), c.g * c.a + background.g * (1 - c.a), c.b * c.a + background.b * (1 - c.a));
				}
			}
			tex.SetPixels32(pixels);
			Scenes.SavePng(tex, path, 4);
			Console.WriteLine("wrote " + path);
		}
	}
}
