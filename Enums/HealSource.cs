/// <summary>
/// Four heal sources numbered 0 to 3; None is zero.
/// </summary>
public enum HealSource
{
	None,
	Magic,
	HOT,
	Item
}
