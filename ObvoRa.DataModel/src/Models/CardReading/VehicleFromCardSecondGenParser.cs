/*
 * Turns a second-generation vehicle unit download (VehicleCard) into one VehicleLarge container.
 * GetData rejects a null card and hands off to ParseData. ParseData builds the base vehicle from
 * the overview and technical-data blocks, then runs a set of private extractors, mostly over the
 * list of per-day activity blocks. It then stamps the vehicle's registration number onto every
 * derived list before packing them into the container. The extractors are independent of each
 * other, except that the driver-activity path first builds change infos and specific conditions
 * and then merges them. Card activities are likewise derived from the insertion/withdrawal list.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using VehicleRegistrationNumber = ObvoRa.DataModel.Containers.Vehicle.VehicleRegistrationNumber;
using ObvoRa.DataModel.Converters.CardReading;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.TALBEZOFileReader.Cards;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Vehicle;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Vehicle;
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Models.CardReading
{
    /// <summary>
    /// Reads each record family of a second-generation download into the data-model types; the
    /// class keeps no state between calls.
    /// </summary>
    public class VehicleFromCardSecondGenParser : IVehicleFromCardParser
    {
        /// <summary>
        /// Returns null both for a null card and when ParseData cannot build the base vehicle, so
        /// callers must handle null.
        /// </summary>
        public VehicleLarge GetData(VehicleCard cardContents)
        {
            if (cardContents == null)
            {
                return null;
            }
            var retValue = ParseData(cardContents);
            return retValue;
        }

        private VehicleLarge ParseData(VehicleCard vehicleCard)
        {
            // Each block is fetched from the card by its type and cast to the second-generation
            // block type.
            var dataOverview = (DataOverviewSecondGen)vehicleCard[typeof(DataOverviewSecondGen)];
            var dataTechnicalData = (DataTechnicalDataSecondGen)vehicleCard[typeof(DataTechnicalDataSecondGen)];
            // The base vehicle comes from the overview and technical-data blocks alone; if that
            // fails, nothing else is extracted.
            var vehicle = VehicleFromCardData.GetVehicle(dataOverview, dataTechnicalData);

            if (vehicle == null)
            {
                return null;
            }

            // Faults and events read their own events-and-faults block from the card, while locks
            // read the overview block.
            var faults = GetFaults(vehicleCard);
            var events = GetEvents(vehicleCard);
            var locks = GetLocks(dataOverview);
            var registrationNumber = vehicle.RegistrationNumber;

            // A card can hold several activity blocks, one for each downloaded day, so they are
            // gathered as a list and shared by the extractors below.
            var dataActivities = vehicleCard.GetAllByType(typeof(DataActivitiesSecondGen)).Cast<DataActivitiesSecondGen>().ToList();

            decimal? counterState = null;
            DateTime? counterStateDate = null;
            // Records the highest midnight odometer and its day on the vehicle; both stay null
            // when no block has an odometer record.
            GetMaxOdometerTimeValue(dataActivities, out counterState, out counterStateDate);

            vehicle.CounterState = counterState;
            vehicle.CounterStateDate = counterStateDate;
            // Counts every activity block, including days that the later extractors skip.
            vehicle.Days = dataActivities.Count;

            // The change infos and the specific-condition records are built separately and then
            // combined per slot in GetVehicleSourceDriverActivity.
            var driverDriverActivityChangeInfos = GetDriverDriverActivityChangeInfos(dataActivities);
            var specificConditions = GetSpecificConditions(dataActivities);
            var vehicleSourceDriverActivity = GetVehicleSourceDriverActivity(driverDriverActivityChangeInfos, specificConditions, vehicle);
            var vehicleSourcePlaces = GetStartEndPlaces(dataActivities);
            var vehicleSourceGnssPlaceRecords = GetGnssPlaceRecords(dataActivities);
            var vehicleOutOfScopes = GetOutOfScope(specificConditions);
            var driverCardInsertionWithdrawal = GetDriverCardInsertionWithdrawal(dataActivities);
            // Card activities are derived from the already merged and time-sorted
            // insertion/withdrawal list.
            var vehicleSourceCardActivities = CardActivityConverter.ToCardActivity(driverCardInsertionWithdrawal);
            var vehicleCalibrations = GetVehicleCalibrations(dataTechnicalData);
            // Every derived list gets the vehicle's registration number; null lists are ignored by
            // each overload. The insertion/withdrawal list itself is not stamped.
            ActualizeRegistrationNumber(vehicleSourceDriverActivity, registrationNumber);
            ActualizeRegistrationNumber(vehicleSourcePlaces, registrationNumber);
            ActualizeRegistrationNumber(vehicleSourceCardActivities, registrationNumber);
            ActualizeRegistrationNumber(vehicleOutOfScopes, registrationNumber);
            ActualizeRegistrationNumber(vehicleCalibrations, registrationNumber);
            ActualizeRegistrationNumber(events, registrationNumber);
            ActualizeRegistrationNumber(faults, registrationNumber);
            ActualizeRegistrationNumber(vehicleSourceGnssPlaceRecords, registrationNumber);
            ActualizeRegistrationNumber(locks, registrationNumber);

            var container = new VehicleLarge
            {
                Vehicle = vehicle,
                DriverActivities = vehicleSourceDriverActivity,
                DriverPlaces = vehicleSourcePlaces,
                DriverCardActivities = vehicleSourceCardActivities,
                DriverOutOfScopes = vehicleOutOfScopes,
                DriverCardInsertionWithdrawal = driverCardInsertionWithdrawal,
                VehicleCalibrations = vehicleCalibrations,
                Faults = faults,
                Events = events,
                GnssPlaceRecords = vehicleSourceGnssPlaceRecords,
                VehicleLocks = locks
            };

            return container;
        }

        /// <summary>
        /// Builds one VehicleFault per fault record and returns an empty list when the block or its
        /// fault data is missing or holds no records.
        /// </summary>
        private List<VehicleFault> GetFaults(VehicleCard vehicleCard)
        {
            var retValue = new List<VehicleFault>();
            var dataEventsAndFaults = (DataEventsAndFaultsSecondGen)vehicleCard[typeof(DataEventsAndFaultsSecondGen)];
            // The null-conditional chain covers a missing block, a missing file structure and
            // missing fault data.
            if (dataEventsAndFaults?.fileStructure?.VuFaultData != null)
            {
                if (dataEventsAndFaults.fileStructure.VuFaultData.NoOfRecords > 0)
                {
                    foreach (var vuFaultRecord in dataEventsAndFaults.fileStructure.VuFaultData.Records.ToList())
                    {
                        var gen2VehicleFault = new VehicleFault()
                        {
                            Type = vuFaultRecord.FaultType.ToString(),
                            BeginTime = vuFaultRecord.FaultBeginTime.RawDate,
                            EndTime = vuFaultRecord.FaultEndTime.RawDate,
                        };

                        // Takes the card from the driver slot at fault begin when its number text
                        // is non-empty, and otherwise from the co-driver slot. If neither slot has
                        // a card, DriverCardNumber is left unset.
                        if (!string.IsNullOrEmpty(vuFaultRecord.CardNumberDriverSlotBegin?.cardNumber.ToString()))
                        {
                            var driverCardNumber = new DriverCardNumber(vuFaultRecord.CardNumberDriverSlotBegin);
                            gen2VehicleFault.DriverCardNumber = driverCardNumber;
                        }
                        else if (!string.IsNullOrEmpty(vuFaultRecord.CardNumberCodriverSlotBegin?.cardNumber.ToString()))
                        {
                            gen2VehicleFault.DriverCardNumber = new DriverCardNumber(vuFaultRecord.CardNumberCodriverSlotBegin);
                        }

                        retValue.Add(gen2VehicleFault);
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Merges ordinary events and overspeeding events into one list, with the ordinary events
        /// first and each group in record order.
        /// </summary>
        private List<VehicleEvent> GetEvents(VehicleCard vehicleCard)
        {
            var retValue = new List<VehicleEvent>();
            var dataEventsAndFaults = (DataEventsAndFaultsSecondGen)vehicleCard[typeof(DataEventsAndFaultsSecondGen)];
            if (dataEventsAndFaults?.fileStructure?.VuEventData != null)
            {
                if (dataEventsAndFaults.fileStructure.VuEventData.NoOfRecords > 0)
                {
                    foreach (var vuEventRecord in dataEventsAndFaults.fileStructure.VuEventData.Records.ToList())
                    {
                        var vehicleEvent = new VehicleEvent()
                        {
                            Type = vuEventRecord.EventType.ToString(),
                            BeginTime = vuEventRecord.EventBeginTime.RawDate,
                            EndTime = vuEventRecord.EventEndTime.RawDate,
                        };

                        if (!string.IsNullOrEmpty(vuEventRecord.CardNumberDriverSlotBegin?.cardNumber.ToString()))
                        {
                            vehicleEvent.DriverCardNumber = new DriverCardNumber(vuEventRecord.CardNumberDriverSlotBegin);
                        }
                        else if (!string.IsNullOrEmpty(vuEventRecord.CardNumberCodriverSlotBegin?.cardNumber.ToString()))
                        {
                            vehicleEvent.DriverCardNumber = new DriverCardNumber(vuEventRecord.CardNumberCodriverSlotBegin);
                        }

                        retValue.Add(vehicleEvent);
                    }
                }
            }
            // Overspeeding records also carry the average and maximum speed and the similar-event
            // count, cast to int. Only the driver slot at begin is checked for the card number
            // here.
            if (dataEventsAndFaults?.fileStructure?.VuOverSpeedingEventData != null)
            {
                if (dataEventsAndFaults.fileStructure.VuOverSpeedingEventData.NoOfRecords > 0)
                {
                    foreach (var vuOverSpeedingEventRecord in dataEventsAndFaults.fileStructure.VuOverSpeedingEventData.Records.ToList())
                    {
                        var vehicleEvent = new VehicleEvent()
                        {
                            Type = vuOverSpeedingEventRecord.EventType.ToString(),
                            BeginTime = vuOverSpeedingEventRecord.EventBeginTime.RawDate,
                            EndTime = vuOverSpeedingEventRecord.EventEndTime.RawDate,
                            AverageSpeed = (int)vuOverSpeedingEventRecord.AverageSpeedValue,
                            MaxSpeed = (int)vuOverSpeedingEventRecord.MaxSpeedValue,
                            SimilarEvents = (int)vuOverSpeedingEventRecord.SimilarEventsNumber
                        };

                        if (!string.IsNullOrEmpty(vuOverSpeedingEventRecord.CardNumberDriverSlotBegin?.cardNumber.ToString()))
                        {
                            vehicleEvent.DriverCardNumber = new DriverCardNumber(vuOverSpeedingEventRecord.CardNumberDriverSlotBegin);
                        }

                        retValue.Add(vehicleEvent);
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Picks the activity day with the highest first midnight odometer reading and returns that
        /// reading and that day's download date.
        /// </summary>
        private void GetMaxOdometerTimeValue(List<DataActivitiesSecondGen> dataActivities, out decimal? counterState, out DateTime? counterStateDate)
        {
            counterState = null;
            counterStateDate = null;
            if (dataActivities == null || dataActivities.Count == 0)
            {
                return;
            }
            // Holds the first day that has an odometer record as the starting candidate; with
            // none, both outputs stay null.
            var dataActivity = dataActivities.FirstOrDefault(x => x.fileStructure.OdometerValueMidnight.NoOfRecords > 0);
            if (dataActivity == null)
            {
                return;
            }
            // Only days with a midnight odometer record are compared, and the starting candidate
            // is the first such day.
            foreach (var dataAct in dataActivities.Where(x => x.fileStructure.OdometerValueMidnight.NoOfRecords > 0))
            {
                // Uses >= so that on equal readings the later block in list order wins; for
                // readings 100, 150, 150 the third day is chosen.
                if (dataAct.fileStructure.OdometerValueMidnight.Records[0].Odometer.Value >= dataActivity.fileStructure.OdometerValueMidnight.Records[0].Odometer.Value)
                {
                    dataActivity = dataAct;
                }
            }
            // Both values come from the chosen day's first records, the odometer from
            // OdometerValueMidnight and the date from DateOfDayDownloaded.
            counterState = dataActivity.fileStructure.OdometerValueMidnight.Records[0].Odometer.Value;
            counterStateDate = dataActivity.fileStructure.DateOfDayDownloaded.Records[0].DateOfDayDownloaded.RawDate;
        }

        /// <summary>
        /// Returns an empty list when there are no change infos, so the output is never null even
        /// though the change-info builder can return null.
        /// </summary>
        private List<VehicleSourceDriverActivity> GetVehicleSourceDriverActivity(List<VehicleSourceDriverActivityChangeInfo> activityChangeInfo, List<SpecificConditionRecord> specificConditions, Containers.Vehicle.Vehicle vehicle)
        {
            if (activityChangeInfo == null)
            {
                return new List<VehicleSourceDriverActivity>();
            }

            // Slot true selects driver-slot entries and false selects co-driver entries; each slot
            // is converted separately with the same specific conditions.
            var slotDriver = activityChangeInfo.Where(i => i.Slot).ToList();
            var slotCoDriver = activityChangeInfo.Where(i => !i.Slot).ToList();

            var driverActivity = DriverActivityConverter.ToDriverActivity(slotDriver, specificConditions, vehicle);
            var coDriverActivity = DriverActivityConverter.ToDriverActivity(slotCoDriver, specificConditions, vehicle);

            var retValue = new List<VehicleSourceDriverActivity>();
            // Driver-slot activities come first in the result, followed by co-driver activities.
            retValue.AddRange(driverActivity);
            retValue.AddRange(coDriverActivity);

            return retValue;
        }

        /// <summary>
        /// Flattens each day's activity change records, in ascending day order, into one list
        /// tagged with the card number each record belongs to. Where days are missing, it inserts
        /// "no data" markers.
        /// </summary>
        private List<VehicleSourceDriverActivityChangeInfo> GetDriverDriverActivityChangeInfos(IEnumerable<DataActivitiesSecondGen> dataActivities)
        {
            if (dataActivities == null)
            {
                return null;
            }
            var retValue = new List<VehicleSourceDriverActivityChangeInfo>();

            DateTime? previousActivityStartDate = null;
            // Only days with a download date are used, and they are sorted by that date because
            // AddNoDataForMissingActivityInfo compares each day with the previous one kept.
            foreach (var dataActivity in dataActivities.Where(x => x.fileStructure?.DateOfDayDownloaded?.NoOfRecords > 0).OrderBy(x => x.fileStructure.DateOfDayDownloaded.Records[0].DateOfDayDownloaded.RawDate.Date))
            {
                // Days without daily activity records are skipped and do not advance
                // previousActivityStartDate.
                if (dataActivity.fileStructure.VuActivityDailyData.NoOfRecords == 0)
                {
                    continue;
                }

                var dataActivityRecords = dataActivity.fileStructure.VuCardIwData.Records.ToList();
                var activityStartDate = dataActivity.fileStructure.DateOfDayDownloaded.Records[0].DateOfDayDownloaded.RawDate.Date;
                // The date is moved to local time only for the plausibility check; the UTC-based
                // activityStartDate is still what gets stored and passed on.
                var localDate = DateTimeLocalUtcConverter.ConvertToLocalTime(activityStartDate);
                // A local day later than tomorrow is treated as invalid and skipped without
                // updating previousActivityStartDate.
                if (localDate > DateTime.Now.Date.AddDays(1))
                {
                    //invalid data
                    continue;
                }

                // Must run before previousActivityStartDate is overwritten, so that it sees the
                // gap between this day and the last kept day.
                AddNoDataForMissingActivityInfo(activityStartDate, previousActivityStartDate, retValue);
                previousActivityStartDate = activityStartDate;

                var activityChangeInfos = dataActivity.fileStructure.VuActivityDailyData.Records.ToList()
                    .Select(x => x.ActivityChangeInfo).ToList();

                // The converter receives the day's change records, its card insertion/withdrawal
                // records and the day start, and returns groups keyed by card number.
                var driverActivityChangeInfos = VehicleSourceDriverActivityChangeInfoConverter.ToDriverActivityChangeInfo(activityChangeInfos, dataActivityRecords, activityStartDate);

                foreach (var driverActivityChangeInfo in driverActivityChangeInfos)
                {
                    // The group key becomes the DriverCardNumber on every record of that group
                    // before the group is appended.
                    var driverCardNumber = driverActivityChangeInfo.Key;
                    driverActivityChangeInfo.Value.ForEach(changeInfoRecord => changeInfoRecord.DriverCardNumber = driverCardNumber);
                    retValue.AddRange(driverActivityChangeInfo.Value);
                }
            }
            return retValue;
        }

        /// <summary>
        /// Appends a pair of "unknown card, other activity" markers, one for each slot, where the
        /// kept days leave a gap of more than one day.
        /// </summary>
        private void AddNoDataForMissingActivityInfo(DateTime activityStartDate, DateTime? previousActivityStartDate, List<VehicleSourceDriverActivityChangeInfo> retValue)
        {
            // Nothing is added for the first kept day, for an empty list, or when the day is at
            // most one day after the previous one (day 3 after day 2, for example).
            if (!previousActivityStartDate.HasValue || !retValue.Any() || (activityStartDate <= (previousActivityStartDate.Value.AddDays(1))))
            {
                return;
            }
            // The gap starts at the day after the previous one. For a previous day 1 and a current
            // day 4, that is the start of day 2.
            var noDataStartDate = previousActivityStartDate.Value.AddDays(1);
            // If the last recorded change already lies past that point, the marker moves to one
            // minute after it. A last change at day 2 10:00 gives 10:01, so the markers never
            // precede existing entries.
            if (noDataStartDate < retValue.Last().EventTime)
            {
                noDataStartDate = retValue.Last().EventTime.AddMinutes(1);
            }
            if (noDataStartDate >= activityStartDate)
            {
                return;
            }

            // Two markers are written at the same time, Slot false for the co-driver slot and Slot
            // true for the driver slot, so both slots show the gap.
            retValue.Add(new VehicleSourceDriverActivityChangeInfo()
            {
                DriverCardNumber = string.Empty,
                EventTime = noDataStartDate,
                CardStatus = TALBEZOFileReader.FileStructure.DataTypes.ActivityChangeInfoBase.DriverCardStatus.Unknown,
                Activity = TALBEZOFileReader.FileStructure.DataTypes.ActivityChangeInfoBase.ActivityType.Other,
                DrivingStatus = TALBEZOFileReader.FileStructure.DataTypes.ActivityChangeInfoBase.DriveStatus.SingleCrewMember,
                Slot = false
            });
            retValue.Add(new VehicleSourceDriverActivityChangeInfo()
            {
                DriverCardNumber = string.Empty,
                EventTime = noDataStartDate,
                CardStatus = TALBEZOFileReader.FileStructure.DataTypes.ActivityChangeInfoBase.DriverCardStatus.Unknown,
                Activity = TALBEZOFileReader.FileStructure.DataTypes.ActivityChangeInfoBase.ActivityType.Other,
                DrivingStatus = TALBEZOFileReader.FileStructure.DataTypes.ActivityChangeInfoBase.DriveStatus.SingleCrewMember,
                Slot = true
            });
        }

        /// <summary>
        /// Concatenates the specific-condition records of all days in block order; the result is
        /// null only when the input is null.
        /// </summary>
        private List<SpecificConditionRecord> GetSpecificConditions(IEnumerable<DataActivitiesSecondGen> dataActivities)
        {
            if (dataActivities == null)
            {
                return null;
            }
            var specificConditions = new List<SpecificConditionRecord>();
            foreach (var dataActivity in dataActivities)
            {
                if (dataActivity.fileStructure.VuSpecificConditionData.NoOfRecords == 0)
                {
                    continue;
                }
                var vehCondRecords = dataActivity.fileStructure.VuSpecificConditionData.Records.ToList();
                if (vehCondRecords.Any())
                {
                    specificConditions.AddRange(vehCondRecords);
                }
            }
            return specificConditions;
        }

        /// <summary>
        /// Converts each day's work-period start/end place records and skips days with none and
        /// conversions that return null.
        /// </summary>
        private List<VehicleSourcePlace> GetStartEndPlaces(IEnumerable<DataActivitiesSecondGen> dataActivities)
        {
            if (dataActivities == null)
            {
                return null;
            }
            var retValue = new List<VehicleSourcePlace>();
            foreach (var dataActivity in dataActivities.Where(x => x.fileStructure.VuPlaceDailyWorkPeriodData.NoOfRecords > 0))
            {
                var vuStartEndPlaces = dataActivity.fileStructure.VuPlaceDailyWorkPeriodData.Records.ToList();
                var convertedStartEndPlaces = PlaceConverter.ToPlace(vuStartEndPlaces);
                if (convertedStartEndPlaces != null)
                {
                    retValue.AddRange(convertedStartEndPlaces);
                }
            }
            return retValue;
        }

        /// <summary>
        /// Collects the GNSS records of every day through GnssPlaceRecordConverter and drops days
        /// with no records and null conversion results.
        /// </summary>
        private List<VehicleSourceGnssPlaceRecord> GetGnssPlaceRecords(IEnumerable<DataActivitiesSecondGen> dataActivities)
        {
            if (dataActivities == null)
            {
                return null;
            }
            var retValue = new List<VehicleSourceGnssPlaceRecord>();
            foreach (var dataActivity in dataActivities)
            {
                if (dataActivity.fileStructure.VuGNSSCDRecord.NoOfRecords == 0)
                {
                    continue;
                }

                var gnssCdRecords = dataActivity.fileStructure.VuGNSSCDRecord.Records.ToList();
                var convertedGnssRecords = GnssPlaceRecordConverter.ToGnssPlaceRecord(gnssCdRecords);
                if (convertedGnssRecords != null)
                {
                    retValue.AddRange(convertedGnssRecords);
                }
            }
            return retValue;
        }

        /// <summary>
        /// Maps each company lock record to a VehicleLock with its lock-in and lock-out times, the
        /// decoded company name and the card number text.
        /// </summary>
        private List<VehicleLock> GetLocks(DataOverviewSecondGen dataOverview)
        {
            var retValue = new List<VehicleLock>();
            // A zero or negative record count yields an empty list rather than null.
            if (dataOverview.fileStructure.VuCompanyLocks.NoOfRecords <= 0)
            {
                return retValue;
            }

            foreach (var vehicleLock in dataOverview.fileStructure.VuCompanyLocks.Records.ToList())
            {
                var gen2Lock = new VehicleLock()
                {
                    LockBeginTime = vehicleLock.LockInTime.RawDate,
                    LockEndTime = vehicleLock.LockOutTime.RawDate,
                    LockingCompany = vehicleLock.CompanyName.Decoded,
                    LockingCardNumber = vehicleLock.CompanyCardNumber.cardNumber.ToString()
                };

                retValue.Add(gen2Lock);
            }

            return retValue;
        }

        /// <summary>
        /// Passes a null list through as null, which ActualizeRegistrationNumber later ignores.
        /// </summary>
        private List<VehicleSourceOutOfScope> GetOutOfScope(List<SpecificConditionRecord> specificConditionRecords)
        {
            if (specificConditionRecords == null)
            {
                return null;
            }

            return SpecificConditionOutOfScopeConverter.ToOutOfScope<VehicleSourceOutOfScope>(specificConditionRecords);
        }

        /// <summary>
        /// Builds the card insertion/withdrawal list from days that have insertion records, a
        /// download date and a midnight odometer. It keeps driver-slot and co-driver-slot entries
        /// and sorts them by start time.
        /// </summary>
        private List<DriverCardInsertionWithdrawal> GetDriverCardInsertionWithdrawal(List<DataActivitiesSecondGen> dataActivities)
        {
            if (dataActivities == null)
            {
                return null;
            }

            var retValue = new List<DriverCardInsertionWithdrawal>();
            // All three record counts must be positive, because the day's first date and first
            // odometer record are read directly below.
            foreach (var dataActivity in dataActivities.Where(x => x.fileStructure.VuCardIwData.NoOfRecords > 0 && x.fileStructure.DateOfDayDownloaded.NoOfRecords > 0 && x.fileStructure.OdometerValueMidnight.NoOfRecords > 0))
            {
                var dateOfDayDownloaded = dataActivity.fileStructure.DateOfDayDownloaded.Records[0].DateOfDayDownloaded.RawDate;
                // Each entry of the day is tied to the last second of the download day, 23:59:59,
                // together with that day's midnight odometer.
                var endOfDayDateTime = new DateTime(dateOfDayDownloaded.Year, dateOfDayDownloaded.Month, dateOfDayDownloaded.Day, 23, 59, 59);
                var dataActivityRecords = dataActivity.fileStructure.VuCardIwData.Records.ToList();
                // When the record list is empty, a placeholder carrying only the midnight odometer
                // is added, and only if the reading is above zero.
                if (!dataActivityRecords.Any())
                {
                    if (dataActivity.fileStructure.OdometerValueMidnight.Records[0].Odometer.Value > 0)
                    {
                        retValue.Add(new DriverCardInsertionWithdrawal()
                        {
                            VehicleOdometerMidnightDate = endOfDayDateTime,
                            VehicleOdometerValueMidnight = (int)dataActivity.fileStructure.OdometerValueMidnight.Records[0].Odometer.Value,
                        });
                    }
                }
                else
                {
                    // When the converter yields nothing for a day, the same odometer-only
                    // placeholder is added instead, again only for a positive reading.
                    var vehicleSourceCardActivities = CardIwActivityConverter.ToDriverCardInsertionWithdrawal(dataActivityRecords, endOfDayDateTime, (int)dataActivity.fileStructure.OdometerValueMidnight.Records[0].Odometer.Value);
                    if (vehicleSourceCardActivities.Any())
                    {
                        retValue.AddRange(vehicleSourceCardActivities);
                    }
                    else if (dataActivity.fileStructure.OdometerValueMidnight.Records[0].Odometer.Value > 0)
                    {
                        retValue.Add(new DriverCardInsertionWithdrawal()
                        {
                            VehicleOdometerMidnightDate = endOfDayDateTime,
                            VehicleOdometerValueMidnight = (int)dataActivity.fileStructure.OdometerValueMidnight.Records[0].Odometer.Value,
                        }); 
                    }
                }
            }

            // Only entries whose CardSlotNumber is the driver or co-driver slot are kept; any
            // other slot value drops the entry.
            var driverCards = retValue.Where(i => i.CardSlotNumber == DriverCardInsertionWithdrawal.SlotNumber.DriverSlot);
            var coDriverCards = retValue.Where(i => i.CardSlotNumber == DriverCardInsertionWithdrawal.SlotNumber.CoDriverSlot);

            var sum = new List<DriverCardInsertionWithdrawal>();
            sum.AddRange(driverCards);
            sum.AddRange(coDriverCards);

            // OrderBy is stable, so on equal start times driver-slot entries stay ahead of
            // co-driver-slot entries.
            return sum.OrderBy(i => i.StartTime).ToList();
        }

        /// <summary>
        /// Each overload writes the same registration number, with 0 as the second argument, onto
        /// every item. Lists of VehicleFault and VehicleEvent bind to their own overloads, and the
        /// other lists bind to this one.
        /// </summary>
        private void ActualizeRegistrationNumber(IEnumerable<IRelatedVehicleIdentification> vehicleRelatedEvents, VehicleRegistrationNumber vehicleRegistrationNumber)
        {
            if (vehicleRelatedEvents == null)
            {
                return;
            }

            foreach (var vehicleRelatedEvent in vehicleRelatedEvents)
            {
                vehicleRelatedEvent.SetRelatedVehicleIdentification(vehicleRegistrationNumber, 0);
            }
        }

        /// <summary>
        /// Separate overload for faults; it handles null input and stamps items in the same way as
        /// the interface version.
        /// </summary>
        private void ActualizeRegistrationNumber(IEnumerable<VehicleFault> vehicleFaults, VehicleRegistrationNumber vehicleRegistrationNumber)
        {
            if (vehicleFaults == null)
            {
                return;
            }

            foreach (var vehicleFault in vehicleFaults)
            {
                vehicleFault.SetRelatedVehicleIdentification(vehicleRegistrationNumber, 0);
            }
        }

        private void ActualizeRegistrationNumber(IEnumerable<VehicleEvent> vehicleEvents, VehicleRegistrationNumber vehicleRegistrationNumber)
        {
            if (vehicleEvents == null)
            {
                return;
            }

            foreach (var vehicleEvent in vehicleEvents)
            {
                vehicleEvent.SetRelatedVehicleIdentification(vehicleRegistrationNumber, 0);
            }
        }

        /// <summary>
        /// Returns the converted calibration records, or an empty list when the block or its
        /// calibration data is null.
        /// </summary>
        private List<VehicleCalibrationData> GetVehicleCalibrations(DataTechnicalDataSecondGen techniclaData)
        {
            if (techniclaData?.fileStructure.VuCalibrationData != null)
            {
                return VehicleCallibrationDataConverter.ToVehicleCalibrationData(techniclaData.fileStructure.VuCalibrationData.Records.ToList());
            }

            return new List<VehicleCalibrationData>();
        }

    }
}
