using UnityEngine;

// The core that tool scenes run with, made on first use.
public class CoreEmu : BaseCore
{
	private static CoreEmu _Instance;

	public new static CoreEmu Instance
	{
		get
		{
			if (CoreEmu._Instance == null)
			{
				CoreEmu._Instance = new GameObject("CoreEmu").AddComponent<CoreEmu>();
			}
			return CoreEmu._Instance;
		}
	}
}
