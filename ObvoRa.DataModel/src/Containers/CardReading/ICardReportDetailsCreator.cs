/*
 * Declares building a CardReportDetails object from a CardCommon card.
 */
using ObvoRa.TALBEZOFileReader.Cards;

namespace ObvoRa.DataModel.Containers.CardReading
{
   public interface ICardReportDetailsCreator
   {
      CardReportDetails Create(CardCommon card);
   }
}
