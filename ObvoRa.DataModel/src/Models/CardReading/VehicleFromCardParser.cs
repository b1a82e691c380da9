/*
 * Turns a parsed vehicle-unit download (VehicleCard) into one VehicleLarge aggregate holding the
 * vehicle, its driver activities, places, card insertions and withdrawals, out-of-scope periods,
 * calibrations, faults, events and company locks. GetData guards against a null card, and
 * ParseData first builds the base vehicle from the overview and technical-data sections, stopping
 * with null if that fails. It then reads every per-day DataActivities section for the odometer
 * maximum, activity change records, specific conditions, places and card insertion records. The
 * specific conditions are collected once and feed both the activity conversion and the
 * out-of-scope list. Only after every list exists is the vehicle's registration number stamped
 * onto each related record.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using VehicleRegistrationNumber = ObvoRa.DataModel.Containers.Vehicle.VehicleRegistrationNumber;
using ObvoRa.DataModel.Converters.CardReading;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.TALBEZOFileReader;
using ObvoRa.TALBEZOFileReader.Cards;
using static ObvoRa.TALBEZOFileReader.FileStructure.DataTypes.ActivityChangeInfoBase;
using ObvoRa.TALBEZOFileReader.FileStructure.Files.Vehicle;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Models.CardReading
{
    /// <summary>
    /// Stateless: every call works only on the card passed in and on static converters, so one
    /// instance can be reused across cards.
    /// </summary>
    public class VehicleFromCardParser : IVehicleFromCardParser
    {
        #region Public methods

        /// <summary>
        /// Returns null for a null card, and also when ParseData cannot build the base vehicle;
        /// callers must handle both cases.
        /// </summary>
        public VehicleLarge GetData(VehicleCard cardContents)
        {
            if (cardContents == null)
                return null;

            return ParseData(cardContents);
        }

        #endregion

        #region Private methods

        private VehicleLarge ParseData(VehicleCard vehicleCard)
        {
            // The card indexer looks up a section by its type, and the cast result is passed on to
            // the vehicle builder, GetLocks and GetVehicleCalibrations.
            var dataOverview = (DataOverview)vehicleCard[typeof(DataOverview)];
            var dataTechnicalData = (DataTechnicalData)vehicleCard[typeof(DataTechnicalData)];

            // A null vehicle ends the whole parse, so none of the activity, event or fault data is
            // returned without it.
            var vehicle = VehicleFromCardData.GetVehicle(dataOverview, dataTechnicalData);
            if (vehicle == null)
                return null;

            var faults = GetFaults(vehicleCard);
            var events = GetEvents(vehicleCard);
            var locks = GetLocks(dataOverview);

            // Captured once so the same registration number object is stamped onto every related
            // list at the end.
            var registrationNumber = vehicle.RegistrationNumber;

            // Each DataActivities section covers one downloaded day, so Days below is the number
            // of such sections.
            var dataActivities = vehicleCard.GetAllByType(typeof(DataActivities)).Cast<DataActivities>().ToList();
            decimal? counterState = null;
            DateTime? counterStateDate = null;
            // Both outputs stay null when there are no activity sections, leaving the vehicle's
            // counter state unset.
            GetMaxOdometerTimeValue(dataActivities, ref counterState, ref counterStateDate);

            vehicle.CounterState = counterState;
            vehicle.CounterStateDate = counterStateDate;
            vehicle.Days = dataActivities.Count;

            // Change records come back ordered by day, with filler records inserted for gaps
            // between days, which is the ordering GetVehicleSourceDriverActivity requires.
            var driverActivityChangeInfos = GetDriverDriverActivityChangeInfos(dataActivities);
            // Conditions from all days are pooled into one list and reused for both the activity
            // conversion and the out-of-scope list.
            var conditions = GetSpecificConditions(dataActivities);

            var driverActivitiesLarge = GetVehicleSourceDriverActivity(driverActivityChangeInfos, conditions, vehicle);
            var driverPlaces = GetStartEndPlaces(dataActivities);
            var driverOutOfScopes = GetOutOfScope(conditions);
            var driverCardInsertionWithdrawal = GetDriverCardInsertionWithdrawal(dataActivities); // It takes place only in vehicle files
            // Card activities are derived from the insertion and withdrawal list, so they reflect
            // the slot filtering and ordering applied there.
            var driverCardEvents = CardActivityConverter.ToCardActivity(driverCardInsertionWithdrawal);



            var vehicleCalibrations = GetVehicleCalibrations(dataTechnicalData);

            // Runs after all lists are built; null lists such as those from null activity input
            // are skipped by each overload's guard, and faults and events use their own overloads.
            ActualizeRegistrationNumber(driverActivitiesLarge, registrationNumber);
            ActualizeRegistrationNumber(driverPlaces, registrationNumber);
            ActualizeRegistrationNumber(driverCardEvents, registrationNumber);
            ActualizeRegistrationNumber(driverOutOfScopes, registrationNumber);
            ActualizeRegistrationNumber(vehicleCalibrations, registrationNumber);
            ActualizeRegistrationNumber(events, registrationNumber);
            ActualizeRegistrationNumber(faults, registrationNumber);
            ActualizeRegistrationNumber(locks, registrationNumber);

            // Both the raw insertion and withdrawal records and the card activities derived from
            // them are returned.
            return new VehicleLarge
            {
                Vehicle = vehicle,
                DriverActivities = driverActivitiesLarge,
                DriverPlaces = driverPlaces,
                DriverCardActivities = driverCardEvents,
                DriverOutOfScopes = driverOutOfScopes,
                DriverCardInsertionWithdrawal = driverCardInsertionWithdrawal,
                VehicleCalibrations = vehicleCalibrations,
                Faults = faults,
                Events = events,
                VehicleLocks = locks
            };
        }

        /// <summary>
        /// A missing events-and-faults section or missing fault records yields an empty list rather
        /// than null.
        /// </summary>
        private List<VehicleFault> GetFaults(VehicleCard vehicleCard)
        {
            var retValue = new List<VehicleFault>();
            var evendAndFaultData = (DataEventsAndFaults)vehicleCard[typeof(DataEventsAndFaults)];

            if (evendAndFaultData?.fileStructure?.VuFaultData?.VuFaultRecords != null)
            {
                foreach (var record in evendAndFaultData.fileStructure.VuFaultData.VuFaultRecords)
                {
                    var vehicleFault = new VehicleFault
                    {
                        Type = record.Value.FaultType.ToString(),
                        BeginTime = record.Value.FaultBeginTime.RawDate,
                        EndTime = record.Value.FaultEndTime.RawDate
                    };

                    // The driver-slot card at fault begin wins; the co-driver slot is used only
                    // when the driver slot has no card number, and with neither the fault keeps no
                    // card number.
                    if (!string.IsNullOrEmpty(record.Value?.CardNumberDriverSlotBegin?.cardNumber.ToString()))
                    {
                        vehicleFault.DriverCardNumber = new DriverCardNumber(record.Value.CardNumberDriverSlotBegin);
                    }
                    else if (!string.IsNullOrEmpty(record.Value?.CardNumberCodriverSlotBegin?.cardNumber.ToString()))
                    {
                        vehicleFault.DriverCardNumber = new DriverCardNumber(record.Value.CardNumberCodriverSlotBegin);
                    }

                    retValue.Add(vehicleFault);
                }
            }

            return retValue;
        }

        /// <summary>
        /// When NoOfLocks is zero or negative the records are not read and an empty list is
        /// returned.
        /// </summary>
        private List<VehicleLock> GetLocks(DataOverview dataOverview)
        {
            var retValue = new List<VehicleLock>();

            var numberOfLocks = dataOverview.fileStructure.VuCompanyLocksData.NoOfLocks;
            if (numberOfLocks <= 0)
                return retValue;

            var records = dataOverview.fileStructure.VuCompanyLocksData.VuCompanyLocksRecords;
            foreach (var record in records)
            {
                // Each lock keeps the decoded company name and the company card number as a
                // string, with begin and end taken from the lock-in and lock-out times.
                var vehicleLock = new VehicleLock
                {
                    LockBeginTime = record.Value.LockInTime.RawDate,
                    LockEndTime = record.Value.LockOutTime.RawDate,
                    LockingCompany = record.Value.CompanyName.Decoded,
                    LockingCardNumber = record.Value.CompanyCardNumber.cardNumber.ToString()
                };

                retValue.Add(vehicleLock);
            }

            return retValue;
        }

        /// <summary>
        /// Collects two record sources into one list: general events first, then over-speeding
        /// events.
        /// </summary>
        private List<VehicleEvent> GetEvents(VehicleCard vehicleCard)
        {
            var retValue = new List<VehicleEvent>();
            var evendAndFaultData = (DataEventsAndFaults)vehicleCard[typeof(DataEventsAndFaults)];

            if (evendAndFaultData?.fileStructure?.VuEventData?.VuEventRecords != null)
            {
                foreach (var record in evendAndFaultData.fileStructure.VuEventData.VuEventRecords)
                {
                    var vehicleEvent = new VehicleEvent
                    {
                        Type = record.Value.EventType.ToString(),
                        BeginTime = record.Value.EventBeginTime.RawDate,
                        EndTime = record.Value.EventEndTime.RawDate
                    };

                    // As with faults, the driver-slot card is preferred over the co-driver slot
                    // card.
                    if (!string.IsNullOrEmpty(record.Value?.CardNumberDriverSlotBegin?.cardNumber.ToString()))
                    {
                        vehicleEvent.DriverCardNumber = new DriverCardNumber(record.Value.CardNumberDriverSlotBegin);
                    }
                    else if (!string.IsNullOrEmpty(record.Value?.CardNumberCodriverSlotBegin?.cardNumber.ToString()))
                    {
                        vehicleEvent.DriverCardNumber = new DriverCardNumber(record.Value.CardNumberCodriverSlotBegin);
                    }

                    retValue.Add(vehicleEvent);
                }
            }

            if (evendAndFaultData?.fileStructure?.VuOverSpeedingEventData?.VuOverSpeedingEventRecords != null)
            {
                foreach (var record in evendAndFaultData.fileStructure.VuOverSpeedingEventData.VuOverSpeedingEventRecords)
                {
                    // Over-speeding events also carry average and maximum speed and the
                    // similar-events count, each cast to int.
                    var vehicleEvent = new VehicleEvent
                    {
                        Type = record.Value.EventType.ToString(),
                        BeginTime = record.Value.EventBeginTime.RawDate,
                        EndTime = record.Value.EventEndTime.RawDate,
                        AverageSpeed = (int)record.Value.AverageSpeedValue,
                        MaxSpeed = (int)record.Value.MaxSpeedValue,
                        SimilarEvents = (int)record.Value.SimilarEventsNumber
                    };

                    // Only the driver-slot card is checked for over-speeding events, so a
                    // co-driver card alone leaves the card number unset.
                    if (!string.IsNullOrEmpty(record.Value?.CardNumberDriverSlotBegin?.cardNumber.ToString()))
                    {
                        vehicleEvent.DriverCardNumber = new DriverCardNumber(record.Value.CardNumberDriverSlotBegin);
                    }

                    retValue.Add(vehicleEvent);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Selects the day whose midnight odometer is highest and reports that value with that
        /// day's download date.
        /// </summary>
        private void GetMaxOdometerTimeValue(List<DataActivities> dataActivities, ref decimal? counterState, ref DateTime? counterStateDate)
        {
            if (dataActivities == null || dataActivities.Count == 0)
                return;

            var maxDataActivity = dataActivities.First();

            // The >= comparison lets ties move to the later section in list order, e.g. midnight
            // values 100, 250, 250 select the third section and its date.
            foreach (var dataActivity in dataActivities)
            {
                if (dataActivity.fileStructure.OdometerValueMidnight.Value >= maxDataActivity.fileStructure.OdometerValueMidnight.Value)
                {
                    maxDataActivity = dataActivity;
                }
            }

            counterState = maxDataActivity.fileStructure.OdometerValueMidnight.Value;
            counterStateDate = maxDataActivity.fileStructure.DateOfDayDownloaded.RawDate;
        }

        /// <summary>
        /// In order to use this function the ActivityChangeInfos need to be sorted first by VuDailyData.DateOfDayDownloaded property and after by VuDailyData.ActivityChangeInfos property.
        /// See GetDriverDriverActivityChangeInfos function for an examle.
        /// </summary>
        private List<VehicleSourceDriverActivity> GetVehicleSourceDriverActivity(List<VehicleSourceDriverActivityChangeInfo> activityChangeInfo, List<SpecificConditionRecord> specificConditions, Vehicle vehicle)
        {
            // A null list, which the collector returns for null activity input, gives an empty
            // result instead of null.
            if (activityChangeInfo == null)
            {
                return new List<VehicleSourceDriverActivity>();
            }

            // Records are split on the Slot flag and converted separately so each slot forms its
            // own timeline; the result lists all Slot-true activities before the Slot-false ones.
            var driverActivityChangeInfos = activityChangeInfo.Where(i => i.Slot).ToList();
            var codriverActivityChangeInfos = activityChangeInfo.Where(i => !i.Slot).ToList();

            var driverActivities = DriverActivityConverter.ToDriverActivity(driverActivityChangeInfos, specificConditions, vehicle);
            var codriverActivities = DriverActivityConverter.ToDriverActivity(codriverActivityChangeInfos, specificConditions, vehicle);

            var vehicleSourceDriverActivities = new List<VehicleSourceDriverActivity>();
            vehicleSourceDriverActivities.AddRange(driverActivities);
            vehicleSourceDriverActivities.AddRange(codriverActivities);
            return vehicleSourceDriverActivities;
        }

        /// <summary>
        /// Returns null for null input; otherwise builds change records day by day in ascending
        /// order of download date.
        /// </summary>
        private List<VehicleSourceDriverActivityChangeInfo> GetDriverDriverActivityChangeInfos(IEnumerable<DataActivities> dataActivities)
        {
            if (dataActivities == null)
                return null;

            var retValue = new List<VehicleSourceDriverActivityChangeInfo>();
            DateTime? previousActivityStartDate = null;

            // Sorting by date lets the gap check compare each day with the previous kept day.
            foreach (var dataActivity in dataActivities.OrderBy(x => x.fileStructure.DateOfDayDownloaded.RawDate.Date))
            {
                var activityChangeInfos = dataActivity.fileStructure.VuActivityDailyData.ActivityChangeInfos;

                // Days without activity change data are skipped entirely and do not update the
                // previous-day marker.
                if (activityChangeInfos != null)
                {
                    var cardIwData = dataActivity.fileStructure.VuCardIwData.VuCardIwRecords;

                    var activityStartDate = dataActivity.fileStructure.DateOfDayDownloaded.RawDate.Date;
                    // Days dated later than tomorrow after local time conversion are skipped, e.g.
                    // with today as day D, day D+1 is kept and day D+2 dropped; skipped days do
                    // not count as the previous day.
                    if (activityStartDate.ConvertToLocalTime() > DateTime.Now.Date.AddDays(1))
                        continue;
                    // The gap filler must be added before this day's records so it falls between
                    // the previous day and the current one.
                    AddNoDataForMissingActivityInfo(activityStartDate, previousActivityStartDate, retValue);
                    previousActivityStartDate = activityStartDate;

                    // The converter returns records grouped by a key that is then used as the card
                    // number of each record in its group.
                    var changeInfos = VehicleSourceDriverActivityChangeInfoConverter.ToDriverActivityChangeInfo(activityChangeInfos, cardIwData, activityStartDate);

                    // Maps card numbers found in this day's insertion records to their issuing
                    // nation code; with no insertion data the map is empty.
                    var firstDriverCardNumbersWithNationCode = cardIwData != null
                        ? cardIwData.Values.ToList().ToDictionarySafe(x => x.FullCardNumber.cardNumber.ToString(), y => y.FullCardNumber.cardIssuingMemberState.NationCode)
                        : new Dictionary<string, int>();
                    foreach (var driverNumberAndChangeInfoRecordsPair in changeInfos)
                    {
                        var driverNoTrimmed = driverNumberAndChangeInfoRecordsPair.Key;
                        driverNumberAndChangeInfoRecordsPair.Value.ForEach((VehicleSourceDriverActivityChangeInfo changeInfoRecord) =>
                        {
                            changeInfoRecord.DriverCardNumber = driverNoTrimmed;
                            // Records whose card number is not in this day's insertion data keep
                            // their default nation code.
                            if (firstDriverCardNumbersWithNationCode.ContainsKey(driverNoTrimmed))
                            {
                                changeInfoRecord.CardIssuingNationCode = firstDriverCardNumbersWithNationCode[driverNoTrimmed];
                            }
                        });
                        retValue.AddRange(driverNumberAndChangeInfoRecordsPair.Value);
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Inserts filler records when one or more whole days are missing between the previous kept
        /// day and the current one.
        /// </summary>
        private void AddNoDataForMissingActivityInfo(DateTime activityStartDate, DateTime? previousActivityStartDate, List<VehicleSourceDriverActivityChangeInfo> retValue)
        {
            // Nothing is added for the first day, an empty result list, or consecutive days, e.g.
            // previous day D and current day D+1.
            if (!previousActivityStartDate.HasValue ||
                !retValue.Any() ||
                activityStartDate <= previousActivityStartDate.Value.AddDays(1))
                return;

            // The filler starts the day after the previous day, e.g. previous D and current D+3
            // put it at D+1 00:00.
            var missingActivityDate = previousActivityStartDate.Value.AddDays(1);
            // If the last record already lies past that point, the filler moves to one minute
            // after it so the time order is kept, e.g. last record at D+1 00:30 gives D+1 00:31.
            if (missingActivityDate < retValue.Last().EventTime)
            {
                missingActivityDate = retValue.Last().EventTime.AddMinutes(1);
            }

            // If the shifted time reaches the current day there is no gap left to fill.
            if (missingActivityDate >= activityStartDate)
                return;

            // Two filler records are added, one for each Slot value, so both slot timelines show
            // an unknown activity with no card inserted from that point.
            retValue.Add(new VehicleSourceDriverActivityChangeInfo
            {
                DriverCardNumber = string.Empty,
                EventTime = missingActivityDate,
                CardStatus = DriverCardStatus.NotInserted,
                Activity = ActivityType.Unknown,
                DrivingStatus = DriveStatus.Single,
                Slot = false
            });

            retValue.Add(new VehicleSourceDriverActivityChangeInfo
            {
                DriverCardNumber = string.Empty,
                EventTime = missingActivityDate,
                CardStatus = DriverCardStatus.NotInserted,
                Activity = ActivityType.Unknown,
                DrivingStatus = DriveStatus.Single,
                Slot = true
            });
        }

        /// <summary>
        /// Returns null for null input; otherwise flattens the conditions of all days in input
        /// order, without sorting.
        /// </summary>
        private List<SpecificConditionRecord> GetSpecificConditions(IEnumerable<DataActivities> dataActivities)
        {
            if (dataActivities == null)
                return null;

            var retValue = new List<SpecificConditionRecord>();
            foreach (var dataActivity in dataActivities)
            {
                var conditions = dataActivity.fileStructure.VuSpecificConditionData.SpecificConditionRecords;

                if (conditions != null)
                {
                    retValue.AddRange(conditions.Select(i => i.Value));
                }
            }

            return retValue;
        }

        /// <summary>
        /// Places are converted per day, and days where the converter returns null contribute
        /// nothing.
        /// </summary>
        private List<VehicleSourcePlace> GetStartEndPlaces(IEnumerable<DataActivities> dataActivities)
        {
            if (dataActivities == null)
                return null;

            var retValue = new List<VehicleSourcePlace>();
            foreach (var dataActivity in dataActivities)
            {
                var placeRecords = dataActivity.fileStructure.VuPlaceDailyWorkPeriodData.VuPlaceDailyWorkPeriodRecords;

                var places = PlaceConverter.ToPlace(placeRecords);
                if (places != null)
                {
                    retValue.AddRange(places);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Null input stays null, which the registration stamping then skips.
        /// </summary>
        private List<VehicleSourceOutOfScope> GetOutOfScope(List<SpecificConditionRecord> specificConditionRecords)
        {
            if (specificConditionRecords == null)
                return null;

            return SpecificConditionOutOfScopeConverter.ToOutOfScope<VehicleSourceOutOfScope>(specificConditionRecords);
        }

        /// <summary>
        /// Builds insertion and withdrawal records per day, each stamped with that day's 23:59:59
        /// and its midnight odometer value cast to int.
        /// </summary>
        private List<DriverCardInsertionWithdrawal> GetDriverCardInsertionWithdrawal(List<DataActivities> dataActivities)
        {
            if (dataActivities == null)
                return null;

            var cardIwActivities = new List<DriverCardInsertionWithdrawal>();

            foreach (var dataActivity in dataActivities)
            {
                var cardIwData = dataActivity.fileStructure.VuCardIwData.VuCardIwRecords;

                var date = dataActivity.fileStructure.DateOfDayDownloaded.RawDate;
                var endOfDayTime = new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);

                // A day with no insertion records still yields an odometer-only entry when its
                // midnight odometer is above zero.
                if (cardIwData == null)
                {
                    if (dataActivity.fileStructure.OdometerValueMidnight.Value > 0)
                    {
                        cardIwActivities.Add(new DriverCardInsertionWithdrawal
                        {
                            VehicleOdometerMidnightDate = endOfDayTime,
                            VehicleOdometerValueMidnight = (int)dataActivity.fileStructure.OdometerValueMidnight.Value,
                        });
                    }

                    continue;
                }

                var cardIwActivitity = CardIwActivityConverter.ToDriverCardInsertionWithdrawal(cardIwData, endOfDayTime, (int)dataActivity.fileStructure.OdometerValueMidnight.Value);

                // When the converter finds nothing for the day, the same odometer-only entry is
                // used as a fallback if the odometer is positive.
                if (cardIwActivitity.Any())
                {
                    cardIwActivities.AddRange(cardIwActivitity);
                }
                else if (dataActivity.fileStructure.OdometerValueMidnight.Value > 0)
                {
                    cardIwActivities.Add(new DriverCardInsertionWithdrawal
                    {
                        VehicleOdometerMidnightDate = endOfDayTime,
                        VehicleOdometerValueMidnight = (int)dataActivity.fileStructure.OdometerValueMidnight.Value,
                    });
                }
            }

            // Only entries whose CardSlotNumber is the driver or co-driver slot are kept;
            // odometer-only entries never set this property, so they keep its default value and
            // stay only if that default is one of these two slots.
            var driverSlots = cardIwActivities.Where(i => i.CardSlotNumber == DriverCardInsertionWithdrawal.SlotNumber.DriverSlot);
            var coDriverSlots = cardIwActivities.Where(i => i.CardSlotNumber == DriverCardInsertionWithdrawal.SlotNumber.CoDriverSlot);

            var retValue = new List<DriverCardInsertionWithdrawal>();
            retValue.AddRange(driverSlots);
            retValue.AddRange(coDriverSlots);
            // OrderBy is stable, so entries with equal start times keep driver-slot entries ahead
            // of co-driver-slot entries.
            return retValue.OrderBy(i => i.StartTime).ToList();
        }

        /// <summary>
        /// Stamps the same registration number onto each item; a null list is ignored.
        /// </summary>
        private void ActualizeRegistrationNumber(IEnumerable<IRelatedVehicleIdentification> vehicleRelatedEvents, VehicleRegistrationNumber vehicleRegistrationNumber)
        {
            if (vehicleRelatedEvents == null)
                return;

            foreach (var vehicleRelatedEvent in vehicleRelatedEvents)
            {
                vehicleRelatedEvent.SetRelatedVehicleIdentification(vehicleRegistrationNumber);
            }
        }

        /// <summary>
        /// Same stamping as above for faults, each receiving the shared registration number.
        /// </summary>
        private void ActualizeRegistrationNumber(IEnumerable<VehicleFault> vehicleFaults, VehicleRegistrationNumber vehicleRegistrationNumber)
        {
            if (vehicleFaults == null)
                return;

            foreach (var vehicleRelatedEvent in vehicleFaults)
            {
                vehicleRelatedEvent.SetRelatedVehicleIdentification(vehicleRegistrationNumber);
            }
        }

        /// <summary>
        /// Same stamping for events, covering both general and over-speeding events.
        /// </summary>
        private void ActualizeRegistrationNumber(IEnumerable<VehicleEvent> vehicleEvents, VehicleRegistrationNumber vehicleRegistrationNumber)
        {
            if (vehicleEvents == null)
                return;

            foreach (var vehicleRelatedEvent in vehicleEvents)
            {
                vehicleRelatedEvent.SetRelatedVehicleIdentification(vehicleRegistrationNumber);
            }
        }

        /// <summary>
        /// Returns an empty list when the technical data or its calibration data is missing;
        /// otherwise the calibration records are converted as a whole.
        /// </summary>
        private List<VehicleCalibrationData> GetVehicleCalibrations(DataTechnicalData techniclaData)
        {
            if (techniclaData?.fileStructure.VuCalibrationData != null)
            {
                return VehicleCallibrationDataConverter.ToVehicleCalibrationData(techniclaData.fileStructure.VuCalibrationData.VuCalibrationRecords);
            }

            return new List<VehicleCalibrationData>();
        }
        #endregion
    }
}
