/// <summary>
/// Two sources: Default at zero and Cooking at one.
/// </summary>
public enum TryMakeRandomItemSource
{
	Default,
	Cooking
}
