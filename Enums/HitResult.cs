/// <summary>
/// Default 0, Outline 1, Valid 3, Invalid 4, Warning 5, NoTarget -999.
/// </summary>
public enum HitResult
{
	Default,
	Outline,
	Valid = 3,
	Invalid,
	Warning,
	NoTarget = -999
}
