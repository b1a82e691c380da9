/*
 * Converts place records from the TALBEZOFileReader structures into lists of DriverPlace or
 * VehicleSourcePlace. There are four ToPlace overloads, one for card records and three for
 * vehicle-unit record lists. Each hands each record to a CreatePlace overload chosen by the
 * record's static type, and drops records whose entry time is not valid. The vehicle-unit
 * overloads also attach the driver card number and its issuing nation. Each result is sorted by
 * start time and then by end time.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;
using EntryTypeDailyWorkPeriod = ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.EntryTypeDailyWorkPeriod;
using static ObvoRa.DataModel.Containers.Driver.DriverPlace;

namespace ObvoRa.DataModel.Converters.CardReading
{
    public static class PlaceConverter
    {
        /// <summary>
        /// Card records; the list must not be null, since a null list makes the foreach throw.
        /// </summary>
        public static List<DriverPlace> ToPlace(this PlaceRecordList placeRecordList)
        {
            var driverPlaces = new List<DriverPlace>();
            // Only the dictionary values are used; the int keys are ignored, and the sort at the
            // end fixes the order.
            foreach (var place in (Dictionary<int, PlaceRecord>)placeRecordList)
            {
                var driverPlace = CreatePlace<DriverPlace>(place.Value);
                if(driverPlace != null)
                    driverPlaces.Add(driverPlace);
            }

            // Start and end are equal for each place, so ties on start keep their enumeration
            // order, because OrderBy is stable.
            return driverPlaces.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();
        }

        /// <summary>
        /// place list based on first generation entry
        /// </summary>
        /// <param name="placeRecordList"></param>
        /// <returns></returns>
        public static List<VehicleSourcePlace> ToPlace(this VuPlaceDailyWorkPeriodRecordList placeRecordList)
        {
            // Unlike the card overload, a null list gives null rather than an empty list.
            if(placeRecordList == null)
                return null;

            var driverPlaces = new List<VehicleSourcePlace>();
            foreach (var place in (Dictionary<int, VuPlaceDailyWorkPeriodRecord>)placeRecordList)
            {
                var driverPlace = CreatePlace<VehicleSourcePlace>(place.Value.PlaceRecord);
                if (driverPlace != null)
                {
                    // The card number is kept as text and paired with the nation code of the
                    // issuing member state.
                    var cardNumber = place.Value.FullCardNumber.cardNumber.ToString();
                    driverPlace.SetRelatedDriver(new DriverCardNumber(cardNumber, place.Value.FullCardNumber.cardIssuingMemberState.NationCode), 0);
                    driverPlaces.Add(driverPlace);
                }
            }

            return driverPlaces.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();
        }

        /// <summary>
        /// place list based on second generation entry
        /// </summary>
        /// <param name="placeRecordList"></param>
        /// <returns></returns>
        public static List<VehicleSourcePlace> ToPlace(this List<VuPlaceDailyWorkPeriodRecordSecondGen> placeRecordList)
        {
            // Same flow as the first-generation overload, but over a plain List, so items are used
            // directly without a dictionary cast.
            if(placeRecordList == null)
                return null;

            var driverPlaces = new List<VehicleSourcePlace>();
            foreach (var place in placeRecordList)
            {
                var driverPlace = CreatePlace<VehicleSourcePlace>(place.PlaceRecord);
                if (driverPlace != null)
                {
                    var cardNumber = place.FullCardNumber.cardNumber.ToString();
                    driverPlace.SetRelatedDriver(new DriverCardNumber(cardNumber, place.FullCardNumber.cardIssuingMemberState.NationCode), 0);
                    driverPlaces.Add(driverPlace);
                }
            }

            return driverPlaces.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();
        }

        /// <summary>
        /// place list based on second gen version.
        /// </summary>
        /// <param name="placeRecordList"></param>
        /// <returns></returns>
        public static List<VehicleSourcePlace> ToPlace(this List<VuPlaceDailyWorkPeriodRecordSecondGenSecondVer> placeRecordList)
        {
            // Same flow again for this record version; only the CreatePlace overload picked for
            // PlaceRecord can differ.
            if(placeRecordList == null)
                return null;

            var driverPlaces = new List<VehicleSourcePlace>();
            foreach (var place in placeRecordList)
            {
                var driverPlace = CreatePlace<VehicleSourcePlace>(place.PlaceRecord);
                if (driverPlace != null)
                {
                    var cardNumber = place.FullCardNumber.cardNumber.ToString();
                    driverPlace.SetRelatedDriver(new DriverCardNumber(cardNumber, place.FullCardNumber.cardIssuingMemberState.NationCode), 0);
                    driverPlaces.Add(driverPlace);
                }
            }

            return driverPlaces.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();
        }

        /// <summary>
        /// A place is one instant, not a span: StartTime and EndTime both take the entry time.
        /// </summary>
        private static T CreatePlace<T>(PlaceRecord placeRecord) where T : DriverPlace, new()
        {
            // An invalid entry time returns null, and each caller skips a null.
            if (!placeRecord.entryTime.IsValid)
                return null;

            // Any daily work entry type other than Begin maps to End; the odometer value is cast
            // to int.
            var driverPlace = new T
            {
                StartTime = placeRecord.entryTime.RawDate,
                EndTime = placeRecord.entryTime.RawDate,
                NationCode = placeRecord.dailyWorkPeriodCountry.NationCode,
                OdometerValue = (int)placeRecord.vehicleOdometerValue.Value,
                EntryType = placeRecord.entryTypeDailyWorkPeriod.EntryType == EntryTypeDailyWorkPeriod.DailyWorkEntryType.Begin
                    ? PlaceEntryType.Begin
                    : PlaceEntryType.End
                };
            return driverPlace;
        }

        private static T CreatePlace<T>(PlaceRecordSecondGen placeRecord) where T : DriverPlace, new()
        {
            if (!placeRecord.entryTime.IsValid)
                return null;

            var driverPlace = new T
            {
                StartTime = placeRecord.entryTime.RawDate,
                EndTime = placeRecord.entryTime.RawDate,
                NationCode = placeRecord.dailyWorkPeriodCountry.NationCode,
                OdometerValue = (int)placeRecord.vehicleOdometerValue.Value,
                EntryType = placeRecord.entryTypeDailyWorkPeriod.EntryType == EntryTypeDailyWorkPeriod.DailyWorkEntryType.Begin
                    ? PlaceEntryType.Begin
                    : PlaceEntryType.End
            };
            // The null-conditional covers both a missing GNSS record and missing coordinates;
            // either way GnssPlace stays unset.
            if (placeRecord.entryGNSSPlaceRecord?.geoCoordinates != null)
            {
                // Latitude and longitude are cast to int and passed, with the GNSS timestamp, to
                // GnssPlaceRecord.Decode.
                driverPlace.GnssPlace = GnssPlaceRecord.Decode((int)placeRecord.entryGNSSPlaceRecord.geoCoordinates.Latitude, (int)placeRecord.entryGNSSPlaceRecord.geoCoordinates.Longitude, placeRecord.entryGNSSPlaceRecord.timeStamp.RawDate);
            }

            return driverPlace;
        }

        /// <summary>
        /// Same mapping as the second-generation overload, including the optional GNSS position.
        /// </summary>
        private static T CreatePlace<T>(PlaceRecordSecondGenSecondVer placeRecord) where T : DriverPlace, new()
        {
            if (!placeRecord.entryTime.IsValid)
                return null;

            var driverPlace = new T
            {
                StartTime = placeRecord.entryTime.RawDate,
                EndTime = placeRecord.entryTime.RawDate,
                NationCode = placeRecord.dailyWorkPeriodCountry.NationCode,
                OdometerValue = (int)placeRecord.vehicleOdometerValue.Value,
                EntryType = placeRecord.entryTypeDailyWorkPeriod.EntryType == EntryTypeDailyWorkPeriod.DailyWorkEntryType.Begin
                    ? PlaceEntryType.Begin
                    : PlaceEntryType.End
            };
            if (placeRecord.entryGNSSPlaceRecord?.geoCoordinates != null)
            {
                driverPlace.GnssPlace = GnssPlaceRecord.Decode((int)placeRecord.entryGNSSPlaceRecord.geoCoordinates.Latitude, (int)placeRecord.entryGNSSPlaceRecord.geoCoordinates.Longitude, placeRecord.entryGNSSPlaceRecord.timeStamp.RawDate);
            }
            return driverPlace;
        }
    }
}
