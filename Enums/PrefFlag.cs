/*
 * Combinable bit flags from 1 to 0x10; for example, UsePref|Float equals 5.
 */
using System;

[Flags]
public enum PrefFlag
{
	UsePref = 1,
	Test1 = 2,
	Float = 4,
	Surface = 8,
	FloatUnderwater = 0x10
}
