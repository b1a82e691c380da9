using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.TALBEZOFileReader.Cards;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Vehicle;

namespace ObvoRa.DataModel.Models.CardReading
{
    /// <summary>
    /// Chooses the parser from the overview structure the card holds.
    /// </summary>
    public class VehicleFromCardParserFactory
    {
        public IVehicleFromCardParser GetParser(VehicleCard card)
        {
            // The second version is checked before the second generation, so a card holding both
            // overviews gets the second-version parser.
            if (card[typeof(DataOverviewSecondGenSecondVer)] != null)
            {
                return new VehicleFromCardSecondGenSecondVerParser();
            }

            if (card[typeof(DataOverviewSecondGen)] != null)
            {
                return new VehicleFromCardSecondGenParser();
            }

            // Fallback when neither second-generation overview is present.
            return new VehicleFromCardParser();
        }
    }
}
