using UnityEngine;

public static class Util
{
	// A copy of the mold's object, active, under parent.
	public static T Instantiate<T>(T mold, Component parent) where T : Component
	{
		T t = Object.Instantiate<T>(mold);
		t.transform.SetParent(parent.transform, false);
		t.gameObject.SetActive(true);
		return t;
	}
}
