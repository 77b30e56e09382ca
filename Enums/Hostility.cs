/// <summary>
/// Sparse values ascending from Enemy 1 through Neutral 3, Friend 5 and Ally 8.
/// </summary>
public enum Hostility
{
	Enemy = 1,
	Neutral = 3,
	Friend = 5,
	Ally = 8
}
