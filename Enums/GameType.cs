/// <summary>
/// Two values: Default is zero and Survival is one.
/// </summary>
public enum GameType
{
	Default,
	Survival
}
