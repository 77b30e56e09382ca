/// <summary>
/// None is 0 and BackerReward is 1; Test and CursedManor carry large explicit numbers.
/// </summary>
public enum ID_DLC
{
	None,
	BackerReward,
	Test = 2390960,
	CursedManor = 2504360
}
