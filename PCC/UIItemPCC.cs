/*
 * Holds references to one row's widgets in the part list or the favourites list.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemPCC : MonoBehaviour
{
	public PCC.Part part;

	public Text text;

	public Text text2;

	public Dropdown dd;

	public UISlider slider;

	public InputField input;

	public Button buttonSaveFav;

	public Button buttonApplyFav;

	public Button buttonColor;

	public Button buttonSetting;
}
