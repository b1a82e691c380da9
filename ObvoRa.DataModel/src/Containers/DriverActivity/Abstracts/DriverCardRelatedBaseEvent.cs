/*
 * Base for events tied to a driver card. The card number and the card id have private setters and
 * are set together only through SetRelatedDriver.
 */
namespace ObvoRa.DataModel.Containers.DriverActivity.Abstracts
{
    using Driver;

    using ObvoRa.DataModel.Interfaces;

    public abstract class DriverCardRelatedBaseEvent : BaseEvent, IRelatedDriverCardIdentification
    {
        public int DriverCardId { get; private set; }
        public DriverCardNumber DriverCardNumber { get; private set; }

        public void SetRelatedDriver(DriverCardNumber driverCardNumber, int driverCardId)
        {
            this.DriverCardNumber = driverCardNumber;
            this.DriverCardId = driverCardId;
        }
    }
}
