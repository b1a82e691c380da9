/*
 * Holds loaded card files of one CardFile subtype: SupplyModel takes a file, ClearContent resets
 * the model, and LoadedCardFiles lists the files.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.CardReading;

namespace ObvoRa.DataModel.Models.CardReading.Interfaces
{
    public interface ICardFileLoadModel<T> where T: CardFile
    {
        void ClearContent();
        void SupplyModel(T cardFile);
        List<T> LoadedCardFiles { get; }
    }
}
