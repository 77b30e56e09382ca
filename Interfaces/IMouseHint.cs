/*
 * Left and right mouse hints, each with a show check and a text getter.
 */
using UnityEngine;

public interface IMouseHint
{
	bool ShowMouseHintLeft();

	string GetTextMouseHintLeft();

	bool ShowMouseHintRight();

	string GetTextMouseHintRight();
}
