/*
 * Extends sound data with background-music settings: an id, day and night flags, a name and a song
 * made of timed parts. Editor actions on a part jump the last editor-played BGM to that part or
 * make its playing source fail.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Core;
using Sound;
using Tween;

using UnityEngine.Audio;

public class BGMData : SoundData
{
	[Serializable]
	public class SongData
	{
		public List<Part> parts = new List<Part>();

		public float fadeIn, fadeOut;
		public float failPitch;
		public float pitchDuration, failDuration;

		[NonSerialized] public int index; //curPart

		/// <summary>
		/// Kills the running fade and any tweens on the source before fading to zero and stopping.
		/// The pitch is also shifted by failPitch, up or down at random.
		/// </summary>
		public void Fail(SoundSource source, BGMData data)
		{
			if(source == null || source.source == null)
				return;

			TweenUtil.KillTween(ref source.tweenFade);
			DOTween.Kill(source);

			source.tweenFade = source.source.DOFade(0, failDuration).OnComplete(source.Stop);
			source.source.DOPitch(source.source.pitch + failPitch * (Rand.rnd(2)==0? 1 : -1), pitchDuration);
		}
	}

	[Serializable]
	public class Part
	{
		public float start = 0.5f; //// 파트 시작 시간
		public float duration = 1;

		public void Play()
		{
			if(lastEditorBGM == null)
				return;

			// Finds this part in the last editor-played song and stores its index before
			// restarting playback; it does nothing if the part belongs to another song.
			var index = lastEditorBGM.song.parts.IndexOf(this);
			if(index == -1)
				return;

			lastEditorBGM.song.index = index;

			SoundManager.current.Stop(lastEditorBGM);
			SoundManager.current.Play(lastEditorBGM);
		}

		public void Fail()
		{
			if(lastEditorBGM == null)
				return;

			var source = SoundManager.current.GetSoundSource(lastEditorBGM.name);
			if(source == null)
				return;
			
			lastEditorBGM.song.Fail(source, lastEditorBGM);
		}
	}

	public int id;
	public bool night;
	public bool day;
	public string _name;
	public SongData song;

	public void RebuildBGMList()
	{
		BaseCore.Instance.RebuildBGMList();	
	}
}
