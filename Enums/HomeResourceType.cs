/// <summary>
/// Seventeen resource kinds numbered 0 to 16, running from food to worth.
/// </summary>
public enum HomeResourceType
{
	food,
	money,
	knowledge,
	fun,
	culture,
	faith,
	medicine,
	industry,
	tourism,
	safety,
	karma,
	reknown,
	nature,
	education,
	influence,
	material,
	worth
}
