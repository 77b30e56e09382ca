/// <summary>
/// Two achievement IDs: test is zero and mew is one.
/// </summary>
public enum ID_Achievement
{
	test,
	mew
}
