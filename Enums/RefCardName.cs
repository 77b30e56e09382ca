/// <summary>
/// Two values: Default is zero and None is one, not zero.
/// </summary>
public enum RefCardName
{
	Default,
	None
}
