using BepInEx;

// The mod that the chainloader tests load: one plugin.
[BepInPlugin("test.plugin", "Test Plugin", "1.0")]
public class TestPlugin : BaseUnityPlugin
{
	public bool awoken;

	void Awake()
	{
		this.awoken = true;
	}
}
