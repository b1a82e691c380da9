/*
 * A card file that can be tied to a driver card; the card number and its id are set only together
 * through SetRelatedDriver and keep their defaults until it is called.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Containers.CardReading
{
    public class DriverCardFile : CardFile, IRelatedDriverCardIdentification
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
