/// <summary>
/// Ordered from Crude at -1 to Artifact at 4; Random is a separate -999.
/// </summary>
public enum Rarity
{
	Random = -999,
	Crude = -1,
	Normal = 0,
	Superior = 1,
	Legendary = 2,
	Mythical = 3,
	Artifact = 4
}
