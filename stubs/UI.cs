// Stand-in for the game engine's UI widgets (UnityEngine.UI): the fields the game's code sets
// and reads; nothing is drawn and there is no layout engine.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Text : Graphic
	{
		public string text = "";
	}
}
