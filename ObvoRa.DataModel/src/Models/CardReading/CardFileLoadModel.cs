/*
 * Holds loaded card files in one list. SupplyModel appends without checking for duplicates,
 * ClearContent empties the list, and LoadedCardFiles returns that same list instance, so callers'
 * changes act on the model directly.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Models.CardReading.Interfaces;

namespace ObvoRa.DataModel.Models.CardReading
{
    public class CardFileLoadModel<T> : ICardFileLoadModel<T> where T: CardFile
    {
        private readonly List<T> _loadedCardFiles = new List<T>();

        public void ClearContent()
        {
            LoadedCardFiles.Clear();
        }

        public void SupplyModel(T cardFile)
        {
            LoadedCardFiles.Add(cardFile);
        }

        public List<T> LoadedCardFiles => _loadedCardFiles;
    }
}
