/// <summary>
/// Five values numbered 0 to 4, with None as the zero default.
/// </summary>
public enum GoalListType
{
	None,
	Home,
	Wild,
	Guest,
	Enemy
}
