/// <summary>
/// Four periods in order Dawn, Day, Dusk and Night, numbered 0 to 3.
/// </summary>
public enum PeriodOfDay
{
	Dawn,
	Day,
	Dusk,
	Night
}
