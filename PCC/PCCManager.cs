/*
 * Init reads the core package's PCC folder three levels deep: each folder in it is a body set,
 * each of that set's folders is a parts set, and each png in a parts set whose name holds an
 * underscore gives a texture to a part. The part's id is everything before the last underscore,
 * and the texture is keyed by the rest. Each part is stored twice, in its parts set's map and in
 * allParts, and the uniforms are imported after the scan. Awake sets current, which other code
 * reads to reach this manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core;
using UnityEngine;

/// <summary>
/// Holds the body sets read from Package/PCC/&lt;body set&gt;/&lt;parts set&gt;/&lt;part&gt;_&lt;anime&gt;.png, the
/// generator profiles and the game's uniforms.
/// </summary>
public class PCCManager : MonoBehaviour
{
	public static PCCManager current;

	// The folder of the user's exports.
	public static string exportPath = AppContext.BaseDirectory + "User/PCC/";

	public PCCGenProfile genBody;

	public PCCGenProfile genExtra;

	public PCCGenProfile genFull;

	public PCCGenProfile genUniform;

	// The brightness that ApplyColorMod gives a colour.
	public float colorMod = 1f;

	public Dictionary<string, PCC.BodySet> bodySets = new Dictionary<string, PCC.BodySet>();

	// Every part by "body set/parts set/part".
	public Dictionary<string, PCC.Part> allParts = new Dictionary<string, PCC.Part>();

	public PCCUniformManager uniforms = new PCCUniformManager();

	private void Awake()
	{
		PCCManager.current = this;
	}

	public void Init()
	{
		// Clearing first means a second Init rebuilds from the folders as they are now, so entries
		// from folders that were removed do not stay behind.
		this.bodySets.Clear();
		this.allParts.Clear();
		foreach (string dirBody in Directory.GetDirectories(CorePath.packageCore + "PCC"))
		{
			PCC.BodySet bodySet = new PCC.BodySet
			{
				id = Path.GetFileName(dirBody)
			};
			foreach (string dirSet in Directory.GetDirectories(dirBody))
			{
				PCC.PartsSet partsSet = new PCC.PartsSet
				{
					id = Path.GetFileName(dirSet),
					bodySet = bodySet
				};
				string[] files = Directory.GetFiles(dirSet, "*_*.png");
				// Directory.GetFiles does not promise any order, so sorting ordinally reads the
				// files in the same order on every platform.
				Array.Sort<string>(files, StringComparer.Ordinal);
				foreach (string file in files)
				{
					ModItem<Texture2D> item = new ModItem<Texture2D>(new FileInfo(file));
					string idPart = item.id.Substring(0, item.id.LastIndexOf('_'));
					PCC.Part part = partsSet.map.TryGetValue(idPart, null);
					if (part == null)
					{
						part = new PCC.Part
						{
							id = idPart,
							partsSet = partsSet,
							bodySet = bodySet
						};
						// The colour set depends only on the parts set's folder name: body and
						// face give Skin, hair and subhair give Hair, eye gives Eye, and every
						// other name gives Cloth. It is set only when the part is first created.
						part.setting.colors1 = partsSet.id switch
						{
							"body" or "face" => PCC.Part.Colors.Skin,
							"hair" or "subhair" => PCC.Part.Colors.Hair,
							"eye" => PCC.Part.Colors.Eye,
							_ => PCC.Part.Colors.Cloth
						};
						partsSet.map[idPart] = part;
						// The key is "body set/parts set/part", for example "female/hair/x_y".
						this.allParts[bodySet.id + "/" + partsSet.id + "/" + idPart] = part;
					}
					// Several textures of one part land here under different keys; a repeated key
					// replaces the earlier texture.
					part.modTextures[item.id.Substring(idPart.Length + 1)] = item;
				}
				bodySet.map[partsSet.id] = partsSet;
			}
			this.bodySets[bodySet.id] = bodySet;
		}
		this.uniforms.Import("uniforms");
	}

	public PCC.BodySet GetBodySet(string id)
	{
		// Asks the map with null as the fallback, so an unknown id gives null rather than
		// throwing.
		return this.bodySets.TryGetValue(id, null);
	}

	public PCC.BodySet GetDefaultBodySet()
	{
		return this.GetBodySet("female");
	}

	public Color ApplyColorMod(Color c)
	{
		// Only the colour channels are scaled and alpha is kept, so a colorMod of 0.8 turns (1,
		// 0.5, 0, 1) into (0.8, 0.4, 0, 1).
		return new Color(c.r * this.colorMod, c.g * this.colorMod, c.b * this.colorMod, c.a);
	}
}
