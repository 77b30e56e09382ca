/// <summary>
/// Five pricing contexts numbered 0 to 4; Default is zero and Tourism is 4.
/// </summary>
public enum PriceType
{
	Default,
	Shipping,
	PlayerShop,
	CopyShop,
	Tourism
}
