namespace ObvoRa.TALBEZOFileReader.FileStructure.Interfaces
{
	/// <summary>
	/// Marks the files of a vehicle unit download, the only ones VehicleCard looks for.
	/// </summary>
	public interface IVuElementaryFile : IElementaryFile
	{
	}
}
