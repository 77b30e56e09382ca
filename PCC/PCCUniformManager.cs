using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Stores outfit templates per role, keyed by id, with "_f" appended for the female variant.
/// </summary>
public class PCCUniformManager
{
	[JsonProperty]
	public Dictionary<string, PCCData> dict = new Dictionary<string, PCCData>();

	public static PCCData dummy = new PCCData();

	/// <summary>
	/// Only these parts sets make up a uniform; SaveUniform copies and RemoveUniform strips exactly
	/// these.
	/// </summary>
	public static string[] idPartsSet = new string[]
	{
		"pants",
		"cloth",
		"boots",
		"mantle",
		"chest",
		"belt",
		"head",
		"glove"
	};

	public void Export(string fileName = "uniforms")
	{
		IO.SaveFile(PCCManager.exportPath + fileName, this.dict, false, null);
	}

	public void Import(string fileName = "uniforms")
	{
		// A missing file leaves the current dictionary untouched instead of clearing it.
		if (!File.Exists(PCCManager.exportPath + fileName))
		{
			return;
		}
		this.dict = IO.LoadFile<Dictionary<string, PCCData>>(PCCManager.exportPath + fileName, false, null);
	}

	public PCCData GetUniform(string _id, bool male)
	{
		string key = _id + (male ? "" : "_f");
		return this.dict.TryGetValue(key, null);
	}

	/// <summary>
	/// The part arrays are copied, so later edits on the source data leave the template as it is.
	/// An empty uniform deletes its key.
	/// </summary>
	public void SaveUniform(PCCData data, string _id, bool male)
	{
		string key = _id + (male ? "" : "_f");
		PCCData pccdata = new PCCData();
		pccdata.map.Clear();
		foreach (string arg in PCCUniformManager.idPartsSet)
		{
			if (data.map.ContainsKey(arg))
			{
				pccdata.map[arg] = (string[])data.map[arg].Clone();
			}
		}
		if (pccdata.map.Count == 0)
		{
			if (this.dict.ContainsKey(key))
			{
				this.dict.Remove(key);
			}
		}
		else
		{
			this.dict[key] = pccdata;
		}
		// Writes to disk only when running in the editor.
		if (Application.isEditor)
		{
			this.Export("uniforms");
		}
	}

	public void DeleteUniform(string _id, bool male)
	{
		string key = _id + (male ? "" : "_f");
		if (this.dict.ContainsKey(key))
		{
			this.dict.Remove(key);
		}
		if (Application.isEditor)
		{
			this.Export("uniforms");
		}
	}

	/// <summary>
	/// Falls back to the other gender's uniform when allowed and none is stored for this one.
	/// </summary>
	public void Apply(PCCData data, string _id, bool male, bool canUseOtherGender)
	{
		PCCData uniform = this.GetUniform(_id, male);
		if (uniform == null && canUseOtherGender)
		{
			uniform = this.GetUniform(_id, !male);
		}
		if (uniform != null)
		{
			this.Apply(data, uniform);
		}
	}

	/// <summary>
	/// The data's uniform parts sets are replaced by copies of the uniform's.
	/// </summary>
	public void Apply(PCCData data, PCCData uniform)
	{
		this.RemoveUniform(data);
		foreach (KeyValuePair<string, string[]> keyValuePair in uniform.map)
		{
			data.map[keyValuePair.Key] = (string[])keyValuePair.Value.Clone();
		}
		data.isDirty = true;
	}

	public void RemoveUniform(PCCData data)
	{
		foreach (string arg in PCCUniformManager.idPartsSet)
		{
			if (data.map.ContainsKey(arg))
			{
				data.map.Remove(arg);
			}
		}
	}
}
