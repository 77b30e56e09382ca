using UnityEngine.UI;

// The game's slider.
public class UISlider : Slider
{
}
