/// <summary>
/// Five member kinds numbered 0 to 4; Default is zero and Guest is 4.
/// </summary>
public enum FactionMemberType
{
	Default,
	Livestock,
	Slave,
	Noble,
	Guest
}
