/// <summary>
/// Fog kinds numbered 0 to 3, with None as the zero default.
/// </summary>
public enum FogType
{
	None,
	Grave,
	Blizard,
	Cave
}
