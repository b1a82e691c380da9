/*
 * Parses card data either from a list of file names or from raw bytes, with an option to force
 * vehicle data; T is covariant.
 */
using System.Collections.Generic;
using ObvoRa.TALBEZOFileReader.Cards;

namespace ObvoRa.DataModel.Models.CardReading.Interfaces
{
    public interface ICardReader<out T>
        where T : ICardData
    {
        IEnumerable<T> GetData(IList<string> filenames);
        T GetData(byte[] cardContents, bool forceVehicle);
    }
}
