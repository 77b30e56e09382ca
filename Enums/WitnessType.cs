/// <summary>
/// Four lowercase witness kinds: everyone 0, crime 1, music 2 and ally 3.
/// </summary>
public enum WitnessType
{
	everyone,
	crime,
	music,
	ally
}
