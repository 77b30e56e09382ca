/// <summary>
/// Five grid sizes numbered 0 to 4; Default is zero and Special is 4.
/// </summary>
public enum InvGridSize
{
	Default,
	Backpack,
	Purse,
	Big,
	Special
}
