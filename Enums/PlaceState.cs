/// <summary>
/// Four lowercase states; roaming is zero, while none comes last at 3.
/// </summary>
public enum PlaceState
{
	roaming,
	stocked,
	installed,
	none
}
