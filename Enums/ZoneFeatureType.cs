/// <summary>
/// Two values: Default at zero and RandomField at one.
/// </summary>
public enum ZoneFeatureType
{
	Default,
	RandomField
}
