/// <summary>
/// Nine throw kinds numbered 0 to 8, running from Default to Dice.
/// </summary>
public enum ThrowType
{
	Default,
	Potion,
	Vase,
	Snow,
	Flyer,
	MonsterBall,
	Explosive,
	Ball,
	Dice
}
