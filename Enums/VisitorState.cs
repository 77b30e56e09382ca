/// <summary>
/// Four visitor states numbered 0 to 3; AboutToLeave is 3, after Leaving.
/// </summary>
public enum VisitorState
{
	Arrived,
	Idle,
	Leaving,
	AboutToLeave
}
