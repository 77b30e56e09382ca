/// <summary>
/// Four value sources numbered 0 to 3: Chara, EquipmentRandom, Fixed and Material.
/// </summary>
public enum SourceValueType
{
	Chara,
	EquipmentRandom,
	Fixed,
	Material
}
