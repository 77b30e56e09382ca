using UnityEngine;

/// <summary>
/// Order matters: actor sources and the core must exist before the managers initialize.
/// </summary>
public class PCCTool : MonoBehaviour
{
	private void Start()
	{
		CoreEmu instance = CoreEmu.Instance;
		MOD.actorSources.Initialize();
		PCCManager.current.Init();
		SpriteVariationManager.current.Init();
	}
}
