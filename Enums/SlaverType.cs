/// <summary>
/// Three values: None 0, Slave 1 and Animal 2.
/// </summary>
public enum SlaverType
{
	None,
	Slave,
	Animal
}
