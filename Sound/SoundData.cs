/*
 * Describes one playable sound: clip, mixer output, volume, pitch, chance, spatial and fade
 * settings, plus optional variations with their own clip, volume and pitch. Play and Stop hand the
 * asset to the current sound manager. EditorPlay does so only in play mode and records BGM assets
 * in lastEditorBGM, which BGMData parts read.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Core;
using Sound;
using Tween;
using UnityEngine.Audio;

public class SoundData : ScriptableObject
{
	/// <summary>
	/// Values are explicit and spaced out, with BGM kinds between 10 and 30 and jingles at 100.
	/// Unity stores enum fields by number, so changing a value changes what existing assets mean.
	/// </summary>
	public enum Type
	{
		Default		= 0,

		BGM			= 10,
		BGMBattle	= 20,
		BGMBattleBoss	= 21,

		BGMTemp		= 30,

		Jingle		= 100,

	}

	public enum VariationPlayMethod
	{
		Sequence,
		RandomSkip,
		Random,
	}

	[Serializable]
	public class Variation
	{ 
		public AudioClip clip;
		[Range(0, 2)]
		public float volume= 0.5f;
		[Range(-5, 5)]
		public float pitch = 1;
	}

	public AudioClip clip;
	public AudioMixerGroup output;
	
	public bool allowMultiple = true;
	public int loop;

	[Range(0, 2)]
	public float volume = 0.5f;
	
	public bool skipIfPlaying;
	public bool important;
	public bool alwaysPlay;
	public bool fadeAtStart;

	public float delay;
	public float startAt;
	public float fadeLength;

	public Type type;

	[Range(0, 5)]
	public float spatial;

	[Range(-5, 5)]
	public float pitch;

	[Range(-1, 1)]
	public float randomPitch;

	[Range(0, 1)]
	public float chance = 1;

	[Range(0, 1)]
	public float reverbMix = 1;

	public float minInterval;

	public VariationPlayMethod variationPlayMethod;
	public bool noSameSound;
	public bool volumeAsMTP;

	public Variation[] variations;

	public SoundData extraData;


	/// <summary>
	/// Runtime state that is not serialized is kept on the shared asset, so every player of this
	/// data sees the same values.
	/// </summary>
	[NonSerialized] public int variationIndex;
	[NonSerialized] public Variation lastVariation;
	[NonSerialized] public float lastPlayed;
	[NonSerialized] public float altLastPlayed;

	public void Play() { SoundManager.current.Play(this); }

	public static BGMData lastEditorBGM;
	public static Action<SoundData> EditorPlaySpatial;

	public void EditorPlay()
	{
		if(!Application.isPlaying) return;

		if(this is BGMData) 
			lastEditorBGM = this as BGMData;
		
		SoundManager.current.Play(this);
	}

	/// <summary>
	/// Calls the static EditorPlaySpatial delegate, which must be assigned before this runs.
	/// </summary>
	public void _EditorPlaySpatial() { EditorPlaySpatial(this); }
	public void Stop() { SoundManager.current.Stop(this);}
}
