/// <summary>
/// Three states numbered 0 to 2: None, WaitingForRescue and Rescued.
/// </summary>
public enum RescueState
{
	None,
	WaitingForRescue,
	Rescued
}
