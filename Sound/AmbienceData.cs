/*
 * Picks an ambient sound from a day or night list and plays it through the current sound manager
 * at a given position, with TryEmit spacing the emissions either by counting calls or by seconds
 * since level load. The countdown state lives in fields on this asset, so every caller that shares
 * the asset shares one timer.
 */
using System.Collections.Generic;
using UnityEngine;
using Sound;
using Core;
using Tween;

public class AmbienceData : ScriptableObject
{
	public enum IntervalType
	{
		Count,
		Delta,
	}
	
	public List<SoundData> listDay;
	public List<SoundData> listNight;

	public int minInterval;
	public int randomInterval = 1;

	public IntervalType intervalType;

	static Vector3 defPos;
	
	int next;
	float nextDelta;

	public void TryEmit(bool day, ref Vector3 pos, float mtp=1)
	{
		switch(intervalType)
		{
			case IntervalType.Count :
				// A counter far above its normal range is reset so this call emits at once; with
				// minInterval 5 and randomInterval 1, any value above 12 counts.
				if(next > (minInterval + randomInterval) * 2) //예외 처리
					next = 0;
				
				next --;
				if(next <= 0)
				{
					Emit(day, ref pos, mtp);
					next = minInterval + Rand.rnd(randomInterval);
				}
				break;
			
			case IntervalType.Delta :
				// A due time too far ahead, such as one left from an earlier level after
				// timeSinceLevelLoad restarted, is cleared so the sound plays now.
				if(nextDelta > Time.timeSinceLevelLoad + (minInterval + randomInterval) * 2) //예외 처리
					nextDelta = 0;

				if(Time.timeSinceLevelLoad >= nextDelta)
				{
					Emit(day, ref pos, mtp);
					nextDelta = Time.timeSinceLevelLoad + minInterval + Rand.rnd(randomInterval);
				}
				break;
		}
	}

	public void EmitDay() => Emit(true, ref defPos);
	public void EmitNight() => Emit(false, ref defPos);

	public void Emit(bool day, ref Vector3 pos, float mtp=1)
	{
		// An empty night list falls back to the day list.
		var list = day || listNight.Count == 0? listDay : listNight;
		SoundManager.current.Play(list.RandomItem(), pos, mtp);
	}
}
