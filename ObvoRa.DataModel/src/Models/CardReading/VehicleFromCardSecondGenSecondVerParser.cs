/*
 * Turns a downloaded second-generation, second-version vehicle unit file set into one VehicleLarge
 * aggregate: the vehicle record plus driver activities, places, card insertions, out-of-scope
 * periods, calibrations, faults, events, GNSS positions and company locks. ParseData takes the
 * overview and technical data parts, builds the vehicle from them, and then runs a private
 * extractor for each kind of record, mostly over the list of daily activity parts. Each extractor
 * returns a new list, and the converters in the Converters namespace do the record-level mapping.
 * Only after every list exists is the vehicle's registration number stamped onto each item, so all
 * returned records point at the same vehicle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using VehicleRegistrationNumber = ObvoRa.DataModel.Containers.Vehicle.VehicleRegistrationNumber;
using ObvoRa.DataModel.Converters.CardReading;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.TALBEZOFileReader.Cards;
using ObvoRa.TALBEZOFileReader.FileStructure.DataTypes;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Vehicle;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Models.CardReading
{
    /// <summary>
    /// Stateless parser with no fields, so one instance can be reused across cards; every call
    /// builds fresh lists.
    /// </summary>
    public class VehicleFromCardSecondGenSecondVerParser : IVehicleFromCardParser
    {

        /// <summary>
        /// Returns null for a null card and also when the vehicle cannot be built from its overview
        /// and technical data; otherwise returns the full aggregate.
        /// </summary>
        public VehicleLarge GetData(VehicleCard cardContents)
        {
            if (cardContents == null)
            {
                return null;
            }

            return ParseData(cardContents);
        }

        /// <summary>
        /// Each card part is looked up by its runtime type through the card's indexer, so this
        /// parser only reads parts of the second-version types.
        /// </summary>
        private VehicleLarge ParseData(VehicleCard vehicleCard)
        {
            DataOverviewSecondGenSecondVer dataOverview =
                (DataOverviewSecondGenSecondVer)vehicleCard[typeof(DataOverviewSecondGenSecondVer)];

            DataTechnicalDataSecondGenSecondVer techniclaData =
                (DataTechnicalDataSecondGenSecondVer)vehicleCard[typeof(DataTechnicalDataSecondGenSecondVer)];

            // A null vehicle stops all further parsing, so faults, events and activities are never
            // read without a vehicle to attach them to.
            var vehicle = VehicleFromCardData.GetVehicle(dataOverview, techniclaData);

            if (vehicle == null)
            {
                return null;
            }

            // Faults and events come from the same events-and-faults part, which is looked up
            // again inside each method.
            var faults = GetFaults(vehicleCard);
            var events = GetEvents(vehicleCard);
            var locks = GetLocks(dataOverview);

            // The registration number is read once here and later written onto every derived
            // record, after all lists are built.
            var regNumber = vehicle.RegistrationNumber;
            var dataActivities = vehicleCard.GetAllByType(typeof(DataActivitiesSecondGenSecondVer));
            // Cast throws if GetAllByType ever returns an item of another type; the materialised
            // list is shared by all day-based extractors below.
            var dataActivitiesFixed = dataActivities.Cast<DataActivitiesSecondGenSecondVer>().ToList();
            decimal? counterState = null;
            DateTime? counterStateDate = null;
            // Both values stay null unless some day carries a midnight odometer record.
            GetMaxOdometerTimeValue(dataActivitiesFixed, ref counterState, ref counterStateDate);

            vehicle.CounterState = counterState;
            vehicle.CounterStateDate = counterStateDate;
            // Counts every activity part, including days that later extractors skip for lacking
            // dates or records.
            vehicle.Days = dataActivitiesFixed.Count;

            // Change infos and specific conditions are built first because
            // GetVehicleSourceDriverActivity needs both, and out-of-scope periods are derived from
            // the same specific-condition list.
            var activityChangeInfos = GetDriverDriverActivityChangeInfos(dataActivitiesFixed);
            var specificConditions = GetSpecificConditions(dataActivitiesFixed);
            var driverActivity = GetVehicleSourceDriverActivity(activityChangeInfos, specificConditions, vehicle);
            var startEndPlaces = GetStartEndPlaces(dataActivitiesFixed);
            var gnssPlaceRecords = GetGnssPlaceRecords(dataActivitiesFixed);
            var outOfScopes = GetOutOfScope(specificConditions);
            var insertionWithdrawals = GetDriverCardInsertionWithdrawal(dataActivitiesFixed);
            // Card activities are derived from the insertion/withdrawal list, so both views
            // describe the same card sessions.
            var cardActivities = CardActivityConverter.ToCardActivity(insertionWithdrawals);
            var vehicleCalibrations = GetVehicleCalibrations(techniclaData);

            // Mutates items in place, so the lists placed into the result below already carry the
            // registration number; lists that are null are skipped by the overloads.
            ActualizeRegistrationNumber(driverActivity, regNumber);
            ActualizeRegistrationNumber(startEndPlaces, regNumber);
            ActualizeRegistrationNumber(cardActivities, regNumber);
            ActualizeRegistrationNumber(outOfScopes, regNumber);
            ActualizeRegistrationNumber(vehicleCalibrations, regNumber);
            ActualizeRegistrationNumber(events, regNumber);
            ActualizeRegistrationNumber(faults, regNumber);
            ActualizeRegistrationNumber(gnssPlaceRecords, regNumber);
            ActualizeRegistrationNumber(locks, regNumber);

            return new VehicleLarge
            {
                Vehicle = vehicle,
                DriverActivities = driverActivity,
                DriverPlaces = startEndPlaces,
                DriverCardActivities = cardActivities,
                DriverOutOfScopes = outOfScopes,
                DriverCardInsertionWithdrawal = insertionWithdrawals,
                VehicleCalibrations = vehicleCalibrations,
                Faults = faults,
                Events = events,
                GnssPlaceRecords = gnssPlaceRecords,
                VehicleLocks = locks
            };
        }

        /// <summary>
        /// Maps each stored VU fault to a VehicleFault, attaching the card that was in the driver
        /// slot at fault begin, or failing that the co-driver slot card; returns an empty list when
        /// the part or its fault data is missing.
        /// </summary>
        private List<VehicleFault> GetFaults(VehicleCard vehicleCard)
        {
            var retValue = new List<VehicleFault>();

            var vehicleEvent = (DataEventsAndFaultsSecondGenSecondVer)vehicleCard[
                typeof(DataEventsAndFaultsSecondGenSecondVer)];

            // Null-conditional checks mean a missing part, file structure or fault block gives an
            // empty list rather than an exception.
            if (vehicleEvent?.fileStructure?.VuFaultData != null && vehicleEvent.fileStructure.VuFaultData.NoOfRecords > 0)
            {
                foreach (var record in vehicleEvent.fileStructure.VuFaultData.Records.ToList())
                {
                    var fault = new VehicleFault
                    {
                        Type = record.FaultType.ToString(),
                        BeginTime = record.FaultBeginTime.RawDate,
                        EndTime = record.FaultEndTime.RawDate,
                    };

                    // A null slot record yields a null string here, so IsNullOrEmpty treats a
                    // missing record and an empty card number alike; the driver slot is checked
                    // before the co-driver slot.
                    if (!string.IsNullOrEmpty(record.CardNumberDriverSlotBegin?.cardNumber.ToString()))
                    {
                        fault.DriverCardNumber = new DriverCardNumber(record.CardNumberDriverSlotBegin.cardNumber.ToString(),
                            record.CardNumberDriverSlotBegin.cardIssuingMemberState.NationCode);
                    }
                    else if (!string.IsNullOrEmpty(record.CardNumberCodriverSlotBegin?.cardNumber.ToString()))
                    {
                        // Reached only when the driver slot has no card number at fault begin.
                        fault.DriverCardNumber = new DriverCardNumber(record.CardNumberCodriverSlotBegin);
                    }

                    retValue.Add(fault);
                }
            }
            return retValue;
        }

        /// <summary>
        /// Builds one list from two sources: regular VU events first, then overspeeding events
        /// appended after them, each block kept in its file order.
        /// </summary>
        private List<VehicleEvent> GetEvents(VehicleCard vehicleCard)
        {
            var retValue = new List<VehicleEvent>();

            var vehicleEvent = (DataEventsAndFaultsSecondGenSecondVer)vehicleCard[
                typeof(DataEventsAndFaultsSecondGenSecondVer)];

            // Same slot rule as faults: driver slot card preferred, co-driver slot card used when
            // the driver slot is empty.
            if (vehicleEvent?.fileStructure?.VuEventData != null && vehicleEvent.fileStructure.VuEventData.NoOfRecords > 0)
            {
                foreach (var record in vehicleEvent.fileStructure.VuEventData.Records.ToList())
                {
                    var regularEvent = new VehicleEvent
                    {
                        Type = record.EventType.ToString(),
                        BeginTime = record.EventBeginTime.RawDate,
                        EndTime = record.EventEndTime.RawDate,
                    };

                    if (!string.IsNullOrEmpty(record.CardNumberDriverSlotBegin?.cardNumber.ToString()))
                    {
                        regularEvent.DriverCardNumber = new DriverCardNumber(record.CardNumberDriverSlotBegin);
                    }
                    else if (!string.IsNullOrEmpty(record.CardNumberCodriverSlotBegin?.cardNumber.ToString()))
                    {
                        regularEvent.DriverCardNumber = new DriverCardNumber(record.CardNumberCodriverSlotBegin);
                    }

                    retValue.Add(regularEvent);
                }
            }

            // Overspeeding records also carry average speed, maximum speed and the number of
            // similar events, each cast to int.
            if (vehicleEvent?.fileStructure?.VuOverSpeedingEventData != null && vehicleEvent.fileStructure.VuOverSpeedingEventData.NoOfRecords > 0)
            {
                foreach (var record in vehicleEvent.fileStructure.VuOverSpeedingEventData.Records.ToList())
                {
                    var overspeedEvent = new VehicleEvent
                    {
                        Type = record.EventType.ToString(),
                        BeginTime = record.EventBeginTime.RawDate,
                        EndTime = record.EventEndTime.RawDate,
                        AverageSpeed = (int)record.AverageSpeedValue,
                        MaxSpeed = (int)record.MaxSpeedValue,
                        SimilarEvents = (int)record.SimilarEventsNumber,
                    };

                    // Overspeeding events take a card number only from the driver slot; no
                    // co-driver fallback is tried here.
                    if (!string.IsNullOrEmpty(record.CardNumberDriverSlotBegin?.cardNumber.ToString()))
                    {
                        overspeedEvent.DriverCardNumber = new DriverCardNumber(record.CardNumberDriverSlotBegin);
                    }

                    retValue.Add(overspeedEvent);
                }
            }
            return retValue;
        }

        /// <summary>
        /// Finds the day with the highest midnight odometer reading and returns that reading and
        /// its download date through the ref parameters. Example: days with 1000, 1500 and 1500 km
        /// end on the third day with 1500. Only the first midnight record of each day is compared.
        /// </summary>
        private void GetMaxOdometerTimeValue(List<DataActivitiesSecondGenSecondVer> dataActivities, ref decimal? counterState,
            ref DateTime? counterStateDate)
        {
            if (dataActivities == null || dataActivities.Count == 0)
            {
                return;
            }

            // The first day with a midnight odometer record is the starting candidate. Using >=
            // means that of days with equal odometer values the later one in the list wins.
            var first = dataActivities.FirstOrDefault(x => x.fileStructure.OdometerValueMidnight.NoOfRecords > 0);
            if (first == null)
            {
                return;
            }

            // Days without a midnight odometer record are skipped, so Records[0] is only read
            // where at least one record exists.
            foreach (var activity in dataActivities.Where(x => x.fileStructure.OdometerValueMidnight.NoOfRecords > 0))
            {
                if (activity.fileStructure.OdometerValueMidnight.Records[0].Odometer.Value >=
                    first.fileStructure.OdometerValueMidnight.Records[0].Odometer.Value)
                {
                    first = activity;
                }
            }

            // If no day has an odometer record, both values stay null. The date comes from the
            // same day that gave the highest odometer value.
            counterState = (decimal)first.fileStructure.OdometerValueMidnight.Records[0].Odometer.Value;
            // Reads the first date record of the chosen day without checking its count, so the
            // chosen day is expected to have a download date.
            counterStateDate = first.fileStructure.DateOfDayDownloaded.Records[0].DateOfDayDownloaded.RawDate;
        }

        /// <summary>
        /// Splits change infos by their Slot flag and converts each group on its own, so one slot's
        /// activity sequence never mixes with the other's. The result lists the Slot-true
        /// activities first, then the Slot-false ones. A null input gives an empty list, not null.
        /// </summary>
        private List<VehicleSourceDriverActivity> GetVehicleSourceDriverActivity(
            List<VehicleSourceDriverActivityChangeInfo> activityChangeInfo,
            List<SpecificConditionRecord> specificConditions, Vehicle vehicle)
        {
            if (activityChangeInfo == null)
            {
                return new List<VehicleSourceDriverActivity>();
            }

            // Both groups keep the chronological order built by
            // GetDriverDriverActivityChangeInfos, which the converter receives unchanged.
            var ds1List = activityChangeInfo.Where(i => i.Slot).ToList();
            var ds2List = activityChangeInfo.Where(i => !i.Slot).ToList();

            // The same specific-condition list and vehicle go to both conversions.
            var driverActivity1 = DriverActivityConverter.ToDriverActivity(ds1List, specificConditions, vehicle);
            var driverActivity2 = DriverActivityConverter.ToDriverActivity(ds2List, specificConditions, vehicle);

            var retValue = new List<VehicleSourceDriverActivity>();
            retValue.AddRange(driverActivity1);
            retValue.AddRange(driverActivity2);
            return retValue;
        }

        /// <summary>
        /// Produces a chronological list of activity changes across all downloaded days and tags
        /// each with the card number it belongs to. Before each day's changes,
        /// AddNoDataForMissingActivityInfo may insert rest entries covering a gap since the
        /// previous processed day. Returns null only for null input.
        /// </summary>
        private List<VehicleSourceDriverActivityChangeInfo> GetDriverDriverActivityChangeInfos(
            IEnumerable<DataActivitiesSecondGenSecondVer> dataActivities)
        {
            if (dataActivities == null)
            {
                return null;
            }

            var retValue = new List<VehicleSourceDriverActivityChangeInfo>();
            DateTime? lastActivityStartTime = null;

            // Days without a download date are dropped, and the rest are sorted by calendar date
            // because gap filling compares each day with the previous processed day.
            var listDataActivities = dataActivities
                .Where(x => x.fileStructure?.DateOfDayDownloaded?.NoOfRecords > 0)
                .OrderBy(x => x.fileStructure.DateOfDayDownloaded.Records[0].DateOfDayDownloaded.RawDate.Date);

            foreach (var item in listDataActivities)
            {
                // Days with no daily activity records are skipped and do not move
                // lastActivityStartTime, so a gap is measured from the last day that had activity.
                if (item.fileStructure.VuActivityDailyData.NoOfRecords != 0)
                {
                    var card = item.fileStructure.VuCardIwData.Records.ToList();
                    var activityStartDate =
                        item.fileStructure.DateOfDayDownloaded.Records[0].DateOfDayDownloaded.RawDate.Date;
                    // Days whose date, converted to local time, is later than tomorrow are skipped
                    // entirely.
                    if (activityStartDate.ConvertToLocalTime() <= DateTime.Now.Date.AddDays(1))
                    {
                        // Must run before lastActivityStartTime is updated, since it compares the
                        // new day with the previous one.
                        AddNoDataForMissingActivityInfo(activityStartDate, lastActivityStartTime, retValue);
                        lastActivityStartTime = activityStartDate;

                        // The converter groups the day's change records by card number using the
                        // day's card insertion records; each group's key becomes the
                        // DriverCardNumber of its entries.
                        var activityChangeInfoList =
                            VehicleSourceDriverActivityChangeInfoConverter.ToDriverActivityChangeInfo(
                                item.fileStructure.VuActivityDailyData.Records.ToList().Select(
                                    (VuActivityChangeInfoRecord x) => x.ActivityChangeInfo).ToList(),
                                card, activityStartDate);

                        foreach (var driverCardNumber in activityChangeInfoList)
                        {
                            // Assigns the group key to every entry before the group is appended,
                            // so the appended entries carry their card number.
                            driverCardNumber.Value.ForEach((VehicleSourceDriverActivityChangeInfo changeInfoRecord) =>
                            {
                                changeInfoRecord.DriverCardNumber = driverCardNumber.Key;
                            });

                            retValue.AddRange(driverCardNumber.Value);
                        }
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// Inserts filler rest entries when processed days are not consecutive. Example: previous
        /// day D, current day D+3; the filler starts at D+1, or one minute after the last recorded
        /// event if that is later (for example D+1 10:01 after an event at D+1 10:00).
        /// </summary>
        private void AddNoDataForMissingActivityInfo(DateTime activityStartDate, DateTime? previousActivityStartDate,
            List<VehicleSourceDriverActivityChangeInfo> retValue)
        {
            // No filler for the first processed day, for an empty list, or when the current day
            // directly follows the previous one (D+1 or earlier).
            if (!previousActivityStartDate.HasValue ||
                !retValue.Any() ||
                activityStartDate <= previousActivityStartDate.Value.AddDays(1))
            {
                return;
            }

            var missingTime = previousActivityStartDate.Value.AddDays(1);

            // Keeps the filler strictly after existing entries so the list stays time-ordered.
            if (missingTime < retValue.Last().EventTime)
            {
                // there are already some recorded activities
                missingTime = retValue.Last().EventTime.AddMinutes(1);
            }

            // If pushing past the last event reaches or passes the current day, there is no gap
            // left to fill.
            if (missingTime >= activityStartDate)
            {
                return;
            }

            // Two entries at the same time, one for each Slot value, so both slot sequences get a
            // rest period with an empty card number over the gap.
            retValue.Add(new VehicleSourceDriverActivityChangeInfo
            {
                DriverCardNumber = string.Empty,
                EventTime = missingTime,
                CardStatus = ActivityChangeInfoBase.DriverCardStatus.Inserted,
                Activity = ActivityChangeInfoBase.ActivityType.Rest,
                DrivingStatus = ActivityChangeInfoBase.DriveStatus.Crew,
                Slot = false,
            });

            retValue.Add(new VehicleSourceDriverActivityChangeInfo
            {
                DriverCardNumber = string.Empty,
                EventTime = missingTime,
                CardStatus = ActivityChangeInfoBase.DriverCardStatus.Inserted,
                Activity = ActivityChangeInfoBase.ActivityType.Rest,
                DrivingStatus = ActivityChangeInfoBase.DriveStatus.Crew,
                Slot = true,
            });
        }

        /// <summary>
        /// Collects every specific-condition record from every day in input order, without sorting
        /// or removing duplicates; returns null only for null input.
        /// </summary>
        private List<SpecificConditionRecord> GetSpecificConditions(IEnumerable<DataActivitiesSecondGenSecondVer> dataActivities)
        {
            if (dataActivities == null)
            {
                return null;
            }

            var retValue = new List<SpecificConditionRecord>();
            foreach (var item in dataActivities)
            {
                if (item.fileStructure.VuSpecificConditionData.NoOfRecords != 0)
                {
                    var vuSpecificConditionData =
                        item.fileStructure.VuSpecificConditionData.Records.ToList();

                    if (vuSpecificConditionData.Any())
                    {
                        retValue.AddRange(vuSpecificConditionData);
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Converts each day's daily work-period place records and concatenates the results in day
        /// order; a null result from the converter for a day adds nothing.
        /// </summary>
        private List<VehicleSourcePlace> GetStartEndPlaces(IEnumerable<DataActivitiesSecondGenSecondVer> dataActivities)
        {
            if (dataActivities == null)
            {
                return null;
            }

            var retValue = new List<VehicleSourcePlace>();
            foreach (var activity in dataActivities.Where(x => x.fileStructure.VuPlaceDailyWorkPeriodData.NoOfRecords > 0))
            {
                var places = PlaceConverter.ToPlace(activity.fileStructure.VuPlaceDailyWorkPeriodData.Records.ToList());
                if (places != null)
                {
                    retValue.AddRange(places);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Same pattern for GNSS position records: days with no records are skipped, and the
        /// converted records are concatenated in day order.
        /// </summary>
        private List<VehicleSourceGnssPlaceRecord> GetGnssPlaceRecords(IEnumerable<DataActivitiesSecondGenSecondVer> dataActivities)
        {
            if (dataActivities == null)
            {
                return null;
            }

            var retValue = new List<VehicleSourceGnssPlaceRecord>();
            foreach (var activity in dataActivities)
            {
                if (activity.fileStructure.VuGNSSCDRecord.NoOfRecords != 0)
                {
                    var places = GnssPlaceRecordConverter.ToGnssPlaceRecord(activity.fileStructure.VuGNSSCDRecord.Records.ToList());
                    if (places != null)
                    {
                        retValue.AddRange(places);
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Maps company lock records to VehicleLock items with begin and end times, the decoded
        /// company name and the company card number as a string; a record count of zero or less
        /// gives an empty list.
        /// </summary>
        private List<VehicleLock> GetLocks(DataOverviewSecondGen dataOverview)
        {
            var retValue = new List<VehicleLock>();

            if (dataOverview.fileStructure.VuCompanyLocks.NoOfRecords <= 0)
            {
                return retValue;
            }

            foreach (var lockRecord in dataOverview.fileStructure.VuCompanyLocks.Records.ToList())
            {
                var vehicleLock = new VehicleLock
                {
                    LockBeginTime = lockRecord.LockInTime.RawDate,
                    LockEndTime = lockRecord.LockOutTime.RawDate,
                    LockingCompany = lockRecord.CompanyName.Decoded,

                    LockingCardNumber = lockRecord.CompanyCardNumber.cardNumber.ToString()
                };

                retValue.Add(vehicleLock);
            }

            return retValue;
        }

        /// <summary>
        /// The overload chosen by ParseData, since its parameter type matches the overview part
        /// exactly; a null overview part would throw here instead of giving an empty list.
        /// </summary>
        private List<VehicleLock> GetLocks(DataOverviewSecondGenSecondVer dataOverview)
        {
            var retValue = new List<VehicleLock>();

            if (dataOverview.fileStructure.VuCompanyLocks.NoOfRecords <= 0)
            {
                return retValue;
            }

            foreach (var lockRecord in dataOverview.fileStructure.VuCompanyLocks.Records.ToList())
            {
                var vehicleLock = new VehicleLock
                {
                    LockBeginTime = lockRecord.LockInTime.RawDate,
                    LockEndTime = lockRecord.LockOutTime.RawDate,
                    LockingCompany = lockRecord.CompanyName.Decoded,

                    LockingCardNumber = lockRecord.CompanyCardNumber.cardNumber.ToString()
                };

                retValue.Add(vehicleLock);
            }

            return retValue;
        }

        /// <summary>
        /// Null passes through as null so the registration-number stamping step skips it; otherwise
        /// the converter derives the out-of-scope periods from the specific conditions.
        /// </summary>
        private List<VehicleSourceOutOfScope> GetOutOfScope(List<SpecificConditionRecord> specificConditionRecords)
        {
            if (specificConditionRecords == null)
            {
                return null;
            }

            return
                SpecificConditionOutOfScopeConverter.ToOutOfScope<VehicleSourceOutOfScope>(specificConditionRecords);
        }

        /// <summary>
        /// Builds card insertion/withdrawal sessions per day, closing each day at 23:59:59 and
        /// passing the truncated midnight odometer value to the converter. A day whose conversion
        /// yields nothing still gets an entry holding only the odometer reading, when that reading
        /// is positive. The result keeps only entries tagged with the driver or co-driver slot and
        /// is sorted by start time.
        /// </summary>
        private List<DriverCardInsertionWithdrawal> GetDriverCardInsertionWithdrawal(
            List<DataActivitiesSecondGenSecondVer> dataActivities)
        {
            if (dataActivities == null)
            {
                return null;
            }

            var retValue = new List<DriverCardInsertionWithdrawal>();

            // Only days with at least one card record are read, so the no-card branch below is
            // never reached for a day with an empty list. Days without a midnight odometer record
            // are left out.
            foreach (var item in dataActivities.Where(x => x.fileStructure.VuCardIwData.NoOfRecords > 0 && x.fileStructure.DateOfDayDownloaded.NoOfRecords > 0 && x.fileStructure.OdometerValueMidnight.NoOfRecords > 0))
            {
                // The first date record of the day marks the day's start; its time of day is kept,
                // while the end below uses only its date.
                var activityStart = item.fileStructure.DateOfDayDownloaded.Records[0].DateOfDayDownloaded.RawDate;
                // For example, a day starting at 00:00 ends at 23:59:59 on the same calendar date.
                var activityEnd = new DateTime(activityStart.Year, activityStart.Month, activityStart.Day, 23, 59, 59);

                var card = item.fileStructure.VuCardIwData.Records.ToList();
                if (!card.Any())
                {
                    // The int cast truncates any fractional odometer value before the positive
                    // check.
                    if ((int)item.fileStructure.OdometerValueMidnight.Records[0].Odometer.Value > 0)
                    {
                        retValue.Add(new DriverCardInsertionWithdrawal
                        {
                            VehicleOdometerMidnightDate = activityEnd,
                            VehicleOdometerValueMidnight = (int)item.fileStructure.OdometerValueMidnight.Records[0].Odometer.Value
                        });
                    }
                }
                else
                {
                    // The converter receives the day's card records, the day end and the midnight
                    // odometer reading.
                    var insertionWithdrawal = CardIwActivityConverter.ToDriverCardInsertionWithdrawal(card,
                        activityEnd,
                        (int)item.fileStructure.OdometerValueMidnight.Records[0].Odometer.Value);

                    // An empty conversion falls back to an odometer-only entry so the day's
                    // reading is still recorded.
                    if (insertionWithdrawal.Any())
                    {
                        retValue.AddRange(insertionWithdrawal);
                    }
                    else
                    {
                        if ((int)item.fileStructure.OdometerValueMidnight.Records[0].Odometer.Value > 0)
                        {
                            retValue.Add(new DriverCardInsertionWithdrawal
                            {
                                VehicleOdometerMidnightDate = activityEnd,
                                VehicleOdometerValueMidnight = (int)item.fileStructure.OdometerValueMidnight.Records[0]
                                    .Odometer.Value
                            });
                        }
                    }
                }
            }

            // Entries whose CardSlotNumber is neither DriverSlot nor CoDriverSlot, including
            // odometer-only entries that never set it unless their default matches, are dropped
            // here.
            var dsInfos = retValue.Where(i => i.CardSlotNumber == DriverCardInsertionWithdrawal.SlotNumber.DriverSlot);
            var codsInfos = retValue.Where(i => i.CardSlotNumber == DriverCardInsertionWithdrawal.SlotNumber.CoDriverSlot);

            var resultList = new List<DriverCardInsertionWithdrawal>();
            resultList.AddRange(dsInfos);
            resultList.AddRange(codsInfos);

            // OrderBy is stable, so entries with equal StartTime keep driver-slot entries ahead of
            // co-driver-slot ones.
            return resultList.OrderBy(i => i.StartTime).ToList();
        }

        /// <summary>
        /// Stamps the registration number on each item of any record type implementing
        /// IRelatedVehicleIdentification; each list passed to this overload has an element type
        /// that implements that interface. A null list is ignored.
        /// </summary>
        private void ActualizeRegistrationNumber(IEnumerable<IRelatedVehicleIdentification> vehicleRelatedEvents,
            VehicleRegistrationNumber vehicleRegistrationNumber)
        {
            if (vehicleRelatedEvents == null)
            {
                return;
            }

            foreach (var item in vehicleRelatedEvents)
            {
                item.SetRelatedVehicleIdentification(vehicleRegistrationNumber);
            }
        }

        /// <summary>
        /// Separate overload for faults; it does the same in-place stamping and also ignores a null
        /// list.
        /// </summary>
        private void ActualizeRegistrationNumber(IEnumerable<VehicleFault> vehicleFaults, VehicleRegistrationNumber vehicleRegistrationNumber)
        {
            if (vehicleFaults == null)
            {
                return;
            }

            foreach (var item in vehicleFaults)
            {
                item.SetRelatedVehicleIdentification(vehicleRegistrationNumber);
            }
        }

        /// <summary>
        /// Separate overload for events, including overspeeding events; a null list is ignored.
        /// </summary>
        private void ActualizeRegistrationNumber(IEnumerable<VehicleEvent> vehicleEvents, VehicleRegistrationNumber vehicleRegistrationNumber)
        {
            if (vehicleEvents == null)
            {
                return;
            }

            foreach (var item in vehicleEvents)
            {
                item.SetRelatedVehicleIdentification(vehicleRegistrationNumber);
            }
        }

        /// <summary>
        /// Returns an empty list when the technical data part or its calibration block is missing,
        /// so the result never holds null calibrations.
        /// </summary>
        private List<VehicleCalibrationData> GetVehicleCalibrations(DataTechnicalDataSecondGenSecondVer techniclaData)
        {
            // Only the calibration block is null-checked here; its Records collection is passed to
            // the converter as a list.
            if (techniclaData?.fileStructure.VuCalibrationData != null)
            {
                return VehicleCallibrationDataConverter.ToVehicleCalibrationData(techniclaData.fileStructure.VuCalibrationData.Records.ToList());
            }
            return new List<VehicleCalibrationData>();
        }
    }
}
