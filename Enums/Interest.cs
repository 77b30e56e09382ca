/// <summary>
/// Seven interest topics numbered 0 to 6, from economy to elea.
/// </summary>
public enum Interest
{
	economy,
	science,
	travel,
	world,
	religion,
	human,
	elea
}
