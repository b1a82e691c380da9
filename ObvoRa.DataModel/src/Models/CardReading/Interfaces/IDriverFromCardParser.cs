/*
 * Converts parsed DriverCard contents into a DriverLarge model object.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.TALBEZOFileReader;

namespace ObvoRa.DataModel.Models.CardReading.Interfaces
{
    public interface IDriverFromCardParser
    {
        DriverLarge GetData(DriverCard cardContents);
    }
}
