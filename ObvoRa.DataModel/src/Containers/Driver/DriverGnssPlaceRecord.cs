/*
 * A driver-card GNSS place event that compares itself with another record at two depths. Equals
 * checks the shared base-event match plus the coordinates, and ContentEquals adds the identifiers,
 * card number and odometer. EventType marks it as a DriverGnssPlaceRecord.
 */
using System;
using ObvoRa.DataModel.Containers.Base;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverGnssPlaceRecord : DriverCardRelatedBaseEvent, IEquatable<DriverGnssPlaceRecord>, IContentComparable<DriverGnssPlaceRecord>
    {
        public long GnssPlaceRecordId { get; set; }
        public GnssPlaceRecord GnssPlace { get; set; }
        public int OdometerValue { get; set; }


        public bool Equals(DriverGnssPlaceRecord other)
        {
            if (BaseEvent.AreEqual(this, other))
            {
                // Coordinates are compared through null-conditional access, so two records that
                // both lack a GnssPlace are equal here.
                return GnssPlace?.Latitude == other?.GnssPlace?.Latitude
                    && GnssPlace?.Longitude == other?.GnssPlace?.Longitude;
            }
            else
            {
                return false;
            }
        }

        public bool ContentEquals(DriverGnssPlaceRecord other)
        {
            // The two-argument Equals is the static object.Equals, which handles null card
            // numbers. The GnssPlace test only runs when this record has a place; when it is null,
            // that test is skipped.
            if (!Equals(other) || GnssPlaceRecordId != other.GnssPlaceRecordId || DriverCardId != other.DriverCardId || !Equals(DriverCardNumber, other.DriverCardNumber)
                || GnssPlace?.Equals(other.GnssPlace) == false || OdometerValue != other.OdometerValue)
            {
                return false;
            }

            return true;
        }

        public override EventType EventType => EventType.DriverGnssPlaceRecord;
    }
}
