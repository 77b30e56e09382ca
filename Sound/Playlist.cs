using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Sound;
using Core;

public class Playlist : ScriptableObject
{
	public SoundManager SM { get { return SoundManager.current; } }

	public List<Item> list;

	[NonSerialized] public Item currentItem;

	public float fadeInTime;
	public float fadeOutTime;
	public float startTime; //bgm이 play되고 이만큼 흐른 후 플레이리스트가 시작됨
	public float interval; //다 재생된 후 다음에 노래를 재생하기까지의 간격

	public float minSwitchTime;
	
	public string streamingFolder;

	public bool shuffle;
	public bool halt;

	/// <summary>Playlist 변경 시에 현재 재생중인 BGM은 playNext인 상태로 바뀜(이후에 다시 Playlist로 변경되어도 현재 BGM은 playNext. BGM 재생 완료시 Playlist는 다음 곡 재생) 비활성화시 BGM이 지속 재생됨</summary>
	public bool nextBGMOnSwitch;
	public bool ignoreLoop;

	public bool keepBGMifSamePlaylist;

	public BGMData moldData; //path를 가져오기 위해 사용할 BGMData

	[NonSerialized] public bool initialized;
	[NonSerialized] public bool resumed;
	[NonSerialized] public float lastTime;
	[NonSerialized] public float playedTime; //재생 후 지난 시간
	[NonSerialized] public float remainingInterval; // [현 playlist가 재생된 시점(bgm이 변경되어 재생된 시점이 아님)으로 부터 시작할 시간]
	[NonSerialized] public int nextIndex;

	bool hasPlayed;

	[Serializable]
	public class Item
	{
		public BGMData data;

		[NonSerialized] public bool isLoading;
		[NonSerialized] public string path;
	}

	public void Clear()
	{
		Reset();
		list.Clear();
	}

	public void Reset()
	{
		resumed = halt = hasPlayed = false;
		currentItem = null;
		nextIndex = 0;
		lastTime = playedTime = 0;
		remainingInterval = startTime;
	}

	/// <summary>
	/// Runs once per session; a streaming folder replaces the serialized list with the entries read
	/// from its list.txt.
	/// </summary>
	void Init()
	{
		if(initialized)
			return;

		initialized = true;

		if(!streamingFolder.IsEmpty())
		{
			var folder = CorePath.CorePackage.Playlist + streamingFolder + "/";
			var strings = IO.LoadTextArray(folder + "list.txt");
			var newlist = new List<Item>();
			// Each line is "file volume fadeLength loop", space separated; blank lines and lines
			// starting with // are skipped, and missing trailing fields keep the mold's values.
			foreach(var line in strings)
			{
				var split = line.Split(' ');
				if(split.Length == 0 || split[0].IsEmpty() || split[0].StartsWith("//"))
					continue;

				var fileName = split[0];
				// "#Option start fadeOut interval shuffle" overrides settings and needs all four
				// values, or parsing throws.
				if(fileName == "#Option")
				{
					startTime = float.Parse(split[1], CultureInfo.InvariantCulture);
					fadeOutTime = float.Parse(split[2], CultureInfo.InvariantCulture);
					interval = float.Parse(split[3], CultureInfo.InvariantCulture);
					shuffle = bool.Parse(split[4]);
					continue;
				}

				// Listed files absent from disk are dropped silently.
				if(!System.IO.File.Exists(folder + split[0]))
					continue;

				// Each entry gets its own copy of moldData so per-file volume, fade and loop don't
				// touch the mold.
				var data = moldData.Instantiate();
				var item = new Item { data = data };
				item.path = folder + fileName;
				
				data.name = fileName;
				if(split.Length > 1)
					data.volume = float.Parse(split[1], CultureInfo.InvariantCulture);
				
				if(split.Length > 2)
					data.fadeLength = float.Parse(split[2], CultureInfo.InvariantCulture);
				
				if(split.Length > 3)
					data.loop = Int32.Parse(split[3]);

				newlist.Add(item);
			}
			
			list = newlist;
		}

		if(shuffle)
			Shuffle();
	}

	public List<int> ToInts()
	{
		List<int> data = new List<int>();
		foreach(var item in list)
			data.Add(item.data.id);
		return data;
	}

	public void Shuffle()
	{
		list.Shuffle();
	}

	// 플레이리스트가 set 되거나(Sound.Set()로) Update 될 때
	public void OnSwitched()
	{
		Init();
		// Switching back only restarts from the next song once something played for at least
		// minSwitchTime; otherwise the saved resume state stays.
		if(hasPlayed && nextBGMOnSwitch && playedTime >= minSwitchTime)
		{
			resumed = false;
			hasPlayed = false;
			playedTime = 0;
		}
	}

	public Item GetCurrentItem()
	{
		if(list.Count == 0)
			return null;

		// Play moves nextIndex past the song it starts, so that song is the current item.
		return currentItem ?? list[nextIndex];
	}

	public void Play()
	{
		Init();

		if(list.Count == 0 || halt)
			return;

		// A saved position from SaveState takes priority over advancing the list, and is used
		// once.
		if(resumed)
		{
			Debug.Log("#sound resuming:" + currentItem.data.name + "/" + lastTime);
			SM.PlayBGM(currentItem.data, lastTime, fadeInTime);
			SM.SetBGMPlaylist(this);
			resumed = false;
			return;
		}

		var item = list[nextIndex];
		if(item.data == null)
			return;

		// An unloaded clip starts a load and plays nothing; a later Play call picks it up once
		// loaded. isLoading prevents duplicate loads.
		if(item.data.clip)
		{
			hasPlayed = true;
			currentItem = item;
			SM.PlayBGM(item.data);
			SM.SetBGMPlaylist(this);
				
			// nextIndex points past the song now playing and wraps to 0 at the end of the list.
			nextIndex ++;
			playedTime = 0;
			if(nextIndex >= list.Count)
				nextIndex = 0;
		}
		else if(!item.isLoading)
		{
			SoundManager.current.StartCoroutine(LoadClip(item));
		}
	}

	/// <summary>
	/// Skips one entry without playing; ignored until the playlist has played once.
	/// </summary>
	public void Next()
	{
		if(!hasPlayed)
			return;

		resumed = false;
		nextIndex ++;
		if(nextIndex >= list.Count)
			nextIndex = 0;
	}

	/// <summary>
	/// Stores a resume point only if the BGM still playing is this playlist's current item.
	/// </summary>
	public void SaveState()
	{
		if(currentItem != null
			&& SM.currentBGM != null
			&& SM.currentBGM.data == currentItem.data
			&& SM.sourceBGM.isPlaying) //playlist로 먼저 Play(SM으로 부터 playlist를 받음) 후 wasPlaying 하거나 Resume을 실행할 것. 아니면 playlist가 초기화됨
		{
			resumed = true;
			lastTime = SM.sourceBGM.time;
		}
	}
	
	public IEnumerator LoadClip(Item item)
	{
		Debug.Log("#sound Loading Playlist item:" + item.data.name + "/" + item.path);
		item.isLoading = true;

		var request = new WWW(item.path);
		yield return request;

		item.data.clip = request.GetAudioClip(false, false);
		request.Dispose();
		Debug.Log("#sound Loaded Playlist Item:" + item.data.clip.length);
		item.isLoading = false;
	}
}
