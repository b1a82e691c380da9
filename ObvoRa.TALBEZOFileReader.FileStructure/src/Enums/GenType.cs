namespace ObvoRa.TALBEZOFileReader.FileStructure.Enums
{
	/// <summary>
	/// File type byte of a data record in a driver card download; the signature record after it
	/// carries the value plus one.
	/// </summary>
	public enum GenType
	{
		FirstGeneration = 0,
		SecondGeneration = 2
	}
}
