/// <summary>
/// Two search modes: All at zero and AroundPC at one.
/// </summary>
public enum StockSearchMode
{
	All,
	AroundPC
}
