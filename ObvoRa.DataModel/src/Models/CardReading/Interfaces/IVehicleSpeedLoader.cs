/*
 * Reads vehicle speed information either from a file path or from a parsed card.
 */
namespace ObvoRa.DataModel.Models.CardReading.Interfaces
{
    public interface IVehicleSpeedLoader
    {
        VehicleSpeedInformation GetData(string path);
        VehicleSpeedInformation GetData(ObvoRa.TALBEZOFileReader.Cards.CardCommon vehicleCard);
    }
}
