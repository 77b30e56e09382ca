/*
 * Contract supplying a RenderRow, plus an OnRefreshPref hook.
 */
using UnityEngine;

public interface IPrefImage
{
	RenderRow GetRenderRow();

	void OnRefreshPref();
}
