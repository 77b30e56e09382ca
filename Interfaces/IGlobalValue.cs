/// <summary>
/// Single-method contract that returns a string from ReferenceId.
/// </summary>
public interface IGlobalValue
{
	string ReferenceId();
}
