using UnityEngine;

// The game's core, the one behaviour that the game's systems reach through Instance.
public class BaseCore : MonoBehaviour
{
	public static BaseCore Instance;

	public string langCode = "EN";

	protected virtual void Awake()
	{
		BaseCore.Instance = this;
		Lang.Init(this.langCode);
		ModManager.Init(CorePath.packageCore);
	}
}
