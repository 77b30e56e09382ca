/// <summary>
/// Three spawn positions: Random 0, Outside 1 and Guest 2.
/// </summary>
public enum SpawnPosition
{
	Random,
	Outside,
	Guest
}
