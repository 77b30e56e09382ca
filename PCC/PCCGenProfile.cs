using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The parts sets a generator fills, each with its chance of none and the tag its parts must hold.
/// </summary>
public class PCCGenProfile : ScriptableObject
{
	[Serializable]
	public class Part
	{
		public string name;

		public int nullChance;

		public string tag;
	}

	public List<PCCGenProfile.Part> parts = new List<PCCGenProfile.Part>();

	public string tag;
}
