/// <summary>
/// Three throw methods: Default 0, Reward 1 and Punish 2.
/// </summary>
public enum ThrowMethod
{
	Default,
	Reward,
	Punish
}
