/// <summary>
/// Three values: Random is zero, then Neutral at 1 and Enemy at 2.
/// </summary>
public enum SpawnHostility
{
	Random,
	Neutral,
	Enemy
}
