/*
 * Converts parsed VehicleCard contents into a VehicleLarge model object.
 */
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.TALBEZOFileReader.Cards;

namespace ObvoRa.DataModel.Models.CardReading.Interfaces
{
    public interface IVehicleFromCardParser
    {
        VehicleLarge GetData(VehicleCard cardContents);
    }
}
