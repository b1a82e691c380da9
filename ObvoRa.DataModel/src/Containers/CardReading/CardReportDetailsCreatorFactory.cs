/*
 * Picks the report builder for a card by checking which overview file the card contains. The
 * first-generation DataOverview is tried first, then DataOverviewSecondGen, and any other vehicle
 * card falls to the second-version builder without checking for its file. Non-vehicle cards throw
 * NotSupportedException.
 */
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.TALBEZOFileReader.Cards;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Vehicle;

namespace ObvoRa.DataModel.Containers.CardReading
{
    public class CardReportDetailsCreatorFactory
    {
        public static ICardReportDetailsCreator Create(CardCommon card, IVehicleSpeedLoader vehicleSpeedLoader)
        {
            if (card.CardType == CardType.Vehicle)
                if (card[typeof(DataOverview)] != null)
                    return new CardReportDetailsForVehicleCreator(vehicleSpeedLoader);
                else if (card[typeof(DataOverviewSecondGen)] != null)
                    return new CardReportDetailsForSecondGenVehicleCreator(vehicleSpeedLoader);
                else
                    return new CardReportDetailsForSecondGenSecondVerVehicleCreator(vehicleSpeedLoader);

            throw new System.NotSupportedException();
        }

    }
}
