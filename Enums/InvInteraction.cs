/// <summary>
/// Three modes: AutoUse 0, AutoUseText 1 and Context 2.
/// </summary>
public enum InvInteraction
{
	AutoUse,
	AutoUseText,
	Context
}
