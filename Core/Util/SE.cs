using Sound;

namespace Core.Util
{
	// Sound effects that the UI plays by id.
	public static class SE
	{
		public static void ClickGeneral()
		{
			SoundManager.current.Play("click");
		}
	}
}
