/*
 * Serializable enum of five target ranges, from Self at 0 through Party at 4.
 */
using System;

[Serializable]
public enum TargetRange
{
	Self,
	Neighbor,
	Chara,
	Ground,
	Party
}
