/*
 * A driver activity linked to a driver card; the card number and card id have private setters and
 * are set together through SetRelatedDriver.
 */
using ObvoRa.DataModel.Interfaces;
using System;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Containers.DriverActivity
{
    public class RelatedDriverActivity : DriverActivity, IRelatedDriverCardIdentification
    {
        public int DriverCardId { get; private set; }

        public DriverCardNumber DriverCardNumber { get; private set; }

        public void SetRelatedDriver(DriverCardNumber driverCardNumber, int driverCardId)
        {
            DriverCardNumber = driverCardNumber;
            DriverCardId = driverCardId;
        }

        /// <summary>
        /// Sets no upper limit here; VehicleSourceDriverActivity overrides this.
        /// </summary>
        public virtual DateTime GetMaxActivityLimit()
        {
            return DateTime.MaxValue;
        }

        public override bool EqualsDriver(DriverActivity other)
        {
            // Any activity other than a RelatedDriverActivity never matches.
            var otherRelated = other as RelatedDriverActivity;

            if (otherRelated == null)
            {
                return false;
            }

            // When both driver ids are 0, the card number texts decide, and two missing numbers
            // count as equal. Otherwise the ids decide, so ids 0 and 5 never match.
            if(DriverId == 0 && otherRelated.DriverId == 0)
            {
                return string.Equals(DriverCardNumber?.Value, otherRelated.DriverCardNumber?.Value);
            }

            return DriverId == otherRelated.DriverId;
        }
    }
}
