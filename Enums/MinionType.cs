/// <summary>
/// Two values: Default at zero and Friend at one.
/// </summary>
public enum MinionType
{
	Default,
	Friend
}
