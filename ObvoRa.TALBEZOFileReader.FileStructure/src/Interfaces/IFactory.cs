/*
 * Supplies an ICardData instance through one parameterless Get call.
 */
using ObvoRa.TALBEZOFileReader.Cards;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Interfaces
{
    public interface IFactory
    {
        ICardData Get();
    }
}
