using UnityEngine;

// The game's random numbers, drawn from the engine's Random so that one seed drives every part.
public static class Rand
{
	// max is excluded.
	public static int Range(int min, int max)
	{
		return Random.Range(min, max);
	}

	public static int rnd(int n)
	{
		return Random.Range(0, n);
	}
}
