/*
 * Collects vehicle-source activities into one RelatedDriverActivityInfo per distinct driver name
 * and surname. Each group holds one event for each activity added.
 */
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Containers.DriverActivity
{
    public class VehicleSourceDriverActivityInfo
    {
        public List<RelatedDriverActivityInfo> RelatedDrivers { get; private set; }

        public VehicleSourceDriverActivityInfo()
        {
            RelatedDrivers = new List<RelatedDriverActivityInfo>();
        }

        /// <summary>
        /// Drivers match on exact, case-sensitive name and surname, and null names match each
        /// other. Events are appended in call order. If a caller adds them out of time order,
        /// StartTime and EndTime come from the first and last added, not the earliest and latest.
        /// </summary>
        public void Add(VehicleSourceDriverActivity vehicleSourceDriverActivity)
        {
            var relatedDriver = RelatedDrivers.FirstOrDefault(d =>
                d.DriverName == vehicleSourceDriverActivity.RelatedDriverName &&
                d.DriverSurname == vehicleSourceDriverActivity.RelatedDriverSurname);

            if (relatedDriver == null)
            {
                relatedDriver = new RelatedDriverActivityInfo(
                    vehicleSourceDriverActivity.RelatedDriverName,
                    vehicleSourceDriverActivity.RelatedDriverSurname);
                RelatedDrivers.Add(relatedDriver);
            }

            relatedDriver.Events.Add(
                new RelatedDriverActivityEvent(
                    vehicleSourceDriverActivity.StartTime,
                    vehicleSourceDriverActivity.EndTime));
        }
    }
}
