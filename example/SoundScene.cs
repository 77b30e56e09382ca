/*
 * Replays the sound features outside their scene. SoundScene gives a SoundManager short mono
 * clips: a hit, a step with three variations, a click and two BGMs. SoundStart then plays a sound,
 * enables an emitter and a sound behaviour, emits ambience, and switches a streaming playlist in,
 * out and back. It prints volumes as they fade, previews and fails a BGM part, and prints the
 * rebuilt BGM list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sound;
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		public static SoundData Sound(string id, float length)
		{
			SoundData data = ScriptableObject.CreateInstance<SoundData>();
			data.name = id;
			// A mono 1000 Hz clip with length × 1000 samples lasts length seconds, so 0.2 gives
			// 200 samples.
			data.clip = AudioClip.Create(id, (int)(length * 1000), 1, 1000, false);
			return data;
		}

		public static BGMData Bgm(string id, int number, float length)
		{
			BGMData data = ScriptableObject.CreateInstance<BGMData>();
			data.name = id;
			data.id = number;
			// A length of 0 gives no clip and no loop, which is how the playlist mold is built.
			data.loop = length > 0 ? 1 : 0;
			data.clip = length > 0 ? AudioClip.Create(id, (int)(length * 1000), 1, 1000, false) : null;
			return data;
		}

		// The SoundManager with the sound data a scene would give it: placeholder clips, one with
		// variations, the click sound and two BGMs, one with song parts.
		public static SoundManager SoundScene()
		{
			SoundManager sm = new GameObject("SoundManager").AddComponent<SoundManager>();
			SoundData step = Scenes.Sound("se_step", 0.2f);
			// Each variation gets its own 0.2-second clip at volume 0.4 and pitch 1. With Random
			// and noSameSound, a pick that repeats the last variation moves on to the next one, so
			// step2 followed by step2 becomes step3.
			step.variations = new[] { "step1", "step2", "step3" }.Select(id => new SoundData.Variation { clip = Scenes.Sound(id, 0.2f).clip, volume = 0.4f, pitch = 1f }).ToArray();
			step.variationPlayMethod = SoundData.VariationPlayMethod.Random;
			step.noSameSound = true;
			BGMData battle = Scenes.Bgm("bgm_battle", 2, 4f);
			battle.song = new BGMData.SongData { failPitch = 0.3f, failDuration = 1f, pitchDuration = 1f };
			battle.song.parts.AddRange(new[] { new BGMData.Part { start = 0f }, new BGMData.Part { start = 1.5f }, new BGMData.Part { start = 3f } });
			// The order fixes the indices used below: 0 se_hit, 1 se_step, 2 click, 3 bgm_battle,
			// 4 bgm_field.
			sm.sounds.AddRange(new[] { Scenes.Sound("se_hit", 0.3f), step, Scenes.Sound("click", 0.1f), battle, Scenes.Bgm("bgm_field", 1, 3f) });
			return sm;
		}

		// The playlist asset that reads Package/Playlist/<folder>/list.txt; its songs fade in.
		public static Playlist StreamingPlaylist(string folder)
		{
			Playlist playlist = ScriptableObject.CreateInstance<Playlist>();
			playlist.streamingFolder = folder;
			playlist.moldData = Scenes.Bgm("playlist_mold", 0, 0f);
			playlist.moldData.fadeAtStart = true;
			return playlist;
		}

		static void Say(string text) => Console.WriteLine("== " + text);

		static void PrintVolume(SoundSource song, int times)
		{
			for (int i = 0; i < times; i++)
			{
				// Three frames pass between readings, so each printed line shows how far the fade
				// has moved.
				Engine.RunFrames(3);
				Console.WriteLine($"   {song.data.name}: volume {song.source.volume:0.00}");
			}
		}

		public static void SoundStart()
		{
			CoreEmu core = CoreEmu.Instance;
			SoundManager sm = Scenes.SoundScene();
			Scenes.Say("play se_hit");
			sm.Play("se_hit");
			Engine.RunFrames(12);

			Scenes.Say("enable a SoundEmitter (se_step, delay 0.2s), then a SoundBehaviour (click)");
			GameObject emitterObject = new GameObject("Emitter");
			// The object is kept inactive while data and delay are set, so the emitter is enabled
			// only once it is configured.
			emitterObject.SetActive(false);
			SoundEmitter emitter = emitterObject.AddComponent<SoundEmitter>();
			emitter.data = sm.sounds[1];
			emitter.delay = 0.2f;
			emitterObject.SetActive(true);
			GameObject button = new GameObject("Button");
			button.SetActive(false);
			button.AddComponent<SoundBehaviour>().data = sm.sounds[2];
			button.SetActive(true);
			Engine.RunFrames(20);

			Scenes.Say("ambience: day, then night falling back to the day list");
			AmbienceData ambience = ScriptableObject.CreateInstance<AmbienceData>();
			// The night list is left empty; the printed heading expects EmitNight to fall back to
			// the day list.
			ambience.listDay = new List<SoundData> { sm.sounds[0], sm.sounds[1] };
			ambience.listNight = new List<SoundData>();
			ambience.EmitDay();
			ambience.EmitNight();
			Engine.RunFrames(12);

			Scenes.Say("the streaming playlist: its first song fades in over the fadeLength list.txt gives it");
			Playlist playlist = Scenes.StreamingPlaylist("Default");
			sm.SetBGMPlaylist(playlist);
			Engine.RunFrames(18);
			Scenes.PrintVolume(sm.currentBGM, 4);

			Scenes.Say("the playlist is left and bgm_field replaces its song, which fades out over the fadeOutTime of #Option");
			sm.SetBGMPlaylist(null);
			// The song is captured before PlayBGM replaces currentBGM. songPlaylist still names
			// the playlist that was left, so PlayBGM fades this song out instead of stopping it.
			SoundSource song = sm.currentBGM;
			sm.PlayBGM((BGMData)sm.sounds[4]);
			Scenes.PrintVolume(song, 4);

			Scenes.Say("back to the playlist: it resumes its song where it was left, then goes on");
			sm.SetBGMPlaylist(playlist);
			Engine.RunFrames(120);

			Scenes.Say("preview bgm_battle, play its part 2, fail it");
			// With no playlist, Update returns at once, so the playlist cannot start a song over
			// the preview.
			sm.SetBGMPlaylist(null);
			BGMData battle = (BGMData)sm.sounds[3];
			battle.EditorPlay();
			Engine.RunFrames(10);
			battle.song.parts[1].Play();
			Engine.RunFrames(10);
			battle.song.parts[1].Fail();
			for (int i = 0; i < 4; i++)
			{
				Engine.RunFrames(8);
				// The BGM is read through SoundManager.current, because the preview and the part
				// calls replace currentBGM.
				Console.WriteLine($"   fading: volume {SoundManager.current.sourceBGM.volume:0.00} pitch {SoundManager.current.sourceBGM.pitch:0.00}");
			}
			Engine.RunFrames(10);
			battle.RebuildBGMList();
			Scenes.Say("BGM list: " + string.Join(", ", core.bgms.Select(b => b.id + " " + b.name)));
		}
	}
}
