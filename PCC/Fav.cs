/*
 * Wraps one favourite slot's saved character; null data marks an empty slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fav
{
	public PCCData data;
}
