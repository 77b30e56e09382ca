/// <summary>
/// Four expedition kinds numbered 0 to 3, with Search as the default.
/// </summary>
public enum ExpeditionType
{
	Search,
	Training,
	Explore,
	Hunt
}
