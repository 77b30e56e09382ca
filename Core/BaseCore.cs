using Core;
using System.Collections.Generic;
using Sound;
using UnityEngine;

// The game's core, the one behaviour that the game's systems reach through Instance.
public class BaseCore : MonoBehaviour
{
	public static BaseCore Instance;

	public string langCode = "EN";

	public List<BGMData> bgms = new List<BGMData>();

	protected virtual void Awake()
	{
		BaseCore.Instance = this;
		Lang.Init(this.langCode);
		ModManager.Init(CorePath.packageCore);
	}

	public void WaitForEndOfFrame(System.Action action)
	{
		base.StartCoroutine(BaseCore.AtEndOfFrame(action));
	}

	private static System.Collections.IEnumerator AtEndOfFrame(System.Action action)
	{
		yield return new WaitForEndOfFrame();
		action();
	}

	// The BGMs among the sound data that the SoundManager holds, ordered by id.
	public void RebuildBGMList()
	{
		this.bgms.Clear();
		foreach (SoundData data in SoundManager.current.sounds)
		{
			if (data is BGMData bgm)
			{
				this.bgms.Add(bgm);
			}
		}
		this.bgms.Sort((a, b) => a.id.CompareTo(b.id));
	}
}
