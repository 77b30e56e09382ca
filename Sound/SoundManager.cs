using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace Sound
{
	/// <summary>
	/// Plays SoundData on SoundSources, keeps the BGM and keeps the BGM playlist going.
	/// </summary>
	public class SoundManager : MonoBehaviour
	{
		public static SoundManager current;

		public List<SoundData> sounds = new List<SoundData>();

		[NonSerialized] public SoundSource currentBGM;
		[NonSerialized] public Playlist currentPlaylist;

		List<SoundSource> pool = new List<SoundSource>();
		bool playlistSongPlayed;
		Playlist songPlaylist;

		public AudioSource sourceBGM { get { return currentBGM ? currentBGM.source : null; } }

		void Awake()
		{
			current = this;
		}

		public SoundSource Play(string id)
		{
			return Play(sounds.Find(s => s.name == id));
		}

		public SoundSource Play(SoundData data)
		{
			return Play(data, default(Vector3));
		}

		/// <summary>
		/// Null when the data's settings say not to play: its chance fails, it played less than
		/// minInterval ago, or it is playing and skipIfPlaying is set. A BGMData becomes the BGM.
		/// </summary>
		public SoundSource Play(SoundData data, Vector3 pos, float mtp = 1)
		{
			var bgm = data as BGMData;
			return bgm ? PlayBGM(bgm) : PlaySource(data, pos, mtp);
		}

		SoundSource PlaySource(SoundData data, Vector3 pos, float mtp, float fadeIn = 0)
		{
			if(!data)
				return null;
			if(data.chance < 1 && UnityEngine.Random.value >= data.chance)
				return null;
			if(data.minInterval > 0 && data.lastPlayed > 0 && Time.timeSinceLevelLoad - data.lastPlayed < data.minInterval)
				return null;

			foreach(var playing in pool)
			{
				if(playing.data != data || !playing.source.isPlaying)
					continue;
				if(data.skipIfPlaying)
					return null;
				if(!data.allowMultiple)
					playing.Stop();
			}

			var clip = data.clip;
			var volume = data.volume;
			var pitch = 1f;
			var variation = PickVariation(data);
			if(variation != null)
			{
				clip = variation.clip;
				volume = data.volumeAsMTP ? volume * variation.volume : variation.volume;
				pitch = variation.pitch;
			}

			var ss = GetFreeSource();
			ss.data = data;
			ss.transform.position = data.spatial > 0 ? pos : default(Vector3);
			var source = ss.source;
			source.clip = clip;
			source.volume = volume * mtp;
			source.pitch = pitch + data.pitch + UnityEngine.Random.Range(-Math.Abs(data.randomPitch), Math.Abs(data.randomPitch));
			source.loop = data.loop != 0;
			source.time = data.startAt;
			var bgm = data as BGMData;
			if(bgm != null && bgm.song != null && bgm.song.parts.Count > 0)
				source.time = bgm.song.parts[bgm.song.index].start;
			// fadeIn, or the data's fadeLength when it fades at start, fades it in from silence.
			var fade = fadeIn > 0 ? fadeIn : (data.fadeAtStart ? data.fadeLength : 0);
			if(fade > 0)
			{
				source.volume = 0;
				ss.tweenFade = source.DOFade(volume * mtp, fade);
			}
			source.PlayDelayed(data.delay);
			data.lastPlayed = Time.timeSinceLevelLoad;

			if(data.extraData)
				Play(data.extraData, pos, mtp);
			return ss;
		}

		/// <summary>
		/// Sequence steps through the variations, RandomSkip steps 1 to count-1 past the last one, so
		/// it never repeats it, and Random picks any; noSameSound never repeats the variation played
		/// last.
		/// </summary>
		SoundData.Variation PickVariation(SoundData data)
		{
			var count = data.variations == null ? 0 : data.variations.Length;
			if(count == 0)
				return null;

			int index;
			switch(data.variationPlayMethod)
			{
				case SoundData.VariationPlayMethod.Sequence:
					index = data.variationIndex % count;
					break;
				case SoundData.VariationPlayMethod.RandomSkip:
					index = (data.variationIndex - 1 + UnityEngine.Random.Range(1, count)) % count;
					break;
				default:
					index = UnityEngine.Random.Range(0, count);
					break;
			}
			if(data.noSameSound && count > 1 && data.variations[index] == data.lastVariation)
				index = (index + 1) % count;

			data.variationIndex = index + 1;
			data.lastVariation = data.variations[index];
			return data.lastVariation;
		}

		/// <summary>
		/// As in the engine, a finished source is destroyed rather than reused, so whoever still
		/// holds it finds it gone and cannot stop a later sound.
		/// </summary>
		SoundSource GetFreeSource()
		{
			foreach(var ss in pool.ToArray())
			{
				if(!ss.source.isPlaying)
				{
					pool.Remove(ss);
					Destroy(ss.gameObject);
				}
			}
			var go = new GameObject("SoundSource");
			var source = go.AddComponent<SoundSource>();
			source.source = go.AddComponent<AudioSource>();
			pool.Add(source);
			return source;
		}

		public void Stop(SoundData data)
		{
			foreach(var ss in pool)
			{
				if(ss.data == data && ss.source.isPlaying)
					ss.Stop();
			}
		}

		public SoundSource GetSoundSource(string name)
		{
			return pool.Find(ss => ss.data && ss.data.name == name && ss.source.isPlaying);
		}

		/// <summary>
		/// Replaces the BGM; startAt sets the time it starts from and fadeIn fades it in. A
		/// playlist's song that is replaced fades out over its playlist's fadeOutTime, then stops.
		/// </summary>
		public SoundSource PlayBGM(BGMData data, float startAt = 0, float fadeIn = 0)
		{
			var old = currentBGM;
			if(old && old.source.isPlaying)
			{
				if(songPlaylist && songPlaylist.fadeOutTime > 0 && songPlaylist.currentItem != null && old.data == songPlaylist.currentItem.data)
				{
					DOTween.Kill(old.source);
					old.tweenFade = old.source.DOFade(0, songPlaylist.fadeOutTime).OnComplete(old.Stop);
				}
				else
					old.Stop();
			}

			currentBGM = PlaySource(data, default(Vector3), 1, fadeIn);
			if(!currentBGM)
				return null;
			if(startAt > 0)
				currentBGM.source.time = startAt;
			return currentBGM;
		}

		/// <summary>
		/// A different playlist saves the old one's state and takes over; its first song comes
		/// after its startTime.
		/// </summary>
		public void SetBGMPlaylist(Playlist playlist)
		{
			if(playlist == currentPlaylist)
				return;
			if(currentPlaylist)
				currentPlaylist.SaveState();
			currentPlaylist = playlist;
			playlistSongPlayed = false;
			if(!playlist)
				return;
			playlist.OnSwitched();
			playlist.remainingInterval = playlist.startTime;
		}

		/// <summary>
		/// While the playlist's song plays its playedTime counts; otherwise, after the interval
		/// (startTime at first), the playlist plays its next song.
		/// </summary>
		void Update()
		{
			var playlist = currentPlaylist;
			if(!playlist)
				return;

			if(playlist.currentItem != null && currentBGM && currentBGM.data == playlist.currentItem.data && sourceBGM.isPlaying)
			{
				playlist.playedTime += Time.deltaTime;
				playlistSongPlayed = true;
				songPlaylist = playlist;
				return;
			}
			if(playlistSongPlayed)
			{
				playlistSongPlayed = false;
				playlist.remainingInterval = playlist.interval;
			}
			playlist.remainingInterval -= Time.deltaTime;
			if(playlist.remainingInterval <= 0)
				playlist.Play();
		}
	}
}
