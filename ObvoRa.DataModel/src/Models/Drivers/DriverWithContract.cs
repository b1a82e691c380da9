/*
 * Pairs a driver with a contract in one mutable object; nothing here checks that the contract
 * belongs to that driver.
 */
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Models.Drivers
{
    public class DriverWithContract
    {
        public Driver Driver { get; set; }

        public DriverContract ActiveContract { get; set; }

        public DriverWithContract(Driver driver, DriverContract activeContract)
        {
            Driver = driver;
            ActiveContract = activeContract;
        }
    }
}
