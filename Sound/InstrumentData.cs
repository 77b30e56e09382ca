/*
 * Declares instrument data as BGM data with no additions.
 */
using UnityEngine;
using Core;

public class InstrumentData : BGMData
{
	
}
