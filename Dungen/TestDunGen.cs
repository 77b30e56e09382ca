/*
 * Unity test driver that initialises the generator, passes the preview image to the converter,
 * generates at seed zero, and regenerates the current profile whenever a slider changes, showing
 * the seed as text.
 */
using UnityEngine;
using Dungen;
using UnityEngine.UI;

namespace Dungen{
	public class TestDunGen: MonoBehaviour {
		public MapGenerator profile;
		public Converter_Texture converter;
		public RawImage imagePreview;
		public Text text;

		MapGenerator currentProfile;
		void Start() {
			DunGen.Init();
			converter.imagePreview = imagePreview;
			Generate(profile, 0);
		}

		/// <summary>
		/// Loading a profile always restarts at seed zero.
		/// </summary>
		public void Load(MapGenerator profile){
			Generate(profile, 0);
		}

		public void Generate(MapGenerator profile, int seed = 0){
			currentProfile = profile;
			DunGen.Generate(currentProfile, seed);
			text.text = seed.ToString();
		}

		public void OnSliderChange(float a){
			// The slider value is truncated to an int seed, so 3.7 becomes 3.
			Generate(currentProfile, (int)a);
		}
	}
	
}
