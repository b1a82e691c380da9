using System;
using System.Collections.Generic;
using ObvoRa.TALBEZOFileReader.FileStructure.Interfaces;

namespace ObvoRa.TALBEZOFileReader.Cards
{
    /// <summary>
    /// Public contract for a parsed card: parse raw bytes, then look up, list or remove its
    /// elements.
    /// </summary>
    public interface ICardData
    {
		/// <summary>
		/// Parsuje ciąg bajtów na właściwość publiczną
		/// </summary>
		/// <param name="data">ciąg do parsowania</param>
		/// <param name="startPosition">index początku parsowania</param>
		/// <returns>zwraca index na którym zakończono parsowanie</returns>
        int Parse(ref byte[] data, int startPosition);
        /// <summary>
        /// Zwraca element danej karty po typie.
        /// </summary>
        /// <param name="fileType"></param>
        /// <returns></returns>
		IElementaryFile this[Type fileType] { get; }

        /// <summary>
        /// Zwraca wszystkie elementy danej karty z danym typem.
        /// </summary>
        /// <param name="fileType"></param>
        /// <returns></returns>
        List<IElementaryFile> GetAllByType(Type fileType);

        /// <summary>
        /// Usuwa wybrany element.
        /// </summary>
        /// <param name="elementaryFile"></param>
        /// <returns></returns>
        bool Remove(IElementaryFile elementaryFile);
    }
}
