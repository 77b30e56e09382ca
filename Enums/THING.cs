/// <summary>
/// Static holder of a single string constant named potionCureCorruption.
/// </summary>
public static class THING
{
	public const string potionCureCorruption = "1165";
}
