/// <summary>
/// Three values: Default is zero, then Color and ColorAdd at 1 and 2.
/// </summary>
public enum FOWType
{
	Default,
	Color,
	ColorAdd
}
