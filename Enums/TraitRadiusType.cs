/// <summary>
/// Two radius kinds: Default at zero and Farm at one.
/// </summary>
public enum TraitRadiusType
{
	Default,
	Farm
}
