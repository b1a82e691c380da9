/*
 * Turns GNSS place records from vehicle downloads or a driver card into model objects derived from
 * DriverGnssPlaceRecord, sorted by time. Each public overload walks its source list and hands
 * every element to the matching private CreateGnssPlaceRecord overload. It then drops the null
 * results that factory returns for unusable records and sorts what is left. The vehicle overloads
 * also attach the driver card number, and emit a second copy of a record when a co-driver card is
 * present; the card overload attaches no driver.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;

namespace ObvoRa.DataModel.Converters.CardReading
{
    public static class GnssPlaceRecordConverter
    {
        /// <summary>
        /// A null list yields null, not an empty list. For each source record, the driver-slot copy
        /// is added whenever the factory accepts the record, without checking whether the driver
        /// slot holds a card. A separate co-driver copy is added only when that slot is non-null
        /// and its card number prints as non-empty. Example: three valid records, one with a
        /// co-driver card, give four entries.
        /// </summary>
        public static List<VehicleSourceGnssPlaceRecord> ToGnssPlaceRecord(this List<VuGNSSCDRecord> gnssPlaceRecordList)
        {
            if (gnssPlaceRecordList == null)
                return null;

            var returnCollection = new List<VehicleSourceGnssPlaceRecord>();
            foreach (var placeRecord in gnssPlaceRecordList)
            {
                var gnssPlaceRecord = CreateGnssPlaceRecord<VehicleSourceGnssPlaceRecord>(placeRecord);
                if (gnssPlaceRecord != null)
                {
                    gnssPlaceRecord.SetRelatedDriver(new DriverCardNumber(placeRecord.cardNumberAndGenDriverSlot), 0);
                    returnCollection.Add(gnssPlaceRecord);
                }

                // A fresh object is built instead of reusing the driver copy, because
                // SetRelatedDriver sets state on the instance and the two entries carry different
                // card numbers.
                if (placeRecord.cardNumberAndGenCodriverSlot != null && !string.IsNullOrEmpty(placeRecord.cardNumberAndGenCodriverSlot.cardNumber.ToString()))
                {
                    var gnssPlaceRecordCodriver = CreateGnssPlaceRecord<VehicleSourceGnssPlaceRecord>(placeRecord);
                    if (gnssPlaceRecordCodriver != null)
                    {
                        gnssPlaceRecordCodriver.SetRelatedDriver(new DriverCardNumber(placeRecord.cardNumberAndGenCodriverSlot), 0);
                        returnCollection.Add(gnssPlaceRecordCodriver);
                    }
                }
            }
            // The factory sets StartTime and EndTime to the same value, so ThenBy changes nothing
            // here. OrderBy is stable, so at equal times the driver entry stays ahead of its
            // co-driver entry.
            return returnCollection.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();
        }

        /// <summary>
        /// Same algorithm as the overload above, for the VuGNSSCDRecordSecondVer layout; a change
        /// to one has to be copied to the other.
        /// </summary>
        public static List<VehicleSourceGnssPlaceRecord> ToGnssPlaceRecord(this List<VuGNSSCDRecordSecondVer> gnssPlaceRecordList)
        {
            if (gnssPlaceRecordList == null)
                return null;

            var returnCollection = new List<VehicleSourceGnssPlaceRecord>();
            foreach (var placeRecord in gnssPlaceRecordList)
            {
                var gnssPlaceRecord = CreateGnssPlaceRecord<VehicleSourceGnssPlaceRecord>(placeRecord);
                if (gnssPlaceRecord != null)
                {
                    gnssPlaceRecord.SetRelatedDriver(new DriverCardNumber(placeRecord.cardNumberAndGenDriverSlot), 0);
                    returnCollection.Add(gnssPlaceRecord);
                }

                if (placeRecord.cardNumberAndGenCodriverSlot != null && !string.IsNullOrEmpty(placeRecord.cardNumberAndGenCodriverSlot.cardNumber.ToString()))
                {
                    var gnssPlaceRecordCodriver = CreateGnssPlaceRecord<VehicleSourceGnssPlaceRecord>(placeRecord);
                    if (gnssPlaceRecordCodriver != null)
                    {
                        gnssPlaceRecordCodriver.SetRelatedDriver(new DriverCardNumber(placeRecord.cardNumberAndGenCodriverSlot), 0);
                        returnCollection.Add(gnssPlaceRecordCodriver);
                    }
                }
            }
            return returnCollection.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();
        }




        /// <summary>
        /// Returns null when the record's own timeStamp is not valid, or when the nested
        /// gnssPlaceRecord or its coordinates are missing, so callers skip the record. Validity is
        /// checked on the outer timeStamp, while all times used come from the nested
        /// gnssPlaceRecord.timeStamp. StartTime and EndTime get the Truncate() result, and Decode
        /// receives the untruncated RawDate. The odometer value is cast to int. Returning null
        /// compiles because T is constrained to a class.
        /// </summary>
        private static T CreateGnssPlaceRecord<T>(VuGNSSCDRecord placeRecord) where T : DriverGnssPlaceRecord, new()
        {
            if (placeRecord.timeStamp.IsValid == false) return null;
            if (placeRecord.gnssPlaceRecord?.geoCoordinates == null) return null;
            var time = placeRecord.gnssPlaceRecord.timeStamp.RawDate.Truncate();
            return new T
            {
                StartTime = time,
                EndTime = time,
                GnssPlace = GnssPlaceRecord.Decode(placeRecord.gnssPlaceRecord.geoCoordinates.Latitude.Value, placeRecord.gnssPlaceRecord.geoCoordinates.Longitude.Value, placeRecord.gnssPlaceRecord.timeStamp.RawDate),
                OdometerValue = (int)placeRecord.gnssPlaceRecord.vehicleOdometerValue.Value
            };
        }

        /// <summary>
        /// Mirror of the factory above for the second-version record type, with the same rules for
        /// returning null.
        /// </summary>
        private static T CreateGnssPlaceRecord<T>(VuGNSSCDRecordSecondVer placeRecord) where T : DriverGnssPlaceRecord, new()
        {
            if (placeRecord.timeStamp.IsValid == false) return null;
            if (placeRecord.gnssPlaceRecord?.geoCoordinates == null) return null;
            var time = placeRecord.gnssPlaceRecord.timeStamp.RawDate.Truncate();
            return new T
            {
                StartTime = time,
                EndTime = time,
                GnssPlace = GnssPlaceRecord.Decode(placeRecord.gnssPlaceRecord.geoCoordinates.Latitude.Value, placeRecord.gnssPlaceRecord.geoCoordinates.Longitude.Value, placeRecord.gnssPlaceRecord.timeStamp.RawDate),
                OdometerValue = (int)placeRecord.gnssPlaceRecord.vehicleOdometerValue.Value
            };
        }

        /// <summary>
        /// Card-side overload: builds each entry from the element's Value and never calls
        /// SetRelatedDriver, so no driver is attached. Null input again yields null.
        /// </summary>
        public static List<DriverGnssPlaceRecord> ToGnssPlaceRecord(this GNSSContinousDrivingList gnssPlaceRecordList)
        {
            if (gnssPlaceRecordList == null)
                return null;

            var returnCollection = new List<DriverGnssPlaceRecord>();
            foreach (var placeRecord in gnssPlaceRecordList)
            {
                var gnssPlaceRecord = CreateGnssPlaceRecord<DriverGnssPlaceRecord>(placeRecord.Value);
                if (gnssPlaceRecord != null)
                {
                    returnCollection.Add(gnssPlaceRecord);
                }
            }
            return returnCollection.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();
        }

        /// <summary>
        /// Third copy of the factory logic, for GNSSContinousDrivingRecord; keep all three in step.
        /// </summary>
        private static T CreateGnssPlaceRecord<T>(GNSSContinousDrivingRecord placeRecord) where T : DriverGnssPlaceRecord, new()
        {
            if (placeRecord.timeStamp.IsValid == false) return null;
            if (placeRecord.gnssPlaceRecord?.geoCoordinates == null) return null;
            var time = placeRecord.gnssPlaceRecord.timeStamp.RawDate.Truncate();
            return new T
            {
                StartTime = time,
                EndTime = time,
                GnssPlace = GnssPlaceRecord.Decode(placeRecord.gnssPlaceRecord.geoCoordinates.Latitude.Value, placeRecord.gnssPlaceRecord.geoCoordinates.Longitude.Value, placeRecord.gnssPlaceRecord.timeStamp.RawDate),
                OdometerValue = (int)placeRecord.gnssPlaceRecord.vehicleOdometerValue.Value
            };
        }
    }
}
