/// <summary>
/// Three lock-open outcomes: Success 0, Fail 1 and NotEnoughSkill 2.
/// </summary>
public enum LockOpenState
{
	Success,
	Fail,
	NotEnoughSkill
}
