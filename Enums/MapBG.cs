/// <summary>
/// Seven backgrounds: Sky is 0, None is 1, and Landscape 2 through Seabed 6.
/// </summary>
public enum MapBG
{
	Sky,
	None,
	Landscape = 2,
	Airship,
	Snow,
	Fog,
	Seabed
}
