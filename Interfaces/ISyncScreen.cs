/// <summary>
/// Screen-sync contract: a long Sync value plus enter-screen and leave-screen hooks.
/// </summary>
public interface ISyncScreen
{
	long Sync { get; }

	void OnEnterScreen();

	void OnLeaveScreen();
}
