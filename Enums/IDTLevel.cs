/// <summary>
/// Identified 0, RequireSuperiorIdentify 1, KnowQuality 3, Unknown 5; the numbering is sparse.
/// </summary>
public enum IDTLevel
{
	Identified,
	RequireSuperiorIdentify,
	KnowQuality = 3,
	Unknown = 5
}
