using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Interfaces
{
	/// <summary>
	/// Header exposing the file identifier used to pick an element type.
	/// </summary>
	public interface IFileStructureOverhead
	{
		/// <summary>
		/// ID pliku zdefiniowane w dokumentacji.
		/// </summary>
		Integer16 FileID { get; }
	}
}
