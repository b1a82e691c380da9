/*
 * An out-of-scope period linked to a driver card; the card number and card id have private setters
 * and are set together through SetRelatedDriver.
 */
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Containers.DriverActivity
{
    public class RelatedOutOfScope : OutOfScope, IRelatedDriverCardIdentification
    {
        public int DriverCardId { get; private set; }

        public DriverCardNumber DriverCardNumber { get; private set; }

        public void SetRelatedDriver(DriverCardNumber driverCardNumber, int driverCardId)
        {
            DriverCardNumber = driverCardNumber;
            DriverCardId = driverCardId;
        }
    }
}
