/// <summary>
/// Four site kinds, numbered 0 to 3 from Nefia to NefiaWater.
/// </summary>
public enum ElomapSiteType
{
	Nefia,
	Treasure,
	Mob,
	NefiaWater
}
