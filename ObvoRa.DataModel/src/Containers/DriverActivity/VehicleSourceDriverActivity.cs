/*
 * A related driver activity read from a vehicle source. It can also carry the related driver's
 * name and the equipment's current time, and that time is used by GetMaxActivityLimit.
 */
using ObvoRa.DataModel.Extensions;
using System;

namespace ObvoRa.DataModel.Containers.DriverActivity
{
    public class VehicleSourceDriverActivity : RelatedDriverActivity
    {
        public bool IsLimitedInfinitActivity { get; set; }

        public string RelatedDriverName { get; private set; }

        public string RelatedDriverSurname { get; private set; }

        /// <summary>
        /// Falls back to a dash unless both name and surname are non-empty.
        /// </summary>
        public string RelatedDriverFullName
        {
            get
            {
                if (!string.IsNullOrEmpty(RelatedDriverName) && !string.IsNullOrEmpty(RelatedDriverSurname))
                {
                    return $"{RelatedDriverName} {RelatedDriverSurname}";
                }

                return "-";
            }
        }

        /// <summary>
        /// Interning makes equal names share one string instance across many activities; null stays
        /// null.
        /// </summary>
        public void SetReleatedDriver(string driverName, string driverSurname)
        {
            RelatedDriverName = driverName != null ? string.Intern(driverName) : null;
            RelatedDriverSurname = driverSurname != null ? string.Intern(driverSurname) : null;
        }
        
        public DateTime? EquipmentCurrentDateTime { get; set; }
        /// <summary>
        /// Uses the truncated equipment time only when it exists and is not before StartTime. For
        /// example, a start of 10:00 and an equipment time of 09:00 give DateTime.MaxValue, meaning
        /// no limit.
        /// </summary>
        public override DateTime GetMaxActivityLimit()
        {
            var equipmentCurrentDateTimeTruncated = EquipmentCurrentDateTime?.Truncate();
            if (!equipmentCurrentDateTimeTruncated.HasValue || equipmentCurrentDateTimeTruncated.Value < StartTime)
            {
                return DateTime.MaxValue;
            }
            return equipmentCurrentDateTimeTruncated.Value;
        }

        public override bool IsVehicleSourceActivity => true;
    }
}
