/// <summary>
/// Seven ordered levels from CriticalWeakness -2 up to Immune 4; None is 0.
/// </summary>
public enum Resist
{
	CriticalWeakness = -2,
	Weakness,
	None,
	Normal,
	Strong,
	Great,
	Immune
}
