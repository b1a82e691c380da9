/*
 * Carries one odometer entry for a driver card or vehicle: a calendar day, an optional begin
 * and/or end timestamp with its reading, the card and vehicle it belongs to, and its kind and
 * origin.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Models.OdometerValues
{
    public class OdometerValue
    {
        /// <summary>
        /// Day the entry is grouped under; the model takes it from whichever timestamp the entry
        /// carries.
        /// </summary>
        public DateTime      OdometerDate             { get; set; }
        public DateTime?     BeginDate                { get; set; }
        public DateTime?     EndDate                  { get; set; }
        public int?          BeginValue               { get; set; }
        public int?          EndValue                 { get; set; }
        public int?          Mileage                  { get; set; }
        public int           DistanceFromChart        { get; set; }
        public int?          DriverCardId             { get; set; }
        public DriverCardNumber DriverCardNumber      { get; set; }
        public int?          VehicleIdentificationId  { get; set; }
        public VehicleRegistrationNumber VehicleRegistrationNumber { get; set; }
        public OdometerValueType Type                 { get; set; }
        public OdometerValueSource Source             { get; set; }
    }
}
