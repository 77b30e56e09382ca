/// <summary>
/// Four naming styles numbered 0 to 3; Simple is the zero default.
/// </summary>
public enum NameStyle
{
	Simple,
	Full,
	Ref,
	FullNoArticle
}
