/// <summary>
/// Four sources numbered 0 to 3: Skill, Identify, SuperiorIdentify and SkillHigh.
/// </summary>
public enum IDTSource
{
	Skill,
	Identify,
	SuperiorIdentify,
	SkillHigh
}
