// Stand-in for the game engine's audio (UnityEngine, UnityEngine.Audio): no sound is output. An
// AudioSource keeps its clip and settings; with no clip it plays nothing. A clip starts on the
// frame after the play call (and its delay), from the time and volume set by then; its time runs
// with the frames and playing ends at the clip's end unless it loops. It prints a line when it
// starts or stops a clip, what a speaker would let be heard. WWW reads a file; a WAV file's header
// gives the clip's length.
using System;
using System.IO;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	public class AudioClip : Object
	{
		public float length;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public float volume = 1f, pitch = 1f, time;

		public bool loop, isPlaying;

		private float delay;

		private bool started;

		public void PlayDelayed(float delay)
		{
			if (this.clip == null)
			{
				return;
			}
			this.delay = delay;
			this.started = false;
			this.isPlaying = true;
		}

		public void Stop()
		{
			if (this.isPlaying && this.started)
			{
				Console.WriteLine($"[audio] stop {this.clip.name} at {this.time:0.##}s volume {this.volume:0.##} pitch {this.pitch:0.##}");
			}
			this.isPlaying = false;
			this.time = 0f;
		}

		internal override void EngineUpdate()
		{
			if (!this.isPlaying)
			{
				return;
			}
			if (this.delay > 0f)
			{
				this.delay -= Time.deltaTime;
				return;
			}
			if (!this.started)
			{
				this.started = true;
				Console.WriteLine($"[audio] play {this.clip.name} at {this.time:0.##}s volume {this.volume:0.##} pitch {this.pitch:0.##}{(this.loop ? " loop" : "")}");
			}
			this.time += Time.deltaTime;
			if (this.time >= this.clip.length)
			{
				if (this.loop)
				{
					this.time %= this.clip.length;
					return;
				}
				Console.WriteLine($"[audio] end {this.clip.name}");
				this.isPlaying = false;
				this.time = 0f;
			}
		}
	}

	public class WWW : IDisposable
	{
		private readonly string path;

		private readonly byte[] bytes;

		public WWW(string url)
		{
			this.path = url;
			this.bytes = File.ReadAllBytes(url);
		}

		// The length from the WAV header: the data chunk's size over the bytes a second.
		public AudioClip GetAudioClip(bool threeD, bool stream)
		{
			int channels = 1, rate = 1, bits = 8, dataSize = 0;
			for (int i = 12; i + 8 <= this.bytes.Length; i += 8 + BitConverter.ToInt32(this.bytes, i + 4))
			{
				string chunk = System.Text.Encoding.ASCII.GetString(this.bytes, i, 4);
				if (chunk == "fmt ")
				{
					channels = BitConverter.ToInt16(this.bytes, i + 10);
					rate = BitConverter.ToInt32(this.bytes, i + 12);
					bits = BitConverter.ToInt16(this.bytes, i + 22);
				}
				else if (chunk == "data")
				{
					dataSize = BitConverter.ToInt32(this.bytes, i + 4);
				}
			}
			return AudioClip.Create(Path.GetFileNameWithoutExtension(this.path), dataSize / (channels * bits / 8), channels, rate, stream);
		}

		// The file's bytes are managed memory; there is no download to release.
		public void Dispose()
		{
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object
	{
	}
}
