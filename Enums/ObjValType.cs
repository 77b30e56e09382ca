/// <summary>
/// Three values: None 0, Growth 1 and Material 2.
/// </summary>
public enum ObjValType
{
	None,
	Growth,
	Material
}
