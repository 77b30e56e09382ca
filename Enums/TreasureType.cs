/// <summary>
/// Six treasure kinds numbered 0 to 5, with None as the zero default.
/// </summary>
public enum TreasureType
{
	None,
	BossNefia,
	BossQuest,
	Map,
	RandomChest,
	SurvivalRaid
}
