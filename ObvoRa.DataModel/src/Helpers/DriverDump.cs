using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverViolation;

namespace ObvoRa.DataModel.Helpers
{
    /// <summary>
    /// Everything stored for one driver in a period: the driver, card activities, GPS records,
    /// violations and algorithm events.
    /// </summary>
    public class DriverDump
    {
        public Driver DriverBasics { get; set; }
        public List<DriverCardActivity> CardActivities { get; set; }
        public List<GpsCoordinateActivity> GnssPlaceRecords { get; set; }
        public IEnumerable<IDriverViolation> Violations { get; set; }
        public IEnumerable<BaseEvent> Events { get; set; }
    }
}
