/*
 * Holds a character's look as a map from parts set id to a three-string array, with all lookups
 * resolved through PCCManager.current. Randomize, SetRandomPart and ChangePart choose parts and
 * then funnel into SetPart, which settles the colour and writes the entry. A separate colors
 * dictionary remembers the last colour of each parts set, so a removed part can come back in its
 * old colour. Each method that changes the data sets isDirty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class PCCData
{
	/// <summary>
	/// Only this field is written to JSON; index 0 is the body set id, 1 the part id, and 2 the
	/// colour string without the leading #.
	/// </summary>
	[JsonProperty]
	public Dictionary<string, string[]> map = new Dictionary<string, string[]>();

	/// <summary>
	/// RemovePart leaves this untouched, so SetPart with no colour can fall back to the last colour
	/// used for that parts set.
	/// </summary>
	public Dictionary<string, string> colors = new Dictionary<string, string>();

	public bool isDirty = true;

	/// <summary>
	/// Backing int for figure; it is not serialized.
	/// </summary>
	private int f;

	public int tempLeft;

	public int tempRight;

	public RideData ride;

	public bool isUnique;

	public Color lastHairColor;

	public PCCState state;

	public PCCManager pccm
	{
		get
		{
			return PCCManager.current;
		}
	}

	public Figure figure
	{
		get
		{
			return this.f.ToEnum<Figure>();
		}
		set
		{
			this.f = (int)value;
		}
	}

	public class RideData
	{
		public float x;

		public float y;

		public float jump;

		public float z;
	}

	public void Set(PCCData data)
	{
		this.map.Set(data.map);
		this.isDirty = true;
	}

	/// <summary>
	/// The body set defaults to female. A non-white hair colour is kept in lastHairColor before
	/// parts change, because white is what GetHairColor returns when no hair colour exists.
	/// </summary>
	public void Randomize(string idBodySet = null, PCCGenProfile gen = null, bool randomizeHairColor = true)
	{
		if (gen == null)
		{
			gen = this.pccm.genBody;
		}
		if (idBodySet == null)
		{
			idBodySet = "female";
		}
		PCC.BodySet bodySet = this.pccm.GetBodySet(idBodySet);
		Color hairColor = this.GetHairColor(false);
		if (hairColor != Color.white)
		{
			this.lastHairColor = hairColor;
		}
		this.isDirty = true;
		foreach (PCCGenProfile.Part part in gen.parts)
		{
			this.SetRandomPart(bodySet, part.name, part.nullChance, part.tag.IsEmpty(gen.tag));
			// Puts the remembered colour back over the random one; if the pick removed hair,
			// SetColor finds no entry and does nothing.
			if (part.name == "hair" && !randomizeHairColor)
			{
				this.SetColor(part.name, this.lastHairColor);
			}
		}
	}

	public PCC.BodySet GetBodySet()
	{
		// Falls back to the manager's default set when there is no body entry.
		return this.GetPart("body")?.bodySet ?? this.pccm.GetDefaultBodySet();
	}

	public PCC.BodySet GetBodySet2()
	{
		return this.pccm.GetBodySet(this.map.TryGetValue("body", null)[0]);
	}

	public string[] GetRaw(string id)
	{
		return this.map.TryGetValue(id, null);
	}

	public PCC.Part GetPart(string idPartsSet)
	{
		string[] raw = this.map.TryGetValue(idPartsSet, null);
		if (raw == null)
		{
			return null;
		}
		PCC.BodySet bodySet = this.pccm.GetBodySet(raw[0]);
		return bodySet.map[idPartsSet].GetPart(raw[1], false);
	}

	public void Reset()
	{
		// Keeps only face, body, hair, subhair and eye; the loop walks a ToList snapshot because
		// removing from a Dictionary while enumerating it throws.
		foreach (KeyValuePair<string, string[]> keyValuePair in this.map.ToList<KeyValuePair<string, string[]>>())
		{
			if (!(keyValuePair.Key == "face") && !(keyValuePair.Key == "body") && !(keyValuePair.Key == "hair") && !(keyValuePair.Key == "subhair") && !(keyValuePair.Key == "eye"))
			{
				this.map.Remove(keyValuePair.Key);
			}
		}
		this.isDirty = true;
	}

	public void RemovePart(string idPartsSet)
	{
		this.map.Remove(idPartsSet);
		this.isDirty = true;
	}

	public void SetPart(PCC.Part part)
	{
		string[] raw = this.GetRaw(part.partsSet.id);
		string strColor;
		// An existing entry's colour wins over a random one, so swapping a part keeps its colour.
		if (raw != null && raw[2] != null)
		{
			strColor = raw[2];
		}
		else
		{
			strColor = part.GetRandomColor();
		}
		this.SetPart(part.partsSet.id, part.bodySet.id, part.id, strColor);
	}

	/// <summary>
	/// Colour order is the argument, else the current entry's colour even if that is null, else the
	/// remembered colour. For example, after RemovePart("hair"), SetPart("hair", "female", "3")
	/// reuses the hair colour from colors. A null idBodySet removes the entry instead.
	/// </summary>
	public void SetPart(string idPartsSet, string idBodySet, string idPart = null, string strColor = null)
	{
		if (strColor == null)
		{
			string[] array = this.map.TryGetValue(idPartsSet, null);
			if (array != null)
			{
				strColor = array[2];
			}
			else if (this.colors.ContainsKey(idPartsSet))
			{
				strColor = this.colors[idPartsSet];
			}
		}
		if (idBodySet == null)
		{
			this.map.Remove(idPartsSet);
		}
		else
		{
			this.map[idPartsSet] = new string[]
			{
				idBodySet,
				idPart,
				strColor
			};
			this.colors[idPartsSet] = strColor;
		}
		this.isDirty = true;
	}

	public void SetFirstPart(string idPartsSet, string idBodySet)
	{
		// Takes whichever part FirstItem returns from the parts set's map; the null colour lets
		// SetPart reuse an existing or remembered colour.
		PCC.Part part = this.pccm.GetBodySet(idBodySet).map[idPartsSet].map.FirstItem<string, PCC.Part>();
		this.SetPart(idPartsSet, idBodySet, part.id, null);
	}

	public void SetRandomPart(PCC.BodySet bodySet, string idPartSet, int nullchance = 0, string tag = null)
	{
		PCC.Part randomPart = PCC.GetRandomPart(bodySet, idPartSet, nullchance, tag);
		// An empty pick removes the part, except for body, which falls back to the first body part
		// so that a body always remains.
		if (randomPart == null)
		{
			if (idPartSet == "body")
			{
				this.SetFirstPart("body", bodySet.id);
				return;
			}
			this.RemovePart(idPartSet);
			return;
		}
		else
		{
			this.SetPart(randomPart);
		}
	}

	/// <summary>
	/// Steps through the available parts: forward, or back when a is negative.
	/// </summary>
	public void ChangePart(string idPartsSet, int a)
	{
		List<PCC.Part> availableParts = PCC.GetAvailableParts(this.GetBodySet(), idPartsSet, null);
		if (a < 0)
		{
			// Reversing the list makes NextItem step backwards.
			availableParts.Reverse();
		}
		PCC.Part part = this.GetPart(idPartsSet);
		part = availableParts.NextItem(part);
		if (part != null)
		{
			this.SetPart(part);
		}
	}

	public void SetColor(string idPartsSet, Color color)
	{
		this.SetColor(idPartsSet, ColorUtility.ToHtmlStringRGBA(color));
	}

	public void SetColor(string idPartsSet, string strColor)
	{
		string[] array = this.map.TryGetValue(idPartsSet, null);
		// With no entry nothing changes, not even the remembered colour.
		if (array == null)
		{
			return;
		}
		array[2] = strColor;
		this.colors[idPartsSet] = strColor;
		this.isDirty = true;
	}

	public void SetRandomColor(string idPartsSet)
	{
		PCC.Part part = this.GetPart(idPartsSet);
		if (part == null)
		{
			return;
		}
		this.SetColor(idPartsSet, part.GetRandomColor());
	}

	public void SetFigure(Figure _figure)
	{
		this.figure = _figure;
		this.isDirty = true;
	}

	/// <summary>
	/// Looks up the entry's colour, then the remembered colour, and otherwise returns mid grey.
	/// </summary>
	public Color GetColor(string idPartsSet)
	{
		string[] array = this.map.TryGetValue(idPartsSet, null);
		Color color;
		if (array != null && !array[2].IsEmpty())
		{
			ColorUtility.TryParseHtmlString("#" + array[2], out color);
			return color;
		}
		if (this.colors.ContainsKey(idPartsSet))
		{
			ColorUtility.TryParseHtmlString("#" + this.colors[idPartsSet], out color);
			return color;
		}
		return new Color(0.5f, 0.5f, 0.5f, 1f);
	}

	public Color GetHairColor(bool applyMod = false)
	{
		// Hair without an entry or with an empty colour falls back to subhair; with neither, white
		// is returned.
		string[] array = this.map.TryGetValue("hair", null);
		if (array == null || array[2].IsEmpty())
		{
			array = this.map.TryGetValue("subhair", null);
		}
		if (array != null && !array[2].IsEmpty())
		{
			Color color;
			ColorUtility.TryParseHtmlString("#" + array[2], out color);
			if (applyMod)
			{
				color = PCCManager.current.ApplyColorMod(color);
			}
			return color;
		}
		return Color.white;
	}

	public void SwitchGender(bool changeParts = true)
	{
		PCC.BodySet bodySet = this.GetBodySet();
		string id = bodySet.id;
		// Female becomes male; any other id becomes female.
		string idOther = (bodySet.id == "female") ? "male" : "female";
		if (changeParts)
		{
			foreach (string[] array in this.map.Values)
			{
				if (array[0] == id)
				{
					array[0] = idOther;
				}
			}
		}
		else if (this.map.ContainsKey("body"))
		{
			// Without changeParts only the body moves; the other parts keep their body set.
			this.map["body"][0] = idOther;
		}
		// If the body entry does not resolve in the new set, the first body part of that set is
		// used.
		if (this.GetPart("body") == null)
		{
			this.SetFirstPart("body", idOther);
		}
		this.isDirty = true;
	}

	public static PCCData Create(string idBodySet)
	{
		PCCData pccdata = new PCCData();
		pccdata.SetFirstPart("body", idBodySet);
		return pccdata;
	}

	public void Export(string fileName)
	{
		IO.SaveFile(PCCManager.exportPath + fileName.TryAddExtension("json"), this, false, null);
	}

	public static PCCData Import(string fileName)
	{
		return IO.LoadFile<PCCData>(PCCManager.exportPath + fileName.TryAddExtension("json"), false, null);
	}
}
