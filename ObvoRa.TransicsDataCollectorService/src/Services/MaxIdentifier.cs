/*
 * Plain data holder: two long values for driver and vehicle files, and three nullable dates, each
 * null until set.
 */
using System;

namespace ObvoRa.TransicsDataCollectorService.Services
{
    public class MaxIdentifier
    {
        public long DriverFiles { get; set; }
        public long VehicleFiles { get; set; }
        public DateTime? LastDriverFilesDate { get; set; }
        public DateTime? LastVehicleFilesDate { get; set; }
        public DateTime? LastBorderCrossingsDate { get; set; }
    }
}
