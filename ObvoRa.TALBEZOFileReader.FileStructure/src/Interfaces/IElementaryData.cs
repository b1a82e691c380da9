namespace ObvoRa.TALBEZOFileReader.FileStructure.Interfaces
{
	/// <summary>
	/// Interface dla danych elementarnych.
	/// </summary>
	public interface IElementaryData
	{
		#region Structure
		/// <summary>
		/// Zwraca rozmiar zparsowanych danych.
		/// </summary>
		int DataStructureSize { get; }

		/// <summary>
		/// Parsuje ciąg bajtów na właściwość publiczną
		/// </summary>
		/// <param name="data">ciąg do parsowania</param>
		/// <param name="startPosition">index początku parsowania</param>
		/// <returns>zwraca index na którym zakończono parsowanie</returns>
		int Parse(ref byte[] data, int startPosition);
		#endregion
	}
}
