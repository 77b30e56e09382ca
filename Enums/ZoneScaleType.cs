/// <summary>
/// Three values: None 0, Void 1 and Quest 2.
/// </summary>
public enum ZoneScaleType
{
	None,
	Void,
	Quest
}
