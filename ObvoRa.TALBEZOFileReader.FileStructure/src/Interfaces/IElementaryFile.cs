using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Interfaces
{
	/// <summary>
	/// Interface dla plików elementarnych. Pliki to takie mające swój FILE ID
	/// </summary>
	public interface IElementaryFile : IElementaryStruct, IElementaryData
	{
		#region File

		/// <summary>
		/// Identyfikator pliku.
		/// </summary>
		int FileIdentifier { get; }

		/// <summary>
		/// Typ pliku.
		/// </summary>
		int FileType { get; }

        /// <summary>
        /// Flaga mówiąca o tym czy plik jest uszkodzony.
        /// </summary>
        bool IsCorrupted { get; set; }
		#endregion
	}
}
