/// <summary>
/// Eighteen values numbered 0 to 17, with none as the zero default.
/// </summary>
public enum Emo
{
	none,
	angry,
	sad,
	hungry,
	love,
	happy,
	cut,
	mine,
	dig,
	build,
	thirsty,
	cook,
	farm,
	ranch,
	harvest,
	straw,
	water,
	idea
}
