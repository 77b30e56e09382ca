/*
 * Tests the sound manager: one-shot sounds, emitters and UI sound behaviours, ambience timing, BGM
 * playlists and parts, refusals from play settings, and variation picking. Each test clears the
 * engine and builds the sound scene. Several tests call Stop before each try because
 * GetSoundSource is expected to return null once a sound has stopped, so only a new play counts.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using Sound;
using UnityEngine;
using Xunit;

public class SoundTests
{
	readonly SoundManager sm;

	public SoundTests()
	{
		Engine.Clear();
		sm = Scenes.SoundScene();
	}

	SoundData Data(string id) => sm.sounds.Find(s => s.name == id);

	/// <summary>
	/// Adds one frame past the truncated count, so at least the given time passes. With frameTime
	/// f, 0.25 s runs ⌊0.25 / f⌋ + 1 frames.
	/// </summary>
	static void RunSeconds(float seconds) => Engine.RunFrames((int)(seconds / Engine.frameTime) + 1);

	[Fact]
	public void ASoundPlaysAndStops()
	{
		SoundData hit = Data("se_hit");
		hit.Play();
		SoundSource source = sm.GetSoundSource("se_hit");
		Assert.True(source.source.isPlaying);
		Assert.Equal("se_hit", source.source.clip.name);
		hit.Stop();
		Assert.False(source.source.isPlaying);
	}

	[Fact]
	public void EmittersAndBehavioursPlayWhileEnabled()
	{
		GameObject go = new GameObject("Emitter");
		go.SetActive(false);
		SoundEmitter emitter = go.AddComponent<SoundEmitter>();
		emitter.data = Data("se_hit");
		emitter.data.spatial = 1;
		emitter.delay = 0.2f;
		emitter.spatial = emitter.stopOnDestroy = true;
		go.transform.position = new Vector3(3, 4, 5);
		go.SetActive(true);
		// Nothing plays during the 0.2 s delay. By 0.25 s it plays at the object's x and y, with z
		// set to 0, and deactivating the object stops it.
		Assert.Null(emitter.source);
		RunSeconds(0.25f);
		Assert.True(emitter.source.source.isPlaying);
		Assert.Equal(new Vector3(3, 4, 0), emitter.source.transform.position);
		go.SetActive(false);
		Assert.False(emitter.source.source.isPlaying);

		GameObject button = new GameObject("Button");
		button.SetActive(false);
		SoundBehaviour behaviour = button.AddComponent<SoundBehaviour>();
		behaviour.data = Data("se_hit");
		button.SetActive(true);
		// The behaviour plays on enable and stops on disable. Disabling it must not stop BGM that
		// started meanwhile.
		Assert.True(behaviour.source.source.isPlaying);
		button.SetActive(false);
		Assert.False(behaviour.source.source.isPlaying);
		button.SetActive(true);
		RunSeconds(0.4f);
		sm.PlayBGM((BGMData)Data("bgm_field"));
		button.SetActive(false);
		Assert.True(sm.sourceBGM.isPlaying);
		behaviour.SE_ClickGeneral();
		Assert.NotNull(sm.GetSoundSource("click"));
	}

	[Fact]
	public void AmbienceEmitsByCountByTimeAndAtNightFromTheDayList()
	{
		AmbienceData ambience = ScriptableObject.CreateInstance<AmbienceData>();
		ambience.listDay = new List<SoundData> { Data("se_hit") };
		ambience.listNight = new List<SoundData>();
		ambience.minInterval = 3;
		Vector3 pos = default;
		List<bool> emitted = new List<bool>();
		for (int i = 0; i < 7; i++)
		{
			Data("se_hit").Stop();
			ambience.TryEmit(true, ref pos);
			emitted.Add(sm.GetSoundSource("se_hit") != null);
		}
		// With a minInterval of 3 and the default interval type, the sound plays on the 1st, 4th
		// and 7th tries, once in every three.
		Assert.Equal(new[] { true, false, false, true, false, false, true }, emitted);

		// Delta counts time instead of tries. It plays, refuses straight after, and plays again
		// after 3.1 s.
		ambience.intervalType = AmbienceData.IntervalType.Delta;
		Data("se_hit").Stop();
		ambience.TryEmit(true, ref pos);
		Assert.NotNull(sm.GetSoundSource("se_hit"));
		Data("se_hit").Stop();
		ambience.TryEmit(true, ref pos);
		Assert.Null(sm.GetSoundSource("se_hit"));
		RunSeconds(3.1f);
		Data("se_hit").Stop();
		ambience.TryEmit(true, ref pos);
		Assert.NotNull(sm.GetSoundSource("se_hit"));

		Data("se_hit").Stop();
		// The night list is empty, so EmitNight falls back to the day list.
		ambience.EmitNight();
		Assert.NotNull(sm.GetSoundSource("se_hit"));
	}

	[Fact]
	public void APlaylistFromItsListRunsIntoItsNextSong()
	{
		Playlist playlist = Scenes.StreamingPlaylist("Default");
		sm.SetBGMPlaylist(playlist);
		RunSeconds(0.6f);
		Assert.Equal("song_a.wav", sm.currentBGM.data.name);
		// After 0.6 s, song_a is still fading in. By 0.9 s it reaches its own volume, 0.8. It
		// stops by 1.8 s, and song_b, whose clip is 1.5 s long, is playing by 2.2 s.
		Assert.InRange(sm.sourceBGM.volume, 0.1f, 0.7f);
		RunSeconds(0.3f);
		Assert.Equal(0.8f, sm.sourceBGM.volume);
		RunSeconds(0.9f);
		Assert.False(sm.sourceBGM.isPlaying);
		RunSeconds(0.4f);
		Assert.Equal("song_b.wav", sm.currentBGM.data.name);
		Assert.True(sm.sourceBGM.isPlaying);
		Assert.Equal(1.5f, sm.sourceBGM.clip.length);
	}

	[Fact]
	public void AFailedBgmFadesAndStopsAndAPartRestartsIt()
	{
		BGMData battle = (BGMData)Data("bgm_battle");
		battle.song.pitchDuration = 2;
		battle.EditorPlay();
		Engine.RunFrames(3);
		battle.song.parts[2].Play();
		Assert.Equal(2, battle.song.index);
		// Playing part 2 moves the song index to 2 and the source to 3 s.
		Assert.Equal(3f, sm.sourceBGM.time);
		battle.song.parts[2].Fail();
		RunSeconds(0.5f);
		AudioSource source = sm.sourceBGM;
		// After Fail, the volume fades through 0.1 to 0.4 at 0.5 s with the pitch bent. By 1.1 s
		// the BGM has stopped at volume 0, and the pitch no longer changes afterwards.
		Assert.InRange(source.volume, 0.1f, 0.4f);
		Assert.NotEqual(1f, source.pitch);
		RunSeconds(0.6f);
		Assert.False(source.isPlaying);
		Assert.Equal(0f, source.volume);
		float pitch = source.pitch;
		RunSeconds(0.3f);
		Assert.Equal(pitch, source.pitch);
	}

	[Fact]
	public void TheBgmListIsRebuiltInIdOrder()
	{
		CoreEmu core = CoreEmu.Instance;
		((BGMData)Data("bgm_battle")).RebuildBGMList();
		// Battle's RebuildBGMList refills core.bgms with field first, then battle.
		Assert.Equal(new[] { "bgm_field", "bgm_battle" }, core.bgms.Select(b => b.name));
	}

	[Fact]
	public void PlaySettingsCanRefuse()
	{
		SoundData hit = Data("se_hit");
		hit.chance = 0;
		// A chance of 0 refuses every play. A minInterval of 1 allows one play, refuses an
		// immediate second and allows another after 1.1 s.
		Assert.Null(sm.Play(hit));
		hit.chance = 1;
		hit.minInterval = 1;
		Engine.RunFrames(1);
		Assert.NotNull(sm.Play(hit));
		Assert.Null(sm.Play(hit));
		RunSeconds(1.1f);
		Assert.NotNull(sm.Play(hit));

		hit.minInterval = 0;
		hit.skipIfPlaying = true;
		// skipIfPlaying refuses while the earlier play is still sounding.
		Assert.Null(sm.Play(hit));
		hit.skipIfPlaying = false;
		hit.allowMultiple = false;
		sm.Play(hit);
		sm.GetSoundSource("se_hit").source.Stop();
		// Without allowMultiple, repeat plays share one source, so stopping it leaves none. With
		// allowMultiple, two plays make two sources, and one survives the stop.
		Assert.Null(sm.GetSoundSource("se_hit"));
		hit.allowMultiple = true;
		sm.Play(hit);
		sm.Play(hit);
		sm.GetSoundSource("se_hit").source.Stop();
		Assert.NotNull(sm.GetSoundSource("se_hit"));
	}

	[Theory]
	[InlineData(SoundData.VariationPlayMethod.Sequence)]
	[InlineData(SoundData.VariationPlayMethod.RandomSkip)]
	[InlineData(SoundData.VariationPlayMethod.Random)]
	public void VariationsFollowTheirMethodAndNeverRepeatWithNoSameSoundOrRandomSkip(SoundData.VariationPlayMethod method)
	{
		SoundData step = Data("se_step");
		step.variationPlayMethod = method;
		// noSameSound is set for every method except RandomSkip, which must avoid repeats on its
		// own.
		step.noSameSound = method != SoundData.VariationPlayMethod.RandomSkip;
		List<string> clips = Enumerable.Range(0, 30).Select(_ => sm.Play(step).source.clip.name).ToList();
		for (int i = 1; i < clips.Count; i++)
			Assert.NotEqual(clips[i - 1], clips[i]);
		if (method == SoundData.VariationPlayMethod.Sequence)
			Assert.Equal("step1,step2,step3,step1", string.Join(",", clips.Take(4)));
		Assert.Equal(3, clips.Distinct().Count());
		Assert.Same(step.lastVariation, step.variations.First(v => v.clip.name == clips[^1]));
		step.volumeAsMTP = true;
		// With volumeAsMTP set, the source volume is the product of two volumes, 0.5 × 0.4 = 0.2.
		Assert.Equal(0.5f * 0.4f, sm.Play(step).source.volume);
	}

	[Fact]
	public void TheListFileSetsOptionsAndPerFileValuesAndDropsMissingFiles()
	{
		Playlist playlist = Scenes.StreamingPlaylist("Default");
		playlist.moldData.volume = 0.3f;
		playlist.moldData.loop = 5;
		playlist.OnSwitched();
		Assert.Equal(new[] { "song_a.wav", "song_b.wav" }, playlist.list.Select(i => i.data.name));
		// The list file sets the options: start 0.5, fade-out 0.4, interval 0.5, no shuffle. Files
		// it names that do not exist are dropped, leaving two songs.
		Assert.Equal((0.5f, 0.4f, 0.5f, false), (playlist.startTime, playlist.fadeOutTime, playlist.interval, playlist.shuffle));
		BGMData a = playlist.list[0].data, b = playlist.list[1].data;
		Assert.Equal((0.8f, 0.3f, 0), (a.volume, a.fadeLength, a.loop));
		// song_a takes its own values from the file. song_b has none and takes moldData's volume
		// 0.3 and loop 5, while moldData itself is left unchanged.
		Assert.Equal((0.3f, 5), (b.volume, b.loop));
		Assert.Equal(0.3f, playlist.moldData.volume);
	}

	[Fact]
	public void NextSkipsOnlyAfterTheFirstPlay()
	{
		Playlist playlist = Scenes.StreamingPlaylist("Default");
		playlist.Next();
		// Next does nothing before the first play. After the first play, nextIndex is 1, and Next
		// wraps it to 0 over the two entries.
		Assert.Equal(0, playlist.nextIndex);
		sm.SetBGMPlaylist(playlist);
		RunSeconds(0.6f);
		Assert.Equal(1, playlist.nextIndex);
		playlist.Next();
		Assert.Equal(0, playlist.nextIndex);
	}

	[Fact]
	public void SaveStateResumesOnlyThePlaylistsOwnSong()
	{
		Playlist playlist = Scenes.StreamingPlaylist("Default");
		sm.SetBGMPlaylist(playlist);
		RunSeconds(0.9f);
		sm.SetBGMPlaylist(null);
		SoundSource song = sm.currentBGM;
		sm.PlayBGM((BGMData)Data("bgm_field"));
		Assert.True(playlist.resumed);
		// Playing other BGM after the switch marks the playlist resumed, with lastTime between 0.2
		// and 0.6. Its song fades and stops within about 0.45 s.
		Assert.InRange(playlist.lastTime, 0.2f, 0.6f);
		RunSeconds(0.2f);
		Assert.True(song.source.isPlaying);
		Assert.InRange(song.source.volume, 0.2f, 0.6f);
		RunSeconds(0.25f);
		Assert.False(song.source.isPlaying);
		sm.SetBGMPlaylist(playlist);
		RunSeconds(0.6f);
		Assert.Equal("song_a.wav", sm.currentBGM.data.name);
		// Returning to the playlist resumes song_a at or after lastTime and clears resumed.
		Assert.True(sm.sourceBGM.time >= playlist.lastTime);
		Assert.False(playlist.resumed);

		sm.PlayBGM((BGMData)Data("bgm_field"));
		Playlist other = Scenes.StreamingPlaylist("Default");
		sm.SetBGMPlaylist(other);
		// Switching to another playlist instance leaves the first one's resumed flag false.
		Assert.False(playlist.resumed);
	}
}
