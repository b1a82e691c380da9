using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Interfaces
{
	/// <summary>
	/// Interface dla struktur skłądających się z danych elementarnych.
	/// </summary>
	public interface IElementaryStruct : IElementaryData
	{
		#region Structure

		/// <summary>
		/// Rozmiar najmniejszej możliwej struktury.
		/// </summary>
		int MinPossibleDataStructureSize { get; }
		/// <summary>
		/// Rozmiar największej możliwej struktury.
		/// </summary>
		int MaxPossibleDataStructureSize { get; }

		/// <summary>
		/// Zwraca wektor reprezentujący składniki danej struktury.
		/// </summary>
		/// <param name="targetSizeOfStructure">jeżeli structura jest tworzona dynamicznie ustawi ona rozmiar wektora do targetSizeOfStructure</param>
		void CreateStructureMembers(int targetSizeOfStructure);
		#endregion
	}
}
