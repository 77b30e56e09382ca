/// <summary>
/// Four picker states: Confirm 0, Reset 1, Cancel 2 and Modify 3.
/// </summary>
public enum PickerState
{
	Confirm,
	Reset,
	Cancel,
	Modify
}
