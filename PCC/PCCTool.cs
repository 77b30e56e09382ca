using UnityEngine;

/// <summary>
/// Order matters: actor sources and the core must exist before the managers initialize.
/// </summary>
public class PCCTool : MonoBehaviour
{
	public UIPCC ui;

	/// <summary>
	/// Then the editor opens on a new character: the setting button shows the part window.
	/// </summary>
	private void Start()
	{
		CoreEmu instance = CoreEmu.Instance;
		MOD.actorSources.Initialize();
		PCCManager.current.Init();
		SpriteVariationManager.current.Init();
		this.ui.exportPath = PCCManager.exportPath;
		this.ui.onShowPalette = delegate(PCC pcc, string idPartsSet, PCC.Part part, TestActor actor)
		{
			this.ui.windowPart.SetPart(part);
		};
		this.ui.Init(PCCData.Create(PCCManager.current.GetDefaultBodySet().id), UIPCC.Mode.Full);
	}
}
