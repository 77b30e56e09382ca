/// <summary>
/// Three categories: General 0, Sys 1 and Chat 2.
/// </summary>
public enum MsgCat
{
	General,
	Sys,
	Chat
}
