/// <summary>
/// Seven toggle kinds numbered 0 to 6; None is zero and Custom is 6.
/// </summary>
public enum ToggleType
{
	None,
	Fire,
	Light,
	Curtain,
	Electronics,
	Lever,
	Custom
}
