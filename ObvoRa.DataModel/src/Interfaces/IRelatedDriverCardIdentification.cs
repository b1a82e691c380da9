/*
 * Links an object to a driver card by number and id, both set together through SetRelatedDriver.
 */
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Interfaces
{
    public interface IRelatedDriverCardIdentification
    {
        int DriverCardId { get; }
        DriverCardNumber DriverCardNumber { get; }
        void SetRelatedDriver(DriverCardNumber driverCardNumber, int driverCardId);
    }
}
