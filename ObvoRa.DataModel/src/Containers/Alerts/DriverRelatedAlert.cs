/*
 * An alert tied to a driver card. Content comparison checks the card number on top of the base
 * comparison, and copying carries the driver fields before delegating to Alert.
 */
namespace ObvoRa.DataModel.Containers.Alerts
{
    using ObvoRa.DataModel.Containers.Driver;
    using ObvoRa.DataModel.Interfaces;

    public class DriverRelatedAlert : Alert, IRelatedDriverCardIdentification
    {
        /// <summary>
        /// Set directly and without notification. SetRelatedDriver does not touch it.
        /// </summary>
        public int DriverId { get; set; }

        public int DriverCardId { get; private set; }

        public DriverCardNumber DriverCardNumber { get; private set; }

        /// <summary>
        /// Raises change for the base AlertObject rather than for the two properties set here.
        /// </summary>
        public void SetRelatedDriver(DriverCardNumber driverCardNumber, int driverCardId)
        {
            DriverCardNumber = driverCardNumber;
            DriverCardId = driverCardId;
            NotifyOfPropertyChange(() => AlertObject);
        }

        public override bool ContentEquals(Alert other)
        {
            if (!base.ContentEquals(other))
            {
                return false;
            }

            var otherAs = other as DriverRelatedAlert;
            if (otherAs == null)
            {
                return false;
            }

            // Only the card number value is compared; DriverId and DriverCardId are ignored. A
            // null DriverCardNumber on this side or the other side throws.
            return DriverCardNumber.Value == otherAs.DriverCardNumber.Value;
        }

        /// <summary>
        /// When the source is not a DriverRelatedAlert, the driver fields are left as they are and
        /// only the base content is copied.
        /// </summary>
        public override void CopyContent(Alert alert)
        {
            var sa = alert as DriverRelatedAlert;
            if (sa != null)
            {
                SetRelatedDriver(sa.DriverCardNumber, sa.DriverCardId);
                DriverId = sa.DriverId;
            }

            base.CopyContent(alert);
        }

        /// <summary>
        /// Copies through CopyContent, so the copy passes through SetRelatedDriver and raises its
        /// notification.
        /// </summary>
        public override Alert CreateCopy()
        {
            var copy = new DriverRelatedAlert();
            copy.CopyContent(this);
            return copy;
        }
    }
}
