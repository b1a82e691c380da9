/*
 * An alert tied to a vehicle identification. Content comparison checks the registration number on
 * top of the base comparison, and copying carries the vehicle fields before delegating to Alert.
 */
namespace ObvoRa.DataModel.Containers.Alerts
{
    using ObvoRa.DataModel.Containers.Vehicle;
    using ObvoRa.DataModel.Interfaces;

    public class VehicleRelatedAlert : Alert, IRelatedVehicleIdentification
    {
        public VehicleRegistrationNumber VehicleRegistrationNumber { get; private set; }

        public int VehicleIdentificationId { get; private set; }

        /// <summary>
        /// Raises change for the base AlertObject rather than for the two properties set here.
        /// </summary>
        public void SetRelatedVehicleIdentification(VehicleRegistrationNumber vehicleRegistrationNumber, int vehicleIdentificationId)
        {
            VehicleRegistrationNumber = vehicleRegistrationNumber;
            VehicleIdentificationId = vehicleIdentificationId;
            NotifyOfPropertyChange(() => AlertObject);
        }

        public override bool ContentEquals(Alert other)
        {
            if (!base.ContentEquals(other))
            {
                return false;
            }

            var otherAs = other as VehicleRelatedAlert;
            if (otherAs == null)
            {
                return false;
            }

            // VehicleIdentificationId is ignored here. A null VehicleRegistrationNumber on this
            // side throws NullReferenceException.
            return VehicleRegistrationNumber.Equals(otherAs.VehicleRegistrationNumber);
        }

        /// <summary>
        /// When the source is not a VehicleRelatedAlert, the vehicle fields are left as they are
        /// and only the base content is copied.
        /// </summary>
        public override void CopyContent(Alert alert)
        {
            var sa = alert as VehicleRelatedAlert;
            if (sa != null)
            {
                SetRelatedVehicleIdentification(sa.VehicleRegistrationNumber, sa.VehicleIdentificationId);
            }

            base.CopyContent(alert);
        }

        /// <summary>
        /// Copies through CopyContent, so the copy passes through SetRelatedVehicleIdentification
        /// and raises its notification.
        /// </summary>
        public override Alert CreateCopy()
        {
            var copy = new VehicleRelatedAlert();
            copy.CopyContent(this);
            return copy;
        }
    }
}
